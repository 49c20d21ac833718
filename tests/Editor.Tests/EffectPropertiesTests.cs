/*
 * Drives effect documents in the running editor through its own menus, tree, property grid,
 * collection editors and dialogs, all on the form's UI thread. OnNewEffect opens a fresh effect
 * document, hands its plugin to a test's steps and closes the document afterwards. Tests add nodes
 * with AddNode and visit them with SelectEach, whose selection decides which grid object
 * getSelectPropertyObject returns. Walk reads, or changes and checks, every writable grid
 * property, keyed by dotted path. Dictionaries taken before a save and after the matching open are
 * then compared.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Editor.EditorCore;
using Editor.Plugins.NodeEditor.Nodes;
using Xunit;

namespace Editor.Tests
{
    /// <summary>
    /// Issue 6: the effect node types' properties in the grid, particle emitters and affectors, the
    /// colour dialog and the file-name picker, on effect documents made with the form's New menu.
    /// </summary>
    public class EffectPropertiesTests
    {
        /// <summary>
        /// DeclaredOnly keeps each lookup to a single class, so Member has to climb the base
        /// classes itself to find an inherited private field.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static object Field(object target, string name)
        {
            // Reads the field from the first class up the hierarchy that declares it, which
            // reaches private fields of base classes.
            return Member(target, t => t.GetField(name, Any)).GetValue(target);
        }

        /// <summary>
        /// Returns the first non-null result of find, starting from the runtime type and moving to
        /// base types. The member must exist somewhere in the chain: once the walk passes object,
        /// find is called with a null type.
        /// </summary>
        static T Member<T>(object target, Func<Type, T> find) where T : class
        {
            Type t = target.GetType();
            while (find(t) == null)
            {
                t = t.BaseType;
            }
            return find(t);
        }

        /// <summary>
        /// Goes through TypeDescriptor, so names are the display names the grid uses, such as "颜色",
        /// and custom type descriptors are honoured.
        /// </summary>
        static PropertyDescriptor Prop(object owner, string name)
        {
            return TypeDescriptor.GetProperties(owner)[name];
        }

        /// <summary>
        /// Files go to the system temp folder under a fixed prefix, so each run overwrites the
        /// previous run's file of the same name.
        /// </summary>
        static string Temp(string name)
        {
            return Path.Combine(Path.GetTempPath(), "issue6-" + name);
        }

        /// <summary>
        /// The scene tree whose selected node decides what getSelectPropertyObject returns.
        /// </summary>
        static MultiSelectTreeview.MultiSelectTreeview Tree { get { return EditorUI.Singleton.tree; } }

        /// <summary>
        /// Runs steps on a new effect document (文件/新建/光效) with the effect plugin, then closes
        /// the document, so that the timeline clock keeps no target for the form's timer.
        /// </summary>
        static void OnNewEffect(Action<object> steps)
        {
            // Steps run inside the UI thread's Invoke. An assertion failure still closes the
            // document through the finally block before EditorApp.Run rethrows it on the test
            // thread.
            EditorApp.Run(f =>
            {
                try
                {
                    steps(NewEffect());
                }
                finally
                {
                    EditorApp.Call("closeAllPlugin");
                }
            });
        }

        static object NewEffect()
        {
            // First throws if the New menu has no item with this text.
            ToolStripItem item = EditorApp.Field<ToolStripMenuItem>("newToolStripMenuItem").DropDownItems.Cast<ToolStripItem>().First(i => i.Text == "光效");
            item.PerformClick();
            // The menu item's Tag is the plugin that owns the new document, and the tests pass it
            // on to AddNode and EditorApp.Invoke.
            return item.Tag;
        }

        /// <summary>Adds a node of the registered type under the root, as the toolbar button does;
        /// returns the new node's grid object.</summary>
        static object AddNode(object plugin, Type type)
        {
            // Selecting the root first makes the new node a direct child of the root, which
            // SelectEach relies on when it visits only one level.
            Tree.SelectedNode = Tree.Nodes[0];
            EditorApp.Invoke(plugin, "addNodeByType", type);
            return EditorGlobal.Singleton.getSelectPropertyObject();
        }

        /// <summary>Selects each tree node (root first, then its children) and returns its grid object.</summary>
        static IEnumerable<object> SelectEach()
        {
            // The node list is copied before iterating, so changing the selection while yielding
            // cannot disturb it. The method is lazy: each node is selected only when the caller
            // asks for the next item, so a Select over it walks each grid object while its node is
            // still selected.
            foreach (TreeNode tn in new[] { Tree.Nodes[0] }.Concat(Tree.Nodes[0].Nodes.Cast<TreeNode>()).ToList())
            {
                Tree.SelectedNode = tn;
                yield return EditorGlobal.Singleton.getSelectPropertyObject();
            }
        }

        /// <summary>
        /// Walks the properties the grid shows below owner, into the objects it expands. With change,
        /// each writable one is set to a changed value typed as its converter's text, and must read
        /// back as that text. Returns path -> text of every writable property. Materials are left to
        /// the material editor.
        /// </summary>
        static Dictionary<string, string> Walk(object owner, IEnumerable props, bool change, string path = "", Dictionary<string, string> texts = null)
        {
            texts = texts ?? new Dictionary<string, string>();
            foreach (PropertyDescriptor pd in props)
            {
                // Skipping non-browsable properties keeps the walk to what the grid would show.
                if (!pd.IsBrowsable || pd.PropertyType.Namespace == "Editor.Plugins.MaterialEditor")
                {
                    continue;
                }
                object value = pd.GetValue(owner);
                TypeConverter converter = pd.Converter;
                // Only reference-type values whose converter exposes sub-properties are expanded.
                // Value types such as colours and vectors stay leaves and are changed through
                // Changed instead. This test comes before the read-only check, so a read-only
                // object property is still walked into.
                if (value != null && !pd.PropertyType.IsValueType && !(value is string) && converter.GetPropertiesSupported())
                {
                    // Nested keys get the parent name and a dot, e.g. "Renderer.Width", and share
                    // the one texts dictionary.
                    Walk(value, converter.GetProperties(value), change, path + pd.Name + ".", texts);
                    continue;
                }
                if (pd.IsReadOnly)
                {
                    continue;
                }
                // Values are compared as converter text, so two values count as equal when they
                // print the same.
                string text = converter.ConvertToString(value);
                if (change)
                {
                    string old = text;
                    // Going through text and back is the path the grid takes when a value is
                    // typed.
                    text = converter.ConvertToString(Changed(value));
                    pd.SetValue(owner, converter.ConvertFromString(text));
                    string now = converter.ConvertToString(pd.GetValue(owner));
                    // The property must read back exactly as typed and must really have changed. A
                    // converter that drops the change, or a value that Changed leaves equal, fails
                    // here with the path and the three texts.
                    Assert.True(now == text && text != old, path + pd.Name + ": " + old + " set to " + text + " reads " + now);
                }
                // With change on, the new text is recorded, so the dictionary can be compared with
                // one walked later without change.
                texts[path + pd.Name] = text;
            }
            return texts;
        }

        static object Changed(object v)
        {
            switch (v)
            {
                case float f: return f + 1.5f;
                case int i: return i + 1;
                case uint u: return u + 1;
                case bool b: return !b;
                case string s: return s + "x";
                // Every channel except alpha moves, e.g. (A255, R10, G200, B200) becomes (A255,
                // R245, G8, B72), wrapping with % 256.
                case Color c: return Color.FromArgb(c.A, 255 - c.R, (c.G + 64) % 256, (c.B + 128) % 256);
                case Enum e:
                    Array all = Enum.GetValues(e.GetType());
                    // Steps to the next declared value and wraps the last back to the first. An
                    // enum with a single value maps to itself and would fail Walk's assertion.
                    return all.GetValue((Array.IndexOf(all, e) + 1) % all.Length);
            }
            // Vectors, points, sizes and ranges: each settable component of the boxed copy.
            foreach (PropertyInfo p in v.GetType().GetProperties().Where(p => p.CanWrite))
            {
                // v is boxed, so setting a component through reflection changes the box that is
                // returned. Each component is changed by the same rules, recursing into nested
                // structs.
                p.SetValue(v, Changed(p.GetValue(v)));
            }
            return v;
        }

        [Fact]
        public void J37_EveryEffectNodeTypesGridProperties_ChangeSaveAndReadBack()
        {
            string file = Temp("j37.effect");
            OnNewEffect(plugin =>
            {
                // The spherical camera node drives the view's camera: put it back afterwards.
                dynamic camera = EditorGlobal.Singleton.global.app.cameraController;
                // The camera's values are read through its dynamic indexer so the finally block
                // can write them back.
                var view = new[] { "distance", "yaw", "pitch", "fov", "tx", "tz" }.ToDictionary(k => k, k => (object)camera[k]);
                try
                {
                    var types = ((IDictionary)Field(plugin, "mNodeTypes")).Values.Cast<object>().Select(t => (Type)Field(t, "type")).ToList();
                    // The plugin's registry is expected to hold exactly ten node types, and one
                    // node of each is added.
                    Assert.Equal(10, types.Count);
                    foreach (Type t in types)
                    {
                        AddNode(plugin, t);
                    }

                    // Changes every property of the root and of each new node, keeping one text
                    // dictionary per node in tree order.
                    var changed = SelectEach().Select(o => Walk(o, TypeDescriptor.GetProperties(o), true)).ToList();
                    EditorApp.Call("saveFile", file);
                    // Reopening rebuilds the tree, and the second walk only reads, so each
                    // dictionary must equal its counterpart by position.
                    EditorApp.Call("openFile", file);
                    var read = SelectEach().Select(o => Walk(o, TypeDescriptor.GetProperties(o), false)).ToList();

                    // The count includes the root.
                    Assert.Equal(types.Count + 1, read.Count);
                    for (int i = 0; i < changed.Count; i++)
                    {
                        Assert.Equal(changed[i], read[i]);
                    }
                }
                finally
                {
                    foreach (var p in view)
                    {
                        camera[p.Key] = p.Value;
                    }
                }
            });
        }

        [Fact]
        public void J47_ParticleEmittersAndAffectors_AddEachTypeEditRemoveSaveAndReadBack()
        {
            string file = Temp("j47.effect");
            OnNewEffect(plugin =>
            {
                Type psType = typeof(EmitterCollection).Assembly.GetType("Editor.Plugins.NodeEditor.Nodes.ParticleSystemNode");
                object node = AddNode(plugin, psType);
                var editors = new CollectionEditor[] { new EmitterCollectionEditor(typeof(EmitterCollection)), new AffectorCollectionEditor(typeof(AffectCollection)) };
                string[] kinds = { "Emitter", "Affector" };
                var added = new List<Type[]>();
                for (int k = 0; k < 2; k++)
                {
                    // Every emitter or affector wrapper class is offered, and one of each is added.
                    Type[] offered = (Type[])EditorApp.Invoke(editors[k], "CreateNewItemTypes");
                    // The base class is looked up by name: "ParticleEmitter" or
                    // "ParticleAffector".
                    Type item = psType.Assembly.GetType("Editor.Plugins.NodeEditor.Nodes.Particle" + kinds[k]);
                    // A wrapper is a subclass that declares its own CreateLuaObject, and exactly
                    // those must be the types the editor offers. Names are sorted before
                    // comparing, because offer order is not fixed.
                    var wrappers = item.Assembly.GetTypes().Where(t => t.IsSubclassOf(item) && t.GetMethod("CreateLuaObject").DeclaringType == t);
                    Assert.Equal(wrappers.Select(t => t.Name).OrderBy(n => n), offered.Select(t => t.Name).OrderBy(n => n));
                    foreach (Type t in offered)
                    {
                        // Each type is added once, and the list check below expects the engine to
                        // keep them in offer order.
                        EditorApp.Invoke(editors[k], "CreateInstance", t);
                    }
                    added.Add(offered);
                }

                // The collections the grid shows are read from the engine's particle system.
                object ps = Prop(node, "ParticleSystem").GetValue(node);
                var lists = new[] { (IList)Prop(ps, "Emitters").GetValue(ps), (IList)Prop(ps, "Affectors").GetValue(ps) };
                Assert.Equal(added[0], lists[0].Cast<object>().Select(o => o.GetType()));
                Assert.Equal(added[1], lists[1].Cast<object>().Select(o => o.GetType()));
                // Only these three properties are changed here, so other particle-system settings
                // keep their defaults.
                var edited = TypeDescriptor.GetProperties(ps).Cast<PropertyDescriptor>().Where(p => p.Name == "Emitters" || p.Name == "Affectors" || p.Name == "Renderer");
                Walk(ps, edited, true);

                // Remove the first emitter and the first affector.
                for (int k = 0; k < 2; k++)
                {
                    // DestroyInstance gets the object at index 0 of each list, the first one
                    // added.
                    EditorApp.Invoke(editors[k], "DestroyInstance", lists[k][0]);
                }
                // The particle system is read again from the node, since the lists are read from
                // the engine and the earlier copies may be stale.
                ps = Prop(node, "ParticleSystem").GetValue(node);
                Assert.Equal(added[0].Skip(1), ((IList)Prop(ps, "Emitters").GetValue(ps)).Cast<object>().Select(o => o.GetType()));
                Assert.Equal(added[1].Skip(1), ((IList)Prop(ps, "Affectors").GetValue(ps)).Cast<object>().Select(o => o.GetType()));
                // The expected texts are taken after the edits and removals, and before saving.
                var expected = Walk(ps, TypeDescriptor.GetProperties(ps), false);

                EditorApp.Call("saveFile", file);
                EditorApp.Call("openFile", file);
                // Last forces the lazy walk through the whole tree, and leaves the particle system
                // node selected, the one child under the root.
                node = SelectEach().Last();
                ps = Prop(node, "ParticleSystem").GetValue(node);
                Assert.Equal(expected, Walk(ps, TypeDescriptor.GetProperties(ps), false));
            });
        }

        [Fact]
        public void J79_ColourDialog_BoxesAgree_OkKeepsTheColour_CancelRestoresIt()
        {
            OnNewEffect(plugin =>
            {
                object node = AddNode(plugin, typeof(Billboard2DNode));
                PropertyDescriptor colour = Prop(node, "颜色");
                var editor = (UITypeEditor)colour.GetEditor(typeof(UITypeEditor));
                Assert.IsType<CustomColorEditor>(editor);
                // GetEditStyle is called with a null context, so it must not depend on one.
                Assert.Equal(UITypeEditorEditStyle.Modal, editor.GetEditStyle(null));

                // What CustomColorEditor.EditValue does around ShowDialog, with the dialog's own handlers.
                Color picked = Color.Empty;
                // OK runs first, so during the Cancel pass old is the colour OK stored, and Cancel
                // must leave it unchanged.
                foreach (DialogResult result in new[] { DialogResult.OK, DialogResult.Cancel })
                {
                    Color old = (Color)colour.GetValue(node);
                    var dlg = new ColorValueEditorDialog();
                    dlg.RGBColor = new FColor(old);
                    // The dialog is never shown, so its Shown handler is called directly to fill
                    // the boxes from RGBColor.
                    EditorApp.Invoke(dlg, "ColorValueEditorDialog_Shown", dlg, EventArgs.Empty);
                    Func<string, TextBox> box = name => (TextBox)Field(dlg, name + "_textbox");
                    // Sets one box, fires its handler with Enter, then checks every box against
                    // the others: A, R, G and B against the hex text, H, S and V against the hex
                    // converted to HSV at two decimals, and RGBColor against A, R, G and B.
                    Action<string, string, string> type = (name, text, handler) =>
                    {
                        box(name).Text = text;
                        EditorApp.Invoke(dlg, handler, box(name), new KeyEventArgs(Keys.Enter));
                        Color rgba = Color.FromArgb(int.Parse(box("A").Text), int.Parse(box("R").Text), int.Parse(box("G").Text), int.Parse(box("B").Text));
                        FVector4 hsv = ColorHelper.convertRGBtoHSV(ColorHelper.convertHexStringtoRGB(box("HEX").Text));
                        Assert.Equal(rgba, ColorHelper.convertHexStringtoRGB(box("HEX").Text).toRGBA());
                        Assert.Equal(new[] { hsv.x, hsv.y, hsv.z }.Select(x => x.ToString("f2")), new[] { box("H").Text, box("S").Text, box("V").Text });
                        Assert.Equal(rgba, dlg.RGBColor.toRGBA());
                    };
                    type("HEX", "FF336699", "Hex_textbox_keydown");
                    type("G", ".", "RGBA_textbox_keydown"); // a lone point reads as 0
                    type("R", "200", "RGBA_textbox_keydown");
                    type("H", "", "HSV_textbox_keydown"); // and so does a cleared box
                    type("H", "120", "HSV_textbox_keydown");
                    type("V", "0.5", "HSV_textbox_keydown");
                    // Text that is no hex is refused.
                    box("HEX").Text = "#FF33669";
                    var check = new CancelEventArgs();
                    // The validating handler cancels on this text. Setting the text alone does not
                    // change RGBColor, so shown is still the last colour entered.
                    EditorApp.Invoke(dlg, "Hex_textbox_validating", box("HEX"), check);
                    Assert.True(check.Cancel);
                    Color shown = dlg.RGBColor.toRGBA();

                    dlg.DialogResult = result;
                    // FormClosing is what keeps the colour on OK and restores it on Cancel.
                    EditorApp.Invoke(dlg, "ColorValueEditorDialog_FormClosing", dlg, new FormClosingEventArgs(CloseReason.UserClosing, false));
                    Assert.Equal(result == DialogResult.OK ? shown : old, dlg.RGBColor.toRGBA());
                    if (result == DialogResult.OK)
                    {
                        colour.SetValue(node, dlg.RGBColor.toRGBA());
                        picked = shown;
                    }
                    dlg.Dispose();
                    // picked carries over from the OK pass, so after Cancel the node must still
                    // hold that colour.
                    Assert.Equal(picked, colour.GetValue(node));
                }
            });
        }

        [Fact]
        public void J77_FilePicker_StoresThePathRelativeToTheProgramFolder_RefusesOneOutside()
        {
            OnNewEffect(plugin =>
            {
                var node = (EffectFileNode)AddNode(plugin, typeof(EffectFileNode));
                PropertyDescriptor file = Prop(node, "EffectFile");
                var editor = (UIFilenameEditor)file.GetEditor(typeof(UITypeEditor));
                // The Context supplies the node and the property that the grid would pass to the
                // editor.
                Assert.Equal(UITypeEditorEditStyle.Modal, editor.GetEditStyle(new Context(node, file)));
                Assert.Contains("*.effect", ((UIFilenameEditor.FileDialogFilterAttribute)file.Attributes[typeof(UIFilenameEditor.FileDialogFilterAttribute)]).Filter);

                // What EditValue does with the file the dialog gives. The program's base folder
                // ends in a separator; the test host's does not.
                string folder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                // Expected result: the path relative to the folder, with forward slashes and the
                // space kept as is.
                string inside = UIFilenameEditor.GetRelativePath(folder, Path.Combine(folder, "res", "fx 1.effect"));
                Assert.Equal("res/fx 1.effect", inside);
                file.SetValue(node, inside);
                // The grid setter passes the relative text on unchanged to the engine object.
                Assert.Equal("res/fx 1.effect", (string)node.mLuaObject.getEffectFile());

                // A temp-folder file lies outside the program folder, so its relative form climbs
                // out with "..".
                string outside = UIFilenameEditor.GetRelativePath(folder, Temp("fx.effect"));
                Assert.StartsWith("..", outside);
            });
        }

        [Fact]
        public void HexText_ReachesTheEngineAsTheSameColour()
        {
            OnNewEffect(plugin =>
            {
                var billboard = (Node)AddNode(plugin, typeof(Billboard2DNode));
                PropertyDescriptor colour = Prop(billboard, "颜色");
                // The leading byte of the eight-digit text is alpha. The engine's three-component
                // colour keeps only R, G and B, so 0x33, 0x66 and 0xCC come back.
                colour.SetValue(billboard, colour.Converter.ConvertFromString("FF3366CC"));
                dynamic c3b = billboard.mLuaObject.getColor();
                Assert.Equal(new[] { 0x33, 0x66, 0xCC }, new[] { (int)c3b.r, (int)c3b.g, (int)c3b.b });

                var ribbon = (RibbonNode)AddNode(plugin, typeof(RibbonNode));
                object define = Prop(ribbon, "RibbonDefine").GetValue(ribbon);
                PropertyDescriptor up = Prop(define, "colourUp");
                up.SetValue(define, up.Converter.ConvertFromString("80FF8000"));
                dynamic c4f = ribbon.mLuaObject.getRibbon().getRibbonDefine().colourUp;
                // Engine floats are byte / 255: "80FF8000" gives a = 128/255, r = 1, g = 128/255
                // and b = 0.
                Assert.Equal(new[] { 1.0, 128 / 255.0, 0.0, 128 / 255.0 }, new[] { (double)c4f.r, (double)c4f.g, (double)c4f.b, (double)c4f.a });
            });
        }

        /// <summary>The grid's context for an editor: the object and the property edited.</summary>
        class Context : ITypeDescriptorContext
        {
            /// <summary>
            /// A minimal grid context: no container and no services, and OnComponentChanging
            /// returns true, so editors that ask may always change the value.
            /// </summary>
            public Context(object instance, PropertyDescriptor property) { Instance = instance; PropertyDescriptor = property; }
            public object Instance { get; }
            public PropertyDescriptor PropertyDescriptor { get; }
            public IContainer Container { get { return null; } }
            public bool OnComponentChanging() { return true; }
            public void OnComponentChanged() { }
            public object GetService(Type serviceType) { return null; }
        }
    }
}
