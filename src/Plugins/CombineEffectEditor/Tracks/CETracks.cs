/*
 * Internal enums that configure combine-effect tracks: binding targets, direction bindings,
 * easing, shake axis and waveform. DirectionBinder keeps Binder's numbers for the members both
 * share, so a cast from one to the other keeps their meaning.
 */
namespace Editor.Plugins.CombineEffectEditor.Tracks
{
    enum Binder
    {
        None = 0,
        SourcePos = 1,
        TargetPos = 2,
        SourceNode = 3,
        TargetNode = 4,
        FirstSourceNode = 5,
        OtherSourceNode = 6,
        FirstTargetNode = 7,
        OtherTargetNode = 8,
        ScreenCenter = 9
    }

    enum DirectionBinder
    {
        None = 0,
        SourcePos = 1,
        TargetPos = 2,
        FirstSourceNode = 5,
        FirstTargetNode = 7
    }

    /// <summary>
    /// None is 1, so a zeroed EaseType names no member.
    /// </summary>
    enum EaseType
    {
        None = 1,
        CCEaseSineIn = 9,
        CCEaseSineOut = 10,
        CCEaseSineInOut = 11
    }

    enum NodeShakeMode
    {
        CSM_X = 0,
        CSM_Y = 1,
        CSM_Z = 2,
        CSM_Direction = 3
    }

    enum Wave
    {
        CS_SINE = 0,
        CS_TRIANGLE = 1,
        CS_SQUARE = 2,
        CS_SAWTOOTH = 3,
        CS_INVERSE_SAWTOOTH = 4,
        CS_PWM = 5
    }
}
