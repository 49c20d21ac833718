/*
 * Drives an animation timeline by exposing a scripted target's default animation clip through the
 * IClock interface, reaching the script side through the dynamic global taken from EditorGlobal
 * when the clock is constructed. Each property looks up the clip again through getClip, so setting
 * Target changes which object later reads and writes affect. Running, looping and position map
 * onto the clip's play and stop, repeat count and time calls. A cached value stands in when there
 * is no clip or no usable time, and frame helpers convert using the configured frame time.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Editor.Properties;
using TimeBeam.Timing;

namespace Editor {
    public class AnimationClock : IClock {
        readonly dynamic _lua;
        dynamic _target;
        /// <summary>
        /// Read once in the constructor, and every animation lookup uses this name.
        /// </summary>
        readonly string DefaultAnimationName;

        /// <summary>
        /// Last position written through Value, returned when there is no clip, the clip is
        /// stopped, or the wrapped time is NaN.
        /// </summary>
        double _value;

        public AnimationClock() {
            _lua = EditorGlobal.Singleton.global;

            DefaultAnimationName = _lua.cc.AnimationUtils.getDefaultAnimationName();
        }

        public object Target {
            get { return _target; }
            set { _target = value; }
        }

        // get current animation
        public dynamic getAnimation() {
            // Needs a non-null _target, which getClip checks first, and creates the animation when
            // it is missing, so even reading a property can add one to the target.
            dynamic anim = _target.getAnimation(DefaultAnimationName);

            if (anim != null) {
                return anim;
            }

            // create animation if it doesn't exist

            return _target.createAnimation(DefaultAnimationName);
        }


        // get animation clip
        public dynamic getClip() {
            if (_target != null) {
                dynamic anim = getAnimation();

                if (anim != null) {
                    var clip = anim.getClip();

                    if (clip != null) {
                        return clip;
                    }

                    return anim.getClip();
                }
            }

            return null;
        }

        public bool IsRunning {
            get {
                dynamic clip = getClip();

                if (clip != null) {
                    return clip.isPlaying();
                }

                return false;
            }

            set {
                dynamic clip = getClip();

                if (clip != null) {
                    // Stops the clip before playing it, even when it is already running.
                    if (value) {
                        clip.stop();
                        clip.play();
                    } else {
                        clip.stop();
                    }
                }
            }
        }

        public bool Loop {
            get {
                dynamic clip = getClip();

                if (clip != null) {
                    // A repeat count of 0 counts as looping, and turning looping off writes a
                    // count of 1.
                    return (int)clip.getRepeatCount() == 0;
                }

                return false;
            }

            set {
                dynamic clip = getClip();

                if (clip != null) {
                    if (value) {
                        clip.setRepeatCount(0);
                    } else {
                        clip.setRepeatCount(1);
                    }
                }
            }
        }

        public double Value {
            get {
                dynamic clip = getClip();

                if (clip != null) {
                    if (clip.isPlaying()) {
                        // Wraps elapsed time into one cycle: elapsed 5.5 with duration 2 gives
                        // 1.5, and a zero duration gives NaN.
                        double parsed = clip.getElapsedTime() % clip.getDuration();

                        // hacky shit
                        if (Double.IsNaN(parsed)) {
                            return _value;
                        } else {
                            return parsed;
                        }
                    }
                }

                return _value;
            }

            set {
                // Cached first, so reads still return this position once the clip is stopped or
                // absent.
                _value = value;

                dynamic clip = getClip();

                if (clip != null) {
                    if (clip.isPlaying()) {
                        // A playing clip is moved to the new time, while a stopped clip is
                        // evaluated there.
                        clip.setTimePosition(value);
                    } else {
                        clip.evaluate(value);
                    }
                }
            }
        }

        // clip values are in seconds
        // for more accurate editing, provide frame-based access

        public float ClockToFrame(float clockValue) {
            // With a frame time of 0.5, a clock value of 2.0 gives frame 4.
            return clockValue/Settings.Default.AnimationFrameTime;
        }

        public float FrameToClock(float frameValue) {
            return frameValue*Settings.Default.AnimationFrameTime;
        }

        public int MillisecondsToFrame(int millisecondsValue) {
            // Adds half a frame after dividing by the frame time, so non-negative results round
            // to the nearest frame.
            return (int)(millisecondsValue/Settings.Default.AnimationFrameTime + 0.5);
        }

        public int FrameToMilliseconds(int frameValue) {
            // Frame 3 with a frame time of 0.5 gives 1.5, and adding 0.5 before truncating yields
            // 2.
            return (int)(frameValue*Settings.Default.AnimationFrameTime + 0.5);
        }

        public double Frame {
            // Goes through Value, so frames get the same clip and cached-value fallbacks.
            get { return ClockToFrame((float)Value); }
            set { Value = FrameToClock((float)value); }
        }
    }
}
