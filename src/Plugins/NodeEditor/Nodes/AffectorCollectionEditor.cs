/*
 * Collection editors for the property grid. CustomCollectionEditor allows only one selection at a
 * time and turns on the help pane of the dialog's property grid. AffectorCollectionEditor offers
 * the affector types, and mirrors each creation or removal onto the render component of the
 * selected ParticleSystemNode's scripted object. EditValue hands the base editor a fresh
 * AffectCollection built from the same scripted object, so the dialog starts from what the
 * scripted side holds now.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;

namespace Editor.Plugins.NodeEditor.Nodes
{
    public class CustomCollectionEditor: System.ComponentModel.Design.CollectionEditor
    {
        private CollectionForm mCollectionForm = null;

        public CustomCollectionEditor(Type type)
            : base(type)
        {

        }

        protected override bool CanSelectMultipleInstances()
        {
            return false;
        }

        protected override  CollectionForm CreateCollectionForm()
        {
            mCollectionForm = base.CreateCollectionForm();

            Type formType = mCollectionForm.GetType();

            // The grid is reached through the dialog's private propertyBrowser field by
            // reflection, because CollectionForm does not expose it.
            FieldInfo gridFi = formType.GetField("propertyBrowser", BindingFlags.Instance | BindingFlags.NonPublic);
            if (gridFi.GetValue(mCollectionForm) is PropertyGrid)
            {
                PropertyGrid pg = gridFi.GetValue(mCollectionForm) as PropertyGrid;

                // Showing help lets the grid display Description attributes, such as the one on
                // ParticleAffector.Active.
                pg.HelpVisible = true;
            }

            return mCollectionForm;
        }
    }

    public class AffectorCollectionEditor : CustomCollectionEditor
    {
        public AffectorCollectionEditor(Type type) : base(type)
        {
        }
        /// <summary>
        /// These types fill the dialog's Add dropdown.
        /// </summary>
        protected override Type[] CreateNewItemTypes()
        {
            return ParticleAffectorType.getAffectorTypes();
        }

        protected override object CreateInstance(Type itemType)  
        {
            // The type is built from its own assembly with its parameterless constructor, then
            // CreateLuaObject makes the scripted affector that is attached below.
            ParticleAffector newAffector = (ParticleAffector)itemType.Assembly.CreateInstance(itemType.FullName) ;
            newAffector.CreateLuaObject();

            // The affector is attached only when the selected property object is a
            // ParticleSystemNode. Otherwise it is returned with a scripted object that no node
            // holds.
            var nodeObject = EditorGlobal.Singleton.getSelectPropertyObject();

            if (nodeObject is ParticleSystemNode)
            {
                var node = nodeObject as ParticleSystemNode;

                node.mLuaObject.getRenderComponent().addAffector(newAffector.mLuaObject);
            }

            //把这个添加到Particle System Node里面去 [通过Node的Lua Object]
            return newAffector;
        }

        protected override void DestroyInstance(object instance)
        {

            // Mirrors CreateInstance by detaching the scripted affector from the node's render
            // component before the base removal runs.
            var nodeObject = EditorGlobal.Singleton.getSelectPropertyObject();

            if (nodeObject is ParticleSystemNode && instance is ParticleAffector)
            {
                var node = nodeObject as ParticleSystemNode;
                var affector = instance as ParticleAffector;
                node.mLuaObject.getRenderComponent().removeAffector(affector.mLuaObject);
            }

            base.DestroyInstance(instance);
        }

        //获取实例的显示名称
        protected override string GetDisplayText(object value)
        {
            // Any value that is not a ParticleAffector, null included, gets the fixed fallback
            // text.
            if ((value as ParticleAffector) != null)
                return (value as ParticleAffector).mLuaObject.ClassName;
            
            return "错误的名字";
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object originalValue)
        {
            // The incoming collection is used only for its scripted object, and the new
            // AffectCollection re-reads the affectors from it.
            AffectCollection col = (originalValue as AffectCollection);

            object newCollection = base.EditValue(context, provider, new AffectCollection(col.mLuaObject));

            return newCollection;
        }
    }
}
