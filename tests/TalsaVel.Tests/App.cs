using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Privifen.TalsaVel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TalsaVel.Tests
{
    /// <summary>
    /// TalsaVel started as its user starts it: Program.Main on a thread of its own, with
    /// config.xml and savedLists.bin put back as they were when the test ends.
    /// </summary>
    internal sealed class App : IDisposable
    {
        public static readonly string Folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Privifen", "TalsaVel");
        public static readonly string ConfigFile = Path.Combine(Folder, "config.xml");
        public static readonly string ListFile = Path.Combine(Folder, "savedLists.bin");
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        private readonly byte[][] saved;
        private Thread thread;
        public MainForm Form { get; private set; }

        /// <summary>Clears config.xml and savedLists.bin, or writes config.xml when given.</summary>
        public App(string config = null)
        {
            Directory.CreateDirectory(Folder);
            saved = new[] { ConfigFile, ListFile }.Select(f => File.Exists(f) ? File.ReadAllBytes(f) : null).ToArray();
            File.Delete(ConfigFile);
            File.Delete(ListFile);
            if (config != null)
                File.WriteAllText(ConfigFile, config);
        }

        public App Start()
        {
            // A window left by a run that ended with an error stays in OpenForms; it is not this run's.
            Form[] before = OpenForms();
            thread = new Thread(() => typeof(MainForm).Assembly.EntryPoint.Invoke(null, null));
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            Form = (MainForm)WaitForForm(f => f is MainForm && !before.Contains(f) && f.IsHandleCreated && f.Visible);
            return this;
        }

        /// <summary>Closes the window as its user does, and waits for Program.Main to return.</summary>
        public void Stop()
        {
            if (thread != null && thread.IsAlive)
            {
                Form.BeginInvoke((Action)Form.Close);
                Assert.True(thread.Join(10000), "TalsaVel did not end");
            }
        }

        public void Dispose()
        {
            Stop();
            string[] files = { ConfigFile, ListFile };
            for (int i = 0; i < files.Length; i++)
            {
                if (saved[i] == null) File.Delete(files[i]);
                else File.WriteAllBytes(files[i], saved[i]);
            }
        }

        public T Get<T>(string field) => Get<T>(Form, field);

        public static T Get<T>(object owner, string field) => (T)owner.GetType().GetField(field, Private).GetValue(owner);

        public void Do(Action action) => Form.Invoke(action);

        public T Do<T>(Func<T> func) => (T)Form.Invoke(func);

        /// <summary>Clicks a button of the window on its own thread, without waiting for the click to end.</summary>
        public IAsyncResult Click(string button) => Form.BeginInvoke((Action)(() => { object control = Get<Control>(button); control.GetType().GetMethod("PerformClick").Invoke(control, null); }));

        /// <summary>Raises KeyPress on a control, as a typed key does.</summary>
        public static void Key(Control control, char key) =>
            typeof(Control).GetMethod("OnKeyPress", Private).Invoke(control, new object[] { new KeyPressEventArgs(key) });

        public static Form WaitForForm(Func<Form, bool> match)
        {
            return Wait(() => OpenForms().FirstOrDefault(match));
        }

        /// <summary>The open forms; the list is read from another thread, so a read that meets a change is retried.</summary>
        public static Form[] OpenForms()
        {
            while (true)
            {
                try { return Application.OpenForms.Cast<Form>().ToArray(); }
                catch (InvalidOperationException) { }
            }
        }

        /// <summary>Waits for a click that opened a modal box to end, once the box is closed.</summary>
        public static void Done(IAsyncResult click) => Assert.True(click.AsyncWaitHandle.WaitOne(10000), "the click did not end");

        /// <summary>Waits for a message box, closes it, waits for the click that opened it to end, and gives its caption and text.</summary>
        public static string[] TakeMessage(IAsyncResult click = null)
        {
            Form box = WaitForForm(f => f.GetType().Name == "MessageBoxForm" && f.IsHandleCreated && f.Visible);
            string[] message = (string[])box.Invoke((Func<string[]>)(() => new[] { box.Text, Get<string>(box, "msgbox_text") }));
            CloseForm(box);
            if (click != null) Done(click);
            return message;
        }

        /// <summary>Closes a dialog on its own thread and waits until it has gone.</summary>
        public static void CloseForm(Form form)
        {
            form.BeginInvoke((Action)form.Close);
            WaitFor(() => !OpenForms().Contains(form));
        }

        public static T Wait<T>(Func<T> poll, int milliseconds = 10000) where T : class
        {
            for (DateTime end = DateTime.Now.AddMilliseconds(milliseconds); DateTime.Now < end; Thread.Sleep(20))
            {
                T value = poll();
                if (value != null) return value;
            }
            throw new TimeoutException("waited " + milliseconds + " ms");
        }

        public static void WaitFor(Func<bool> condition) => Wait(() => condition() ? "" : null);
    }
}
