/*
 * Pairs a runtime Type with a Windows Forms Keys value.
 */
using System;
using System.Windows.Forms;
namespace Editor.Plugins {
    partial class NodeEditorPlugin : IPlugin {
        public struct NodeType {
            public Type type;
            /// <summary>
            /// Keys is a flags enum, so modifiers can combine, e.g. Keys.Control | Keys.N.
            /// </summary>
            public Keys hotKey;
        }
    }
}
