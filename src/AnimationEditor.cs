/*
 * Connects a property grid, a TimeBeam timeline and an interpolation combo box to animations
 * reached through the dynamic `_lua` global. Whenever the grid selection or grid changes, the
 * timeline tracks are torn down and rebuilt: one track per animated channel found under the
 * selected item, with every such channel also registered in the shared AnimationClock's animation.
 * Keyframes come from three paths: the grid's right-click menu, double-clicking an empty spot on a
 * channel track, and editing an already animated property. All three write at a frame-aligned time
 * through `_lua.cc.AnimationUtils.setKeyFrame`. Selecting a keyframe moves the clock and shows its
 * interpolation type, and picking a type applies it to the selected keyframes. `init` must run
 * before the grid, timeline or combo box handlers are used, and `shutdown` unhooks everything
 * `init` and `setPropertyGrid` attached.
 */
namespace Editor {
    using System;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Reflection;

    using TimeBeam;
    using TimeBeam.Events;
    using Editor.Properties;

    public class AnimationEditor
    {
        /// <summary>
        /// Holds the interpolation names. Code that sets its selection detaches its
        /// SelectedIndexChanged handler first, so that setting does not rewrite keyframe types.
        /// </summary>
        private ComboBox _combobox;
        private Timeline _timeline;
        private PropertyGrid _propertyGrid;

		/// <summary>
		/// Dynamic global taken from EditorGlobal; every animation utility and interpolation table
		/// lookup is resolved through it at run time.
		/// </summary>
		dynamic _lua;

        /// <summary>
        /// Name passed to every `getAnimation` call, so all editing works on this one animation per
        /// target; it is fetched once in the constructor.
        /// </summary>
        string DefaultAnimationName;

        /// <summary>
        /// Shared with the timeline as its Clock. During a rebuild its Target becomes the first
        /// property target found, and its animation collects the channel of every track built.
        /// </summary>
        AnimationClock _clock = new AnimationClock();

        /// <summary>
        /// Message filter that forwards mouse-ups from a child of the grid to
        /// `propGridView_MouseUp`; it is added and removed together with the grid's other handlers.
        /// </summary>
        PropertyGridMessageFilter _filter;

        /// <summary>
        /// When true, tracks are built from the selected value item only, and changing the grid
        /// selection triggers a refresh; otherwise the whole tree from the root item is scanned.
        /// </summary>
        bool _oneAnimation;

		/// <summary>
		/// Requires EditorGlobal.Singleton to be ready, because the default animation name is
		/// queried from it immediately.
		/// </summary>
		public AnimationEditor()
		{
            _lua = EditorGlobal.Singleton.global;

            DefaultAnimationName = _lua.cc.AnimationUtils.getDefaultAnimationName();
		}

        public static double AlignFrame(
            double clockTime)
        {
            // The clock time plus 0.5 is divided by the frame time and truncated to a whole frame
            // index, then multiplied back and truncated to an integer. For example, with a frame
            // time of 33.3, a time of 70 gives 70.5/33.3 = 2.1, which becomes frame 2, then 66.6 +
            // 0.5 = 67.1, which becomes 67.
            return (int)(((int)((clockTime + 0.5 /* 按最近邻取整 */) / Settings.Default.AnimationFrameTime)) * Settings.Default.AnimationFrameTime + 0.5);
        }

        public void setPropertyGrid(
            PropertyGrid grid,
            bool onlyOneAnimation = false)
        {
            // The old grid is unhooked using the previous `_oneAnimation` value, so
            // SelectedGridItemChanged is removed only if it was attached. For that reason the mode
            // must be updated only after this block.
            if (_propertyGrid != null)
            {
                if (_oneAnimation)
                {
                    _propertyGrid.SelectedGridItemChanged -= _propertyGrid_SelectedGridItemChanged;
                }

                _propertyGrid.PropertyValueChanged -= _propertyGrid_PropertyValueChanged;

                Application.RemoveMessageFilter(_filter);

                _propertyGrid = null;
            }

            _oneAnimation = onlyOneAnimation;


            _propertyGrid = grid;

            if (_propertyGrid != null)
            {
                _propertyGrid.PropertyValueChanged += _propertyGrid_PropertyValueChanged;
                if (_oneAnimation)
                {
                    _propertyGrid.SelectedGridItemChanged += _propertyGrid_SelectedGridItemChanged;
                }
                // The control found at (40,40) inside the grid is handed to the filter together
                // with the mouse-up handler; that is how right-clicks in the grid reach the
                // context menu code.
                _filter = new PropertyGridMessageFilter(_propertyGrid.GetChildAtPoint(new Point(40, 40)), new MouseEventHandler(propGridView_MouseUp));
                Application.AddMessageFilter(_filter);
            }

            // Runs even when the grid is null, in which case a set timeline is simply cleared.
            refresh();
        }

