namespace vfd.app.views.uicomponent
{
    /// <summary>
    /// The grey layer PageManager lays over the snapshot of the form while a dialog is open.
    /// </summary>
    public class Block : UserControlBase
    {
        public Block()
        {
            this.Block = true;
        }
    }
}
