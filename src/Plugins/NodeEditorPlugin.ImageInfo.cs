/*
 * Logs a widget's texture settings: a separator, the widget name followed by its class name, then
 * one "type file" line per texture slot for CheckBox (five slots), ImageView (one) or Button
 * (three) widgets.
 */
using Editor.EditorCore;

namespace Editor.Plugins
{
    partial class NodeEditorPlugin : IPlugin
    {
        private void printImageInfo(dynamic widget)
        {
            EditorGlobal.log.WriteLine("------------------------------------------------");
            // Because widget is dynamic, getName and the concatenation are bound at runtime, so
            // namePrefix is dynamic too.
            dynamic namePrefix = widget.getName() + " ";
            EditorGlobal.log.WriteLine(namePrefix + widget.ClassName);
            // Assigning to string converts at runtime; the match below is exact and
            // case-sensitive, so a class such as "Text" logs only the two header lines.
            string className = widget.ClassName;
            switch (className)
            {
                case "CheckBox":
                    // Each slot line puts the texture type first, then a space, then the file
                    // name.
                    EditorGlobal.log.WriteLine(widget.getBackGroundTexType() + " " + widget.getBackGroundFileName());
                    EditorGlobal.log.WriteLine(widget.getBackGroundSelectedTexType() + " " + widget.getBackGroundSelectedFileName());
                    EditorGlobal.log.WriteLine(widget.getFrontCrossTexType() + " " + widget.getFrontCrossFileName());
                    EditorGlobal.log.WriteLine(widget.getBackGroundDisabledTexType() + " " + widget.getBackGroundDisabledFileName());
                    EditorGlobal.log.WriteLine(widget.getFrontCrossDisabledTexType() + " " + widget.getFrontCrossDisabledFileName());
                    break;
                case "ImageView":
                    EditorGlobal.log.WriteLine(widget.getImageTexType() + " " + widget.getTextureFile());
                    break;
                case "Button":
                    EditorGlobal.log.WriteLine(widget.getNormalTexType() + " " + widget.getNormalFileName());
                    EditorGlobal.log.WriteLine(widget.getPressedTexType() + " " + widget.getPressedFileName());
                    EditorGlobal.log.WriteLine(widget.getDisabledTexType() + " " + widget.getDisabledFileName());
                    break;
            }
        }
    }
}
