/*
 * Float triple whose TypeConverter shows it as one text line in a property grid and expands it
 * into X, Y and Z.
 */
using System.ComponentModel;

namespace Editor.EditorCore
{
    /// <summary>
    /// 三维向量, 属性面板中可展开编辑 X Y Z
    /// </summary>
    [TypeConverter(typeof(Vector3Converter))]
    public struct Vector3
    {
        public float X { get; set; }
        public float Y { get; set; }
        public float Z { get; set; }

        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }
}
