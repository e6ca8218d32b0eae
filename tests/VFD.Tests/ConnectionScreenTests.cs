using System.Linq;
using System.Windows.Forms;
using vfd.app.models;
using vfd.app.views.pages;
using vfd.app.views.uicomponent;
using Xunit;

namespace VFD.Tests
{
    [Collection("screens")]
    public class ConnectionScreenTests
    {
        private readonly Screens _screens;

        public ConnectionScreenTests(Screens screens)
        {
            _screens = screens;
            _screens.Run(() => _screens.Pages.ShowPage("frm010_Main"));
        }

        [Fact]
        public void TheHubShowsAndOpensTheConfiguration()
        {
            Assert.IsType<frm010_Main>(_screens.Top);
            _screens.Click("btnConfiguration");
            Assert.IsType<frm020_Configuration>(_screens.Top);
        }

        [Fact]
        public void AutoDetectFindsTheDriveAndSavesItAsDefault()
        {
            _screens.Run(() => _screens.Pages.ShowPage("frm020_Configuration"));
            _screens.Click("btnDriveConnAutoDetect");
            _screens.Click("btnDetect");
            // Detection answers asynchronously, so the result label is polled until it names the
            // bench's port.
            _screens.Until(() => _screens.Find<Label>("lblResult").Text.Contains("Drive found on " + Bench.Port));
            Assert.Contains("Model: EVO8000", _screens.Find<Label>("lblResult").Text);
            _screens.Run(() => _screens.Find<TextBox>("txtName").Text = "detected");
            _screens.Click("btnSave");

            // The saved name maps back to the bench's port, and the back end now reports a default
            // connection.
            Assert.Equal(Bench.Port, VFDAPIService.GetInst().LoadConnectionSetting("detected").myComPort.PortNumber);
            Assert.Equal(NorsaVan.app.models.VFD_DataStructure.ConnectStatus.ConnectSuccess, VFDAPIService.GetInst().DefaultConnectionExist());
        }

        [Fact]
        public void ManualConnectReadsTheDriveAndOpenListsAndDeletesTheSavedConnection()
        {
            _screens.Run(() => _screens.Pages.ShowPage("frm130_DriveConnectionManualSetting"));
            _screens.Run(() =>
            {
                _screens.Find<ComboBox>("cmbPort").SelectedItem = Bench.Port;
                _screens.Find<TextBox>("txtName").Text = "by hand";
                _screens.Find<CheckBox>("chkDefault").Checked = false;
            });
            _screens.Click("btnConnect");
            _screens.Until(() => _screens.Find<Label>("lblResult").Text.Contains("Software version: 0.18"));
            _screens.Click("btnSave");
            _screens.Run(() => _screens.Find<TextBox>("txtName").Text = "spare");
            // Saving again under a second name leaves two entries: one to delete and one to
            // reopen.
            _screens.Click("btnSave");

            _screens.Run(() => _screens.Pages.ShowPage("frm020_Configuration"));
            _screens.Click("btnOpen");
            ListBox list = _screens.Find<ListBox>("lstItems");
            Assert.Contains("spare", _screens.Run(() => list.Items.Cast<string>().ToList()));
            _screens.Run(() => list.SelectedItem = "spare");
            _screens.Click("btnDelete");
            // Delete asks for confirmation, and OK removes the entry from the list and from the
            // back end's saved names.
            Assert.IsType<ConfirmMessageBox>(_screens.Top);
            _screens.Click("btnOK");

            Assert.DoesNotContain("spare", _screens.Run(() => list.Items.Cast<string>().ToList()));
            Assert.DoesNotContain("spare", VFDAPIService.GetInst().GetConnectionSavedName());
            _screens.Run(() => list.SelectedItem = "by hand");
            _screens.Click("btnOpen");
            Assert.IsType<frm130_DriveConnectionManualSetting>(_screens.Top);
            // Opening a saved entry brings back the manual page with its port selected.
            Assert.Equal(Bench.Port, _screens.Find<ComboBox>("cmbPort").SelectedItem);
        }
    }
}
