/*
 * Relays vertical-spacing, centering and move commands from click events to the shared alignment
 * tool, which is reached through the global singleton chain. The form keeps no state for these
 * commands, so each handler does nothing but pass the request on.
 */
using System;
using System.Windows.Forms;
using Microsoft.CSharp.RuntimeBinder;

namespace Editor
{
    public partial class EditorForm : Form
    {
        #region ToolStripButton Click Methods

        /// <summary>
        /// Neither sender nor e is read, so any control raising Click gets the same result from
        /// this handler.
        /// </summary>
        private void SameVertSpace_Click(object sender, EventArgs e)
        {
            EditorGlobal.Singleton.global.app.alignTool.SameVertSpace();
        }

        private void AddVertSpace_Click(object sender, EventArgs e)
        {
            EditorGlobal.Singleton.global.app.alignTool.AddVertSpace();
        }

        private void SubVertSpace_Click(object sender, EventArgs e)
        {
            EditorGlobal.Singleton.global.app.alignTool.SubVertSpace();
        }

        private void NoVertSpace_Click(object sender, EventArgs e)
        {
            EditorGlobal.Singleton.global.app.alignTool.NoVertSpace();
        }

        private void HorzCenter_Click(object sender, EventArgs e)
        {
            EditorGlobal.Singleton.global.app.alignTool.HorzCenter();
        }

        private void VertCenter_Click(object sender, EventArgs e)
        {
            EditorGlobal.Singleton.global.app.alignTool.VertCenter();
        }

        private void MoveUp_Click(object sender, EventArgs e)
        {
            EditorGlobal.Singleton.global.app.alignTool.MoveUp();
        }

        private void MoveDown_Click(object sender, EventArgs e)
        {
            EditorGlobal.Singleton.global.app.alignTool.MoveDown();
        }

        /// <summary>
        /// The whole chain is read again on every click rather than held in a field, so the call
        /// goes to whatever it yields at that moment.
        /// </summary>
        private void MoveTop_Click(object sender, EventArgs e)
        {
            EditorGlobal.Singleton.global.app.alignTool.MoveTop();
        }

        #endregion
    }
}
