/*
 * Internal track events: None is 0 and OnHit is 1 by default numbering.
 */
namespace Editor.Plugins.CombineEffectEditor.Tracks
{
    internal enum TrackEvent
    {
        None, OnHit
    }
}
