using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Editor;

namespace Editor.Tests
{
    /// <summary>
    /// The one EditorForm of the test run, made and shown as Program.Main does, on its own UI thread.
    /// Tests run their steps on that thread through Run, and reach the form's private controls and
    /// handlers by name.
    /// </summary>
    public static class EditorApp
    {
        static EditorForm form;
        static Thread ui;
        static readonly object sync = new object();

        public static EditorForm Form
        {
            get
            {
                lock (sync)
                {
                    if (form == null)
                    {
                        Start();
                    }
                }
                return form;
            }
        }

        static void Start()
        {
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            var shown = new ManualResetEvent(false);
            Exception error = null;
            ui = new Thread(() =>
            {
                try
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    var f = new EditorForm(new string[0]);
                    f.Shown += (s, e) => { form = f; shown.Set(); };
                    Application.Run(f);
                }
                catch (Exception e)
                {
                    error = e;
                    shown.Set();
                }
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            shown.WaitOne();
            if (error != null)
            {
                throw new InvalidOperationException("EditorForm did not start", error);
            }
        }

        /// <summary>Waits until the window's thread has ended after the window closed.</summary>
        public static void WaitClosed()
        {
            ui.Join(10000);
        }

        public static void Run(Action<EditorForm> step)
        {
            Run<object>(f => { step(f); return null; });
        }

        public static T Run<T>(Func<EditorForm, T> step)
        {
            var f = Form;
            Exception error = null;
            T result = default(T);
            f.Invoke((MethodInvoker)delegate
            {
                try
                {
                    result = step(f);
                }
                catch (Exception e)
                {
                    error = e;
                }
            });
            if (error != null)
            {
                throw new Exception(error.Message, error);
            }
            return result;
        }

        /// <summary>A private field of the form (a control, the plugins, the Lua state).</summary>
        public static T Field<T>(string name)
        {
            return (T)typeof(EditorForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(Form);
        }

        /// <summary>Runs Lua text in the engine's state and returns its result.</summary>
        public static dynamic Lua(string code)
        {
            return Run<object>(f => EditorGlobal.Singleton.global.load.Call(code).Call());
        }

        /// <summary>Calls a method of any access on target, looking through its base classes.</summary>
        public static object Invoke(object target, string name, params object[] args)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                if (m != null)
                {
                    try
                    {
                        return m.Invoke(target, args);
                    }
                    catch (TargetInvocationException e)
                    {
                        throw e.InnerException;
                    }
                }
            }
            throw new MissingMethodException(target.GetType().Name, name);
        }

        /// <summary>Calls a private method of the form, e.g. a handler with its event args.</summary>
        public static object Call(string name, params object[] args)
        {
            return typeof(EditorForm).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(Form, args);
        }
    }
}
