using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using DriveStandIn;
using VFD_API;
using Xunit;
using static NorsaVan.app.models.VFD_DataStructure;

namespace VFD.Tests
{
    public class ConnectionTests : IClassFixture<Bench>
    {
        private readonly Bench _bench;

        public ConnectionTests(Bench bench)
        {
            _bench = bench;
        }

        /// <summary>A new process: the back end's statics start empty.</summary>
        public class FreshProcess : MarshalByRefObject
        {
            /// <summary>
            /// Runs in the other domain. The enum result crosses back by value.
            /// </summary>
            public ConnectStatus DefaultConnectionExist()
            {
                return new VFDService().DefaultConnectionExist();
            }

            public string SaveAutoDetected()
            {
                VFDService service = new VFDService();
                service.SaveConnectObj(ConnectMethod.Auto, null);
                service.SaveConnection("saved auto");
                return service.LoadConnectionSetting("saved auto").myComPort.PortNumber;
            }
        }

        private static void AssertIdentity(List<DriveInfo> identity)
        {
            // Detection returns four results in this order: series, model, software version and
            // control method.
            Assert.Equal(new[] { "EVO series", "EVO8000", "0.18", "0:V/f Control" }, identity.Select(info => info.DetectResult));
        }

        [Fact]
        public void AutoDetectFindsTheDriveAndASavedDefaultReconnectsInANewProcess()
        {
            VFDService service = new VFDService();
            List<Method> methods = null;
            // Records the method list that auto-detection reports, which is checked once the
            // connection is saved.
            service.EventConfigAuto += found => methods = found;

            AssertIdentity(service.GetDriveOption(ConnectMethod.Auto, null));
            service.SetDefaultConnection(true);
            service.SaveConnection("auto");

            Assert.True(methods.Single().enable);
            ComPort saved = service.LoadConnectionSetting("auto").myComPort;
            // Auto-detection saves the found port with 9600 baud and 8N2R, the same values as
            // Bench.Settings.
            Assert.Equal(new[] { Bench.Port, "9600", "8N2R" }, new[] { saved.PortNumber, saved.BaudRate, saved.ExtraSetting });
            // The domain stays loaded: under Mono, unloading it makes later thread aborts crash the
            // test process now and then.
            AppDomain domain = AppDomain.CreateDomain("fresh", null, AppDomain.CurrentDomain.SetupInformation);
            // FreshProcess derives from MarshalByRefObject, so this returns a proxy. Each call on
            // it runs in the new domain, which is built from the current domain's setup
            // information.
            FreshProcess fresh = (FreshProcess)domain.CreateInstanceAndUnwrap(typeof(FreshProcess).Assembly.FullName, typeof(FreshProcess).FullName);
            Assert.Equal(ConnectStatus.ConnectSuccess, fresh.DefaultConnectionExist());
            // Saving an auto connection there, with no port given, still records the bench's port.
            Assert.Equal(Bench.Port, fresh.SaveAutoDetected());
        }

        [Fact]
        public void AutoDetectOnANamedPortAndManualConnectReadTheDrive()
        {
            VFDService service = new VFDService();
            AssertIdentity(service.GetDriveOption(ConnectMethod.Auto, Bench.Port));
            AssertIdentity(service.GetDriveOption(ConnectMethod.ComPort, Bench.Settings()));
            Assert.Contains(Bench.Port, service.GetAvailbleConnection().myComPort.PortNumber_List);
        }

        [Fact]
        public void SavedConnectionsAreListedLoadedAndDeleted()
        {
            VFDService service = new VFDService();
            // This save is not made the default.
            service.SetDefaultConnection(false);
            service.SaveConnectObj(ConnectMethod.ComPort, new ComPort("RS-485", "/dev/ttyUSB3", "19200", "8E1R"));
            // A name with a quote is a name like any other.
            service.SaveConnection("Bob's spare");

            Assert.Contains("Bob's spare", service.GetConnectionSavedName());
            ComPort loaded = service.LoadConnectionSetting("Bob's spare").myComPort;
            Assert.Equal(new[] { "/dev/ttyUSB3", "19200", "8E1R" }, new[] { loaded.PortNumber, loaded.BaudRate, loaded.ExtraSetting });
            service.DeleteConnectionSetting("Bob's spare");
            Assert.DoesNotContain("Bob's spare", service.GetConnectionSavedName());
            // After deletion, loading the name yields null rather than throwing.
            Assert.Null(service.LoadConnectionSetting("Bob's spare"));
        }

        [Fact]
        public void APortWithNothingBehindItFailsInsteadOfHanging()
        {
            // A link with no drive: the port exists but nothing answers on it.
            using (new PtyLink("/dev/ttyUSB8", null))
            {
                VFDService service = new VFDService();
                Stopwatch watch = Stopwatch.StartNew();
                Assert.Null(service.GetDriveOption(ConnectMethod.Auto, "/dev/ttyUSB8"));
                Assert.Null(service.GetDriveOption(ConnectMethod.ComPort, Bench.Settings("/dev/ttyUSB8")));
                // Both probes together must give up within twenty seconds.
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(20));
            }
            // Afterwards the bench's own port still connects, so the failed probes left it usable.
            Assert.Equal(ConnectStatus.ConnectSuccess, _bench.Connect().DefaultConnectionExist());
        }
    }
}
