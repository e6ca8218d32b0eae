using System.Windows.Forms;

namespace vfd.app.views.uicomponent
{
    /// <summary>
    /// The thin line (its BackColor) that follows the mouse over the stopped trend; clicking it
    /// places a measure cursor there.
    /// </summary>
    public class TrendTouchLineCursor : Control
    {
    }
}
