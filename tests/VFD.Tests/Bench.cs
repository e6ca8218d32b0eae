using System;
using DriveStandIn;
using VFD_API;
using Xunit;
using static NorsaVan.app.models.VFD_DataStructure;

namespace VFD.Tests
{
    /// <summary>
    /// A drive stand-in on /dev/ttyUSB7 for one test class; VFDService instances built after it
    /// find the port.
    /// </summary>
    public class Bench : IDisposable
    {
        public const string Port = "/dev/ttyUSB7";
        public readonly Drive Drive = new Drive();
        public readonly PtyLink Link;

        public Bench()
        {
            Assert.NotNull(AppData.Folder);
            Link = new PtyLink(Port, Drive);
        }

        public static ComPort Settings(string port = Port)
        {
            return new ComPort("RS-485", port, "9600", "8N2R");
        }

        /// <summary>
        /// Connects as the program does: the connection is saved as the default, and every drive
        /// page's gate (PageManager.HasConnection) reconnects to it.
        /// </summary>
        public VFDService Connect()
        {
            VFDService service = new VFDService();
            service.SaveConnectObj(ConnectMethod.ComPort, Settings());
            service.SaveConnection("bench");
            Assert.Equal(ConnectStatus.ConnectSuccess, service.DefaultConnectionExist());
            return service;
        }

        /// <summary>Waits up to ten seconds for a condition the drive or the program reaches.</summary>
        public static void Until(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                System.Threading.Thread.Sleep(50);
            }
        }

        public void Dispose()
        {
            Link.Dispose();
        }
    }
}
