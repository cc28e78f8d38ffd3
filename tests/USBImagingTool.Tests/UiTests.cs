using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace USBImagingTool.Tests
{
    /// <summary>
    /// The one main window of the program, run on its own UI thread as Program.Main runs it. Modal
    /// boxes it opens are recorded (type, caption and text) and closed, so no test blocks.
    /// </summary>
    static class Ui
    {
        public static MainForm Form;
        public static readonly List<string> Dialogs = new List<string>();
        /// <summary>The answer given to the next boxes, instead of closing them (None).</summary>
        public static DialogResult Answer;
        static readonly object gate = new object();

        public static string Dir { get { return AppDomain.CurrentDomain.BaseDirectory; } }

        public static void Start()
        {
            lock (gate)
            {
                if (Form != null)
                    return;
                Environment.CurrentDirectory = Dir;
                var shown = new ManualResetEvent(false);
                var thread = new Thread(() =>
                {
                    Form = new MainForm();
                    Form.Shown += (s, e) => shown.Set();
                    var timer = new System.Windows.Forms.Timer { Interval = 50 };
                    timer.Tick += (s, e) => CloseModals();
                    timer.Start();
                    Application.Run(Form);
                });
                thread.SetApartmentState(ApartmentState.STA);
                thread.IsBackground = true;
                thread.Start();
                Assert.True(shown.WaitOne(60000), "main form not shown");
            }
        }

        static void CloseModals()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (f == Form || !f.Modal)
                    continue;
                var text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                lock (Dialogs)
                    Dialogs.Add(f.GetType().Name + "|" + f.Text + "|" + (text != null ? text.GetValue(f) : string.Join("|", All(f).Select(c => c.Text))));
                if (Answer == DialogResult.None) f.Close(); else f.DialogResult = Answer;
            }
        }

        public static IEnumerable<Control> All(Control c)
        {
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (Control g in All(child))
                    yield return g;
            }
        }

        public static void Run(Action a) { Form.Invoke(a); }
        public static T Run<T>(Func<T> f) { return (T)Form.Invoke(f); }
        public static Control Find(string name) { return Run(() => Form.Controls.Find(name, true).First()); }
        /// <summary>
        /// The program reads its payload beside Application.StartupPath, which under the test host is
        /// the host's folder: copies the output folder's item there for the test, removed on Dispose.
        /// </summary>
        public static IDisposable Stage(string rel)
        {
            string src = Path.Combine(Dir, rel), dst = Path.Combine(Application.StartupPath, rel);
            if (Path.GetFullPath(Dir).TrimEnd('/') == Path.GetFullPath(Application.StartupPath).TrimEnd('/') || Directory.Exists(dst) || File.Exists(dst))
                return new Undo(null);
            if (Directory.Exists(src)) Utility.CopyDirectory(src, dst); else File.Copy(src, dst);
            return new Undo(dst);
        }

        sealed class Undo : IDisposable
        {
            readonly string path;
            public Undo(string p) { path = p; }
            public void Dispose() { if (path == null) return; if (Directory.Exists(path)) Directory.Delete(path, true); else File.Delete(path); }
        }

        public static string[] TakeDialogs() { lock (Dialogs) { var d = Dialogs.ToArray(); Dialogs.Clear(); return d; } }

        /// <summary>Waits for a condition checked on the UI thread.</summary>
        public static bool WaitFor(Func<bool> cond, int ms = 15000)
        {
            for (int i = 0; i < ms / 50; i++)
            {
                if (Run(cond)) return true;
                Thread.Sleep(50);
            }
            return false;
        }
    }

    /// <summary>Private members of the program's views, reached only where no public path exists.</summary>
    static class Priv
    {
        const BindingFlags F = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
        public static object Call(object o, string name, params object[] args) { return Type(o).GetMethod(name, F).Invoke(o is Type ? null : o, args); }
        public static object Get(object o, string name) { return Type(o).GetField(name, F).GetValue(o is Type ? null : o); }
        public static void Set(object o, string name, object v) { Type(o).GetField(name, F).SetValue(o is Type ? null : o, v); }
        static Type Type(object o) { return o as Type ?? o.GetType(); }
    }

    /// <summary>A temporary folder standing for a drive root ("E:\"), with a trailing separator.</summary>
    sealed class TempRoot : IDisposable
    {
        public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "usbt" + Guid.NewGuid().ToString("N").Substring(0, 8)) + "/";
        public TempRoot() { Directory.CreateDirectory(Path); }
        public string Write(string rel, string text) { var f = Path + rel; Directory.CreateDirectory(System.IO.Path.GetDirectoryName(f)); File.WriteAllText(f, text); return f; }
        public TalnerelImageAndDataDrive Drive() { return new TalnerelImageAndDataDrive("1", Path, Path, Path, DriveType.Removable); }
        public void Dispose() { try { Directory.Delete(Path, true); } catch { } }
    }
}
