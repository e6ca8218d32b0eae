/*
 * A WinForms control that stacks CustomMenuItem buttons into a vertical menu and manages cascading
 * submenus. Each item owns a child CustomMenu, shown on hover beside the menu and added to the
 * menu's parent container. Every menu and item keeps the same root reference, null only on the
 * root itself. Mouse-leave events send the cursor's screen position to the root. The root searches
 * its visible tree recursively and, if no visible menu holds the point, hides itself and every
 * submenu.
 */
#region using area
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
#endregion //using area

namespace vfd.app.views.uicomponent {
    public class CustomMenu : UserControlBase {
        #region 建構
        /// <summary>
        /// Pass the root menu when building a submenu. Leave r null for the root, so ShouldShow
        /// handles positions on this instance.
        /// </summary>
        public CustomMenu(CustomMenu r = null) {
            InitializeComponent();
            this.BackColor = Color.Red;
            _root = r;
        }
        #endregion

        #region 屬性、欄位
        /// <summary>
        /// Stays at -1 until the first item is added. After that it fixes the row height, so every
        /// row is as tall as the first item.
        /// </summary>
        private int ItemHeight = -1;
        /// <summary>
        /// List order is display order. relayoutMenu stacks visible items in this sequence.
        /// </summary>
        private List<CustomMenuItem> _lMenuItems = new List<CustomMenuItem>();
        /// <summary>
        /// Null means this menu is the root. Otherwise it points to the root that handles
        /// ShouldShow for the whole tree.
        /// </summary>
        private CustomMenu _root;
        #endregion // 屬性

        #region 方法
        /// <summary>
        /// Returns the new item's index, which is the count before adding. Three earlier items give
        /// 3.
        /// </summary>
        public int AddMenuItem(CustomMenuItem i_cmi) {
            int iResult = _lMenuItems.Count;

            // 取得代表值
            this._lMenuItems.Add(i_cmi);
            // Only the first item sets the row height and the menu width. Later items of other
            // sizes are placed on that grid.
            if (-1 == ItemHeight) {
                // 記下行高
                ItemHeight = i_cmi.Height;
                this.Width = i_cmi.Width;
            }
            // 加入子物件
            this.Controls.Add(i_cmi);
            // 重新排版
            this.relayoutMenu();

            return iResult;
        }

        /// <summary>
        /// Only the first item with a matching Name changes, and an unknown name does nothing. The
        /// rows are re-stacked when the menu next becomes visible.
        /// </summary>
        public void SetVisible(String i_sName, Boolean i_bVisisble) {
            foreach (CustomMenuItem cmiTest in _lMenuItems) {
                if (cmiTest.Name == i_sName) {
                    cmiTest.Visible = i_bVisisble;
                    break;
                }
            }
        }

        public void SetEnable(String i_sName, Boolean i_bEnable) {
            foreach (CustomMenuItem cmiTest in _lMenuItems) {
                if (cmiTest.Name == i_sName) {
                    cmiTest.Enabled = i_bEnable;
                    break;
                }
            }
        }
        #endregion //方法
        
        #region Window埴式Code
        #region 自訂事件

        /// <summary>
        /// Reads the cursor again instead of using the event data, because the test needs screen
        /// coordinates.
        /// </summary>
        private void CustomMenu_MouseLeave(object sender, EventArgs e) {
            ShouldShow(Cursor.Position);
        }

        public void ShouldShow() {
            ShouldShow(Cursor.Position);
        }

        /// <summary>
        /// Always forwards to the root, so one search covers the whole menu tree whichever menu or
        /// item raised it.
        /// </summary>
        public void ShouldShow(Point i_pTest) {
            if (null == _root) {
                HandleShowPath(i_pTest);
            } else {
                _root.HandleShowPath(i_pTest);
            }
        }

        /// <summary>
        /// 檢視是否有包含範圍
        /// </summary>
        /// <param name="pTest"></param>
        /// <returns></returns>
        public bool include(Point pTest) {
            // The point is in screen coordinates. With the menu's client origin at screen
            // (500,100), the screen point (520,130) becomes (20,30) and is tested against the
            // client size.
            return ClientRectangle.Contains(PointToClient(pTest));
        }