        private void _propertyGrid_SelectedGridItemChanged(object sender, SelectedGridItemChangedEventArgs e)
        {
            refresh();
        }

        public void init(
            Timeline timeline,
            PropertyGrid grid,
            ComboBox box)
        {
            _combobox = box;

            _timeline = timeline;
            // The timeline draws and scrubs this editor's clock, so keyframe times read elsewhere
            // come from `_clock.Value`.
            _timeline.Clock = _clock;

            _timeline.SelectionChanged += TimelineSelectionChanged;

            _timeline.DoubleClick += this._timeline_DoubleClick;

            // These strings are used as keys into `cc.InterpolationType` and must match the values
            // of `cc.InterpolationTypeByIndex`, since the two handlers convert between names and
            // numeric types.
            _combobox.Items.Add("BSPLINE");
			_combobox.Items.Add("FLAT");
			_combobox.Items.Add("LINEAR");
			_combobox.Items.Add("SMOOTH");
			_combobox.Items.Add("STEP");
			_combobox.Items.Add("QUADRATIC_IN");
			_combobox.Items.Add("QUADRATIC_OUT");
			_combobox.Items.Add("QUADRATIC_IN_OUT");
			_combobox.Items.Add("QUADRATIC_OUT_IN");
			_combobox.Items.Add("CUBIC_IN");
			_combobox.Items.Add("CUBIC_OUT");
			_combobox.Items.Add("CUBIC_IN_OUT");
			_combobox.Items.Add("CUBIC_OUT_IN");
			_combobox.Items.Add("QUARTIC_IN");
			_combobox.Items.Add("QUARTIC_OUT");
			_combobox.Items.Add("QUARTIC_IN_OUT");
			_combobox.Items.Add("QUARTIC_OUT_IN");
			_combobox.Items.Add("QUINTIC_IN");
			_combobox.Items.Add("QUINTIC_OUT");
			_combobox.Items.Add("QUINTIC_IN_OUT");
			_combobox.Items.Add("QUINTIC_OUT_IN");
			_combobox.Items.Add("SINE_IN");
			_combobox.Items.Add("SINE_OUT");
			_combobox.Items.Add("SINE_IN_OUT");
			_combobox.Items.Add("SINE_OUT_IN");
			_combobox.Items.Add("EXPONENTIAL_IN");
			_combobox.Items.Add("EXPONENTIAL_OUT");
			_combobox.Items.Add("EXPONENTIAL_IN_OUT");
			_combobox.Items.Add("EXPONENTIAL_OUT_IN");
			_combobox.Items.Add("CIRCULAR_IN");
			_combobox.Items.Add("CIRCULAR_OUT");
			_combobox.Items.Add("CIRCULAR_IN_OUT");
			_combobox.Items.Add("CIRCULAR_OUT_IN");
			_combobox.Items.Add("ELASTIC_IN");
			_combobox.Items.Add("ELASTIC_OUT");
			_combobox.Items.Add("ELASTIC_IN_OUT");
			_combobox.Items.Add("ELASTIC_OUT_IN");
			_combobox.Items.Add("OVERSHOOT_IN");
			_combobox.Items.Add("OVERSHOOT_OUT");
			_combobox.Items.Add("OVERSHOOT_IN_OUT");
			_combobox.Items.Add("OVERSHOOT_OUT_IN");
			_combobox.Items.Add("BOUNCE_IN");
			_combobox.Items.Add("BOUNCE_OUT");
			_combobox.Items.Add("BOUNCE_IN_OUT");
			_combobox.Items.Add("BOUNCE_OUT_IN");
			_combobox.SelectedIndexChanged += _combobox_SelectedIndexChanged;

            // Called last so that the first refresh already has a timeline to fill.
            setPropertyGrid(
                grid,
                false);
        }

