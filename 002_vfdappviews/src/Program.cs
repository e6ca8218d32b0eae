using System;
using System.IO;
using System.Windows.Forms;
using vfd.app.models;
using vfd.app.views;
using vfd.app.views.uicomponent;

namespace vfd
{
    static class Program
    {
        /// <summary>
        /// Installs the application data, then shows the main window with the first page.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // version.json, VFD.ico, the shipped databases and the assets folder are read relative
            // to the working directory.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Util.Install();

            frmMain main = new frmMain();
            int lcid = SettingService.FORCELCID > 0 ? SettingService.FORCELCID : SettingService.CURRENTLCID;
            // Before any page exists: every UserControlBase takes the page manager when built.
            PageManager.GetPageManagerInst(SettingService.DEFAULTASSETS, lcid, main, SettingService.FIRSTPAGE);
            Application.Run(main);
            // The back end's monitor, trend and auto-tune threads are foreground threads.
            Environment.Exit(0);
        }
    }
}
