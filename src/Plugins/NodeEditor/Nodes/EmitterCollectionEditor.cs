/*
 * Lets the property grid's collection dialog add, remove and label particle emitters while keeping
 * the selected particle system's render component in step. Each new item is built from one of the
 * types listed by ParticleEmitterType and given its own scripted object. That object is then added
 * to the render component of the selected ParticleSystemNode. Destroying an item removes its
 * scripted object first. Editing starts from a collection rebuilt from the same scripted object.
 */
using System;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Windows.Forms.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;

namespace Editor.Plugins.NodeEditor.Nodes
{
    public class EmitterCollectionEditor : CustomCollectionEditor
    {
        public EmitterCollectionEditor(System.Type type) : base(type) { }

        protected override System.Type[] CreateNewItemTypes()
        {
            return ParticleEmitterType.getEmitterTypes();
        }

        protected override object CreateInstance(System.Type itemType)
        {
            // Uses the type's public parameterless constructor; CreateLuaObject must run before
            // mLuaObject is handed to the render component below.
            ParticleEmitter newItem = (ParticleEmitter)itemType.Assembly.CreateInstance(itemType.FullName);
            newItem.CreateLuaObject();
            object obj = EditorGlobal.Singleton.getSelectPropertyObject();
            // When the selected object is not a ParticleSystemNode, the new emitter is returned
            // without being attached to any render component.
            if(obj is ParticleSystemNode)
            {
                var psNode = obj as ParticleSystemNode;
                psNode.mLuaObject.getRenderComponent().addEmitter(newItem.mLuaObject);
            }
          
    
            return newItem;
        }

        protected override void DestroyInstance(object  instance)
        {
            object obj = EditorGlobal.Singleton.getSelectPropertyObject();
            if (obj is ParticleSystemNode && instance is ParticleEmitter)
            {
                var psNode = obj as ParticleSystemNode;
                var emitter = instance as ParticleEmitter;
                psNode.mLuaObject.getRenderComponent().removeEmitter(emitter.mLuaObject);
            }
            // The base cleanup runs whether or not the scripted emitter was detached.
            base.DestroyInstance(instance);
        }
        //设置窗口元素
        protected override string GetDisplayText(object value)
        {
            // Items that are not ParticleEmitter get a fixed placeholder text.
            if (value is ParticleEmitter)
                return (value as ParticleEmitter).mLuaObject.ClassName;

            return "错误的名字";
        }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object originalValue)
        {
            EmitterCollection collection =originalValue as EmitterCollection;
            // The dialog edits a new collection read again from the scripted object rather than
            // the passed-in instance.
            object newValue = base.EditValue(context, provider, new EmitterCollection(collection.mLuaObject));
            
            return newValue;
        }
    }
}
