/*
 * Bridges a Lua scripting runtime and the WinForms editor. One shared instance holds dynamic
 * handles to the Lua globals and app. It converts between System.Drawing values and Lua-side cc
 * values, either by reading the cc value's fields or by calling cc constructor functions through
 * Call. It also remembers the currently selected property object with its Lua counterpart, and
 * collects file paths by walking directories recursively. Any conversion that reaches into Lua
 * needs global assigned first, since it starts null.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace Editor
{
    public class EditorGlobal
    {
        /// <summary>
        /// Starts null, and every member that reaches into Lua dereferences it, so those calls fail
        /// at runtime until it is assigned.
        /// </summary>
        public dynamic global = null;

        public dynamic app = null;

        public LuaInterface.Lua luaInterface;
        public Dictionary<string, IPlugin> plugins;//载入的插件  

        private object mSelectPropertyObject;
        private object mSelectLuaObject;

        private string _defaultAnimationName;

        /// <summary>
        /// 默认动画名称
        /// </summary>
        public string DefaultAnimationName
        {
            get
            {
                // The name is fetched from Lua on first read and cached. A null result is not
                // cached, so the Lua lookup repeats on the next read.
                if (_defaultAnimationName == null)
                {
                    _defaultAnimationName = global.cc.AnimationUtils.getDefaultAnimationName();
                }
                return _defaultAnimationName;
            }
        }

        /// <summary>
        /// Created during type initialization; nothing here prevents other instances from being
        /// constructed.
        /// </summary>
        public static EditorGlobal Singleton = new EditorGlobal();

        public static Editor.EditorCore.LogTool log = new EditorCore.LogTool();

        public dynamic createTable()
        {
            // Calling Lua's table.pack with no arguments yields a fresh table whose only entry is
            // n set to 0.
            return global.table.pack.Call();
        }

        public void setSelectPropertyObject(dynamic obj, dynamic luaObject)
        {
            // Both selections are replaced in one call, so the two getters return a pair set
            // together.
            mSelectPropertyObject = obj;
            mSelectLuaObject = luaObject;
        }

        /// <summary>
        /// 得到指定目录下所有文件的路径
        /// </summary>
        /// <param name="path">指定目录</param>
        /// <param name="fileNames">声明一个集合存放路径</param>
        public void getFilePath(string path, List<string> fileNames, string ext)
        {
            // Each directory's own files are added before recursing into its subdirectories,
            // giving a depth-first order. An empty ext accepts every file. Otherwise EndsWith is a
            // case-sensitive suffix match, so ".PNG" will not match ".png". A null ext throws on
            // Equals.
            string[] files = Directory.GetFiles(path);
            string[] dirs = Directory.GetDirectories(path);
            foreach (string file in files)
            {
                if (ext.Equals(""))
                {
                    fileNames.Add(file);
                }
                else
                {
                    if (file.EndsWith(ext))
                    {
                        fileNames.Add(file);
                    }
                }
            }
            foreach (string dir in dirs)
            {
                getFilePath(dir, fileNames, ext);
            }
        }

        public dynamic getSelectPropertyObject()
        {
            return mSelectPropertyObject;
        }

        public dynamic getSelectLuaObject()
        {
            return mSelectLuaObject;
        }

        /// <summary>
        /// Limits v to the range a..b; this assumes a is not greater than b.
        /// </summary>
        private int clamp(int v, int a, int b)
        {
            if (v < a)
            {
                return a;
            }
            else if (v > b)
            {
                return b;
            }
            return v;
        }

        public Color toColor(dynamic ccColor4F)
        {
            // Components are truncated, not rounded: 0.5 becomes 127. Nothing is clamped here, so
            // a component above 1.0 gives more than 255 and FromArgb throws.
            int a = (int)(ccColor4F.a * 255);
            int r = (int)(ccColor4F.r * 255);
            int g = (int)(ccColor4F.g * 255);
            int b = (int)(ccColor4F.b * 255);
            return Color.FromArgb(a, r, g, b);
        }

        public dynamic toColor4F(Color color)
        {
            // The Lua constructor takes r, g, b, a in that order, while FromArgb takes alpha
            // first. A channel of 128 becomes 128/255, about 0.502.
            return this.global.cc.c4f.Call(
                color.R / 255.0,
                color.G / 255.0,
                color.B / 255.0,
                color.A / 255.0);
        }

        public Color vec4ToColor(dynamic ccVector4)
        {
            // w supplies alpha. Clamping keeps out-of-range inputs valid: 1.2 gives 306, which
            // becomes 255, and a negative value gives 0.
            int a = clamp((int)(ccVector4.w * 255), 0, 255);
            int r = clamp((int)(ccVector4.x * 255), 0, 255);
            int g = clamp((int)(ccVector4.y * 255), 0, 255);
            int b = clamp((int)(ccVector4.z * 255), 0, 255);
            return Color.FromArgb(a, r, g, b);
        }

        public dynamic colorToVector4(Color color)
        {
            return this.global.cc.vec4.Call(
                color.R / 255.0,
                color.G / 255.0,
                color.B / 255.0,
                color.A / 255.0);
        }

        public Color vec3ToColor(dynamic ccVector3)
        {
            // A vec3 carries no alpha, so the result is always opaque. colorToVector3 drops alpha,
            // so a round trip loses transparency.
            int a = 0xff;
            int r = clamp((int)(ccVector3.x * 255), 0, 255);
            int g = clamp((int)(ccVector3.y * 255), 0, 255);
            int b = clamp((int)(ccVector3.z * 255), 0, 255);
            return Color.FromArgb(a, r, g, b);
        }

        public dynamic colorToVector3(Color color)
        {
            return this.global.cc.vec3.Call(
                color.R / 255.0,
                color.G / 255.0,
                color.B / 255.0);
        }

        public Color toColorBy3B(dynamic ccColor3B)
        {
            int a = 0xff;
            // Byte components are passed through unchanged and must already lie in 0..255, or
            // FromArgb throws.
            int r = (int)ccColor3B.r;
            int g = (int)ccColor3B.g;
            int b = (int)ccColor3B.b;
            return Color.FromArgb(a, r, g, b);
        }

        public dynamic toColor3B(Color color)
        {
            return this.global.cc.c3b.Call(
                (double)color.R,
                (double)color.G,
                (double)color.B);
        }

        public Color toColorBy4B(dynamic ccColor4B)
        {
            int a = (int)ccColor4B.a;
            int r = (int)ccColor4B.r;
            int g = (int)ccColor4B.g;
            int b = (int)ccColor4B.b;
            return Color.FromArgb(a, r, g, b);
        }

        public dynamic toColor4B(Color color)
        {
            return this.global.cc.c4b.Call(
                (double)color.R,
                (double)color.G,
                (double)color.B,
                (double)color.A);
        }

        public Point toPoint(dynamic pt)
        {
            // The casts truncate toward zero, so 2.7 gives 2 and -2.7 gives -2.
            int x = (int)pt.x;
            int y = (int)pt.y;
            return new Point(x, y);
        }

        public dynamic toCCPoint(Point pt)
        {
            return this.global.cc.p.Call(pt.X, pt.Y);
        }

        public PointF toPointF(dynamic pt)
        {
            float x = (float)pt.x;
            float y = (float)pt.y;
            return new PointF(x, y);
        }

        public dynamic toCCPointF(PointF pt)
        {
            // Integer and float points both go through the same cc.p constructor.
            return this.global.cc.p.Call(pt.X, pt.Y);
        }

        public Size toSize(dynamic pt)
        {
            int x = (int)pt.width;
            int y = (int)pt.height;
            return new Size(x, y);
        }

        public SizeF toSizeF(dynamic pt)
        {
            float x = (float)pt.width;
            float y = (float)pt.height;
            return new SizeF(x, y);
        }

        public dynamic toCCSize(Size pt)
        {
            return this.global.cc.size.Call(pt.Width, pt.Height);
        }

        public dynamic toCCSize(SizeF pt)
        {
            return this.global.cc.size.Call(pt.Width, pt.Height);
        }

        public Rectangle toRect(dynamic pt)
        {
            // Each field is truncated on its own, so a rect at x 1.9 with width 1.9 becomes x 1,
            // width 1.
            int x = (int)pt.x;
            int y = (int)pt.y;
            int width = (int)pt.width;
            int height = (int)pt.height;
            return new Rectangle(x, y, width, height);
        }

        public dynamic toCCRect(Rectangle pt)
        {
            return this.global.cc.rect.Call(pt.X, pt.Y, pt.Width, pt.Height);
        }

        public EditorCore.Vector3 toVector3(dynamic pt)
        {
            // Pairs with toCCVector3 below; the float casts lose any double precision the Lua
            // numbers had.
            float x = (float)pt.x;
            float y = (float)pt.y;
            float z = (float)pt.z;
            return new EditorCore.Vector3(x, y, z);
        }

        public dynamic toCCVector3(EditorCore.Vector3 pt)
        {
            return this.global.cc.vec3.Call(pt.X, pt.Y, pt.Z);
        }
    }
}
