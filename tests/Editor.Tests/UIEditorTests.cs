/*
 * Tests of the UI plugin, each run inside the editor's form through EditorApp.Run. Select sets the
 * multi-select tree's SelectedNodes and then fires its protected OnAfterSelect, so the grid
 * follows the last entry named. Create builds on Select: it picks a typed entry of the tree's
 * context menu and returns the Lua object that ends up selected. Grid rows are named by
 * slash-separated label paths and reached either through the grid's own GridItems (InGrid, Child)
 * or, with a leading "~", through the property descriptors behind them (Behind). Geometry is read
 * from engine objects through dynamic Lua calls, and SaveAs and Open stand in for the file dialogs
 * by calling saveFile and openFile and setting mFileName.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Editor;
using Xunit;

namespace Editor.Tests
{
    /// <summary>
    /// The UI plugin (界面, .ui): documents, every widget type with its grid properties, the 23
    /// alignment buttons, the UI resource preview and the resource export, driven through the
    /// shown EditorForm.
    /// </summary>
    public class UIEditorTests
    {
        /// <summary>
        /// The Lua global table, read again on every access.
        /// </summary>
        static dynamic G { get { return EditorGlobal.Singleton.global; } }
        static MultiSelectTreeview.MultiSelectTreeview Tree { get { return EditorUI.Singleton.tree; } }
        static PropertyGrid Grid { get { return EditorUI.Singleton.propertyGrid; } }

        // File > New > 界面; returns the root.
        static dynamic NewUi()
        {
            var menu = EditorApp.Field<ToolStripMenuItem>("newToolStripMenuItem");
            // Single throws when the 界面 item is missing or appears twice; the editor's Root is
            // read after the click, so it belongs to the new document.
            menu.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "界面").PerformClick();
            return G.app.editor.Root;
        }

        static TreeNode Find(string name, TreeNodeCollection nodes = null)
        {
            // A depth-first, pre-order search; with duplicate texts the first match wins, and it
            // returns null when nothing matches.
            foreach (TreeNode n in nodes ?? Tree.Nodes)
            {
                var found = n.Text == name ? n : Find(name, n.Nodes);
                if (found != null) return found;
            }
            return null;
        }

        // Selects tree entries as clicks (Ctrl+clicks after the first) do; the grid shows the last.
        static void Select(params string[] names)
        {
            var nodes = names.Select(n => Find(n, null)).ToList();
            // Setting SelectedNodes alone does not refresh the grid; OnAfterSelect, raised as a
            // mouse selection of the last node, does.
            Tree.SelectedNodes = nodes;
            typeof(MultiSelectTreeview.MultiSelectTreeview).GetMethod("OnAfterSelect", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Tree, new object[] { new TreeViewEventArgs(nodes.Last(), TreeViewAction.ByMouse) });
        }

        // The tree's context menu "创建<type>" on the entry named parent; returns the new node.
        static dynamic Create(string type, string parent = "root")
        {
            Select(parent);
            // Matches the menu item whose Tag is a Type of that name; after the click the selected
            // Lua object is the new node.
            Tree.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Tag is Type t && t.Name == type).PerformClick();
            return EditorGlobal.Singleton.getSelectLuaObject();
        }

        // A grid row by its labels, e.g. "字体设置/字号".
        static T InGrid<T>(string path, Func<GridItem, T> use)
        {
            // The walk starts at the grid's private root_grid_item field.
            var item = (GridItem)typeof(PropertyGrid).GetField("root_grid_item", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Grid);
            foreach (var label in path.Split('/'))
            {
                item = Child(item, label);
                // A label that does not resolve fails the test, and the message carries the whole
                // path.
                Assert.True(item != null, "no grid row " + path);
            }
            return use(item);
        }

        static GridItem Child(GridItem item, string label)
        {
            foreach (GridItem c in item.GridItems)
            {
                // Categories are searched through, not matched themselves, so a label finds the
                // first row of that name in any category.
                var found = c.GridItemType == GridItemType.Category ? Child(c, label) : c.Label == label ? c : null;
                if (found != null) return found;
            }
            return null;
        }

        // Types text into a grid row and commits it, as the grid's edit box does. A path starting
        // with "~" names a row Mono's grid does not show (its category is named like one of its
        // rows: 文本, 布局, 背景图, 子控件布局); the code behind it is driven instead: the row's
        // property descriptor, with the text converted by the row's converter.
        static void SetGrid(string path, string text)
        {
            if (path.StartsWith("~"))
            {
                // The text goes through the descriptor's converter, as the grid would convert it,
                // and the result is written straight to the owner.
                Behind(path, (pd, owner) => { pd.SetValue(owner, pd.Converter.ConvertFromString(text)); return 0; });
                return;
            }
            InGrid(path, item =>
            {
                var args = new object[] { text, null };
                // This looks up the SetValue(object, out string) overload by its signature; it
                // returns false and puts the error text in args[1], which the assert shows.
                var set = item.GetType().GetMethod("SetValue", new[] { typeof(object), typeof(string).MakeByRefType() });
                Assert.True((bool)set.Invoke(item, args), path + ": " + args[1]);
                return 0;
            });
        }

        static string GridText(string path)
        {
            if (path.StartsWith("~"))
                return Behind(path, (pd, owner) => pd.Converter.ConvertToString(pd.GetValue(owner)));
            // ValueText is the text the grid displays for the row.
            return InGrid(path, item => (string)item.GetType().GetProperty("ValueText").GetValue(item));
        }

        static T Behind<T>(string path, Func<PropertyDescriptor, object, T> use)
        {
            object owner = Grid.SelectedObject;
            PropertyDescriptor pd = null;
            foreach (var label in path.Substring(1).Split('/'))
            {
                // For "~a/b": a is looked up on the selected object, then owner becomes a's value,
                // and b is looked up on that; the last descriptor is used together with its owner.
                if (pd != null) owner = pd.GetValue(owner);
                pd = TypeDescriptor.GetProperties(owner)[label];
            }
            // With no labels after "~", pd stays null and use receives a null descriptor.
            return use(pd, owner);
        }

        // The code behind Save As's dialog, and behind Open's.
        static void SaveAs(string path)
        {
            EditorApp.Call("saveFile", path);
            // This sets mFileName as the dialog path would, so the Save menu item writes to path
            // afterwards.
            typeof(EditorForm).GetProperty("mFileName", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(EditorApp.Form, path);
        }

        static void Open(string path)
        {
            EditorApp.Call("openFile", path);
            typeof(EditorForm).GetProperty("mFileName", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(EditorApp.Form, path);
        }

        static string TempFile(string ext)
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ext);
        }

        static string[] Children(TreeNode entry)
        {
            return entry.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        }

        static List<string> Names(dynamic node)
        {
            var names = new List<string>();
            // The engine's children, in engine order, by getName; J30 compares this order with the
            // tree's.
            foreach (var c in node.getChildren()) names.Add((string)c.getName());
            return names;
        }

        static void Click(string button)
        {
            // A toolbar button of the form, found through its field name.
            EditorApp.Field<ToolStripButton>(button).PerformClick();
        }

        static void Place(object o, double x, double y, double w, double h)
        {
            dynamic n = o;
            // The position and size are set through the engine's cc.p and cc.size constructors.
            n.setPosition(G.cc.p.Call(x, y));
            n.setSize(G.cc.size.Call(w, h));
        }

        // A widget's box (left, bottom, right, top) from the engine object, under the root.
        static double[] Box(object o)
        {
            dynamic n = o;
            double w = n.getSize().width, h = n.getSize().height;
            // With anchor x 0.5, a widget of width 100 at x 100 spans 50 to 150; the bottom is
            // worked out the same way from y.
            double l = (double)n.getPositionX() - (double)n.getAnchorPoint().x * w;
            double b = (double)n.getPositionY() - (double)n.getAnchorPoint().y * h;
            return new[] { l, b, l + w, b + h };
        }

        static double[] Size(object o)
        {
            dynamic n = o;
            return new double[] { n.getSize().width, n.getSize().height };
        }

        // Three widgets of different sizes and anchors, selected A, B, C in that order.
        static object[] ThreeSelected()
        {
            NewUi();
            dynamic a = Create("Button"), b = Create("ImageView"), c = Create("Text");
            Place(a, 100, 100, 100, 100);
            Place(b, 300, 250, 50, 20);
            ((dynamic)b).setAnchorPoint(G.cc.p.Call(0, 0));
            Place(c, 500, 400, 80, 60);
            // The order matters: A is selected first and is the reference that the alignment and
            // size buttons use.
            Select("Button1", "ImageView1", "Text1");
            return new object[] { a, b, c };
        }

        [Fact]
        public void J7_NewUiDocumentShowsItsRootLayoutInTreeAndGrid()
        {
            EditorApp.Run(f =>
            {
                NewUi();
                Assert.Equal("UIEditor", (string)G.app.editor.ClassName);
                Assert.Equal("root", Tree.Nodes[0].Text);
                Assert.IsType<Editor.Plugins.NodeEditor.Widgets.Layout>(Grid.SelectedObject);
                // A new root layout is 960 by 640.
                Assert.Equal("960, 640", GridText("尺寸"));
            });
        }

        [Fact]
        public void J8_OpenUiDocumentActivatesTheUiEditorWithItsTree()
        {
            var path = TempFile(".ui");
            EditorApp.Run(f =>
            {
                NewUi();
                Create("Button");
                // Text1 goes under Button1, so the reopened tree must keep the nesting.
                Create("Text", "Button1");
                SaveAs(path);
                // A fresh document before Open, so the checks cannot pass against the document
                // that is still open.
                NewUi();
                Open(path);
                Assert.Equal("UIEditor", (string)G.app.editor.ClassName);
                Assert.Equal(new[] { "Button1" }, Children(Tree.Nodes[0]));
                Assert.Equal(new[] { "Text1" }, Children(Find("Button1")));
            });
        }

        [Fact]
        public void J9_SaveWritesTheOpenedDocument()
        {
            var path = TempFile(".ui");
            EditorApp.Run(f =>
            {
                NewUi();
                SaveAs(path);
                // Open sets mFileName, so the Save menu item further down writes to path.
                Open(path);
                Create("Slider");
                // The Slider is added after Open, so only this save can have written it.
                EditorApp.Field<ToolStripMenuItem>("saveToolStripMenuItem").PerformClick();
                NewUi();
                Open(path);
                Assert.Equal(new[] { "Slider1" }, Children(Tree.Nodes[0]));
            });
        }

        [Fact]
        public void J10_SaveAsWritesANewFileThatOpensWithTheEdits()
        {
            var path = TempFile(".ui");
            EditorApp.Run(f =>
            {
                NewUi();
                Create("Text");
                // The grid takes a size as "width, height".
                SetGrid("尺寸", "300, 40");
                SaveAs(path);
                NewUi();
                Open(path);
                Select("Text1");
                Assert.Equal("300, 40", GridText("尺寸"));
            });
        }

        // Every node type of the UI plugin.
        static readonly string[] AllTypes =
        {
            "Layout", "GridLine", "Button", "EffectButton", "Text", "CheckBox", "ImageView", "Scaler", "LoadingBar",
            "PageView", "ScrollView", "Slider", "TextBMFont", "TextField", "ListView", "HtmlCtrl", "WidgetFile",
            "UIEffectNode", "SoundSourceNode", "Billboard2DNode", "Billboard3DNode", "CustomCameraNode",
        };

        [Fact]
        public void J38_EveryTypeOfTheUiPluginIsCreatedUnderTheSelectedNode()
        {
            EditorApp.Run(f =>
            {
                NewUi();
                foreach (var type in AllTypes)
                {
                    // Create reselects root each time, so every widget goes directly under it.
                    dynamic n = Create(type);
                    Assert.Equal(type, (string)n.ClassName);
                    Assert.True((bool)n.getParent().EqualsObject(G.app.editor.Root));
                    // The tree selection moves to the new entry, named after its type with the
                    // suffix 1.
                    Assert.Equal(type + "1", Tree.SelectedNode.Text);
                }
                // The root's children keep their creation order.
                Assert.Equal(AllTypes.Select(t => t + "1"), Children(Tree.Nodes[0]));
            });
        }

        // type -> grid rows edited (path, text typed); each reads back as typed.
        static readonly Dictionary<string, string[]> Edits = new Dictionary<string, string[]>
        {
            { "Layout", new[] { "~子控件布局", "线性纵向", "颜色类型", "渐变色", "剪裁", "True", "~背景图/图片文件", "ui/bg.png" } },
            { "GridLine", new[] { "背景色透明度", "100", "~九宫格参数", "1, 2, 3, 4" } },
            { "Button", new[] { "~文本", "确定", "~字体设置/字号", "30", "~按下效果设置/缩放效果/启用", "True", "正常状态/图片文件", "ui/n.png" } },
            { "EffectButton", new[] { "EffectFile", "e/a.effect", "正常状态动画", "idle", "淡出动画", "out", "~文本", "go" } },
            { "Text", new[] { "~文本", "hello", "~水平对齐", "RIGHT", "~对白效果/Active", "True", "~字体设置/文字间距", "2, 3" } },
            { "CheckBox", new[] { "选中效果", "True", "标识图选中/图片文件", "ui/x.png" } },
            { "ImageView", new[] { "边框左厚度", "3", "启用九宫格", "True", "图片文件/图片文件", "ui/i.png" } },
            { "Scaler", new[] { "缩放方式", "缩放到屏幕大小" } },
            { "LoadingBar", new[] { "进度", "40", "类型", "LoadingBarTypeRight" } },
            { "PageView", new[] { "~背景跟随子元素", "True" } },
            { "ScrollView", new[] { "滑动方向", "水平滑动", "开启回弹", "True", "滑动区域", "300, 500" } },
            { "Slider", new[] { "滑动进度", "70", "内部进度条/图片文件", "ui/p.png" } },
            { "TextBMFont", new[] { "FNT字体文件", "fonts/a.fnt", "文本", "123" } },
            { "TextField", new[] { "占位文本", "name", "~长度限制", "True", "~长度", "8", "密码字符", "#" } },
            { "ListView", new[] { "~子控件间隔", "5", "~子控件布局", "LISTVIEW_GRAVITY_BOTTOM" } },
            { "HtmlCtrl", new[] { "HTML文本", "<b>x</b>", "LayoutWidth", "200" } },
            { "WidgetFile", new[] { "UI文件", "ui/b.ui", "位置", "10 , 20", "尺寸", "120, 80", "水平翻转", "True" } },
            { "UIEffectNode", new[] { "~EffectFile", "e/b.effect" } },
            { "CustomCameraNode", new[] { "相机广角", "45", "球面坐标半径", "20" } },
        };

        [Fact]
        public void J37_WidgetPropertiesEditedInTheGridAreSavedAndReadBack()
        {
            var path = TempFile(".ui");
            EditorApp.Run(f =>
            {
                NewUi();
                // Each value array holds pairs: the row path at even indexes and the text to type
                // at odd ones.
                foreach (var e in Edits)
                {
                    Create(e.Key);
                    for (int i = 0; i < e.Value.Length; i += 2)
                    {
                        SetGrid(e.Value[i], e.Value[i + 1]);
                        // Every edit is read back at once, so a converter that changes the text
                        // fails here, before saving.
                        Assert.Equal(e.Value[i + 1], GridText(e.Value[i]));
                    }
                }
                SaveAs(path);
                NewUi();
                Open(path);
                foreach (var e in Edits)
                {
                    // After reopening, each widget is found by the name it was given when created.
                    Select(e.Key + "1");
                    for (int i = 0; i < e.Value.Length; i += 2)
                    {
                        Assert.Equal(e.Value[i + 1], GridText(e.Value[i]));
                    }
                }
                // The grid tells of an edit of a row whose old value was null (as 布局 is before a
                // layout parameter is set).
                Select("Text1");
                // Raises the grid's change event with a null old value for the 尺寸 row; the test
                // passes only if the handler does not throw.
                InGrid("尺寸", item => EditorApp.Invoke(Grid, "OnPropertyValueChanged", new PropertyValueChangedEventArgs(item, null)));
            });
        }

        [Fact]
        public void J26_EdgeButtonsAlignTheSelectedWidgetsToTheFirst()
        {
            EditorApp.Run(f =>
            {
                var w = ThreeSelected();
                // Each button is paired with the edge or centre line that it must make equal to
                // A's.
                var checks = new (string, Func<double[], double>)[]
                {
                    ("AlignLeft", b => b[0]), ("AlignRight", b => b[2]), ("AlignCenter", b => (b[0] + b[2]) / 2),
                    ("AlignTop", b => b[3]), ("AlignBottom", b => b[1]), ("AlignMiddle", b => (b[1] + b[3]) / 2),
                };
                foreach (var (button, edge) in checks)
                {
                    // The reference is read from A before every click; all three boxes must then
                    // match it to 6 decimals.
                    var reference = edge(Box(w[0]));
                    Click(button);
                    Assert.All(w, n => Assert.Equal(reference, edge(Box(n)), 6));
                }
                // The selection still ends on C, the last widget selected.
                Assert.True((bool)((dynamic)w[2]).EqualsObject(EditorGlobal.Singleton.getSelectLuaObject()));
            });
        }

        [Fact]
        public void J27_SizeButtonsGiveTheFirstWidgetsWidthAndHeight()
        {
            EditorApp.Run(f =>
            {
                var w = ThreeSelected();
                Click("SameWidth");
                // SameWidth copies A's width of 100 and leaves the heights at 100, 20 and 60.
                Assert.Equal(new[] { 100.0, 100.0, 100.0 }, w.Select(n => Size(n)[0]));
                Assert.Equal(new[] { 100.0, 20.0, 60.0 }, w.Select(n => Size(n)[1]));
                Click("SameHeight");
                Assert.Equal(new[] { 100.0, 100.0, 100.0 }, w.Select(n => Size(n)[1]));
                // B and C are resized first, so SameSize has to change both their dimensions.
                Place(w[1], 300, 250, 10, 10);
                Place(w[2], 500, 400, 30, 40);
                Click("SameSize");
                Assert.All(w, n => Assert.Equal(new[] { 100.0, 100.0 }, Size(n)));
            });
        }

        // The gaps between the widgets in order along the axis.
        static double[] Gaps(object[] w, bool vertical)
        {
            // Horizontally, boxes are ordered by their left edge; vertically, by their top edge in
            // descending order, so the highest comes first.
            var boxes = w.Select(n => Box(n)).OrderBy(b => vertical ? -b[3] : b[0]).ToArray();
            // Each gap is the next box's left minus the previous box's right, or the previous
            // bottom minus the next top; boxes spanning 50–150 and 300–350 give a gap of 150.
            return boxes.Skip(1).Select((b, i) => vertical ? boxes[i][1] - b[3] : b[0] - boxes[i][2]).ToArray();
        }

        [Fact]
        public void J28_SpacingButtonsEqualiseWidenNarrowAndCloseTheGaps()
        {
            EditorApp.Run(f =>
            {
                var w = ThreeSelected();
                foreach (var axis in new[] { "Horz", "Vert" })
                {
                    bool vertical = axis == "Vert";
                    var first = Box(w[0]);
                    Click("Same" + axis + "Space");
                    var gaps = Gaps(w, vertical);
                    // The Same button evens the two gaps and must leave A where it was.
                    Assert.Equal(gaps[0], gaps[1], 6);
                    Assert.Equal(first, Box(w[0]));
                    Click("Add" + axis + "Space");
                    // Add widens each gap by 1, Sub takes the 1 away again, and No closes both
                    // gaps to 0.
                    Assert.Equal(gaps.Select(g => g + 1), Gaps(w, vertical));
                    Click("Sub" + axis + "Space");
                    Assert.Equal(gaps, Gaps(w, vertical));
                    Click("No" + axis + "Space");
                    Assert.Equal(new[] { 0.0, 0.0 }, Gaps(w, vertical));
                }
            });
        }

        [Fact]
        public void J29_CentreButtonsCentreTheSelectionInItsParent()
        {
            EditorApp.Run(f =>
            {
                var w = ThreeSelected();
                // The distance between A's and B's left edges, which centring must keep, since the
                // whole group moves.
                var apart = Box(w[1])[0] - Box(w[0])[0];
                Click("HorzCenter");
                // 480 and 320 are half of the root's 960 by 640.
                Assert.Equal(480, (w.Min(n => Box(n)[0]) + w.Max(n => Box(n)[2])) / 2, 6);
                Click("VertCenter");
                Assert.Equal(320, (w.Min(n => Box(n)[1]) + w.Max(n => Box(n)[3])) / 2, 6);
                Assert.Equal(apart, Box(w[1])[0] - Box(w[0])[0], 6);
            });
        }

        [Fact]
        public void J30_OrderButtonsMoveTheSelectionAmongItsSiblingsInEngineAndTree()
        {
            EditorApp.Run(f =>
            {
                dynamic root = NewUi();
                // The siblings start in creation order: Layout1, Button1, Text1, Slider1.
                foreach (var t in new[] { "Layout", "Button", "Text", "Slider" }) Create(t);
                Select("Button1", "Text1");
                // The selected pair moves as one block: up by one place, down by one, to the end,
                // then to the start.
                var steps = new[]
                {
                    ("MoveUp", "Button1 Text1 Layout1 Slider1"), ("MoveDown", "Layout1 Button1 Text1 Slider1"),
                    ("MoveBottom", "Layout1 Slider1 Button1 Text1"), ("MoveTop", "Button1 Text1 Layout1 Slider1"),
                };
                foreach (var (button, order) in steps)
                {
                    Click(button);
                    // The engine order, the tree order and the selection must all agree after each
                    // move.
                    Assert.Equal(order, string.Join(" ", Names(root)));
                    Assert.Equal(order, string.Join(" ", Children(Tree.Nodes[0])));
                    Assert.Equal(new[] { "Button1", "Text1" }, Tree.SelectedNodes.Select(n => n.Text));
                }
            });
        }

        [Fact]
        public void AlignmentIsUndoneAndRedoneAsOneCommand()
        {
            EditorApp.Run(f =>
            {
                var w = ThreeSelected();
                var before = w.Select(n => Box(n)).ToArray();
                Click("AlignLeft");
                var after = w.Select(n => Box(n)).ToArray();
                // A single undo restores all three boxes, and a single redo puts back the aligned
                // ones.
                G.app.undoRedoManager.undo();
                Assert.Equal(before, w.Select(n => Box(n)).ToArray());
                G.app.undoRedoManager.redo();
                Assert.Equal(after, w.Select(n => Box(n)).ToArray());
            });
        }

        [Fact]
        public void AlignmentNeedsTwoWidgetsAndOrderNeedsAnUnselectedNeighbour()
        {
            EditorApp.Run(f =>
            {
                var w = ThreeSelected();
                var before = Box(w[1]);
                // With one widget selected, the alignment and size buttons must leave it
                // unchanged.
                Select("ImageView1");
                Click("AlignLeft");
                Click("SameSize");
                Assert.Equal(before, Box(w[1]));
                Select("Button1");
                // Button1 is the first child, so MoveUp has no neighbour to pass.
                Click("MoveUp");
                Select("Button1", "ImageView1", "Text1");
                // With every child selected, MoveBottom has no unselected neighbour, and the order
                // stays as it was.
                Click("MoveBottom");
                Assert.Equal(new[] { "Button1", "ImageView1", "Text1" }, Children(Tree.Nodes[0]));
            });
        }

        [Fact]
        public void PercentPositionAndSizeFollowTheParentsSize()
        {
            EditorApp.Run(f =>
            {
                NewUi();
                Create("Layout");
                Create("Button", "Layout1");
                // Percent position 50, 25 and percent size 50, 10 inside Layout1.
                SetGrid("位置类型", "百分比位置");
                SetGrid("位置", "50 , 25");
                SetGrid("尺寸类型", "百分比尺寸");
                SetGrid("尺寸", "50, 10");
                Select("Layout1");
                // Resizing the parent to 400 x 200 must move the child: 50% and 25% give 200 and
                // 50, and 50% and 10% give a size of 200 and 20.
                SetGrid("尺寸", "400, 200");
                Select("Button1");
                Assert.Equal("50 , 25", GridText("位置"));
                dynamic button = EditorGlobal.Singleton.getSelectLuaObject();
                // Values are rounded to 3 decimals before they are compared.
                Assert.Equal(new[] { 200.0, 50.0, 200.0, 20.0 },
                    new double[] { button.getPositionX(), button.getPositionY(), button.getSize().width, button.getSize().height }.Select(v => Math.Round(v, 3)));
            });
        }

        [Fact]
        public void ALayoutParameterAssignedToAWidgetReachesTheEngine()
        {
            EditorApp.Run(f =>
            {
                NewUi();
                Create("Layout");
                // Layout1 gets a vertical linear layout, so its children get layout parameters.
                SetGrid("~子控件布局", "线性纵向");
                Create("Button", "Layout1");
                SetGrid("~布局/左边距", "5");
                // Button1's layout parameter object, read with its left margin already set to 5.
                object param = Behind("~布局", (pd, owner) => pd.GetValue(owner));
                Create("Text", "Layout1");
                // That object is assigned to Text1 through its descriptor; Text1's left margin
                // must then read 5.
                Behind("~布局", (pd, owner) => { pd.SetValue(owner, param); return 0; });
                Assert.Equal("5", GridText("~布局/左边距"));
            });
        }

        [Fact]
        public void AnEffectFileSetWhilePlayingRestartsTheButtonsEffect()
        {
            EditorApp.Run(f =>
            {
                NewUi();
                dynamic button = Create("EffectButton");
                // The first toolbar item is clicked before the effect file is set; afterwards the
                // effect instance's Starts counter must be exactly 1.
                EditorUI.Singleton.toolStrip.Items[0].PerformClick();
                SetGrid("EffectFile", "e/a.effect");
                Assert.Equal(1.0, (double)button.getEffectNode().getEffectInstance().Starts);
            });
        }

        [Fact]
        public void ImagesAndPlistFramesSizeTheirWidgetAndThePlistIsKeptWithTheDocument()
        {
            var plist = TempFile(".plist");
            var path = TempFile(".ui");
            // Two frames in the {{x,y},{w,h}} form: a.png measures 32 x 16 at the origin, and
            // b.png measures 8 x 8.
            File.WriteAllText(plist, "<plist><dict><key>frames</key><dict>"
                + "<key>a.png</key><dict><key>frame</key><string>{{0,0},{32,16}}</string></dict>"
                + "<key>b.png</key><dict><key>frame</key><string>{{32,0},{8,8}}</string></dict>"
                + "</dict><key>metadata</key><dict><key>format</key><integer>2</integer></dict></dict></plist>");
            EditorApp.Run(f =>
            {
                NewUi();
                Create("ImageView");
                // Auto size is switched on first, so picking frame a.png resizes the widget to 32,
                // 16.
                SetGrid("自动尺寸", "True");
                SetGrid("~图片文件/图片集", plist);
                SetGrid("图片文件/PList图片", "a.png");
                Assert.Equal("32, 16", GridText("尺寸"));
                SaveAs(path);
                NewUi();
                Open(path);
                var files = new List<string>();
                // The document's SpriteFrameFiles must list the plist path exactly once after
                // reopening.
                foreach (var file in G.app.editor.Root.SpriteFrameFiles) files.Add((string)file);
                Assert.Equal(new[] { plist }, files);
                Select("ImageView1");
                Assert.Equal(plist, GridText("~图片文件/图片集"));
                Assert.Equal("a.png", GridText("图片文件/PList图片"));

                // An image file picked with "..." is kept relative to the program's folder, where it starts.
                string png = Path.Combine(ResFolder(), "i.png");
                // Ensures exactly one trailing separator, so the relative path is worked out
                // against the folder itself.
                string folder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                Directory.CreateDirectory(Path.GetDirectoryName(png));
                using (var image = new Bitmap(20, 10))
                    image.Save(png, ImageFormat.Png);
                Create("ImageView");
                SetGrid("自动尺寸", "True");
                SetGrid("图片文件/图片文件", UIFilenameEditor.GetRelativePath(folder, png));
                // Auto size takes the image's pixel size.
                Assert.Equal("20, 10", GridText("尺寸"));
            });
        }

        // A folder under the program's res folder (what the UI资源 and export jobs work on).
        static string ResFolder()
        {
            // A unique folder under res in the current directory; the callers delete it in
            // finally.
            return Path.Combine(Directory.GetCurrentDirectory(), "res", Guid.NewGuid().ToString("N"));
        }

        [Fact]
        public void J17_UiResourcePreviewListsTheFoldersUiFilesAndShowsTheClickedRoot()
        {
            var folder = ResFolder();
            try
            {
                // a.ui goes in a subfolder and b.ui at the top, so listing both shows that
                // subfolders are searched.
                Directory.CreateDirectory(Path.Combine(folder, "sub"));
                EditorApp.Run(f =>
                {
                    NewUi();
                    Create("Button");
                    SaveAs(Path.Combine(folder, "sub", "a.ui"));
                    Create("Text");
                    // b.ui is saved from the same document after Text1 is added, so it holds
                    // Button1 and Text1.
                    SaveAs(Path.Combine(folder, "b.ui"));
                    // A non-.ui file that must not be listed.
                    File.WriteAllText(Path.Combine(folder, "note.txt"), "not ui");

                    // The code behind 资源管理器 > UI资源's folder dialog.
                    EditorApp.Call("closeAllPlugin");
                    // The UI资源 plugin is taken from mPlugins and started by hand, after every
                    // plugin has been closed.
                    var preview = EditorApp.Field<Dictionary<string, IPlugin>>("mPlugins")["UI资源"];
                    preview.init();
                    preview.openFile(folder);

                    // Each listed entry's Tag holds the file path.
                    var files = Tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => (string)n.Tag).ToList();
                    Assert.Equal(2, files.Count);
                    Assert.All(files, p => Assert.EndsWith(".ui", p));
                    foreach (var (file, children) in new[] { ("a.ui", new[] { "Button1" }), ("b.ui", new[] { "Button1", "Text1" }) })
                    {
                        // Selecting an entry loads that file into the preview editor.
                        Tree.SelectedNode = Tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => ((string)n.Tag).EndsWith(file));
                        Assert.Equal("UIPreviewEditor", (string)G.app.editor.ClassName);
                        var layout = Assert.IsType<Editor.Plugins.NodeEditor.Widgets.Layout>(Grid.SelectedObject);
                        // The grid's Layout wraps the preview editor's root, and that root is
                        // parented to the editor's _View.
                        Assert.True((bool)layout.mLuaObject.EqualsObject(G.app.editor.Root));
                        Assert.True((bool)G.app.editor.Root.getParent().EqualsObject(G.app.editor._View));
                        Assert.Equal(children, Names(G.app.editor.Root));
                    }
                    // Closing the folder takes the closed file's root out of the grid.
                    preview.closeFile();
                    // closeFile must clear the grid's selected object.
                    Assert.Null(Grid.SelectedObject);
                    preview.shutdown();
                    // After shutdown, a plain UI document is opened again before the Run ends.
                    NewUi();
                });
            }
            finally
            {
                // Deletes the res folder along with the .ui files that were saved into it.
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void J18_ExportWritesTheProgramsResourcesIntoTheChosenFolder()
        {
            var folder = ResFolder();
            var target = TempFile("");
            try
            {
                Directory.CreateDirectory(folder);
                EditorApp.Run(f =>
                {
                    NewUi();
                    Create("CheckBox");
                    SaveAs(Path.Combine(folder, "c.ui"));
                    // Seven bytes that must come out unchanged in the export.
                    File.WriteAllBytes(Path.Combine(folder, "i.png"), new byte[] { 137, 80, 78, 71, 0, 1, 2 });

                    // The code behind 资源管理器 > 导出游戏所有资源's folder dialog.
                    EditorGlobal.Singleton.app.exportAllRes(target);

                    // The export keeps the folder's own name under target.
                    var name = Path.GetFileName(folder);
                    Assert.Equal(new byte[] { 137, 80, 78, 71, 0, 1, 2 }, File.ReadAllBytes(Path.Combine(target, name, "i.png")));
                    // The exported .ui must open with its CheckBox1 child.
                    Open(Path.Combine(target, name, "c.ui"));
                    Assert.Equal(new[] { "CheckBox1" }, Children(Tree.Nodes[0]));
                });
            }
            finally
            {
                Directory.Delete(folder, true);
                // target exists only if the export created it.
                if (Directory.Exists(target)) Directory.Delete(target, true);
            }
        }
    }
}