        private void _combobox_SelectedIndexChanged(object sender, EventArgs e)
        {
            var name = _combobox.SelectedItem as string;

            // The selected name is turned into the numeric type held by the `_lua` table. That
            // type is then set on the point of each selected KeyFrame; selected tracks of other
            // kinds are skipped.
            double type = _lua.cc.InterpolationType[name];

            foreach (var track in this._timeline.SelectedTracks)
            {
                var keyFrame = track as KeyFrame;
                if (keyFrame != null)
                {
                    var pt = keyFrame.Point;

                    pt.setType(type);
                }
            }
        }

        PropertyTarget getItemPropertyTarget(
            GridItem item)
        {
            if (item.PropertyDescriptor != null)
            {
                // Only the first PropertyIdAttribute counts. If its getTarget returns null the
                // method returns null at once, without looking at later attributes.
                for (int i = 0; i < item.PropertyDescriptor.Attributes.Count; i++)
                {
                    var attr = item.PropertyDescriptor.Attributes[i];

                    var propertyIdAttr = attr as PropertyIdAttribute;
                    if (propertyIdAttr != null)
                    {
                        var pt = new PropertyTarget();
                        pt.propertyId = propertyIdAttr.PropertyId;

                        pt.target = propertyIdAttr.getTarget(item);

                        if (pt.target != null)
                        {
                            return pt;
                        }
                        else
                        {
                            return null;
                        }
                    }
                }
            }

            return null;
        }

        PropertyTarget getSelectedTarget()
        {
            // Returns null when nothing is selected; otherwise the selection is mapped to its
            // value item before the lookup.
            if (_propertyGrid.SelectedGridItem == null)
            {
                return null;
            }

            var item = getValueItem(_propertyGrid.SelectedGridItem);
            if (item == null)
            {
                return null;
            }

            return getItemPropertyTarget(item);
        }

        private void _timeline_DoubleClick(object sender, EventArgs e)
        {
            var mouse = e as MouseEventArgs;
            var coords = new PointF(
                mouse.X,
                mouse.Y);

            // A hit on a keyframe removes it at its start time. Otherwise, a hit on a channel
            // track adds a keyframe at the frame under the cursor.
            var kf = _timeline.TrackHitTest(coords) as KeyFrame;
            if (kf != null)
            {
                var keyTime = kf.StartClock;

                removeKeyFrame(kf.PropertyTarget, keyTime);
            }
            else
            {
                var channel = _timeline.MultiTrackHitTest(coords) as AnimationChannelTrack;
                if (channel != null)
                {
                    var pt = channel.PropertyTarget;

                    // The frame under the cursor is truncated to an int and converted to
                    // milliseconds by the clock; unlike the menu path, it does not go through
                    // AlignFrame.
                    var frame = _clock.FrameToMilliseconds((int)_timeline.GetFrameValue(coords));

                    _lua.cc.AnimationUtils.setKeyFrame(
                        pt.target,
                        pt.propertyId,
                        frame);

                    // The timeline is rebuilt so the new key shows. The removal path rebuilds
                    // inside removeKeyFrame, and only when a key was actually removed.
                    rebuildTracks();
                }
            }
        }

        private void propGridView_MouseUp(object sender, MouseEventArgs e)
        {
            // Only right-clicks with a grid selection open the menu, and only when the selection
            // maps to a property target.
            if (e.Button == MouseButtons.Right
                && this._propertyGrid.SelectedGridItem != null)
            {
                var item = getValueItem(this._propertyGrid.SelectedGridItem);

                var pt = getItemPropertyTarget(item);
                if (pt != null)
                {
                    var menu = new ContextMenuStrip();

                    var itemCreate = new ToolStripMenuItem();
                    itemCreate.Text = "设置关键帧(&K)";

                    itemCreate.Click += this.menuCreateAnimation_Click;
                    menu.Items.Add(itemCreate);

                    // The set-keyframe item is always offered; the delete item is added only when
                    // the property already has a channel in the default animation.
                    if (hasAnimation(pt))
                    {
                        var itemDestroy = new ToolStripMenuItem();
                        itemDestroy.Text = "删除动画(&D)";
                        itemDestroy.Click += this.menuDestroyAnimation_Click;
                        menu.Items.Add(itemDestroy);
                    }

                    menu.Show(this._propertyGrid, e.Location);
                }
            }
        }

