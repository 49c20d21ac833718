using Editor.EditorCore;

namespace Editor.Plugins
{
    partial class NodeEditorPlugin : IPlugin
    {
        /// <summary>
        /// Members are bound at run time, so a node lacking any getter called for its class throws
        /// a binder exception instead of failing to compile.
        /// </summary>
        private void printImageInfo(dynamic effectNode)
        {
            EditorGlobal.log.WriteLine("------------------------------------------------");
            dynamic namePrefix = effectNode.getName() + " ";
            EditorGlobal.log.WriteLine(namePrefix + effectNode.ClassName);
            // Assigning to string forces a runtime conversion, which fails if ClassName is not a
            // string.
            string className = effectNode.ClassName;
            // Matching is exact and case-sensitive; any other class logs only the separator and
            // name line.
            switch (className)
            {
                case "CheckBox":
                    // Each line prints the texture type, a space, then the file name.
                    EditorGlobal.log.WriteLine(effectNode.getBackGroundTexType() + " " + effectNode.getBackGroundFileName());
                    EditorGlobal.log.WriteLine(effectNode.getBackGroundSelectedTexType() + " " + effectNode.getBackGroundSelectedFileName());
                    EditorGlobal.log.WriteLine(effectNode.getFrontCrossTexType() + " " + effectNode.getFrontCrossFileName());
                    EditorGlobal.log.WriteLine(effectNode.getBackGroundDisabledTexType() + " " + effectNode.getBackGroundDisabledFileName());
                    EditorGlobal.log.WriteLine(effectNode.getFrontCrossDisabledTexType() + " " + effectNode.getFrontCrossDisabledFileName());
                    break;
                case "ImageView":
                    EditorGlobal.log.WriteLine(effectNode.getImageTexType() + " " + effectNode.getTextureFile());
                    break;
                case "Button":
                    EditorGlobal.log.WriteLine(effectNode.getNormalTexType() + " " + effectNode.getNormalFileName());
                    EditorGlobal.log.WriteLine(effectNode.getPressedTexType() + " " + effectNode.getPressedFileName());
                    EditorGlobal.log.WriteLine(effectNode.getDisabledTexType() + " " + effectNode.getDisabledFileName());
                    break;
            }
        }
    }
}
