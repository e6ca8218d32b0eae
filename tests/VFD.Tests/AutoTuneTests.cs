/*
 * Drives the service's auto-tune against the bench's simulated drive and, in the second class, the
 * auto-tune page through the shared screens. Each test instance connects, shortens the tune, and
 * collects every progress report and lamp the service raises into locked lists. The tests then
 * wait on those lists with Bench.Until. A tune needs SetAutoTune with the layout rows before
 * StartAutoTune, while the scripted tune uses its own start and check calls. The screen test
 * enters the motor data, stops one run, then runs the tune to completion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorsaVan.app.controllers;
using VFD_API;
using Xunit;
using static NorsaVan.app.models.VFD_DataStructure;

namespace VFD.Tests
{
    public class AutoTuneTests : IClassFixture<Bench>
    {
        private readonly Bench _bench;
        private readonly VFDService _service;
        private readonly List<Info> _infos = new List<Info>();
        private readonly List<StatusData> _lamps = new List<StatusData>();

        public AutoTuneTests(Bench bench)
        {
            _bench = bench;
            // Bench is shared by the whole class, so every test instance sets the one-second tune
            // again.
            _bench.Drive.TuneDuration = TimeSpan.FromSeconds(1);
            _service = _bench.Connect();
            // These handlers run on the service's poller thread, hence the locks around lists the
            // test thread reads.
            _service.EventAutoTuneInfo += info => { lock (_infos) _infos.Add(info); };
            _service.EventAutoTuneStatus += lamp => { lock (_lamps) _lamps.Add(lamp); };
        }

        /// <summary>The motor data as frm050_AutoTune sends it: each row of the layout with its value.</summary>
        private List<MotorData> MotorData()
        {
            string[] values = { "0", "3.7", "220", "15", "60", "4", "1750" };
            List<MotorData> layout = _service.GetMotorDataLayout();
            // Values are matched to rows by position, so the layout must have exactly seven rows;
            // values[1] "3.7" goes with the second row.
            Assert.Equal(values.Length, layout.Count);
            _service.GetOutputDataLayout();
            // Each row keeps its item name, takes the string "null" for its two middle fields and
            // the value at its index.
            return layout.Select((row, i) => new MotorData(row.item, "null", "null", values[i])).ToList();
        }

        private bool Reported(Func<Info, bool> condition)
        {
            lock (_infos) return _infos.Any(condition);
        }

        [Fact]
        public void ATuneRunsToCompleteWithProgressAndLampsAndAfterAnEmptyStartTheNextStillDoes()
        {
            List<MotorData> motor = MotorData();
            _service.SetAutoTune(motor);
            _service.StartAutoTune();
            Bench.Until(() => Reported(VFDService.IsInfoComplete));
            // Progress reports are the ones with no Information text, and at least one must be
            // above 0 and at most 100.
            Assert.True(Reported(info => null == info.Information && 0 < info.Progress && info.Progress <= 100));
            lock (_lamps) Assert.Contains(_lamps, lamp => "Tuning completed" == lamp.item && lamp.light);

            // A start without motor data sent first has nothing to run; the next tune still does.
            _infos.Clear();
            _service.StartAutoTune();
            // There is nothing to wait for here, so a fixed 300 ms pause gives a wrongly started
            // tune time to report.
            System.Threading.Thread.Sleep(300);
            Assert.Empty(_infos);
            _service.SetAutoTune(motor);
            _service.StartAutoTune();
            Bench.Until(() => Reported(VFDService.IsInfoComplete));
        }

        [Fact]
        public void StopAutoTuneStopsARunningTune()
        {
            _service.SetAutoTune(MotorData());
            _service.StartAutoTune();
            // The tune must be under way before the blocking handler is attached.
            Bench.Until(() => Reported(info => null == info.Information));

            // An info handler holds the poller past the stop's one-second wait, as the debug
            // panel's Invoke does, so the stop aborts it. The stop detaches the callbacks at once,
            // so the handler holds the abort until a start has attached them again: a report from
            // the poller's catch would then be seen.
            System.Threading.Thread poller = null;
            System.Threading.ManualResetEventSlim held = new System.Threading.ManualResetEventSlim();
            System.Threading.ManualResetEventSlim restarted = new System.Threading.ManualResetEventSlim();
            // Only the first report after this point is held, and later reports pass straight
            // through.
            _service.EventAutoTuneInfo += info =>
            {
                if (null == poller)
                {
                    poller = System.Threading.Thread.CurrentThread;
                    held.Set();
                    try
                    {
                        // Five seconds outlasts the stop's one-second wait, so the stop must abort
                        // this thread.
                        System.Threading.Thread.Sleep(5000);
                    }
                    finally
                    {
                        // A thread abort is deferred while a finally block runs, so the poller
                        // cannot end until restarted is set.
                        restarted.Wait();
                    }
                }
            };
            held.Wait();
            _service.StopAutoTune();
            _service.StartAutoTune();
            restarted.Set();
            // Joining makes sure the aborted poller, and anything its catch reported, is finished
            // before the asserts.
            poller.Join();
            // After the stop, the drive's registers 0x2490 and 0x188C must both read 0.
            Assert.Equal(0, _bench.Drive.Read(0x2490));
            Assert.Equal(0, _bench.Drive.Read(0x188C));
            Assert.False(Reported(VFDService.IsInfoComplete));
            Assert.False(Reported(info => "Error" == info.Information));
            lock (_lamps) Assert.False(_lamps.Last(lamp => "Tuning progress" == lamp.item).light);
        }

        [Fact]
        public void TheScriptedTuneCompletes()
        {
            // CheckCLAutoTuneProcess must return true and leave 0x10 in the drive's register
            // 0x2401.
            _service.StartCLAutoTune((int)AutoTuneActionEnum.InitialParameter, new ExportOpParameterModel());
            Assert.True(_service.CheckCLAutoTuneProcess());
            Assert.Equal(0x10, _bench.Drive.Read(0x2401));
            Assert.True(_service.CheckCLStopProcess());
        }
    }
}

namespace VFD.Tests
{
    [Collection("screens")]
    public class AutoTuneScreenTests
    {
        private readonly Screens _screens;

        public AutoTuneScreenTests(Screens screens)
        {
            _screens = screens;
        }

        private System.Windows.Forms.TextBox[] MotorBoxes()
        {
            // The lookup runs on the UI thread through Run, which hands the array back.
            return _screens.Run(() => _screens.Find<System.Windows.Forms.Panel>("pnlMotorDataInner").Controls.OfType<System.Windows.Forms.TextBox>().ToArray());
        }

        [Fact]
        public void ASecondVisitTunesWithTheEnteredDataAndNextShowsTheTuneParameters()
        {
            // Two seconds leaves time to see "Tuning" and press stop before the tune ends.
            _screens.Bench.Drive.TuneDuration = TimeSpan.FromSeconds(2);
            _screens.Bench.Connect();
            _screens.Run(() => _screens.Pages.ShowPage("frm010_Main"));
            _screens.Click("btnAutoTune");
            Assert.Equal(7, MotorBoxes().Length);
            _screens.Click("btnBack");
            _screens.Click("btnAutoTune");
            System.Windows.Forms.TextBox[] boxes = MotorBoxes();
            Assert.Equal(7, boxes.Length);

            // Typed in row by row: each box is checked as the focus leaves it.
            string[] values = { "0", "3.7", "220", "15", "60", "4", "1750" };
            for (int i = 0; i < boxes.Length; i++)
            {
                // The lambda captures the loop variable i, so this relies on Run finishing before
                // the loop advances. Focusing box i moves focus off box i-1, which triggers that
                // box's check.
                _screens.Run(() => { boxes[i].Focus(); boxes[i].Text = values[i]; });
            }
            // Focusing the first box again makes the last box lose focus, so all seven have been
            // checked before btnRun is read.
            _screens.Run(() => boxes[0].Focus());
            Assert.True(_screens.Find<System.Windows.Forms.Button>("btnRun").Enabled);

            // A stop ends the tune at once, and its message stays.
            System.Windows.Forms.Label message = _screens.Find<System.Windows.Forms.Label>("lblMessage");
            _screens.Click("btnRun");
            _screens.Until(() => message.Text.StartsWith("Tuning"));
            DateTime pressed = DateTime.Now;
            _screens.Click("btnStop");
            // The click must return within 800 ms, so the tune cannot simply be left to run out.
            Assert.True(DateTime.Now - pressed < TimeSpan.FromMilliseconds(800));
            System.Threading.Thread.Sleep(500);
            Assert.Equal("Auto-tune stopped.", _screens.Run(() => message.Text));

            _screens.Click("btnRun");
            _screens.Until(() => "Auto-tune complete." == message.Text);
            _screens.Click("btnNext");
            _screens.Until(() => _screens.Top is vfd.app.views.pages.frm140_ParameterOverview);
        }
    }
}
