using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using NorsaVan.app.models;
using VFD_API;
using Xunit;
using static NorsaVan.app.models.VFD_DataStructure;

namespace VFD.Tests
{
    public class ParameterTests : IClassFixture<Bench>
    {
        /// <summary>
        /// List reads the Parameter, Working Value, Default and Information columns of each row by
        /// these names.
        /// </summary>
        private static readonly List<string> Columns = new List<string> { "Group", "Parameter", "Description", "Working Value", "Information", "Default" };
        private readonly Bench _bench;
        private readonly VFDService _service;

        public ParameterTests(Bench bench)
        {
            _bench = bench;
            _service = bench.Connect();
            // As frm060_Parameters does when it is built.
            _service.InitTableColumn(Columns);
        }

        /// <summary>
        /// Maps each parameter code to {working value, default, information}. ToDictionary throws
        /// if a code appears twice, so a list with duplicates fails the test. For example,
        /// overview["A1-02"] is {"0", "0", "V/f Control"}.
        /// </summary>
        private Dictionary<string, string[]> List(ParameterType type)
        {
            DataTable table = _service.GetParameter(type, null).Data_Table;
            return table.Rows.Cast<DataRow>().ToDictionary(row => (string)row["Parameter"], row => new[] { (string)row["Working Value"], (string)row["Default"], (string)row["Information"] });
        }

        [Fact]
        public void EachListShowsTheDrivesValuesAndModifiedOnlyTheChangedOnes()
        {
            Dictionary<string, string[]> overview = List(ParameterType.OverView);
            Assert.Equal(new[] { "0", "0", "V/f Control" }, overview["A1-02"]);
            // U1-00 is in the overview but not in ReadAll, as the next assertions check.
            Assert.Equal(new[] { "60", "0", "" }, overview["U1-00"]);
            Dictionary<string, string[]> readAll = List(ParameterType.ReadAll);
            Assert.Equal(new[] { "3", "3", "" }, readAll["C1-01"]);
            Assert.DoesNotContain("U1-00", readAll.Keys);
            Assert.Equal(new[] { "d2-01", "d2-02" }, List(ParameterType.AutoTune).Keys);
            Assert.Empty(List(ParameterType.Modify));
            Assert.Empty(_service.GetParameterChangeHistoryList());

            // SetParameter takes a register address and a raw value. Raw 55 at 0x0582 reads back
            // as C1-02 "5.5", one decimal place, while its default stays "3".
            Assert.Equal("Success", _service.SetParameter(0x0582, 55));
            Assert.Equal(new[] { "C1-02" }, List(ParameterType.Modify).Keys);
            Assert.Equal(new[] { "5.5", "3", "" }, List(ParameterType.Modify)["C1-02"]);

            // A changed option shows its own text.
            Assert.Equal("Success", _service.SetParameter(0x0100, 2));
            // Index 2 of the helper's array is the Information column.
            Assert.Equal("Serial Communication", List(ParameterType.Modify)["b1-00"][2]);
        }

        [Fact]
        public void AnEditedValueIsCheckedSavedRoundedAndReadBack()
        {
            List(ParameterType.ReadAll);
            // 1.15 passes the C1-01 range check, 7000 is out of range, and option 4 is not
            // accepted for A1-02, while 2 maps to "Open Loop Vector".
            Assert.True(_service.IsWorkingValueCheckOK(_service.CheckWorkingValue("C1-01", "1.15")));
            Assert.False(_service.IsWorkingValueCheckOK(_service.CheckWorkingValue("C1-01", "7000")));
            Assert.False(_service.IsWorkingValueCheckOK(_service.CheckWorkingValue("A1-02", "4")));
            Assert.Equal("Open Loop Vector", _service.ChangValueInformation("A1-02", "2"));
            // The range reads the same where a comma is the decimal separator.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.False(_service.IsWorkingValueCheckOK(_service.CheckWorkingValue("C1-01", "7000")));
            }
            finally
            {
                // The culture is restored in finally so later code on this thread does not parse
                // with a comma separator.
                Thread.CurrentThread.CurrentCulture = culture;
            }

            Assert.Equal("Success", _service.SaveParameter(new List<ParameterCell> { new ParameterCell("C1-01", "1.15"), new ParameterCell("A1-02", "2") }));

            // The raw register holds 12 for "1.15", and it reads back as "1.2": one decimal place,
            // rounded.
            Assert.Equal(12, _bench.Drive.Read(0x0581));
            Dictionary<string, string[]> readAll = List(ParameterType.ReadAll);
            Assert.Equal("1.2", readAll["C1-01"][0]);
            Assert.Equal(new[] { "2", "0", "Open Loop Vector" }, readAll["A1-02"]);

            // A write the drive does not answer is reported as failed.
            Info info = null;
            // Captures the last Info the service raises, so the failure reason can be checked.
            _service.EventParameterInfo += i => info = i;
            _bench.Drive.Address = 9;
            try
            {
                Assert.Equal("Error", _service.SaveParameter(new List<ParameterCell> { new ParameterCell("C1-01", "1.15") }));
                Assert.Equal("sys_io_error", info.Information);
            }
            finally
            {
                _bench.Drive.Address = 1;
            }
        }

