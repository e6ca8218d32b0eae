using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using vfd.app.models;
using vfd.app.views.uicomponent;
using VFD_API;

namespace vfd.app.views.pages
{
    /// <summary>
    /// Base of every page PageManager shows: the page data, the page it was opened from, hot
    /// keys, and the maximized layout of pages that support it.
    /// </summary>
    public class frmBase : UserControlBase
    {
        private Size _normalSize;

        protected Dictionary<string, object> _dicPageData;

        /// <summary>Name of the page shown before this one.</summary>
        public string PreviousPage { get; set; }

        public bool SupportMax { get; set; }

        public bool IsLeaving { get; set; }

        public VFDService GetVFDService()
        {
            return VFDAPIService.GetInst();
        }

        /// <summary>Called each time the page is shown; overrides call this first.</summary>
        public virtual void SetData(Dictionary<string, object> i_dicData)
        {
            _dicPageData = i_dicData;
        }

        /// <summary>Called when another page replaces this one.</summary>
        public virtual void LeaveData(Dictionary<string, object> i_dicData = null)
        {
        }

        /// <summary>
        /// F1 opens the page's help topic; Alt+letter goes to the page as the bare letter (the
        /// underlined letter of its buttons).
        /// </summary>
        public override bool HandleHotKey(Keys keyData)
        {
            if (Keys.F1 == keyData)
            {
                return pmMgr.LaunchChm(GetType().Name);
            }
            if (Keys.Alt == (keyData & Keys.Alt))
            {
                return handleFrmHotKey(keyData & ~Keys.Alt);
            }
            return false;
        }

        protected virtual bool handleFrmHotKey(Keys keyData)
        {
            return false;
        }

        /// <summary>
        /// Fills the main window, or returns to the designed size, then lets the page lay itself out.
        /// </summary>
        public void SetMaxPage(bool i_bMax)
        {
            if (!SupportMax || null == Parent)
            {
                return;
            }
            if (_normalSize.IsEmpty)
            {
                _normalSize = Size;
            }
            Size oldSize = Size;
            Size = i_bMax ? Parent.ClientSize : _normalSize;
            Location = new Point((Parent.ClientSize.Width - Width) / 2, (Parent.ClientSize.Height - Height) / 2);
            MaxPageHandler(Size, oldSize);
        }

        protected virtual void MaxPageHandler(Size i_newSize, Size i_oldSize)
        {
        }

        /// <summary>Keeps the designed positions of the page's controls.</summary>
        protected void shiftFixPosition()
        {
        }
    }
}
