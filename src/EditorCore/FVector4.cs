namespace Editor.EditorCore
{
    /// <summary>
    /// 四维向量, 颜色对话框中存放 H S V A
    /// </summary>
    public struct FVector4
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public FVector4(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }
    }
}