        /// <summary>
        /// Only a null result matters here. Any visible menu that holds the point leaves everything
        /// open. Otherwise recusriveClose also hides this root menu.
        /// </summary>
        public void HandleShowPath(Point pTest) {
            CustomMenu cmResult = recusriveFind(this, pTest);

            if (null == cmResult) {
                CloseSubMenus(this);
            }
        }

        public void CloseSubMenus(CustomMenu cm) {
            recusriveClose(cm);
        }

        /// <summary>
        /// Closes each item's submenu tree, hidden items included. This menu itself stays visible.
        /// </summary>
        public void RemoveAllSubMenu() {
            foreach (Control ctrlTest in this.Controls) {
                if (ctrlTest is CustomMenuItem) {
                    CustomMenuItem cmiTest = (CustomMenuItem)ctrlTest;
                    cmiTest.SubMenu.CloseSubMenus(cmiTest.SubMenu);
                }
            }
        }

        /// <summary>
        /// The menu is hidden before its submenus are closed. A later hover can open a submenu
        /// again.
        /// </summary>
        public void ForceHide() {
            this.Visible = false;
            RemoveAllSubMenu();
        }
        #endregion //自訂事件

        #region 自訂方法
        /// <summary>
        /// Closes depth-first through visible items, then hides cm. The hover handler attaches
        /// submenus to another container, so they are reached through SubMenu, not through
        /// cm.Controls.
        /// </summary>
        protected void recusriveClose(CustomMenu cm) {
            foreach (Control ctrlTest in cm.Controls) {
                if (ctrlTest is CustomMenuItem && ctrlTest.Visible) {
                    CustomMenuItem cmiTest = (CustomMenuItem)ctrlTest;
                    cmiTest.SubMenu.CloseSubMenus(cmiTest.SubMenu);
                }
            }
            cm.Visible = false;
        }

        /// <summary>
        /// Returns cm when it is visible and holds the point. Otherwise it returns the first
        /// submenu under a visible item whose subtree holds the point, not the deepest match, or
        /// null. Callers only check for null.
        /// </summary>
        protected CustomMenu recusriveFind(CustomMenu cm, Point pTest) {
            CustomMenu cmResult = null;

            // A hidden (closed) submenu does not hold the point.
            if (cm.Visible && cm.include(pTest)) {
                cmResult = cm;
            } else if (0 != cm.Controls.Count) {
                foreach (Control ctrlTest in cm.Controls) {
                    if (ctrlTest is CustomMenuItem && ctrlTest.Visible) {
                        CustomMenuItem cmiTest = (CustomMenuItem)ctrlTest;
                        if (null != recusriveFind(cmiTest.SubMenu, pTest)) {
                            cmResult = cmiTest.SubMenu;
                            break;
                        }
                    }
                }
            }

            return cmResult;
        }

        /// <summary>
        /// Visible rows are placed back to back. With a row height of 40 and the second of three
        /// items hidden, rows land at Y 0 and 40 and the height becomes 80. With no items the
        /// height is -1 × 0 = 0.
        /// </summary>
        private void relayoutMenu() {
            int iOriY = 0;
            foreach (CustomMenuItem cmi in _lMenuItems) {
                if (cmi.Visible) {
                    cmi.Location = new System.Drawing.Point(0, iOriY * ItemHeight);
                    ++iOriY;
                }
            }
            this.Size = new System.Drawing.Size(this.Width, ItemHeight * iOriY);
        }

        /// <summary>
        /// Re-stacks on show, so visibility changes made through SetVisible while hidden take
        /// effect here.
        /// </summary>
        private void CustomMenu_VisibleChanged(object sender, EventArgs e) {
            if (this.Visible) {
                this.relayoutMenu();
            }
        }

