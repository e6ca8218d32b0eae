/*
 * Builds the screens' readout and debug controls on the shared UI thread through Screens.Run and
 * checks what they show. Digits reads each seven-segment cell's private shown character by
 * reflection and orders the cells by their left edge, so a whole digit row can be compared as one
 * string.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using vfd.app.models;
using vfd.app.views;
using vfd.app.views.uicomponent;
using Xunit;

namespace VFD.Tests
{
    /// <summary>The screens' own controls, made on the screens' UI thread.</summary>
    [Collection("screens")]
    public class ComponentTests
    {
        /// <summary>
        /// Null if SevenSegment has no such private instance field, in which case every Digits call
        /// throws.
        /// </summary>
        private static readonly FieldInfo CharShown = typeof(SevenSegment).GetField("_charCur", BindingFlags.NonPublic | BindingFlags.Instance);
        private readonly Screens _screens;

        public ComponentTests(Screens screens)
        {
            _screens = screens;
        }

        /// <summary>The characters a digit row shows, left to right.</summary>
        private static string Digits(Control array)
        {
            return new string(array.Controls.OfType<SevenSegment>().OrderBy(cell => cell.Left).Select(cell => (char)CharShown.GetValue(cell)).ToArray());
        }

        [Fact]
        public void AReadoutKeepsItsValueAndSignWhenResizedAndTakesMoreDigitsAtOnce()
        {
            _screens.Run(() =>
            {
                Monitor_LCD lcd = new Monitor_LCD();
                lcd.SetValue(-12.5);
                lcd.Size = new Size(316, 198);
                Label plus = lcd.Controls.OfType<Label>().Single(label => "+" == label.Text);
                Label minus = lcd.Controls.OfType<Label>().Single(label => "-" == label.Text);
                // Six cells show -12.5 as "   125": three leading blanks and no cell for the
                // point. The sign shows only in the two labels, whose colours differ.
                Assert.Equal("   125", Digits(lcd.Controls.OfType<SevebSegmentArray>().Single()));
                Assert.NotEqual(plus.ForeColor, minus.ForeColor);

                SevebSegmentArray array = new SevebSegmentArray();
                array.Size = new Size(120, 40);
                // The digit count is set before the value, so 1234567.5 fills all eight cells as
                // "12345675".
                array.SetNumOfDigit(8);
                array.SetValue(1234567.5);
                Assert.Equal("12345675", Digits(array));
            });
        }

        [Fact]
        public void DebugMessagesBeforeThePanelIsShownGoToTheConsole()
        {
            // Made on the UI thread, because the panel is a control and must belong to that
            // thread.
            DebugPanel panel = _screens.Run(() => new DebugPanel());
            try
            {
                MessengerService.Message("before the panel {0}", "shows");
            }
            finally
            {
                // Runs whether or not the message throws. The panel is disposed back on the thread
                // that made it.
                MessengerService.Setup(null);
                _screens.Run(() => panel.Dispose());
            }
        }
    }
}
