using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FTPUploader.Tests
{
    /// <summary>
    /// Each test runs in a working directory of its own (data.fu lives there), with empty FTP
    /// accounts a and b of tests/ftpd.py, and ends the MainWindow it started.
    /// </summary>
    public abstract class UiTest : IDisposable
    {
        protected static readonly string FtpRoot = Environment.GetEnvironmentVariable("FTP_ROOT");

        protected UiTest()
        {
            Dialogs = null;
            string dir = Path.Combine(Path.GetTempPath(), "ftpuploader-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Environment.CurrentDirectory = dir;
            foreach (string user in new[] { "a", "b" })
            {
                Directory.Delete(Path.Combine(FtpRoot, user), true);
                Directory.CreateDirectory(Path.Combine(FtpRoot, user));
            }
            MainWindow.ptr = null;
            // As .NET does under a debugger: a control used off the thread that made it throws.
            Control.CheckForIllegalCrossThreadCalls = true;
        }

        public void Dispose()
        {
            End();
        }

        /// <summary>
        /// What a restart does: the old window's hotkeys go with it, also when a test turned
        /// useHotkeys off without unregistering them (a kept grab would answer a later key too).
        /// </summary>
        protected static void End()
        {
            if (MainWindow.ptr == null)
                return;
            MainWindow.HKeys.UnregisterHotKey(MainWindow.id1);
            MainWindow.HKeys.UnregisterHotKey(MainWindow.id2);
            MainWindow.ptr.Dispose();
            MainWindow.ptr = null;
        }

        /// <summary>
        /// Runs the window as Program does (Application.Run); steps run once its loop is going,
        /// and the window is closed after them unless they close it.
        /// </summary>
        protected static void RunProgram(MainWindow window, Action steps)
        {
            Exception error = null;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 300 };
            timer.Tick += delegate
            {
                timer.Stop();
                try
                {
                    steps();
                }
                catch (Exception e)
                {
                    error = e;
                }
                if (!window.IsDisposed)
                    window.Close();
            };
            timer.Start();
            Application.Run(window);
            timer.Dispose();
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// A new MainWindow with its handle made, as Application.Run in Program makes it before the
        /// first click or hotkey (the upload thread calls back through Invoke); still in the tray.
        /// </summary>
        protected static MainWindow Started()
        {
            MainWindow window = new MainWindow();
            _ = window.Handle;
            return window;
        }

        protected static Server NewServer(string user, double capicity, bool dontCheckCap = false)
        {
            return new Server { serverName = "files." + user + ".test", serverAdress = "127.0.0.1", login = user, password = "p" + user, capicity = capicity, dontCheckCap = dontCheckCap };
        }

        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>Calls a method, by default a handler with (null, EventArgs.Empty); private ones of base classes too.</summary>
        protected static object Call(object target, string method, params object[] args)
        {
            if (args.Length == 0)
                args = new object[] { null, EventArgs.Empty };
            for (Type type = target.GetType(); ; type = type.BaseType)
                if (type.GetMethod(method, Any) != null)
                    return type.GetMethod(method, Any).Invoke(target, args);
        }

        protected static T Get<T>(object target, string field)
        {
            for (Type type = target.GetType(); ; type = type.BaseType)
                if (type.GetField(field, Any) != null)
                    return (T)type.GetField(field, Any).GetValue(target);
        }

        protected static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>The texts of the dialogs that the running Answer has seen so far.</summary>
        protected static List<string> Dialogs;

        /// <summary>
        /// Runs act. Each dialog that opens meanwhile (a form of the program or a MessageBox) gets
        /// the next answer, or is closed when there is none; the dialogs' texts are returned: a
        /// MessageBox's message, else the caption.
        /// </summary>
        protected static List<string> Answer(Action act, params Action<Form>[] answers)
        {
            List<string> texts = Dialogs = new List<string>();
            HashSet<Form> seen = new HashSet<Form>(Forms());
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate
            {
                foreach (Form form in Forms())
                {
                    bool dialog = form.GetType().Namespace == "FTPUploader" || form.GetType().Name == "MessageBoxForm" || form.GetType().Name == "DialogForm";
                    if (!dialog || !form.Visible || !seen.Add(form))
                        continue;
                    FieldInfo message = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    texts.Add(message != null ? (string)message.GetValue(form) : form.Text);
                    Action<Form> answer = texts.Count <= answers.Length ? answers[texts.Count - 1] : f => f.Close();
                    form.BeginInvoke((Action)(() => answer(form)));
                }
            };
            timer.Start();
            try
            {
                act();
            }
            finally
            {
                timer.Dispose();
            }
            return texts;
        }

        /// <summary>The open forms; the upload thread may open one meanwhile.</summary>
        protected static Form[] Forms()
        {
            while (true)
            {
                try
                {
                    return Application.OpenForms.Cast<Form>().ToArray();
                }
                catch (InvalidOperationException)
                {
                }
            }
        }

        /// <summary>
        /// Whether the upload thread has ended with its balloon "Plik został wysłany" since this was
        /// called, or had 3 s for it once asked (a failed upload opens none). Tests wait for that
        /// before going on, so that one upload has ended before the next step.
        /// </summary>
        protected static Func<bool> BalloonSent()
        {
            HashSet<Form> before = new HashSet<Form>(Forms());
            Stopwatch asked = null;
            return () =>
            {
                asked = asked ?? Stopwatch.StartNew();
                return asked.ElapsedMilliseconds > 3000 || Forms().Any(form => !before.Contains(form) && form.GetType().Name == "BalloonWindow" && Get<string>(form, "text") == "Plik został wysłany");
            };
        }

        /// <summary>Pumps messages until done holds; fails after 20 s.</summary>
        protected static void WaitFor(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.ElapsedMilliseconds < 20000, "timed out; dialogs: " + string.Join(" | ", Dialogs ?? new List<string>()));
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>Pumps messages for a while, for a test that nothing happens.</summary>
        protected static void Pump(int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        // A command that is given input (xclip -i) leaves a server behind: its output isn't read.
        protected static string Run(string command, string arguments, string input = null)
        {
            ProcessStartInfo info = new ProcessStartInfo(command, arguments) { UseShellExecute = false, RedirectStandardOutput = input == null, RedirectStandardInput = input != null };
            using (Process process = Process.Start(info))
            {
                if (input != null)
                {
                    process.StandardInput.Write(input);
                    process.StandardInput.Close();
                }
                string output = input == null ? process.StandardOutput.ReadToEnd() : null;
                process.WaitForExit();
                return output;
            }
        }

        protected static string Clipboard()
        {
            return Run("xclip", "-o -selection clipboard");
        }
    }
}
