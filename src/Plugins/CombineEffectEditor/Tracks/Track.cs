/*
 * Exposes a track's fields to a property display, using the Category and Description attributes,
 * by forwarding every getter and setter to the dynamic object in mLuaObject. Nothing here assigns
 * that protected field, so it must be set before any property is used. Values are converted only
 * at that boundary: numbers are cast, event names map to TrackEvent, and the next track is reduced
 * to its id.
 */
using System.ComponentModel;

namespace Editor.Plugins.CombineEffectEditor.Tracks {
    internal class Track {
        public Track() {}

        protected dynamic mLuaObject;

        [Category("Track"), Description("名字")]
        public string Name {
            get { return mLuaObject.getName(); }
            set { mLuaObject.setName(value); }
        }

        [Category("Track"), Description("唯一标示")]
        public int ID {
            get { return (int)mLuaObject.getTrackId(); }
            private set { mLuaObject.setTrackId(value); }
        }

        [Category("Track"), Description("描述")]
        public string Desc {
            get { return mLuaObject.getDesc(); }
            set { mLuaObject.setDesc(value); }
        }

        [Category("Track"), Description("轨迹开始播放的时候触发的事件名称")]
        public TrackEvent StartEvent {
            get {
                // Any name other than "OnHit", including an empty or null one, falls to the
                // default branch and reads as None.
                System.String startEvent = (string)mLuaObject.getStartEventName();
                switch (startEvent) {
                    case "OnHit" :
                        return TrackEvent.OnHit;
                    default :
                        return TrackEvent.None;
                }
            }

            set {
                switch (value) {
                    // None is stored as an empty string, which the getter's default branch turns
                    // back into None.
                    case TrackEvent.None :
                        mLuaObject.setStartEventName("");
                        break;
                    case TrackEvent.OnHit :
                        mLuaObject.setStartEventName("OnHit");
                        break;
                }
            }
        }

        [Category("Track"), Description("开始时间")]
        public float StartTime {
            get { return (float)mLuaObject.getStartTime(); }
            set { mLuaObject.setStartTime(value); }
        }

        [Category("Track"), Description("播放完毕后开始播放这个")]
        public int NextTrackID {
            get {
                // Having no next track reads as 0, so 0 means "none" here.
                if (!(mLuaObject.getNextTrack() == null)) {
                    return (int)mLuaObject.getNextTrack().getTrackId();
                }
                return 0;
            }
            set { mLuaObject.setNextTrack(value); }
        }
    }
}
