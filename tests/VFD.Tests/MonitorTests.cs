using System.Collections;
using System.Collections.Generic;
using System.Threading;
using VFD_API;
using Xunit;
using static NorsaVan.app.models.VFD_DataStructure;

namespace VFD.Tests
{
    public class MonitorTests : IClassFixture<Bench>
    {
        private readonly Bench _bench;

        public MonitorTests(Bench bench)
        {
            _bench = bench;
        }

        [Fact]
        public void TheMonitorReportsTheRunningDrivesScaledValuesUntilStopped()
        {
            VFDService service = _bench.Connect();
            // As frm040_Monitor does: reset the channels, then look up units and ranges.
            service.ResetChannel();
            Hashtable ranges = service.GetSignalSaclingUnitRange();
            Assert.Equal("Hz", ((SaclingUnitRange)ranges["U1-02"]).unit);
            service.SetParameter(0x2401, 1);
            List<string> names = service.GetMonitorParameters();
            service.SetMonitor(new List<MonitorChannel>
            {
                new MonitorChannel(1, names.Find(n => n.StartsWith("U1-02")), ""),
                // One signal may show on two gauges.
                new MonitorChannel(2, names.Find(n => n.StartsWith("U1-02")), ""),
                new MonitorChannel(3, names.Find(n => n.StartsWith("U1-03")), ""),
                new MonitorChannel(4, "00-00 No Signal Selected", "")
            });
            List<double> last = null;
            bool aborted = false;
            ManualResetEventSlim inHandler = new ManualResetEventSlim();
            service.EventSignal += signal =>
            {
                last = signal;
                inHandler.Set();
                // A ThreadAbortException here would mean the stop aborted the poller mid-handler.
                // It is recorded before the runtime rethrows it at the end of the catch.
                try { Thread.Sleep(200); } catch (ThreadAbortException) { aborted = true; }
            };

            service.StartMonitor();
            try
            {
                // Channels 1 and 2 share U1-02 and both read 60; channel 3, on U1-03, reads 3.5.
                Bench.Until(() => null != last && 60 == last[0] && 60 == last[1] && 3.5 == last[2]);
                // The stop comes while the poller is in the handler, and lets it finish there.
                inHandler.Reset();
                inHandler.Wait(2000);
            }
            finally
            {
                service.StopMonitor();
                service.SetParameter(0x2401, 0x10);
            }
            // Lets a report already under way land before clearing, then checks that nothing new
            // arrives.
            Thread.Sleep(300);
            last = null;
            Thread.Sleep(500);
            Assert.Null(last);
            Assert.False(aborted);
        }
    }
}
