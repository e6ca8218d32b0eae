using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using VFD_API;
using Xunit;
using static NorsaVan.app.models.VFD_DataStructure;

namespace VFD.Tests
{
    public class DriveStatusTests : IClassFixture<Bench>
    {
        private readonly Bench _bench;

        public DriveStatusTests(Bench bench)
        {
            _bench = bench;
        }

        private static bool Lamp(VFDService service, string item)
        {
            // Single throws unless exactly one layout entry has this name.
            return service.GetDriveStatusLayout().Single(s => item == s.item).status;
        }

        [Fact]
        public void TheLampsFollowRunAndStopAndAFaultShowsInTheLampAndTheHistoryWithItsText()
        {
            VFDService service = _bench.Connect();
            Assert.False(Lamp(service, "Run"));
            Assert.True(Lamp(service, "Ready"));
            service.SetParameter(0x2401, 1);
            Assert.True(Lamp(service, "Run"));
            service.SetParameter(0x2401, 0x10);
            Assert.False(Lamp(service, "Run"));

            // Fault code 2 turns the Fault lamp on and the Ready lamp off.
            _bench.Drive.Fault(2);
            Assert.True(Lamp(service, "Fault"));
            Assert.False(Lamp(service, "Ready"));
            List<FaultHistory> history = service.GetFaultHistoryLayout();
            Assert.StartsWith("U2-00", history[0].item);
            Assert.Equal("oC(Overcurrent)", history[0].value);
            // The newest entry comes first; the one after it still reads "No Error".
            Assert.Equal("No Error", history[1].value);
        }

        [Fact]
        public void AutoRefreshReportsUntilSwitchedOffAndGoesOnWhenSwitchedStraightBackOn()
        {
            VFDService service = _bench.Connect();
            // The fault trace has six rows before any refresh.
            Assert.Equal(6, service.GetFaultTraceLayout().Count);
            List<FaultTrace> last = null;
            int reports = 0;
            // Runs on the refresh thread. It keeps the latest trace and counts every report.
            service.EventFaultTraceInfo += info => { last = info; reports++; };

            service.AutoRefresh(VFDService.EFunction.EF_FaultTrace, true);
            Bench.Until(() => null != last);
            service.AutoRefresh(VFDService.EFunction.EF_FaultTrace, false);
            Assert.Equal("311", last.Single(t => t.item.StartsWith("U2-11")).value);
            Thread.Sleep(1500);
            // The first pause lets a report already under way arrive. The count must then hold
            // still through the second pause.
            int stopped = reports;
            Thread.Sleep(1500);
            Assert.Equal(stopped, reports);

            // Switched off and straight on again, while the refresh is still ending, it goes on.
            service.AutoRefresh(VFDService.EFunction.EF_FaultTrace, true);
            service.AutoRefresh(VFDService.EFunction.EF_FaultTrace, false);
            service.AutoRefresh(VFDService.EFunction.EF_FaultTrace, true);
            // Waits long enough for any report from the cycle being switched off to pass, then
            // requires a fresh one.
            Thread.Sleep(2500);
            int restarted = reports;
            Bench.Until(() => reports > restarted);
            service.AutoRefresh(VFDService.EFunction.EF_FaultTrace, false);

            // The drive status refresh likewise, as its tab's click switches it off and on.
            int statuses = 0;
            service.EventDriveStatusInfo += status => statuses++;
            service.AutoRefresh(VFDService.EFunction.EF_DrivateStatus, true);
            Bench.Until(() => 0 < statuses);
            service.AutoRefresh(VFDService.EFunction.EF_DrivateStatus, false);
            service.AutoRefresh(VFDService.EFunction.EF_DrivateStatus, true);
            Thread.Sleep(2500);
            restarted = statuses;
            Bench.Until(() => statuses > restarted);
            service.AutoRefresh(VFDService.EFunction.EF_DrivateStatus, false);
        }
    }
}

namespace VFD.Tests
{
    [Collection("screens")]
    public class DriveStatusScreenTests
    {
        private readonly Screens _screens;

        public DriveStatusScreenTests(Screens screens)
        {
            _screens = screens;
        }

        [Fact]
        public void TheHubOpensDriveStatusWhoseFaultLampFollowsTheDrive()
        {
            // A drive of its own, so the fault stays out of the other screens' tests.
            DriveStandIn.Drive drive = new DriveStandIn.Drive();
            // Link.Drive is swapped, so the page talks to this drive while the bench keeps its
            // own.
            _screens.Bench.Link.Drive = drive;
            try
            {
                VFD_API.VFDService service = _screens.Bench.Connect();
                _screens.Run(() => _screens.Pages.ShowPage("frm010_Main"));
                _screens.Click("btnDriveStatus");
                Assert.IsType<vfd.app.views.pages.frm070_DriveStatusFaultHistory>(_screens.Top);
                System.Func<bool> fault = () =>
                {
                    vfd.app.views.uicomponent.StatusLight light = _screens.Find<vfd.app.views.uicomponent.StatusLight>("Basic_sl_Fault");
                    // Reads whether the fault light's current image is the lit one.
                    return light.LightStatus(light.Image);
                };
                Assert.False(fault());
                drive.Fault(4);
                _screens.Until(fault);

                // A fault trace refresh lets go of the rows it replaces.
                _screens.Click("btnFaultTrace");
                Control inner = _screens.Find<Control>("pnlFaultTraceInner");
                // Takes the current rows, leaving out the two header controls by name.
                List<Control> rows = _screens.Run(() => inner.Controls.Cast<Control>().Where(row => "Monitors" != row.Name && "Value" != row.Name).ToList());
                Assert.NotEmpty(rows);
                _screens.Run(() => ((vfd.app.views.pages.frm070_DriveStatusFaultHistory)_screens.Top)._putOnFaultTrace(service.GetFaultTraceLayout()));
                // Every row taken before the refresh is disposed after it.
                Assert.All(rows, row => Assert.True(row.IsDisposed));
                _screens.Click("btnBack");
            }
            finally
            {
                // Restores the shared drive even if an assertion fails.
                _screens.Bench.Link.Drive = _screens.Bench.Drive;
            }
        }
    }
}
