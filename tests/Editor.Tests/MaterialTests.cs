/*
 * Tests open the material dialog for a model node in a new effect document and check that edits
 * reach the engine material. Edits are made either directly on ModelMaterial wrappers or through
 * the dialog's property grid. The usual sequence is NewEffect, AddModel, OpenAndSelect, the edits,
 * then CloseDialog. Dialog() reads the dialog again each time, because opening it from the menu
 * replaces the old instance and saving leaves the field null. Item, Find and Edit reproduce what a
 * user edit in the grid does, reaching categories and nested properties by their labels. TempMesh
 * gives each test a folder of its own, so a file written by one test cannot be seen by another.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Editor.Plugins.MaterialEditor;
using Editor.Plugins.NodeEditor.Nodes;
using Xunit;

namespace Editor.Tests
{
    /// <summary>
    /// The material dialog of a model node (J13, J14, J15, J66).
    /// </summary>
    public class MaterialTests
    {
        /// <summary>
        /// Public is included as well, so Get also finds public fields.
        /// </summary>
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        static T Get<T>(object o, string field)
        {
            // A misspelt field name makes GetField return null, and the GetValue call then throws.
            return (T)o.GetType().GetField(field, Private).GetValue(o);
        }

        /// <summary>
        /// A mesh path in a new folder under res/, relative to the program's folder where the program
        /// starts, as "..." keeps it; the mesh itself need not exist.
        /// </summary>
        static string TempMesh(string name)
        {
            // The "N" format gives 32 hex digits with no hyphens, so each call makes a new folder.
            string dir = Path.Combine("res", "MaterialTests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name + ".gpb");
        }

        /// <summary>Starts a new effect document (新建 > 光效).</summary>
        static void NewEffect()
        {
            EditorApp.Run(f => EditorApp.Field<ToolStripMenuItem>("newToolStripMenuItem").DropDownItems
                .Cast<ToolStripItem>().First(i => i.Text == "光效").PerformClick());
        }

        /// <summary>
        /// Adds a ModelNode under the root with the toolbar's ModelNode button, sets its mesh and
        /// material sharing as the property grid does and selects it in the tree.
        /// </summary>
        static void AddModel(string mesh, bool shared)
        {
            EditorApp.Run(f =>
            {
                MultiSelectTreeview.MultiSelectTreeview tree = EditorUI.Singleton.tree;
                // The root is selected first so that the new ModelNode is added under it.
                tree.SelectedNode = tree.Nodes[0];
                // The toolbar button for a node type is identified by the Type stored in its Tag.
                EditorUI.Singleton.toolStrip.Items.Cast<ToolStripItem>().First(i => (i.Tag as Type) == typeof(ModelNode)).PerformClick();
                // After the click, the new node is the object shown in the property grid.
                ModelNode node = (ModelNode)EditorGlobal.Singleton.getSelectPropertyObject();
                node.MeshFile = mesh;
                node.共享材质 = shared;
                // New nodes are expected to come last among the root's children.
                tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Last();
                Assert.True(((dynamic)tree.SelectedNode.Tag).EqualsObject(node.mLuaObject));
            });
        }

        static MaterialDialog Dialog()
        {
            // The field is read again on each call, because the dialog instance changes whenever
            // it is reopened.
            return Get<MaterialDialog>(MaterialUI.Singleton, "mMaterialDialog");
        }

        static MultiSelectTreeview.MultiSelectTreeview Tree(MaterialDialog dialog)
        {
            return Get<MultiSelectTreeview.MultiSelectTreeview>(dialog, "MaterialTree");
        }

        static PropertyGrid Grid(MaterialDialog dialog)
        {
            return Get<PropertyGrid>(dialog, "MaterialPropertyGrid");
        }

        /// <summary>Opens the dialog from the menu (编辑 > 材质编辑器) and shows the material at index in the grid.</summary>
        static ModelMaterial OpenAndSelect(int index)
        {
            return EditorApp.Run(f =>
            {
                // Clicking the menu item opens a new dialog in place of any open one.
                EditorApp.Field<ToolStripMenuItem>("MaterialToolStripMenuItem").PerformClick();
                MultiSelectTreeview.MultiSelectTreeview tree = Tree(Dialog());
                // Nodes[0] is the root, and its children are the model's materials in order.
                tree.SelectedNode = tree.Nodes[0].Nodes[index];
                return (ModelMaterial)Grid(Dialog()).SelectedObject;
            });
        }

        static void CloseDialog()
        {
            // Cancel closes the dialog.
            EditorApp.Run(f => Get<Button>(Dialog(), "CancelButton").PerformClick());
        }

        /// <summary>The grid item labelled by the path, from the grid's root.</summary>
        static GridItem Item(PropertyGrid grid, params string[] path)
        {
            // The walk starts from the selected item and climbs to the root, because GridItem
            // gives no direct access to the root.
            GridItem item = grid.SelectedGridItem;
            while (item.Parent != null)
            {
                item = item.Parent;
            }
            foreach (string label in path)
            {
                // If a label is not found, Find returns null, and the next step of the path then
                // fails on that null item.
                item = Find(item, label);
            }
            return item;
        }

        static GridItem Find(GridItem item, string label)
        {
            foreach (GridItem child in item.GridItems)
            {
                // The search is depth-first. It descends only into category rows, so a nested
                // property must be named in the path under its parent label.
                if (child.Label == label)
                {
                    return child;
                }
                if (child.GridItemType == GridItemType.Category)
                {
                    GridItem found = Find(child, label);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        /// <summary>Sets a grid item's value as the grid does after an edit, and raises PropertyValueChanged.</summary>
        static void Edit(PropertyGrid grid, GridItem item, object value)
        {
            // The old value is captured before the change, because the event reports it as the
            // previous value.
            object old = item.Value;
            GridItem owner = item.Parent;
            // Category rows hold no value, so the walk climbs past them to the object that owns
            // the property.
            while (owner.GridItemType == GridItemType.Category)
            {
                owner = owner.Parent;
            }
            // A property directly under the root belongs to the grid's selected object. A nested
            // one belongs to its parent row's value.
            item.PropertyDescriptor.SetValue(owner.GridItemType == GridItemType.Root ? grid.SelectedObject : owner.Value, value);
            // Raising the grid's own event runs the dialog's handler as if a user had made the
            // edit.
            EditorApp.Invoke(grid, "OnPropertyValueChanged", new PropertyValueChangedEventArgs(item, old));
        }

        [Fact]
        public void F3AndTheMenuOpenTheModelsMaterialsAndEachEffectIsEdited()
        {
            NewEffect();
            AddModel(TempMesh("hero"), false);
            EditorApp.Run(f =>
            {
                // OnKeyUp is protected on Control, so it is invoked by reflection with F3.
                typeof(Control).GetMethod("OnKeyUp", Private).Invoke(EditorUI.Singleton.tree, new object[] { new KeyEventArgs(Keys.F3) });
                Assert.True(Dialog().Visible);
            });
            MaterialDialog first = Dialog();
            ModelMaterial m = OpenAndSelect(0);
            EditorApp.Run(f =>
            {
                // The menu replaces the dialog F3 opened.
                Assert.True(first.IsDisposed);
                // The hero model has two materials, named after the mesh with suffixes _1 and _2.
                Assert.Equal(new[] { "hero_1", "hero_2" }, Tree(Dialog()).Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());

                // These setters work on the wrapper that the grid shows. The Refresh below only
                // redraws the grid.
                m.BlendMode = BlendMode.BLEND_ADDITIVE;
                m.DoubleSide = true;
                m.DepthWrite = false;
                m.DiffuseTexture.Texture = "res/hero2.png";
                m.DiffuseTexture.WrapS = TextureWrap.CLAMP;
                m.DiffuseTexture.Linear = false;
                m.OutLineEffect.Active = true;
                m.OutLineEffect.OutLineType = OutLineMode.OUTLINE;
                m.OutLineEffect.OutLineSize = 0.01f;
                m.OutLineEffect.OutLineColor = Color.Red;
                m.EmissiveTexture.Texture = "res/glow.png";
                m.EmissiveTexture.Active = true;
                m.AlphaReject.AlphaReject = 51;
                m.AlphaReject.Active = true;
                m.ModulateColor.Active = true;
                m.ModulateColor.ColorModulate = Color.Blue;
                m.AdditiveColor.Active = true;
                m.AdditiveColor.ColorAdditive = Color.Lime;
                m.BlendColor.Active = true;
                m.BlendColor.ColorBlend = Color.Yellow;
                m.ZDepthOffset.Z_DepthOffset = 0.25f;
                m.ZDepthOffset.Active = true;
                m.Transparent.Transparent = 51;
                m.Transparent.Active = true;
                m.UVScale.Active = true;
                m.UVScale.UVScale = new PointF(2, 3);
                m.UVScroll.Active = true;
                m.UVScroll.TexScroll = new PointF(0.5f, 0);
                m.TextureSplatting.LayerCount = 4;
                m.TextureSplatting.Active = true;
                m.TextureSplatting.SplattingTexture = "res/mix.png";
                m.TextureSplatting.Layer2.Texture = "res/grass.png";
                m.TextureSplatting.Layer4.Repeat = new PointF(4, 5);
                Grid(Dialog()).Refresh();

                // A new wrapper of the same engine material reads every edit back.
                var again = new ModelMaterial(m.mLuaMaterial);
                Assert.Equal(BlendMode.BLEND_ADDITIVE, again.BlendMode);
                Assert.True(again.DoubleSide);
                Assert.False(again.DepthWrite);
                Assert.Equal("res/hero2.png", again.DiffuseTexture.Texture);
                Assert.Equal(TextureWrap.CLAMP, again.DiffuseTexture.WrapS);
                Assert.False(again.DiffuseTexture.Linear);
                Assert.True(again.OutLineEffect.Active);
                Assert.Equal(OutLineMode.OUTLINE, again.OutLineEffect.OutLineType);
                Assert.Equal(0.01f, again.OutLineEffect.OutLineSize, 5);
                Assert.Equal(Color.Red.ToArgb(), again.OutLineEffect.OutLineColor.ToArgb());
                Assert.True(again.EmissiveTexture.Active);
                Assert.Equal("res/glow.png", again.EmissiveTexture.Texture);
                // Lightmap was never touched, so it stays inactive.
                Assert.False(again.LightmapTexture.Active);
                Assert.True(again.AlphaReject.Active);
                Assert.Equal(51, again.AlphaReject.AlphaReject);
                Assert.Equal(Color.Blue.ToArgb(), again.ModulateColor.ColorModulate.ToArgb());
                Assert.Equal(Color.Lime.ToArgb(), again.AdditiveColor.ColorAdditive.ToArgb());
                Assert.Equal(Color.Yellow.ToArgb(), again.BlendColor.ColorBlend.ToArgb());
                Assert.Equal(0.25f, again.ZDepthOffset.Z_DepthOffset);
                Assert.Equal(51, again.Transparent.Transparent);
                Assert.Equal(new PointF(2, 3), again.UVScale.UVScale);
                Assert.Equal(new PointF(0.5f, 0), again.UVScroll.TexScroll);
                Assert.Equal(4, again.TextureSplatting.LayerCount);
                Assert.Equal("res/mix.png", again.TextureSplatting.SplattingTexture);
                Assert.Equal("res/grass.png", again.TextureSplatting.Layer2.Texture);
                Assert.Equal(new PointF(4, 5), again.TextureSplatting.Layer4.Repeat);
                // The other material is untouched.
                var other = new ModelMaterial(((ModelMaterial)Tree(Dialog()).Nodes[0].Nodes[1].Tag).mLuaMaterial);
                Assert.Equal(BlendMode.BLEND_REPLACE, other.BlendMode);
                Assert.False(other.ModulateColor.Active);
            });
            CloseDialog();
        }

        [Fact]
        public void SaveWritesTheSharedMaterialsToTheMatbinFileThatModelsOfTheMeshRead()
        {
            string mesh = TempMesh("box");
            // The material file is named after the mesh and stored next to it.
            string matbin = Path.Combine(Path.GetDirectoryName(mesh), "box.matbin");
            NewEffect();
            // Shared materials are the ones saved to the material file.
            AddModel(mesh, true);
            ModelMaterial m = OpenAndSelect(1);
            EditorApp.Run(f =>
            {
                m.ModulateColor.Active = true;
                m.DepthWrite = false;
                Get<Button>(Dialog(), "SaveButton").PerformClick();
                // Saving closes the dialog and leaves the dialog field null.
                Assert.Null(Dialog());
            });
            Assert.True(File.Exists(matbin));

            // A new model of that mesh reads its materials from the file.
            AddModel(mesh, true);
            ModelMaterial read = OpenAndSelect(1);
            EditorApp.Run(f =>
            {
                // Material keys are the file path, '#', and the material name, so each one shows
                // which file it was read from.
                Assert.Equal(new[] { matbin + "#box_1", matbin + "#box_2" },
                    MaterialCore.Singleton.getModelMaterials().Keys.ToArray());
                // The new model gets engine materials of its own, with values loaded from the
                // file.
                Assert.NotSame(m.mLuaMaterial, read.mLuaMaterial);
                Assert.True(read.ModulateColor.Active);
                Assert.False(read.DepthWrite);
            });
            CloseDialog();
        }

        [Fact]
        public void SaveWritesNothingForAModelWithItsOwnMaterials()
        {
            string mesh = TempMesh("own");
            NewEffect();
            AddModel(mesh, false);
            OpenAndSelect(0);
            // This is the dialog's own menu item, not the main window's item of the same name.
            EditorApp.Run(f => Get<ToolStripMenuItem>(Dialog(), "MaterialToolStripMenuItem").PerformClick());
            // With materials that are not shared, nothing is written, so the temporary folder
            // stays empty.
            Assert.Empty(Directory.GetFiles(Path.GetDirectoryName(mesh)));
            CloseDialog();
        }

        [Fact]
        public void AGridChangeGoesToEverySelectedMaterial()
        {
            NewEffect();
            AddModel(TempMesh("duo"), false);
            ModelMaterial first = OpenAndSelect(0);
            EditorApp.Run(f =>
            {
                MultiSelectTreeview.MultiSelectTreeview tree = Tree(Dialog());
                TreeNode second = tree.Nodes[0].Nodes[1];
                // The selection takes in the Root node too.
                tree.SelectedNodes = new List<TreeNode> { tree.Nodes[0], tree.Nodes[0].Nodes[0], second };
                PropertyGrid grid = Grid(Dialog());
                var other = new ModelMaterial(((ModelMaterial)second.Tag).mLuaMaterial);
                // The second material's texture is cleared first, so the third edit is what sets
                // it.
                other.DiffuseTexture.Texture = null;
                Edit(grid, Item(grid, "ModulateColor", "Active"), true);
                Edit(grid, Item(grid, "BlendMode"), BlendMode.BLEND_MULTIPLIED);
                // Each Edit changes the grid's object and then raises the change event, and the
                // dialog copies the change to every selected material.
                Edit(grid, Item(grid, "DiffuseTexture", "Texture"), "res/both.png");

                Assert.True(first.ModulateColor.Active);
                Assert.True(other.ModulateColor.Active);
                Assert.Equal(BlendMode.BLEND_MULTIPLIED, other.BlendMode);
                Assert.Equal("res/both.png", other.DiffuseTexture.Texture);

                // Sorted by name, the grid has no category rows.
                grid.PropertySort = PropertySort.Alphabetical;
                Edit(grid, Item(grid, "AdditiveColor", "Active"), true);
                Assert.True(other.AdditiveColor.Active);
            });
            CloseDialog();
        }

        [Fact]
        public void UVScrollIsAnimatedThroughTheTimeline()
        {
            NewEffect();
            AddModel(TempMesh("flow"), false);
            ModelMaterial m = OpenAndSelect(0);
            EditorApp.Run(f =>
            {
                m.UVScroll.Active = true;
                PropertyGrid grid = Grid(Dialog());
                AnimationEditor animation = EditorUI.Singleton.animationEditor;
                // Keys at 0 (the grid's "设置关键帧") and at 1000 ms (an edit of the animated value).
                grid.SelectedGridItem = Item(grid, "UVScroll", "TexScroll");
                EditorApp.Invoke(animation, "menuCreateAnimation_Click", null, EventArgs.Empty);
                // Keys are in milliseconds. Moving the clock first makes the following edit a key
                // at 1000.
                EditorUI.Singleton.timeline.Clock.Value = 1000;
                Edit(grid, Item(grid, "UVScroll", "TexScroll"), new PointF(1, 0.5f));
                Assert.NotNull(EditorUI.Singleton.timeline.FindTrack("TexScroll"));

                // Scrubbing poses the parameter between its keys.
                EditorUI.Singleton.timeline.Clock.Value = 500;
                // At 500 ms, halfway between (0,0) and (1,0.5), linear blending gives (0.5,0.25).
                PointF posed = new ModelMaterial(m.mLuaMaterial).UVScroll.TexScroll;
                Assert.Equal(0.5, posed.X, 2);
                Assert.Equal(0.25, posed.Y, 2);

                // The scroll animation of its own: from (0,0) to the set direction, looping.
                m.UVScroll.AnimationDuration = 2;
                m.UVScroll.AnimationActive = true;
                m.UVScroll.AnimationScroll = new PointF(0, 1);
                // again wraps the same engine material, so later writes through m show up when
                // again is read.
                var again = new ModelMaterial(m.mLuaMaterial).UVScroll;
                Assert.True(again.AnimationActive);
                Assert.Equal(2f, again.AnimationDuration);
                // A repeat count of 0 is what the material reports when none has been set.
                Assert.Equal(0, again.AnimationRepeatCount);
                Assert.Equal(new PointF(0, 1), again.AnimationScroll);
                m.UVScroll.AnimationActive = false;
                Assert.False(again.AnimationActive);
                // A direction set while it is off is the one it scrolls to once on.
                m.UVScroll.AnimationScroll = new PointF(0.5f, 0);
                m.UVScroll.AnimationActive = true;
                Assert.Equal(new PointF(0.5f, 0), again.AnimationScroll);
            });
            CloseDialog();
        }
    }
}