        /// <summary>
        /// Hides first, then has each item detach its submenu from the container it was shown in,
        /// so no detached submenu stays on screen. The item is then removed from this menu.
        /// </summary>
        public void Clear() {
            this.ForceHide();
            foreach (CustomMenuItem cmiTest in this._lMenuItems) {
                cmiTest.Clear();
                this.Controls.Remove(cmiTest);
            }
            _lMenuItems.Clear();
        }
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
            this.SuspendLayout();
            // 
            // CustomMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "CustomMenu";
            this.Size = new System.Drawing.Size(208, 209);
            this.VisibleChanged += new System.EventHandler(this.CustomMenu_VisibleChanged);
            this.MouseLeave += new System.EventHandler(this.CustomMenu_MouseLeave);
            this.ResumeLayout(false);

	    }
        #endregion //元件設計工具產生的程式碼
        #endregion //Window埴式Code

        #region CLASS
        /// <summary>
        /// Custom Menu Item
        /// </summary>
        public class CustomMenuItem : ImageIconButton {
            #region 建構
            /// <summary>
            /// The submenu gets the same root, so leave events from any depth reach one handler.
            /// </summary>
            public CustomMenuItem(CustomMenu r) {
                this.MouseHover += CustomMenuItem_MouseHover;
                this.MouseLeave += CustomMenuItem_MouseLeave;
                this.SubMenu = new CustomMenu(r);
                _root = r;

                ClickData = new List<string>();
            }
            #endregion // 建構

            #region 屬性、欄位
            /// <summary>
            /// 每個物件被點擊時，要追加給D00使用的資訊字串
            /// </summary>
            public List<String> ClickData { get; set; }
            public CustomMenu SubMenu; // 子物件
            private CustomMenu _root;
            #endregion // 屬性


            #region Window埴式Code
            #region 自訂事件
            /// <summary>
            /// Passes the screen cursor position, the same way CustomMenu_MouseLeave does.
            /// </summary>
            private void CustomMenuItem_MouseLeave(object sender, EventArgs e) {
                _root.ShouldShow(Cursor.Position);
            }

            /// <summary>
            /// Only items with children open a submenu, and the open submenus of this item's own
            /// menu close first so one branch shows. The submenu sits one item width left of this menu, level with this
            /// row, and is added to the menu's parent. With the menu at (500,100), an item 200 wide
            /// at Y 60 places it at (300,160).
            /// </summary>
            private void CustomMenuItem_MouseHover(object sender, EventArgs e) {
                if (0 < this.SubMenu.Controls.Count) {
                    ((CustomMenu)this.Parent).RemoveAllSubMenu();

                    Point pLoc = this.Parent.Location;
                    this.SubMenu.Location = new Point(pLoc.X - this.Width, pLoc.Y + this.Location.Y);
                    System.Console.WriteLine("SubMenu.Location = {0}", this.SubMenu.Location);

                    // Parent is the menu and Parent.Parent its container, so a submenu is a
                    // sibling of the menu and can sit outside the menu's bounds.
                    this.Parent.Parent.Controls.Add(this.SubMenu);
                    this.Parent.Parent.Controls.SetChildIndex(this.SubMenu, 0); // 必須這樣做，否則會被原生的Control遮住
                    this.SubMenu.Visible = true;
                }
            }
            #endregion //自訂事件

            #region 自訂方法
            /// <summary>
            /// The submenu's first item sets that submenu's width and row height.
            /// </summary>
            public void AddSubMenuItem(CustomMenuItem i_cmi) {
                this.SubMenu.AddMenuItem(i_cmi);
            }

            /// <summary>
            /// 檢視是否有包含範圍
            /// </summary>
            /// <param name="pTest"></param>
            /// <returns></returns>
            public bool include(Point pTest) {
                return ClientRectangle.Contains(PointToClient(pTest));
            }

            public void Clear() {
                // The submenu was added to the menu's parent when shown.
                if (0 < this.SubMenu.Controls.Count && null != this.SubMenu.Parent) {
                    this.SubMenu.Parent.Controls.Remove(SubMenu);
                }
            }
            #endregion //自訂方法
            #endregion //Window埴式Code

        }
        #endregion //CLASS
    }
}
