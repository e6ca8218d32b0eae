using VFD_API;
using Xunit;

namespace VFD.Tests
{
    public class KeypadTests : IClassFixture<Bench>
    {
        private readonly Bench _bench;
        private string _display;
        private VFDService.ELCD _lamps = VFDService.ELCD.NO;

        public KeypadTests(Bench bench)
        {
            _bench = bench;
        }

        /// <summary>The keypad window's joins, as frmMain.LaunchKeyPad makes them.</summary>
        private VFDService Launch()
        {
            VFDService service = _bench.Connect();
            service.EventKeyPadDisplayCallback += display => _display = display;
            service.EventKeyPadLCDCallback += (lamps, on) => _lamps = lamps;
            service.ChangeKpBtn();
            service.LunchKeyPadSetup(true);
            return service;
        }

        private bool Lit(VFDService.ELCD lamp)
        {
            // A lamp counts as lit only when all of its bits are set in the last reported flags.
            return lamp == (_lamps & lamp);
        }

        [Fact]
        public void KeysReachTheDriveAndTheDisplayAndLampsFollowIt()
        {
            VFDService service = Launch();
            try
            {
                Bench.Until(() => " 60.00" == _display && Lit(VFDService.ELCD.HZ) && !Lit(VFDService.ELCD.RUN));
                service.EventBtnPressHandler("RUN");
                Bench.Until(() => Lit(VFDService.ELCD.RUN) && Lit(VFDService.ELCD.CAN_RUN));
                Assert.True(_bench.Drive.Running);
                service.EventBtnPressHandler("^");
                Bench.Until(() => " 61.00" == _display);
                // The display's 61.00 is held in register 0x2402 as 6100, a hundred times the
                // shown value.
                Assert.Equal(6100, _bench.Drive.Read(0x2402));
                // A key the model's map lacks presses nothing.
                service.EventBtnPressHandler("JOG");
                service.EventBtnPressHandler("STOP");
                Bench.Until(() => !Lit(VFDService.ELCD.RUN));
                Assert.False(_bench.Drive.Running);
            }
            finally
            {
                // The keypad setup is switched off even when an assertion fails.
                service.LunchKeyPadSetup(false);
            }
        }
    }
}
