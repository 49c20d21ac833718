/*
 * Connects the node editor to Lua and to file handling. registerLuaFunction exposes plugin methods
 * to Lua under CS_ names and keeps each returned registration on the app's cs object. newFile and
 * openFile both get the edited node from the shared editor, store it in mNode, then rebuild the UI
 * with createUI, so mNode must be set before createUI runs. The extension checks read the virtual
 * getSupport*Ext dictionaries, so a subclass that overrides them changes which files are accepted.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Editor.Plugins
{
    partial class NodeEditorPlugin : IPlugin
    {
        protected virtual void registerLuaFunction()
        {
            // Each method is found by name through reflection, which sees only public methods; a
            // name with no public match gives null from GetMethod.
            EditorGlobal.Singleton.app.cs.setPropertyObject = EditorGlobal.Singleton.luaInterface.RegisterFunction("CS_setPropertyObject", this, typeof(NodeEditorPlugin).GetMethod("CS_setPropertyObject"));
            EditorGlobal.Singleton.app.cs.updateTree = EditorGlobal.Singleton.luaInterface.RegisterFunction("CS_updateTree", this, typeof(NodeEditorPlugin).GetMethod("CS_updateTree"));
            EditorGlobal.Singleton.app.cs.addNode = EditorGlobal.Singleton.luaInterface.RegisterFunction("CS_addNode", this, typeof(NodeEditorPlugin).GetMethod("CS_addNode"));
            EditorGlobal.Singleton.app.cs.modifyNode = EditorGlobal.Singleton.luaInterface.RegisterFunction("CS_modifyNode", this, typeof(NodeEditorPlugin).GetMethod("CS_modifyNode"));
            EditorGlobal.Singleton.app.cs.swapNode = EditorGlobal.Singleton.luaInterface.RegisterFunction("CS_swapNode", this, typeof(NodeEditorPlugin).GetMethod("CS_swapNode"));
            EditorGlobal.Singleton.app.cs.selectNodes = EditorGlobal.Singleton.luaInterface.RegisterFunction("CS_selectNodes", this, typeof(NodeEditorPlugin).GetMethod("CS_selectNodes"));
            EditorGlobal.Singleton.app.cs.deleteNode = EditorGlobal.Singleton.luaInterface.RegisterFunction("CS_deleteNode", this, typeof(NodeEditorPlugin).GetMethod("CS_deleteNode"));
            EditorGlobal.Singleton.app.cs.setKeyFrame = EditorGlobal.Singleton.luaInterface.RegisterFunction("CS_setKeyFrame", this, typeof(NodeEditorPlugin).GetMethod("CS_setKeyFrame"));
        }

        public virtual void newFile()
        {
            mNode = EditorGlobal.Singleton.@global.app.editor.newNode();

            createUI();
        }

        public virtual bool isSupportLoadFile(string filename)
        {
            var infos = getSupportLoadExt();
            foreach (var info in infos)
            {
                // A file matches when its name ends with a dot plus any key, and the check is
                // case-sensitive: with the key xyz, "a.xyz" is accepted but "a.XYZ" is not.
                if (filename.EndsWith("." + info.Key))
                    return true;
            }
            return false;
        }

        public virtual bool isSupportSaveFile(string filename)
        {
            var infos =getSupportSaveExt();
            foreach (var info in infos)
            {
                if (filename.EndsWith("." + info.Key))
                    return true;
            }
            return false;
        }

        public bool isSupportNewFile()
        {
            return true;
        }

        public virtual Dictionary<string, string> getSupportLoadExt()
        {
            // Holds one entry that maps the extension mExt, written without the dot, to the
            // display name mName; the save list below is built the same way.
            var exts = new Dictionary<string, string>();
            exts[mExt] = mName;
            return exts;
        }

        public virtual Dictionary<string, string> getSupportSaveExt()
        {
            var exts = new Dictionary<string, string>();
            exts[mExt] = mName;
            return exts;
        }

        public virtual void openFile(string filename)
        {
            mNode = EditorGlobal.Singleton.@global.app.editor.loadNode(filename);

            createUI();
        }
    };
}
