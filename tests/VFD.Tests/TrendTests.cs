using System;
using System.Collections.Generic;
using System.Linq;
using VFD_API;
using Xunit;
using static NorsaVan.app.models.VFD_DataStructure;

namespace VFD.Tests
{
    public class TrendTests : IClassFixture<Bench>
    {
        private readonly Bench _bench;

        public TrendTests(Bench bench)
        {
            _bench = bench;
        }

        [Fact]
        public void ATrendOfChannelsOneAndThreeScalesEachAndItsRecordingSavesOpensAndDeletes()
        {
            VFDService service = _bench.Connect();
            // As frm030_Trend does: reset the channels, then set a signal and scaling per channel;
            // channels 1 and 2 show the same signal.
            service.ResetChannel();
            List<string> names = service.GetTrendParameters();
            // The last name in the trend list is used as the signal for unused channels 4 to 6.
            string none = names[names.Count - 1];
            service.SetTrend(Enumerable.Range(1, 6).Select(i => new TrendChannel(i,
                i < 3 ? names.Find(n => n.StartsWith("U1-02")) : 3 == i ? names.Find(n => n.StartsWith("U1-03")) : none,
                "Red", "2", 3 == i ? "200%" : "100%")).ToList());
            // Register 0x2401 is set to 1 for the run and is set to 0x10 in finally, whatever the
            // outcome.
            service.SetParameter(0x2401, 1);
            DateTime start = DateTime.Now;
            List<TrendChannel> samples = null;
            service.StartTrend();
            try
            {
                // 60 Hz of a 60 Hz base at 100%, and 3.5 A of a 10 A base at 200%.
                Bench.Until(() =>
                {
                    samples = service.GetIntervalSignal(start, DateTime.Now);
                    return samples.Any(c => 1 == c.channel_id && 100 == c.Percent) && samples.Any(c => 2 == c.channel_id && 100 == c.Percent) && samples.Any(c => 3 == c.channel_id && 70 == c.Percent);
                });
            }
            finally
            {
                service.StopTrend();
                service.SetParameter(0x2401, 0x10);
            }
            // Channels set to the last name give no samples.
            Assert.All(samples, c => Assert.Contains(c.channel_id, new[] { 1, 2, 3 }));

            // A name with a quote is a name like any other.
            service.SaveSignalData("bench's trend");
            Assert.Contains("bench's trend", service.GetTrendMonitorSavedName());
            SignalInfo info = service.GetSignalInfo("bench's trend");
            Assert.True(info.Start < info.End);
            // new DateTime(long) takes ticks, so Start and End are tick counts, widened by one
            // tick on each side to include samples at the edges.
            List<TrendChannel> replay = service.LoadIntervalSignal(new DateTime(info.Start - 1), new DateTime(info.End + 1));
            // The replay holds raw values, 60 and 3.5, rather than percentages.
            Assert.Contains(replay, c => 1 == c.channel_id && 60 == c.Value);
            Assert.Contains(replay, c => 3 == c.channel_id && 3.5 == c.Value);

            service.DeleteSignalData("bench's trend");
            Assert.DoesNotContain("bench's trend", service.GetTrendMonitorSavedName());
        }
    }
}
