/*
 * Startup wiring for the editor window. On load it hands the form's controls to the shared UI
 * singleton and starts a Lua state bound to the editor panel's window handle. It exposes two C#
 * callbacks to Lua, registers plugins, and publishes the Lua globals and plugin table to the
 * global singleton. User settings are pushed into the Lua app's setting table, then pushed again
 * and saved on every settings change. Plugins that support new files get a New menu entry, and a
 * single command-line path is offered to each plugin for opening.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using LuaInterface;
using System.Dynamic;
using Microsoft.CSharp.RuntimeBinder;
using Binder = Microsoft.CSharp.RuntimeBinder.Binder;

namespace Editor
{
    public partial class EditorForm : Form
    {
        private void FormLoad(object sender, EventArgs e)
        {
            mEditorPanel.Focus();
            EditorUI.Singleton.mainView = mEditorPanel;
            EditorUI.Singleton.mainForm = this;
            EditorUI.Singleton.propertyGrid = mPropertyGrid;
            EditorUI.Singleton.tree = mTree;
            EditorUI.Singleton.toolStrip = toolStrip1;
            EditorUI.Singleton.statusLabel = MousePosition;
            EditorUI.Singleton.timeline = mTimeline;
            EditorUI.Singleton.comboboxCurveType = mComboBoxCurveType;

            //  初始化LUA
            luaInterface = new Lua(Lua52.LuaDLL.startCC(mEditorPanel.Handle));
            // Wrapping the Lua global table in a dynamic object lets members such as app, cs and
            // setting resolve at runtime, so the Lua script must already define app here.
            lua = new LuaTableDynamic((LuaTable)luaInterface["_G"]);
            app = lua.app;
            // Each registered function is stored in app.cs so Lua code can call back into this
            // form instance.
            app.cs.getModifierKeys = luaInterface.RegisterFunction("CS_getModifierKeys", this, typeof(EditorForm).GetMethod("CS_getModifierKeys"));
            app.cs.popMenu = luaInterface.RegisterFunction("CS_popMenu", this, typeof(EditorForm).GetMethod("CS_popMenu"));
            // Sends the panel's current size so the Lua view starts out matching the control.
            app.resize(mEditorPanel.Size.Width, mEditorPanel.Size.Height);

            //  初始化插件
            registerAllPlugins();

            //  设置全局
            EditorGlobal global = EditorGlobal.Singleton;
            global.global = lua;
            global.app = app;
            global.luaInterface = luaInterface;
            // Runs after registerAllPlugins so that mPlugins is already filled when it is
            // published.
            global.plugins = mPlugins;

            //  刷新
            toolStripCameraType.SelectedIndex = 0;

            //  更新设置
            updateSetting();
            // Each settings property change re-sends the whole setting set and then persists it.
            Editor.Properties.Settings.Default.PropertyChanged += (s, a) => { updateSetting(); Editor.Properties.Settings.Default.Save(); };

            //  增加新建菜单
            foreach (KeyValuePair<string, IPlugin> v in mPlugins)
            {
                if (v.Value.isSupportNewFile())
                {
                    ToolStripMenuItem item = new ToolStripMenuItem();
                    item.Name = v.Value.getName();
                    item.Text = v.Value.getName();
                    item.Click += toolStripMenuItemNew_Click;
                    // The plugin is kept in Tag so the shared click handler can tell which plugin
                    // the item belongs to.
                    item.Tag = v.Value;
                    newToolStripMenuItem.DropDownItems.Add(item);
                }
            }

            //  自动打开文件
            if (mArgs.Length == 1 && !string.IsNullOrEmpty(mArgs[0]))
            {
                foreach (KeyValuePair<string, IPlugin> v in mPlugins)
                {
                    // The loop does not stop at the first match, so each plugin that accepts the
                    // path is initialised and opens it, and mFileName is set to that path.
                    if (v.Value.isSupportLoadFile(mArgs[0]))
                    {
                        v.Value.init();
                        v.Value.openFile(mArgs[0]);
                        mFileName = mArgs[0];
                    }
                }
            }
        }

        /// <summary>
        /// Needs app to be assigned, so it may only run after the Lua setup in FormLoad. Colors and
        /// sizes go through EditorGlobal converters, while other values are copied as they are.
        /// </summary>
        private void updateSetting()
        {
            app.setting["AxisColor"] = EditorGlobal.Singleton.toColor4F(Editor.Properties.Settings.Default.AxisColor);
            app.setting["GridColor"] = EditorGlobal.Singleton.toColor4F(Editor.Properties.Settings.Default.GridColor);
            app.setting["GridSize"] = EditorGlobal.Singleton.toCCSize(Editor.Properties.Settings.Default.GridSize);
            app.setting["ResourceSize"] = EditorGlobal.Singleton.toCCSize(Editor.Properties.Settings.Default.ResourceSize);
            app.setting["BackgroundColor"] = EditorGlobal.Singleton.toColor4B(Editor.Properties.Settings.Default.BackgroundColor);
            app.setting["BackgroundImage"] = Editor.Properties.Settings.Default.BackgroundImage;
            app.setting["ShowFPS"] = Editor.Properties.Settings.Default.ShowFPS;
            app.setting["ShowGrid"] = Editor.Properties.Settings.Default.ShowGrid;
            app.setting["ShowIPhone5"] = Editor.Properties.Settings.Default.ShowIPhone5;
            app.setting["ScreenScale"] = Editor.Properties.Settings.Default.ScreenScale;
            app.setting["ScreenScaleMin"] = Editor.Properties.Settings.Default.ScreenScaleMin;
            app.setting["ScreenScaleMax"] = Editor.Properties.Settings.Default.ScreenScaleMax;
            app.setting["SourceModelFile"] = Editor.Properties.Settings.Default.SourceModelFile;
            app.setting["TargetModelFile"] = Editor.Properties.Settings.Default.TargetModelFile;
            app.setting["ShowCollision"] = Editor.Properties.Settings.Default.ShowCollision;
            app.setting["PlayUIAnimation"] = Editor.Properties.Settings.Default.PlayUIAnimation;
            // Runs once after every key is assigned, so Lua applies the whole set together.
            app.refreshSetting();
        }
    }
}
