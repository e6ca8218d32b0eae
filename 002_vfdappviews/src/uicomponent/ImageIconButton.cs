/*
 * An ImageButton that adds only its own empty components container, released in Dispose before
 * ImageButton's Dispose runs. CustomMenuItem derives from it.
 */
#region using area
using System.ComponentModel;
#endregion //using area

namespace vfd.app.views.uicomponent {
    /// <summary>
    /// 圖形按鈕
    /// </summary>
    public class ImageIconButton : ImageButton {
        
        #region 建構
        public ImageIconButton() {
            InitializeComponent();
        }
        #endregion //建構

        #region WindowsFormDesigner
        #region 自訂事件
        #endregion //自訂事件

        #region 自訂方法
        #endregion //自訂方法

        #region 元件設計工具產生的程式碼
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }
        #endregion //元件設計工具產生的程式碼
        #endregion //WindowsFormDesigner
	}
}
