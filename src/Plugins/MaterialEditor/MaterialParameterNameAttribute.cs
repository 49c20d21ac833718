/*
 * Resolves a grid row to a material parameter instead of a node's Lua object. getTarget climbs the
 * grid item chain to the first MaterialEffect and asks its Lua material for the named parameter,
 * returning null when the material lacks it or no MaterialEffect is found.
 */
using Editor.Plugins.NodeEditor;
using System;

namespace Editor.Plugins.MaterialEditor
{
    public class MaterialParameterNameAttribute : PropertyIdAttribute
    {
        protected String _name;
        private MaterialParameterType _type;

        /// <summary>
        /// Always passes id 1 to the base; the type decides which value getTarget writes back.
        /// </summary>
        public MaterialParameterNameAttribute(String name,MaterialParameterType t)
            : base(1)
        {
            this._name = name;
            this._type = t;
        }
        public String ParameterName
        {
            get { return _name; }
        }

        public override object getTarget(System.Windows.Forms.GridItem item)
        {
            MaterialEffect effect = item.Value as MaterialEffect;
            if (effect != null)
            {
                dynamic material = effect.LuaMaterial;
                if (material.hasParameter(ParameterName))
                {
                    // 目标手动取一些
                    dynamic result = material.getParameter(ParameterName);
                    // For VECTOR2, VECTOR3, VECTOR4 and FLOAT the parameter's current value is
                    // passed back through its matching setter before returning; any other type is
                    // returned unchanged.
                    switch (this._type)
                    {
                        case MaterialParameterType.VECTOR2:
                            result.setVector2(result.getVector2());
                            break;
                        case MaterialParameterType.VECTOR3:
                            result.setVector3(result.getVector3());
                            break;
                        case MaterialParameterType.VECTOR4:
                            result.setVector4(result.getVector4());
                            break;
                        case MaterialParameterType.FLOAT:
                            result.setFloat(result.getFloat());
                            break;
                    }
                    
                    return result;
                }
                return null;
            }

            if (item.Parent != null)
            {
                return getTarget(item.Parent);
            }
            return null;
        }
    }
}