        private void menuCreateAnimation_Click(object sender, EventArgs e)
        {
            // Both menu handlers act on the grid's selection at click time, which is the item that
            // was right-clicked.
            this.setKeyFrame(this._propertyGrid.SelectedGridItem);
        }

        private void menuDestroyAnimation_Click(object sender, EventArgs e)
        {
            this.destroyAnimation(this._propertyGrid.SelectedGridItem);
        }

        public void shutdown()
        {
            // The grid is detached first, while the timeline is still set, so its refresh clears
            // all tracks before the timeline reference is dropped.
            setPropertyGrid(null);

            _combobox.SelectedIndexChanged -= _combobox_SelectedIndexChanged;
            _combobox.Items.Clear();
            _combobox = null;

            _timeline.SelectionChanged -= TimelineSelectionChanged;
            _timeline.DoubleClick -= this._timeline_DoubleClick;
            
            _timeline.Clock = null;
            _timeline.RemoveAllTracks();
            _timeline = null;
        }

        public void refresh()
        {
            rebuildTracks();
        }

		public static Dictionary<int, string> buildPropertyIdNames(Type type)
		{
			var result = new Dictionary<int, string>();

            var properties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public);
            for (int i = 0; i < properties.Length; i++)
            {
                var pInfo = properties[i];

                // Attributes are looked up with inheritance. Dictionary.Add throws if two
                // properties carry the same PropertyId.
                var propertyIdAttr = Attribute.GetCustomAttribute(pInfo, typeof(PropertyIdAttribute), true) as PropertyIdAttribute;
                if (propertyIdAttr != null)
                {
                    result.Add(
                        propertyIdAttr.PropertyId,
                        pInfo.Name);
                }
            }

			return result;
		}

		private GridItem getItemTargetRoot(GridItem item)
		{
			// Walks the Parent chain upward and returns the top item of the grid tree.
			if (item.Parent == null)
			{
				return item;
			}

			return getItemTargetRoot(item.Parent);
		}

		private void _rebuildTracks(
			GridItem item)
		{
			// Depth-first: an item with a target contributes a track for its channel in the
			// default animation, and its children are visited whether or not it matched.
			var pt = getItemPropertyTarget(item);
            if (pt != null)
			{
				// Because rebuildTracks resets Target to null, the first target met in depth-first
				// order becomes the clock's target.
				if (_clock.Target == null)
				{
					_clock.Target = pt.target;
				}

				var anim = pt.target.getAnimation(this.DefaultAnimationName);
				if (anim != null)
				{
					// 重新计算 duration
					anim.recalcDuration();

					var clip = anim.getClip();
					if (clip != null)
					{
						clip.setDuration(anim.getDuration());
					}

					var channel = anim.findChannel(pt.target, pt.propertyId);
					if (channel != null)
					{
                        var track = new AnimationChannelTrack(
                            _timeline,
							item.Label,
							channel);

						var cacheAnim = _clock.getAnimation();
						// The clock's animation outlives rebuilds, so the check keeps a channel
						// from being added twice.
						if (!cacheAnim.hasChannel(channel))
						{
							_clock.getAnimation().addChannel(channel);
						}

						_timeline.AddTrack(track);
					}
				}
			}

			for (int i = 0; i < item.GridItems.Count; i++)
			{
				_rebuildTracks(item.GridItems[i]);
			}
		}

		private void rebuildTracks()
        {
            if (this._timeline != null)
            {
                // Every track is removed and the clock target cleared before scanning, so a
                // rebuild always reflects only the current grid selection.
                this._timeline.RemoveAllTracks();

                _clock.Target = null;

                if (_propertyGrid != null
                    && _propertyGrid.SelectedGridItem != null)
                {
                    if (_oneAnimation)
                    {
                        var item = getValueItem(
                            _propertyGrid.SelectedGridItem);

                        _rebuildTracks(item);
                    }
                    else
                    {
                        var itemTargetRoot = getItemTargetRoot(
                            _propertyGrid.SelectedGridItem);

                        _rebuildTracks(itemTargetRoot);
                    }
                }

                this._timeline.Invalidate();
            }
        }

