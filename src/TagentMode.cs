/*
 * TagentMode values: TM_Separate is 0 and TM_Share is 1.
 */
namespace Editor
{
    public enum TagentMode{
        TM_Separate = 0,
        TM_Share = 1
    }
}
