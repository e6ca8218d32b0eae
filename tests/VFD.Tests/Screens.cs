using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using vfd.app.models;
using vfd.app.views;
using vfd.app.views.uicomponent;
using Xunit;

namespace VFD.Tests
{
    /// <summary>
    /// The program's screens as Program.Main starts them (application data installed, the main
    /// window with the page manager), run on a UI thread of their own; a drive stand-in is on
    /// /dev/ttyUSB7 throughout.
    /// </summary>
    public class Screens : IDisposable
    {
        public readonly Bench Bench = new Bench();
        public frmMain Main;
        public PageManager Pages;
        private readonly Thread _ui;

        public Screens()
        {
            ManualResetEvent shown = new ManualResetEvent(false);
            _ui = new Thread(() =>
            {
                Util.Install();
                Main = new frmMain();
                Pages = PageManager.GetPageManagerInst("assets", 1033, Main, "frm010_Main");
                Main.Shown += (sender, e) => shown.Set();
                Application.Run(Main);
            });
            _ui.SetApartmentState(ApartmentState.STA);
            _ui.IsBackground = true;
            _ui.Start();
            Assert.True(shown.WaitOne(30000), "the main window did not show");
        }

        public T Run<T>(Func<T> action)
        {
            return (T)Main.Invoke(action);
        }

        public void Run(Action action)
        {
            Main.Invoke(action);
        }

        /// <summary>The top control: the current page, or the dialog over it.</summary>
        public Control Top
        {
            get { return Run(() => (Control)Pages.GetTopUserControl()); }
        }

        public T Find<T>(string name) where T : Control
        {
            return Run(() => (T)Pages.GetTopUserControl().Controls.Find(name, true).Single());
        }

        public void Click(string name)
        {
            Run(() => ((Button)Pages.GetTopUserControl().Controls.Find(name, true).Single()).PerformClick());
        }

        /// <summary>
        /// Waits until a condition, read on the UI thread, holds: the page's worker has run and
        /// its wait overlay is gone.
        /// </summary>
        public void Until(Func<bool> condition)
        {
            Bench.Until(() => Run(() => !(Pages.GetTopUserControl() is BlockWaiting) && condition()));
        }

        public void Dispose()
        {
            Bench.Dispose();
        }
    }

    [CollectionDefinition("screens")]
    public class ScreensCollection : ICollectionFixture<Screens>
    {
    }
}