        private void TimelineSelectionChanged(
            object sender,
            SelectionChangedEventArgs selectionChangedEventArgs)
        {
            if (selectionChangedEventArgs.Selected != null)
            {
                foreach (var track in selectionChangedEventArgs.Selected)
                {
                    var keyFrame = track as KeyFrame;
                    if (keyFrame != null)
                    {
                        // Only the first KeyFrame in the selection is used; the clock jumps to its
                        // start so the grid shows values at that time.
                        this._timeline.Clock.Value = keyFrame.StartClock;

                        // Detach the grid's selection handler while refreshing, so the refresh
                        // cannot call back into refresh() and rebuild the tracks while a keyframe
                        // is being selected. The handler is re-attached only in one-animation
                        // mode, where setPropertyGrid attached it.
                        this._propertyGrid.SelectedGridItemChanged -= this._propertyGrid_SelectedGridItemChanged;
                        this._propertyGrid.Refresh();
                        if (_oneAnimation)
                            this._propertyGrid.SelectedGridItemChanged += this._propertyGrid_SelectedGridItemChanged;

                        var pt = keyFrame.Point;

                        // The numeric type is turned back into its name through the `_lua` table
                        // before it is shown in the combo box.
                        dynamic type = pt.getType();

                        var typeString = this._lua.cc.InterpolationTypeByIndex[type];

                        // The handler is detached so that showing this keyframe's type does not
                        // apply it to every selected keyframe.
                        _combobox.SelectedIndexChanged -= _combobox_SelectedIndexChanged;
                        _combobox.SelectedItem = typeString;
                        _combobox.SelectedIndexChanged += _combobox_SelectedIndexChanged;

                        return;
                    }
                }
            }
        }

        private GridItem getValueItem(GridItem item)
        {
            // An item whose parent property is a value type maps to that parent; for example, an X
            // item under a Point-typed item returns the Point item, whose descriptor is the one
            // checked for a PropertyId.
            if (item.Parent != null
                && item.Parent.PropertyDescriptor != null
                && item.Parent.PropertyDescriptor.PropertyType != null
                && item.Parent.PropertyDescriptor.PropertyType.IsValueType)
            {
                return item.Parent;
            }

            return item;
        }

        // 在属性的基础上设置关键帧
        private void setKeyFrame(
            GridItem item)
        {
            // The item is normalized here, so a field of a struct property keys the whole struct.
            item = getValueItem(item);

            var pt = getItemPropertyTarget(item);
            if (pt != null)
            {
                setKeyFrame(
                    pt,
                    item.Label);
            }
        }

        // 在属性的基础上设置关键帧
        private void setKeyFrame(
            PropertyTarget propertyTarget,
            string name)
        {
            // 根据当前时间线上的标尺位置设置关键帧，
            // 以免在其它地方单击单击而影响该标尺位置值。
            var animationTime = AlignFrame(_timeline.Clock.Value);

            // The keyframe is written first, so that the channel exists when a missing track is
            // built from it below.
            _lua.cc.AnimationUtils.setKeyFrame(
                propertyTarget.target,
                propertyTarget.propertyId,
                animationTime);

            // An existing track is matched by PropertyTarget equality. A new track is created and
            // its channel registered with the clock only when none matches.
            var channel = _timeline.FindTrack(
                (IMultiPartTimelineTrack p) => {
                    var channelTrack = p as AnimationChannelTrack;
                    return channelTrack.PropertyTarget.Equals(propertyTarget);
                }) as AnimationChannelTrack;

			if (channel == null)
            {
                var anim = propertyTarget.target.getAnimation(this.DefaultAnimationName);

                var animChannel = anim.findChannel(
                    propertyTarget.target,
                    propertyTarget.propertyId);

                channel = new AnimationChannelTrack(
                    _timeline,
					name,
                    animChannel);

				var cacheAnim = _clock.getAnimation();
				if (!cacheAnim.hasChannel(animChannel))
				{
					_clock.getAnimation().addChannel(animChannel);
				}

				_timeline.AddTrack(channel);
            }

            {
                // Both the target's animation and the clock's animation are recalculated, so their
                // durations cover the new key.
                var anim = propertyTarget.target.getAnimation(this.DefaultAnimationName);
                anim.recalcDuration();

                _clock.getAnimation().recalcDuration();
			}

            this._timeline.Invalidate();
        }

