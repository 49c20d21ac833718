/*
 * Sets up the node editor for effect files. The constructor sets the plugin's name, its file
 * extension and an editor class name, then binds ten node types to the number keys. init runs the
 * base setup, then fills the shared particle emitter and affector registries, then switches the
 * main form to a 3D camera. Each registry is filled only while it is empty, so later plugin
 * instances or repeated init calls skip it.
 */
using System.Windows.Forms;

namespace Editor.Plugins
{
    class EffectEditorPlugin:NodeEditorPlugin
    {
        public EffectEditorPlugin()
        {
            mName = "光效";
            mExt = "effect";
            mEditorClassName = "EffectEditor";

            // Keys follow list order: D1 to D9 go to the first nine types and D0 to the tenth.
            // Adding an eleventh type needs a key outside this run. Reordering lines here changes
            // which key picks which node.
            addNodeType(typeof(Plugins.NodeEditor.Nodes.EffectNode), Keys.D1);
            addNodeType(typeof(Plugins.NodeEditor.Nodes.ModelNode), Keys.D2);
            addNodeType(typeof(Plugins.NodeEditor.Nodes.AIModelNode), Keys.D3);
            addNodeType(typeof(Plugins.NodeEditor.Nodes.RibbonNode), Keys.D4);
            addNodeType(typeof(Plugins.NodeEditor.Nodes.EffectFileNode), Keys.D5);
            addNodeType(typeof(Plugins.NodeEditor.Nodes.ParticleSystemNode), Keys.D6);
            addNodeType(typeof(Plugins.NodeEditor.Nodes.Billboard2DNode), Keys.D7);
            addNodeType(typeof(Plugins.NodeEditor.Nodes.Billboard3DNode), Keys.D8);
            addNodeType(typeof(Plugins.NodeEditor.Nodes.SoundSourceNode), Keys.D9);
            addNodeType(typeof(Plugins.NodeEditor.Nodes.SphericalCameraNode), Keys.D0);
        }

        public override void init()
        {
            // The base setup runs before the registrations and the camera switch. Moving it after
            // them changes the order in which these steps run relative to whatever the base class
            // does.
            base.init();
            registerParticleEmitterType();
            registerParticleAffectorType();
            // This runs last, after both registries are filled, and applies to the shared main
            // form.
            EditorUI.Singleton.mainForm.setCameraMode(CameraMode.Camera_3D);
        }

        protected void registerParticleEmitterType()
        {
            // The emitter registry is reached through static calls, so it outlives this instance.
            // If even one emitter type is already registered, none of these six are added. The set
            // is never merged or topped up.
            if (Plugins.NodeEditor.ParticleEmitterType.isEmitterTypesEmpty())
            {
                Plugins.NodeEditor.ParticleEmitterType.addEmitterType(typeof(Plugins.NodeEditor.Nodes.PointEmitter));
                Plugins.NodeEditor.ParticleEmitterType.addEmitterType(typeof(Plugins.NodeEditor.Nodes.BoxEmitter));
                Plugins.NodeEditor.ParticleEmitterType.addEmitterType(typeof(Plugins.NodeEditor.Nodes.RingEmitter));
                Plugins.NodeEditor.ParticleEmitterType.addEmitterType(typeof(Plugins.NodeEditor.Nodes.CylinderEmitter));
                Plugins.NodeEditor.ParticleEmitterType.addEmitterType(typeof(Plugins.NodeEditor.Nodes.EllipsoidEmitter));
                Plugins.NodeEditor.ParticleEmitterType.addEmitterType(typeof(Plugins.NodeEditor.Nodes.HollowEllipsoidEmitter));
            }
        }

        protected void registerParticleAffectorType()
        {
            // The same all-or-nothing check applies to the fifteen affector types below. If one is
            // present, the whole block is skipped.
            if(Plugins.NodeEditor.ParticleAffectorType.isAffectorTypesEmpty() )
            {
                Plugins.NodeEditor.ParticleAffectorType.addAffectorType(typeof(Plugins.NodeEditor.Nodes.ScaleAffector));
                Plugins.NodeEditor.ParticleAffectorType.addAffectorType(typeof(Plugins.NodeEditor.Nodes.RotationAffector));
                Plugins.NodeEditor.ParticleAffectorType.addAffectorType(typeof(Plugins.NodeEditor.Nodes.LinearForceAffector));
                Plugins.NodeEditor.ParticleAffectorType.addAffectorType(typeof(Plugins.NodeEditor.Nodes.DirectionRandomiserAffector));
                Plugins.NodeEditor.ParticleAffectorType.addAffectorType(typeof(Plugins.NodeEditor.Nodes.DeflectorPlaneAffector));
                Plugins.NodeEditor.ParticleAffectorType.addAffectorType(typeof(Plugins.NodeEditor.Nodes.ColourFaderAffector));
                Plugins.NodeEditor.ParticleAffectorType.addAffectorType(typeof(Plugins.NodeEditor.Nodes.ColourFaderAffector2));
                Plugins.NodeEditor.ParticleAffectorType.addAffectorType(typeof(Plugins.NodeEditor.Nodes.AttractAffector));
                Plugins.NodeEditor.ParticleAffectorType.addAffectorType(typeof(Plugins.NodeEditor.Nodes.ColorInterpolatorAffector));
                Plugins.NodeEditor.ParticleAffectorType.addAffectorType(typeof(Plugins.NodeEditor.Nodes.DamperAffector));
                Plugins.NodeEditor.ParticleAffectorType.addAffectorType(typeof(Plugins.NodeEditor.Nodes.SizeInterpolatorAffector));
                Plugins.NodeEditor.ParticleAffectorType.addAffectorType(typeof(Plugins.NodeEditor.Nodes.RandomSizeInterpolatorAffector));
                Plugins.NodeEditor.ParticleAffectorType.addAffectorType(typeof(Plugins.NodeEditor.Nodes.EmissionInterAffector));
                Plugins.NodeEditor.ParticleAffectorType.addAffectorType(typeof(Plugins.NodeEditor.Nodes.TextureAnimationAffector));
                Plugins.NodeEditor.ParticleAffectorType.addAffectorType(typeof(Plugins.NodeEditor.Nodes.RotateByDirectionAffector));
            }

        }
    }
}
