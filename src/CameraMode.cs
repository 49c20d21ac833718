/*
 * Two camera modes for the editor: 2D is 0, 3D is 1.
 */
namespace Editor
{
    public enum CameraMode
    {
        Camera_2D = 0,
        Camera_3D = 1
    }
}
