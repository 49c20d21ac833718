/*
 * Exposes the config of a script-side object as property-grid values. Each getter reads one field
 * from the object's config. Each setter stops the object, fetches the config, writes the field,
 * stores it back with setConfig and restarts the object. The min/max pairs stay ordered because
 * each setter adjusts its partner value in the same write.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using Microsoft.CSharp;
using Editor.Plugins.NodeEditor;

namespace Editor.Plugins.NodeEditor.Nodes
{
    [DefaultProperty("RandomPlayer")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class RandomPlayer
    {
        /// <summary>
        /// Both fields are dynamic, so the names start, shutdown, getConfig and setConfig are only
        /// resolved when a call runs.
        /// </summary>
        private dynamic mLuaObject;
        private dynamic mLua;

        public RandomPlayer(object lua, object luaObject)
        {
            mLua = lua;
            mLuaObject = luaObject;
        }

        private void play()
        {
            mLuaObject.start();
        }

        private void stop()
        {
            mLuaObject.shutdown();
        }

		[Category("RandomPlayer")]
		[Description("达到播放条件后的播放概率，0-100%")]
		public float Rate
		{
			get
			{
				// The dynamic field is converted to float at runtime; a value that cannot be
				// converted throws at that point.
				return (float)mLuaObject.getConfig().Rate;
			}
			set
            {
				// The object is stopped before its config changes and restarted only after
				// setConfig has stored the new values.
				stop ();

				dynamic config = mLuaObject.getConfig ();
				config.Rate = value;
				mLuaObject.setConfig (config);

				play ();
			}
		}

		[Category("RandomPlayer")]
		[Description("循环多少个批次（设置成0则表示无限次）")]
		public uint LoopCount
		{
			get
			{
				return (uint)mLuaObject.getConfig().LoopCount;
			}
			set
            {
				stop ();

				dynamic config = mLuaObject.getConfig ();
				config.LoopCount = value;
				mLuaObject.setConfig (config);

				play ();
			}
		}

		[Category("RandomPlayer")]
		[Description("批次间隔最短时间（秒）")]
		public float IntervalMin
		{
			get
			{
				return (float)mLuaObject.getConfig().IntervalMin;
			}
			set
            {
				stop ();

				dynamic config = mLuaObject.getConfig ();
				config.IntervalMin = value;
				// IntervalMax reads the config again and still sees the old maximum; for example,
				// a minimum of 5 with a maximum of 3 raises the maximum to 5.
				config.IntervalMax = Math.Max(value,IntervalMax);
				mLuaObject.setConfig (config);

				play ();
			}
		}

		[Category("RandomPlayer")]
		[Description("批次间隔最长时间（秒）")]
		public float IntervalMax
		{
			get
			{
				return (float)mLuaObject.getConfig().IntervalMax;
			}
			set
            {
				stop ();

				dynamic config = mLuaObject.getConfig ();
				config.IntervalMax = value;
				// Mirrors IntervalMin: a maximum of 2 with a minimum of 4 lowers the minimum to 2.
				config.IntervalMin = Math.Min(value,IntervalMin);
				mLuaObject.setConfig (config);

				play ();
			}
		}

		[Category("RandomPlayer")]
		[Description("单个批次最少播放次数（设置成0则表示无限次）")]
		public uint PlayCountMin
		{
			get
			{
				return (uint)mLuaObject.getConfig().PlayCountMin;
			}
			set
            {
				stop ();

				dynamic config = mLuaObject.getConfig ();
				config.PlayCountMin = value;
				// A minimum of 7 with a maximum of 4 raises the maximum to 7.
				config.PlayCountMax = Math.Max(value,PlayCountMax);
				mLuaObject.setConfig (config);

				play ();
			}
		}

		[Category("RandomPlayer")]
		[Description("单个批次最多播放次数（设置成0则表示无限次）")]
		public uint PlayCountMax
		{
			get
			{
				return (uint)mLuaObject.getConfig().PlayCountMax;
			}
			set
            {
				stop ();

				dynamic config = mLuaObject.getConfig ();
				config.PlayCountMax = value;
				// A maximum of 3 with a minimum of 5 lowers the minimum to 3.
				config.PlayCountMin = Math.Min(value,PlayCountMin);
				mLuaObject.setConfig (config);

				play ();
			}
		}
	}
}