        [Fact]
        public void AFactoryResetRestoresEveryDefault()
        {
            List(ParameterType.ReadAll);
            // Makes C1-02 differ from its default, so the Modify list is not empty before the
            // reset.
            _service.SaveParameter(new List<ParameterCell> { new ParameterCell("C1-02", "9.9") });
            Info result = null;
            _service.EventLoadFactoryDefaultsInfo += info => result = info;

            // Picks the restore mode whose value is 2220 and passes its item text. Single throws
            // unless exactly one mode matches.
            _service.SetRestoreMode(_service.GetRestoreListLayout().Single(mode => 2220 == mode.value).item);

            Assert.True(VFDService.IsInfoComplete(result));
            // An empty Modify list afterwards means every changed value is back at its default.
            Assert.Empty(List(ParameterType.Modify));
        }

        [Fact]
        public void TheDrivesSettingsCopyToAFileAndBack()
        {
            Dictionary<string, int> positions = new Dictionary<string, int>();
            // Unique_connect and Unique_close bracket each file transfer with the drive.
            Assert.True(_service.Unique_connect());
            // The positions dictionary is filled here and passed to the later reads.
            List<VFDParamList> copied = _service.GetVFDSetting(true, positions);
            Assert.True(_service.SetVFDFilePointSetting(copied, null));
            _service.Unique_close();
            // The written file must be exactly 7 + 2048 + 9216 = 11271 bytes.
            Assert.Equal(7 + 1024 * 2 + 1024 * 9, new FileInfo("vfd-parameter.csv").Length);

            // Changes 0x0581 from 30 to 77 after the file was written, so only a write back from
            // the file restores 30.
            _service.SetParameter(0x0581, 77);
            Assert.True(_service.Unique_connect());
            // Reading the file gives the copied values in the same order.
            Assert.Equal(copied.Select(p => p.value), _service.GetVFDFileSetting("vfd-parameter.csv", positions).Select(p => p.value));
            Assert.True(_service.WriteVFDFileSetting("vfd-parameter.csv"));
            // The file is let go once written.
            File.Open("vfd-parameter.csv", FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
            List<VFDParamList> after = _service.GetVFDSetting(false, positions);
            _service.Unique_close();

            Assert.Equal(copied.Select(p => p.value), after.Select(p => p.value));
            Assert.Equal(30, _bench.Drive.Read(0x0581));
        }

        [Fact]
        public void AGroupListsItsCodes()
        {
            // Codes come in the order shown, and the group list keeps the mixed case of its
            // letters.
            Assert.Equal(new List<string> { "C1-01", "C1-02", "C1-09" }, _service.GetParameterCodes(ParameterType.OverView, "C"));
            Assert.Equal(new List<string> { "A", "b", "C", "L", "D", "E", "P", "n", "o", "T", "F" }, _service.GetParameterGroups(ParameterType.ReadAll));
        }
    }
}

namespace VFD.Tests
{
    /// <summary>
    /// The collection shares one Screens fixture, so all screen tests drive the same UI thread and
    /// main window.
    /// </summary>
    [Collection("screens")]
    public class ParameterScreenTests
    {
        private readonly Screens _screens;

        public ParameterScreenTests(Screens screens)
        {
            _screens = screens;
        }

        [Fact]
        public void AGroupPickedAloneFiltersTheOverview()
        {
            _screens.Bench.Connect();
            _screens.Run(() => _screens.Pages.ShowPage("frm010_Main"));
            _screens.Click("btnParameters");
            _screens.Click("btnOverview");
            // Waits for the overview page to be on top with its wait overlay gone.
            _screens.Until(() => _screens.Top is vfd.app.views.pages.frm140_ParameterOverview);

            // The group box's own menu, as a click on the box opens it.
            vfd.app.views.uicomponent.TwoLayerCombobox groups = _screens.Find<vfd.app.views.uicomponent.TwoLayerCombobox>("tlcGroup");
            // cmsItems is private and read by reflection; renaming that field breaks this test.
            System.Windows.Forms.ContextMenuStrip menu = (System.Windows.Forms.ContextMenuStrip)typeof(vfd.app.views.uicomponent.TwoLayerCombobox)
                .GetField("cmsItems", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(groups);
            _screens.Run(() => menu.Items.Cast<System.Windows.Forms.ToolStripItem>().Single(item => "C" == item.Text).PerformClick());

            Assert.Equal("C", _screens.Run(() => groups.TextContent));
            System.Windows.Forms.DataGridView grid = _screens.Find<System.Windows.Forms.DataGridView>("dgvData");
            // The new-row placeholder is skipped, and column 1 holds the parameter code.
            List<string> codes = _screens.Run(() => grid.Rows.Cast<System.Windows.Forms.DataGridViewRow>().Where(row => !row.IsNewRow).Select(row => row.Cells[1].Value.ToString()).ToList());
            // The grid must show the same three codes that GetParameterCodes returns for group C.
            Assert.Equal(new List<string> { "C1-01", "C1-02", "C1-09" }, codes);
        }
    }
}
