/*
 * Exposes a dynamically typed material's render state as editable properties for a property grid.
 * Each getter and setter fetches the state block from mLuaMaterial.getStateBlock() on every access
 * and reads or writes it directly, so this class keeps no copy of the state and changes take
 * effect immediately. Because mLuaMaterial is dynamic, member names are resolved at runtime, and
 * mLuaMaterial must be set before any property is touched.
 */
using System.ComponentModel;

namespace Editor.Plugins.MaterialEditor
{
    /// <summary>
    /// ExpandableObjectConverter lets a property grid show an instance nested under a parent
    /// property as an expandable node.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [DefaultProperty("Material")]
    public class Material
    {
        [Description("和场景的混合方式")]
        [Category("Material")]
        public BlendMode BlendMode
        {
            get
            {
                dynamic stateBlock = mLuaMaterial.getStateBlock();
                // With blending off, the source and destination factors are ignored and the mode
                // reads as Replace.
                if (stateBlock.isBlend())
                {
                    // The getter maps a source/destination pair to a mode, for example ZERO with
                    // SRC_COLOR gives Multiplied.
                    if ((BlendPara)stateBlock.getBlendSrc() == BlendPara.BLEND_SRC_ALPHA &&
                        (BlendPara)stateBlock.getBlendDst() == BlendPara.BLEND_ONE_MINUS_SRC_ALPHA)
                    {
                        return BlendMode.BLEND_TRANSPARENT;
                    }
                    else if ((BlendPara)stateBlock.getBlendSrc() == BlendPara.BLEND_SRC_ALPHA &&
                        (BlendPara)stateBlock.getBlendDst() == BlendPara.BLEND_ONE)
                    {
                        return BlendMode.BLEND_ADDITIVE;
                    }
                    else if ((BlendPara)stateBlock.getBlendSrc() == BlendPara.BLEND_ZERO &&
                        (BlendPara)stateBlock.getBlendDst() == BlendPara.BLEND_SRC_COLOR)
                    {
                        return BlendMode.BLEND_MULTIPLIED;
                    }
                    else
                    {
                        // Any other pair, for example ONE with ONE, is reported as Transparent, so
                        // writing that value back replaces the pair with SRC_ALPHA and
                        // ONE_MINUS_SRC_ALPHA.
                        return BlendMode.BLEND_TRANSPARENT;
                    }
                }
                else
                {
                    return BlendMode.BLEND_REPLACE;
                }
            }
            set
            {
                dynamic stateBlock = mLuaMaterial.getStateBlock();
                // A value outside these four cases leaves the state block unchanged.
                switch (value)
                {
                    case BlendMode.BLEND_REPLACE:
                        {
                            // Only blending is switched off; the old factors stay stored and are
                            // used again if blending is re-enabled without setting them.
                            stateBlock.setBlend(false);
                        }
                        break;
                    case BlendMode.BLEND_TRANSPARENT:
                        {
                            stateBlock.setBlend(true);
                            // Keep each pair matching the pair the getter checks for that mode,
                            // or the grid will read the mode back as Transparent.
                            stateBlock.setBlendSrc((int)BlendPara.BLEND_SRC_ALPHA);
                            stateBlock.setBlendDst((int)BlendPara.BLEND_ONE_MINUS_SRC_ALPHA);
                        }
                        break;
                    case BlendMode.BLEND_ADDITIVE:
                        {
                            stateBlock.setBlend(true);
                            stateBlock.setBlendSrc((int)BlendPara.BLEND_SRC_ALPHA);
                            stateBlock.setBlendDst((int)BlendPara.BLEND_ONE);
                        }
                        break;
                    case BlendMode.BLEND_MULTIPLIED:
                        {
                            stateBlock.setBlend(true);
                            stateBlock.setBlendSrc((int)BlendPara.BLEND_ZERO);
                            stateBlock.setBlendDst((int)BlendPara.BLEND_SRC_COLOR);
                        }
                        break;
                }
            }
        }

        [Description("是否支持双面材质")]
        [Category("Material")]
        public bool DoubleSide
        {
            get
            {
                dynamic stateBlock = mLuaMaterial.getStateBlock();
                // Double-sided is the inverse of face culling: culling on means only one side is
                // drawn.
                return !(bool)(stateBlock.isCullFace());
            }
            set
            {
                dynamic stateBlock = mLuaMaterial.getStateBlock();
                stateBlock.setCullFace(!value);                
            }
        }

        [Description("模型是否深度写入,作为光效的半透明物件则深度写入要关掉，作为人物模型等需要打开深度写入")]
        [Category("Material")]
        public bool DepthWrite
        {
            get
            {
                dynamic stateBlock = mLuaMaterial.getStateBlock();
                // The explicit cast needs the runtime result to convert to bool, or it throws.
                return (bool)(stateBlock.isDepthWrite());
            }
            set
            {
                dynamic stateBlock = mLuaMaterial.getStateBlock();
                stateBlock.setDepthWrite(value);
            }
        }

        [Description("模型是否深度检测（别改这个值）")]
        [Category("Material")]
        public bool DepthTest
        {
            get
            {
                dynamic stateBlock = mLuaMaterial.getStateBlock();
                return (bool)(stateBlock.isDepthTest());
            }
            set
            {
                dynamic stateBlock = mLuaMaterial.getStateBlock();
                stateBlock.setDepthTest(value);
            }
        }

        /// <summary>
        /// Set by the one-argument constructor or directly; every property dereferences it, so a
        /// null value makes any property access throw.
        /// </summary>
        public dynamic mLuaMaterial;

        /// <summary>
        /// Leaves mLuaMaterial null until it is assigned.
        /// </summary>
        public Material()
        {

        }

        public Material(object material)
        {
            mLuaMaterial = material;
        }
    }
}
