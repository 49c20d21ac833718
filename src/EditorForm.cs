/*
 * Main editor window that hosts a set of editor plugins and offers methods that Lua scripts call
 * back into. The constructor stores the command-line arguments, builds the designer controls and
 * creates one context menu that CS_popMenu reuses on every call. Plugins sit in a dictionary, and
 * the active one is the first whose file is open. The file-name property keeps the window title in
 * step with the current document, and the CS_ methods let script code read modifier keys and show
 * a popup menu described by Lua tables.
 */
using Editor.Plugins;
using LuaInterface;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Editor
{
    public partial class EditorForm : Form
    {
        /// <summary>
        /// Static, so every form instance and any static caller share the same script objects.
        /// </summary>
        public static dynamic lua;
        public static dynamic app;
        private static Lua luaInterface;

        /// <summary>
        /// Command-line arguments kept as passed to the constructor.
        /// </summary>
        private string[] mArgs;
        /// <summary>
        /// Plugins keyed by string; getCurrentPlugin scans the values of this dictionary.
        /// </summary>
        private Dictionary<string, IPlugin> mPlugins = new Dictionary<string, IPlugin>();

        private string _fileName;
        /// <summary>
        /// Setting this also retitles the window: null or empty shows a fixed placeholder title,
        /// anything else shows the name itself.
        /// </summary>
        private string mFileName
        {
            get { return _fileName; }
            set
            {
                _fileName = value;
                if(string.IsNullOrEmpty(value))
                {
                    this.Text = "未命名";
                }
                else
                {
                    this.Text = value;
                }
            }
        }

        /// <summary>
        /// Popup menu created once in the constructor and refilled by CS_popMenu, so it must exist
        /// before any script asks for a menu.
        /// </summary>
        private ContextMenuStrip menuStrip;

        private IContainer components;
        private MenuStrip mMenuStrip;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem openToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripMenuItem saveAsToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private Timer mTimer;
        private ToolStripMenuItem newToolStripMenuItem;
        private SplitContainer splitContainer2;
        private SplitContainer splitContainer1;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem menuExit;
        private ToolStripMenuItem EditToolStripMenuItem;
        private ToolStripMenuItem SettingToolStripMenuItem;
        private SplitContainer splitContainer3;
        private ToolStripMenuItem MaterialToolStripMenuItem;
        private PrintDialog printDialog1;
        private ToolStripMenuItem CurveToolStripMenuItem;
        private ComboBox mComboBoxCurveType;
        private MultiSelectTreeview.MultiSelectTreeview mTree;
        private TimeBeam.Timeline mTimeline;
        private StatusStrip mStatusStrip;
        private ToolStripStatusLabel MousePosition;
        private PropertyGrid mPropertyGrid;
        private ToolStripMenuItem ToolStripMenuItemAnimationClip;
        private SplitContainer splitContainer4;
        private ToolStripButton mPlayToolStripButton;
        private ToolStripButton mStopToolStripButton;
        private ToolStripButton toolStripButton1;
        private ToolStripComboBox toolStripCameraType;
        private ToolStripButton AlignLeft;
        private ToolStripButton AlignCenter;
        private ToolStripButton AlignRight;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton AlignTop;
        private ToolStripButton AlignMiddle;
        private ToolStripButton AlignBottom;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton SameWidth;
        private ToolStripButton SameHeight;
        private ToolStripButton SameSize;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton SameHorzSpace;
        private ToolStripButton AddHorzSpace;
        private ToolStripButton SubHorzSpace;
        private ToolStripButton NoHorzSpace;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton SameVertSpace;
        private ToolStripButton AddVertSpace;
        private ToolStripButton SubVertSpace;
        private ToolStripButton NoVertSpace;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripButton HorzCenter;
        private ToolStripButton VertCenter;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripButton MoveUp;
        private ToolStripButton MoveDown;
        private ToolStripButton MoveTop;
        private ToolStripButton MoveBottom;
        private ToolStripSeparator toolStripSeparator8;
        private EditorView mEditorPanel;
        private ToolStrip toolStrip1;
        private ImageList imageListTreeItem;
        private ToolStripMenuItem PauseToolStripMenuItem;
        private ToolStripMenuItem 资源管理器ToolStripMenuItem;
        private ToolStripMenuItem uI资源ToolStripMenuItem;
        private ToolStripMenuItem 导出游戏所有资源ToolStripMenuItem;

        /// <summary>
        /// InitializeComponent runs before the menu is created, and the menu exists before anything
        /// can call CS_popMenu.
        /// </summary>
        public EditorForm(string[] args)
        {
            mArgs = args;
            InitializeComponent();
            menuStrip = new ContextMenuStrip();
        }

        #region Plugins
        /// <summary>
        /// Adds one instance of each editor type, seven in all, through addPlugin.
        /// </summary>
        private void registerAllPlugins()
        {
            addPlugin(new EffectEditorPlugin());
            addPlugin(new ModelEditorPlugin());
            addPlugin(new SoundEditorPlugin());
            addPlugin(new CombineEffectEditorPlugin());
            addPlugin(new SceneEditorPlugin());
            addPlugin(new UIEditorPlugin());
            addPlugin(new UIResourcePreviewPlugin());
        }

        /// <summary>
        /// Returns the first plugin, in dictionary enumeration order, that reports an open file;
        /// with two open, which one wins follows that order, and with none open the result is null.
        /// </summary>
        public IPlugin getCurrentPlugin()
        {
            foreach (var item in mPlugins)
            {
                if (item.Value.isFileOpened())
                {
                    return item.Value;
                }
            }
            return null;
        }
        #endregion

        #region CS Calls

        /// <summary>
        /// ModifierKeys is a flags value, so Shift plus Control arrives in Lua as one int with both
        /// bits set.
        /// </summary>
        public int CS_getModifierKeys()
        {
            return (int)ModifierKeys;
        }

        /// <summary>
        /// Each entry of nodes needs a text field for the label and a callable func field;
        /// pointTable needs x and y in the main view's client coordinates.
        /// </summary>
        public void CS_popMenu(LuaTable nodes, LuaTable pointTable)
        {
            // Without clearing, items from earlier popups would pile up in the shared menu.
            menuStrip.Items.Clear();
            dynamic luaObj = LuaTableDynamic.createLuaDynamic(nodes);
            foreach (var item in luaObj)
            {
                // A local per node keeps each click handler bound to its own entry's func.
                dynamic curItem = item;
                ToolStripItem menuItem = new ToolStripButton(curItem.text);
                menuItem.Click += (object s, EventArgs e) =>
                {
                    curItem.func();
                };
                this.menuStrip.Items.Add(menuItem);
            }

            dynamic pointObj = LuaTableDynamic.createLuaDynamic(pointTable);
            EditorView mainView = EditorUI.Singleton.mainView;
            // Script coordinates are cast to int, so x = 10.7 becomes 10, then mapped from view
            // space to screen space where Show expects them.
            Point screenPoint = mainView.PointToScreen(new Point((int)pointObj.x, (int)pointObj.y));
            this.menuStrip.Show(screenPoint);
        }
        #endregion
    }
}
