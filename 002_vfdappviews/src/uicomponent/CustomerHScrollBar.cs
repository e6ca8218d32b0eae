/*
 * A horizontal scroll-bar-like control made of a left button, a right button and a middle bar
 * button. reset stores bounds for the bar's X position: left is just past the left button, right
 * is the farthest X at which the bar still ends at the right button. With the designer sizes, left
 * is 36 and right is 516 − 36 − 65 = 415. They are recomputed at construction and whenever the
 * bar's size changes, but not when the control itself resizes.
 */
#region using area
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using vfd.app.views;
#endregion //using area

namespace vfd.app.views.uicomponent {
    public class CustomerHScrollBar : UserControl {
        private Int32 left;
        private Int32 right;
        #region control
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btmRight;
        private System.Windows.Forms.Button btmLeft;
        private System.Windows.Forms.Button btnBar;

        public CustomerHScrollBar() {
            this.InitializeComponent();
            reset();
        }

        private void btnBar_SizeChanged(object sender, EventArgs e) {
            reset();
        }

        protected void reset() {
            left = this.btmLeft.Width;
            right = this.Width - this.btmRight.Width - this.btnBar.Width;
        }
        #endregion //Window埴式Code

        #region Window埴式Code
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 元件設計工具產生的程式碼

        private void InitializeComponent() {
            this.btmRight = new System.Windows.Forms.Button();
            this.btmLeft = new System.Windows.Forms.Button();
            this.btnBar = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btmRight
            // 
            this.btmRight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btmRight.Location = new System.Drawing.Point(480, 0);
            this.btmRight.Name = "btmRight";
            this.btmRight.Size = new System.Drawing.Size(36, 59);
            this.btmRight.TabIndex = 0;
            this.btmRight.Text = "btmRight";
            this.btmRight.UseVisualStyleBackColor = true;
            // 
            // btmLeft
            // 
            this.btmLeft.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.btmLeft.Location = new System.Drawing.Point(0, 0);
            this.btmLeft.Name = "btmLeft";
            this.btmLeft.Size = new System.Drawing.Size(36, 59);
            this.btmLeft.TabIndex = 1;
            this.btmLeft.Text = "btmLeft";
            this.btmLeft.UseVisualStyleBackColor = true;
            // 
            // btnBar
            // 
            this.btnBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.btnBar.Location = new System.Drawing.Point(217, 0);
            this.btnBar.Name = "btnBar";
            this.btnBar.Size = new System.Drawing.Size(65, 59);
            this.btnBar.TabIndex = 2;
            this.btnBar.Text = "btnBar";
            this.btnBar.UseVisualStyleBackColor = true;
            this.btnBar.SizeChanged += new System.EventHandler(this.btnBar_SizeChanged);
            // 
            // CustomerHScrollBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.Controls.Add(this.btnBar);
            this.Controls.Add(this.btmLeft);
            this.Controls.Add(this.btmRight);
            this.Name = "CustomerHScrollBar";
            this.Size = new System.Drawing.Size(516, 59);
            this.ResumeLayout(false);

        }
        #endregion //元件設計工具產生的程式碼

        #endregion //Window埴式Code
    }
}