        // 在属性的基础上删除动画
        private void destroyAnimation(
            GridItem item)
        {
            // Uses the same value-item mapping as setKeyFrame, so deleting from a struct field
            // removes the struct's channel.
            var pt = getItemPropertyTarget(getValueItem(item));
            if (pt != null)
            {
                destroyAnimation(pt);
            }
        }

        // 在属性的基础上删除动画
        private void destroyAnimation(
            PropertyTarget propertyTarget)
        {
            var anim = propertyTarget.target.getAnimation(
                this.DefaultAnimationName);
            if (anim != null)
            {
                var channel = anim.findChannel(
                    propertyTarget.target,
                    propertyTarget.propertyId);
                if (channel != null)
                {
                    var track = this._timeline.FindTrack(
                        (IMultiPartTimelineTrack p) => {
                            var channelTrack = p as AnimationChannelTrack;
                            return channelTrack.PropertyTarget.Equals(propertyTarget);
                        }) as AnimationChannelTrack;
					// The track is removed if shown, then the channel is dropped from the target's
					// animation and from the clock's animation, so later rebuilds do not bring it
					// back.
					if (track != null)
                    {
                        this._timeline.RemoveTrack(track);
                    }

                    anim.removeChannel(
                        channel);

                    // The clock's shared animation got the channel when its track was built.
                    var cacheAnim = _clock.getAnimation();
                    if (cacheAnim.hasChannel(channel))
                    {
                        cacheAnim.removeChannel(channel);
                    }

                    this._timeline.Invalidate();
                }
            }
        }

        private bool hasAnimation(
            GridItem item)
        {
            // Gives false when the item has no property target.
            var pt = getItemPropertyTarget(getValueItem(item));
            if (pt != null)
            {
                return hasAnimation(pt);
            }

            return false;
        }

        private bool hasAnimation(
            PropertyTarget propertyTarget)
        {
            var anim = propertyTarget.target.getAnimation(
                this.DefaultAnimationName);
            if (anim != null)
            {
                // True only when the default animation exists and has a channel for this target
                // and property id.
                return anim.findChannel(
                        propertyTarget.target,
                        propertyTarget.propertyId) != null;
            }

            return false;
        }

        // 当前选中物体的某动画上第 keyTime 时刻上的关键帧
        private void removeKeyFrame(
            PropertyTarget propertyTarget,
            float keyTime)
        {
            var anim = propertyTarget.target.getAnimation(
                this.DefaultAnimationName);
            if (anim != null)
            {
                var channel =
                    anim.findChannel(
                        propertyTarget.target,
                        propertyTarget.propertyId);

                if (channel != null)
                {
                    // The timeline is rebuilt only when the channel reports that a key existed at
                    // that time and was removed.
                    if (channel.removeKeyFrame(keyTime))
                    {
                        this.rebuildTracks();
                    }
                }
            }
        }

		private void _propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			// Only properties that are already animated get a keyframe when edited; editing any
			// other property never creates a channel on its own.
			if (hasAnimation(e.ChangedItem))
			{
                setKeyFrame(e.ChangedItem);
            }
		}

        public void setKeyFrame(
            object target,
            string propertyName)
        {
            // The target is used only to check that it has the default animation. The key goes to
            // the PropertyTarget of the track whose name matches propertyName, which is the grid
            // label the track was built with.
            var anim = ((dynamic)target).getAnimation(
                this.DefaultAnimationName);
            if (anim != null)
            {
                // Nothing happens unless a track with that name is already on the timeline.
                var track = this._timeline.FindTrack(propertyName) as AnimationChannelTrack;
                if (track != null)
                {
                    setKeyFrame(
                        track.PropertyTarget,
                        propertyName);
                }
            }
        }
    }
}
