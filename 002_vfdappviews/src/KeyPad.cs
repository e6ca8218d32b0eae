/*
 * Shows a borderless, skinned drive keypad built from a per-model folder holding KeyPad.png and
 * layout.js, and turns clicks, keys and a rotary switch into key names raised through
 * EventBtnPress. GetKeyPad checks that the model folder exists and only then runs the private
 * constructor. The constructor loads the background, reads the "lcd", "pointlight", "display" and
 * "btns" sections into lookup tables, and positions the indicator boxes, point lights and
 * seven-segment display from them. The API hooks then recolor indicators and set the display text,
 * while the mouse handlers reuse the button list for hit testing and window dragging.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Converters;
using VFD_API;
using System.IO;
using vfd.app.models;
using vfd.app.views.uicomponent;
using System.Linq;

namespace vfd.app.views
{
    public partial class KeyPad : Form
    {
        #region Defination
        /// <summary>
        /// One layout.js entry: a named element with a bounding box (x, y, w, h), a size r used by
        /// point lights, on/off colors, and a digit count num used by the display entry.
        /// </summary>
        protected class commonItemInfo
        {
            public string name { get; set; }
            public System.Drawing.Rectangle region { get; set; }
            public int x { get; set; }
            public int y { get; set; }
            public int w { get; set; }
            public int h { get; set; }

            public int r { get; set; }
            public Color on { get; set; }
            public Color off { get; set; }

            public int num { get; set; }

            private commonItemInfo() { }

            /// <summary>
            /// Deserializes one layout token and returns null when the token has no child values;
            /// region is built only when w or h is positive, so an unsized entry keeps an empty
            /// rectangle at 0,0 that no click point falls inside.
            /// </summary>
            static public commonItemInfo Pasrse(JToken j)
            {
                commonItemInfo retVal = null;
                if (j.HasValues)
                {
                    retVal = JsonConvert.DeserializeObject<commonItemInfo>(j.ToString());
                    // Example: {"x":10,"y":20,"w":30,"h":40} gives region (10,20,30,40); with w
                    // and h both 0, region stays the default empty rectangle.
                    if (0 < retVal.w || 0 < retVal.h)
                    {
                        retVal.region = new Rectangle(retVal.x, retVal.y, retVal.w, retVal.h);
                    }
                }
                return retVal;
            }
        }

        #endregion
        #region Viala
        /// <summary>
        /// Raised with a key name such as a layout button name, "v", "^", "ENTER", "MENU", "STOP"
        /// or "RUN"; the "close" button is handled inside the form and not raised.
        /// </summary>
        public delegate void BtnPress(string i_sKeyValue);
        public event BtnPress EventBtnPress;

        /// <summary>
        /// Indicator boxes from the "lcd" section, keyed by name; initLCD and the LCD callback look
        /// up "rev", "ext", "err", "run" and "fault" here, and a duplicate name makes
        /// Dictionary.Add throw during construction.
        /// </summary>
        private Dictionary<string, commonItemInfo> _dicLCD = new Dictionary<string, commonItemInfo>();
        /// <summary>
        /// Clickable areas from "btns", kept in file order because hit tests stop at the first
        /// region containing the point, so overlapping buttons resolve to the earlier one.
        /// </summary>
        private List<commonItemInfo> _lBtns = new List<commonItemInfo>();
        private Dictionary<string, commonItemInfo> _dicPointLight = new Dictionary<string, commonItemInfo>();

        /// <summary>
        /// One TrendTouchPoint per "pointlight" entry, keyed by the same name as in _dicPointLight
        /// so the callback can pair a control with its on/off colors.
        /// </summary>
        private Dictionary<string, TrendTouchPoint> _lTrendTouchPoints = new Dictionary<string, TrendTouchPoint>();

        /// <summary>
        /// The "display" entry, whose num, region and colors configure sevebSegmentArray1.
        /// </summary>
        private commonItemInfo _display;

        /// <summary>
        /// Keypad MouseDown位置
        /// </summary>
        private int _dragX = -1;
        /// <summary>
        /// Keypad MouseDown位置
        /// </summary>
        private int _dragY = -1;

        /// <summary>
        /// 父介面，存放ChartsForm等
        /// </summary>
        private PageManager _pageMgr;

        /// <summary>
        /// 是否拖曳中
        /// </summary>
        private bool _draging;

        /// <summary>
        /// 背景原始大小
        /// </summary>
        private Size _oriBKSize;

        #endregion

        #region Get KeyPad instance.

        public string ModelName { get; private set; }

        /// <summary>
        /// 回傳指定型號名之keypad物件，如該型號keypad資源不存在則回傳null
        /// </summary>
        /// <param name="sModelName"></param>
        /// <returns>指定型號之keypad物件</returns>
        static public KeyPad GetKeyPad(string sModelName)
        {
            // Returns null rather than throwing when the folder root/translated type path/model is
            // missing, so callers can test for a supported model; the constructor is private, so
            // this is the only way to get an instance.
            KeyPad kpRetval = null;
            string sResourceFolder = Path.Combine(
                PageManager.GetPageManagerInst(null, -1).ResourceImageRoot(),
                PageManager.TranslateFullNameToPath(typeof(KeyPad).FullName),
                sModelName);
            if (Directory.Exists(sResourceFolder))
            {
                kpRetval = new KeyPad(sModelName);
            }
            return kpRetval;
        }


        /// <summary>
        /// Forbbiden new object outside KeyPad.
        /// </summary>
        private KeyPad(string sModelName)
        {
            InitializeComponent();
            // White is both the back color and the transparency key, so white pixels of the form
            // and background image become see-through, giving the borderless window the keypad's
            // outline.
            this.BackColor = Color.White;
            TransparencyKey = Color.White;
            this._pageMgr = PageManager.GetPageManagerInst(null, -1);

            string sRootFolder = this._pageMgr.ResourceImageFolder(this);
            ModelName = sModelName;

            string sBKImage = Path.Combine(sRootFolder, sModelName, "KeyPad.png");
            string sLayoutFile = Path.Combine(sRootFolder, sModelName, "layout.js");
            // Only EVO6000 loads Switch.png into the rotary switch box at a fixed 136×136 size,
            // whose center (68,68) the pbSwitch handlers use as the pivot; other models shrink the
            // box to 0×0 and disable it.
            if (sModelName.Equals("EVO6000"))
            {
                string sSwitchImg = Path.Combine(sRootFolder, sModelName, "Switch.png");
                swbmp = (Bitmap)Bitmap.FromFile(sSwitchImg, false);
                pbSwitch.Image = swbmp;
                pbSwitch.Location = new System.Drawing.Point(278, 70);
                pbSwitch.Size = new System.Drawing.Size(136, 136);
                pbSwitch.BackColor = Color.Transparent;
            }
            else
            {
                pbSwitch.Location = new System.Drawing.Point(0, 0);
                pbSwitch.Size = new System.Drawing.Size(0, 0);
                pbSwitch.Enabled = false;
            }
            // The background must be set before the point lights are parsed, because each point
            // light copies its patch of BackgroundImage; the form is sized to the image.
            Image bk = Image.FromFile(sBKImage);
            this._oriBKSize = bk.Size;
            Size = bk.Size;
            this.BackgroundImageLayout = ImageLayout.Center;
            BackgroundImage = bk;

            //parse layout.js
            JObject jTheme = JObject.Parse(File.ReadAllText(sLayoutFile));
            // Top-level property names of layout.js; each optional section is read only when
            // present, while "display" is read unconditionally.
            List<string> lNameOfTypeInLayoutJs =
                jTheme.Properties().Select(p => p.Name).ToList<string>();

            // Walks sibling tokens from First() via Next, so a section that is present is expected
            // to hold at least one entry.
            if (lNameOfTypeInLayoutJs.Contains("lcd"))
            {
                JToken currentItem = jTheme["lcd"].First();
                do
                {
                    commonItemInfo tmp = commonItemInfo.Pasrse(currentItem);
                    _dicLCD.Add(tmp.name, tmp);
                    currentItem = currentItem.Next;
                }
                while (currentItem != null);
            }

            if (lNameOfTypeInLayoutJs.Contains("pointlight"))
            {
                int nIdx = 0;
                JToken currentItem = jTheme["pointlight"].First();
                do
                {
                    commonItemInfo tmp = commonItemInfo.Pasrse(currentItem);
                    _dicPointLight.Add(tmp.name, tmp);
                    currentItem = currentItem.Next;

                    //draw back gourd image
                    Image img = new Bitmap(tmp.r, tmp.r);
                    // Copies the r×r patch of background centered on (x, y) to serve as the
                    // light's background; e.g. r = 10, x = 100, y = 50 gives source rectangle (95,
                    // 45, 10, 10), with r/2 rounded down by integer division.
                    Graphics g = Graphics.FromImage(img);
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    g.DrawImage(BackgroundImage,
                        new RectangleF(0, 0, tmp.r, tmp.r),
                        new RectangleF(tmp.x - tmp.r / 2, tmp.y - tmp.r / 2, tmp.r, tmp.r),
                        GraphicsUnit.Pixel);
                    // Each light is placed over the same patch it copied, starts in its off color,
                    // and is named ttp0, ttp1, and so on in file order.
                    TrendTouchPoint ttp = new TrendTouchPoint();
                    ttp.Name = string.Format("ttp{0}", nIdx);
                    ttp.Left = tmp.x - tmp.r / 2;
                    ttp.Top = tmp.y - tmp.r / 2;
                    ttp.Size = new Size(tmp.r, tmp.r);
                    ttp.ForeColor = tmp.off;
                    nIdx++;
                    ttp.BackgroundImage = img;
                    _lTrendTouchPoints.Add(tmp.name, ttp);
                    Controls.Add(ttp);
                }
                while (currentItem != null);
            }

            _display = commonItemInfo.Pasrse(jTheme["display"]);
            if (lNameOfTypeInLayoutJs.Contains("btns"))
            {
                JToken currentItem = jTheme["btns"].First();
                do
                {
                    commonItemInfo tmp = commonItemInfo.Pasrse(currentItem);
                    _lBtns.Add(tmp);
                    currentItem = currentItem.Next;
                }
                while (currentItem != null);
            }

            // The display takes its digit count, bounds and lit/unlit colors from the "display"
            // entry and starts by showing "0"; SendToBack puts it under the other controls in
            // z-order.
            this.sevebSegmentArray1.SetNumOfDigit(this._display.num);
            this.sevebSegmentArray1.Location = this._display.region.Location;
            this.sevebSegmentArray1.Size = this._display.region.Size;
            this.sevebSegmentArray1.SetFontColor(_display.on);
            this.sevebSegmentArray1.SetFontDarkColor(this._display.off);
            this.sevebSegmentArray1.SetValueStr("0");
            this.sevebSegmentArray1.SendToBack();

            // These five names must match the keys used in KeyPadLCDCallbackHandler.
            initLCD("rev", pbRev);
            initLCD("ext", pbExt);
            initLCD("err", pbErr);
            initLCD("run", pbRun);
            initLCD("fault", pbFault);

            this.Icon = new Icon("VFD.ico");
        }
        
        /// <summary>
        /// Gives an indicator box the bounds and off color of its "lcd" entry; when the layout has
        /// no such entry, the box is collapsed to 0×0 at the origin and disabled, so it shows
        /// nothing.
        /// </summary>
        private void initLCD(string i_sName, PictureBox i_pb)
        {
            if (_dicLCD.ContainsKey(i_sName))
            {
                i_pb.Location = _dicLCD[i_sName].region.Location;
                i_pb.Size = _dicLCD[i_sName].region.Size;
                i_pb.BackColor = _dicLCD[i_sName].off;
            }
            else
            {
                i_pb.Location = new System.Drawing.Point(0, 0);
                i_pb.Size = new System.Drawing.Size(0, 0);
                i_pb.Enabled = false;
            }
        }
        #endregion


        #region API HOOKS

        /// <summary>
        /// Recolors every indicator of the current model from one flag set: an indicator is lit
        /// only when its ELCD bit is set in i_e and i_bOn is true, and otherwise shows its off
        /// color. A call therefore also resets indicators whose bit is absent, and i_bOn false
        /// turns all of them off. Models not listed are left unchanged.
        /// </summary>
        public void KeyPadLCDCallbackHandler(VFDService.ELCD i_e, bool i_bOn)
        {
            switch (ModelName)
            {
                case "EVO8000":
                case "EVO8002":
                case "EVO8003":
                    {
                        // Flag test example: i_e = REV | RUN with i_bOn true lights rev and run
                        // and puts ext, err and fault in their off color.
                        this.pbRev.BackColor = (VFDService.ELCD.REV == (i_e & VFDService.ELCD.REV) && i_bOn) ? _dicLCD["rev"].on : _dicLCD["rev"].off;
                        this.pbExt.BackColor = (VFDService.ELCD.EXT == (i_e & VFDService.ELCD.EXT) && i_bOn) ? _dicLCD["ext"].on : _dicLCD["ext"].off;
                        this.pbErr.BackColor = (VFDService.ELCD.CAN_ERR == (i_e & VFDService.ELCD.CAN_ERR) && i_bOn) ? _dicLCD["err"].on : _dicLCD["err"].off;
                        this.pbRun.BackColor = (VFDService.ELCD.RUN == (i_e & VFDService.ELCD.RUN) && i_bOn) ? _dicLCD["run"].on : _dicLCD["run"].off;
                        this.pbFault.BackColor = (VFDService.ELCD.Fault == (i_e & VFDService.ELCD.Fault) && i_bOn) ? _dicLCD["fault"].on : _dicLCD["fault"].off;

                        this._lTrendTouchPoints["run"].ForeColor = (VFDService.ELCD.CAN_RUN == (i_e & VFDService.ELCD.CAN_RUN) && i_bOn) ? _dicPointLight["run"].on : _dicPointLight["run"].off;
                        this._lTrendTouchPoints["lore"].ForeColor = (VFDService.ELCD.LORE == (i_e & VFDService.ELCD.LORE) && i_bOn) ? _dicPointLight["lore"].on : _dicPointLight["lore"].off;
                        this._lTrendTouchPoints["hz"].ForeColor = (VFDService.ELCD.HZ == (i_e & VFDService.ELCD.HZ) && i_bOn) ? _dicPointLight["hz"].on : _dicPointLight["hz"].off;
                        this._lTrendTouchPoints["rpm"].ForeColor = (VFDService.ELCD.RPM == (i_e & VFDService.ELCD.RPM) && i_bOn) ? _dicPointLight["rpm"].on : _dicPointLight["rpm"].off;
                    }
                    break;

                // This case sets no indicator boxes; its flags drive point lights named in this
                // model's layout, with a flag-to-light pairing different from the EVO8000 group,
                // so each table must stay aligned with its own layout.js.
                case "EVO6000":
                    {
                        _lTrendTouchPoints["ColonUp"].ForeColor = (VFDService.ELCD.CAN_RUN == (i_e & VFDService.ELCD.CAN_RUN) && i_bOn) ? _dicPointLight["ColonUp"].on : _dicPointLight["ColonUp"].off;
                        _lTrendTouchPoints["run"].ForeColor = (VFDService.ELCD.LORE == (i_e & VFDService.ELCD.LORE) && i_bOn) ? _dicPointLight["run"].on : _dicPointLight["run"].off;
                        _lTrendTouchPoints["rev"].ForeColor = (VFDService.ELCD.REV == (i_e & VFDService.ELCD.REV) && i_bOn) ? _dicPointLight["rev"].on : _dicPointLight["rev"].off;
                        _lTrendTouchPoints["ext"].ForeColor = (VFDService.ELCD.EXT == (i_e & VFDService.ELCD.EXT) && i_bOn) ? _dicPointLight["ext"].on : _dicPointLight["ext"].off;
                        _lTrendTouchPoints["fault"].ForeColor = (VFDService.ELCD.Fault == (i_e & VFDService.ELCD.Fault) && i_bOn) ? _dicPointLight["fault"].on : _dicPointLight["fault"].off;
                        _lTrendTouchPoints["hz"].ForeColor = (VFDService.ELCD.RUN == (i_e & VFDService.ELCD.RUN) && i_bOn) ? _dicPointLight["hz"].on : _dicPointLight["hz"].off;
                        _lTrendTouchPoints["rpm"].ForeColor = (VFDService.ELCD.CAN_ERR == (i_e & VFDService.ELCD.CAN_ERR) && i_bOn) ? _dicPointLight["rpm"].on : _dicPointLight["rpm"].off;
                        _lTrendTouchPoints["ColonLow"].ForeColor = (VFDService.ELCD.HZ == (i_e & VFDService.ELCD.HZ) && i_bOn) ? _dicPointLight["ColonLow"].on : _dicPointLight["ColonLow"].off;
                    }
                    break;

                case "EVO6800":
                    {
                        this.pbRev.BackColor = (VFDService.ELCD.REV == (i_e & VFDService.ELCD.REV) && i_bOn) ? _dicLCD["rev"].on : _dicLCD["rev"].off;
                        this.pbExt.BackColor = (VFDService.ELCD.EXT == (i_e & VFDService.ELCD.EXT) && i_bOn) ? _dicLCD["ext"].on : _dicLCD["ext"].off;
                        this.pbErr.BackColor = (VFDService.ELCD.CAN_ERR == (i_e & VFDService.ELCD.CAN_ERR) && i_bOn) ? _dicLCD["err"].on : _dicLCD["err"].off;
                        this.pbRun.BackColor = (VFDService.ELCD.RUN == (i_e & VFDService.ELCD.RUN) && i_bOn) ? _dicLCD["run"].on : _dicLCD["run"].off;
                        this.pbFault.BackColor = (VFDService.ELCD.Fault == (i_e & VFDService.ELCD.Fault) && i_bOn) ? _dicLCD["fault"].on : _dicLCD["fault"].off;

                        this._lTrendTouchPoints["run"].ForeColor = (VFDService.ELCD.CAN_RUN == (i_e & VFDService.ELCD.CAN_RUN) && i_bOn) ? _dicPointLight["run"].on : _dicPointLight["run"].off;
                        this._lTrendTouchPoints["lore"].ForeColor = (VFDService.ELCD.LORE == (i_e & VFDService.ELCD.LORE) && i_bOn) ? _dicPointLight["lore"].on : _dicPointLight["lore"].off;
                        this._lTrendTouchPoints["hz"].ForeColor = (VFDService.ELCD.HZ == (i_e & VFDService.ELCD.HZ) && i_bOn) ? _dicPointLight["hz"].on : _dicPointLight["hz"].off;
                        this._lTrendTouchPoints["rpm"].ForeColor = (VFDService.ELCD.RPM == (i_e & VFDService.ELCD.RPM) && i_bOn) ? _dicPointLight["rpm"].on : _dicPointLight["rpm"].off;
                    }
                    break;
            }
        }

        /// <summary>
        /// Passes the drive's display text straight to the seven-segment array.
        /// </summary>
        public void EventKeyPadDisplayCallbackHandler(string i_sDisplay)
        {
            this.sevebSegmentArray1.SetValueStr(i_sDisplay);
        }

        #endregion
        #region Event

        /// <summary>
        /// Starts a window drag only for a left press outside every button region, recording the
        /// grab point in client coordinates.
        /// </summary>
        private void KeyPad_MouseDown(object sender, MouseEventArgs e)
        {
            bool bTouchOnButton = false;
            foreach (commonItemInfo item in _lBtns)
            {
                bTouchOnButton = item.region.Contains(e.Location);
                if (bTouchOnButton)
                {
                    break;
                }
            }

            if (!bTouchOnButton && (MouseButtons.Left == e.Button))
            {
                _dragX = e.X; _dragY = e.Y;
                _draging = true;
            }
        }

        /// <summary>
        /// Releasing always ends a drag, then, if EventBtnPress has subscribers, finds the first
        /// button whose region holds the release point; press and release are tested separately, so
        /// a button fires on release even when the press began elsewhere.
        /// </summary>
        private void KeyPad_MouseUp(object sender, MouseEventArgs e)
        {
            _draging = false;
            if (null != EventBtnPress)
            {
                commonItemInfo pressedBtn = null;
                foreach (commonItemInfo item in _lBtns)
                {
                    if (item.region.Contains(e.Location))
                    {
                        pressedBtn = item;
                        break;
                    }
                }
                if (null != pressedBtn)
                {
                    if ("close" == pressedBtn.name)
                    {
                        // Pairs with KeyPad_Activated, which passes true; Hide leaves the form
                        // undisposed instead of closing it.
                        VFDAPIService.GetInst().LunchKeyPadSetup(false);
                        Hide();
                    }
                    else
                    {
                        EventBtnPress(pressedBtn.name);
                    }
                }
            }
        }

        private void KeyPad_MouseMove(object sender, MouseEventArgs e)
        {
            if (_draging)
            {
                // Because the form moves with the pointer, the client-relative grab offset stays
                // fixed; e.g. grabbed at (50, 20), a move event at (55, 22) shifts the form 5
                // right and 2 down.
                this.Location = new Point(Left + e.X - _dragX, Top + e.Y - _dragY);
            }
        }

        /// <summary>
        /// Each activation reports true to LunchKeyPadSetup, and the close button reports false.
        /// </summary>
        private void KeyPad_Activated(object sender, EventArgs e)
        {
            VFDAPIService.GetInst().LunchKeyPadSetup(true);
        }

        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Arrow, Enter and M/S/R keys map to keypad names and are marked handled by returning
            // true; F1 returns whatever LaunchChm returns; any other key returns false and
            // continues through normal processing.
            bool bRetVal = false;
            switch (keyData)
            {
                case Keys.Down:
                    this.EventBtnPress("v");
                    bRetVal = true;
                    break;
                case Keys.Up:
                    this.EventBtnPress("^");
                    bRetVal = true;
                    break;
                case Keys.Return:
                    this.EventBtnPress("ENTER");
                    bRetVal = true;
                    break;

                case Keys.M:
                    this.EventBtnPress("MENU");
                    bRetVal = true;
                    break;
                case Keys.S:
                    this.EventBtnPress("STOP");
                    bRetVal = true;
                    break;
                case Keys.R:
                    this.EventBtnPress("RUN");
                    bRetVal = true;
                    break;

                case Keys.F1:
                    bRetVal = this._pageMgr.LaunchChm("frm080_Keypad");
                    break;
            }
            return bRetVal;
        }
        #endregion

        #region Rotary switch

        /// <summary>
        /// Rotary switch state: swbmp is the unrotated EVO6000 image, switchDown is set between
        /// press and release, switchDrag records that a move happened during the press, and
        /// iniangle holds the last angle to compare against.
        /// </summary>
        private Bitmap swbmp;
        private bool switchDown;
        private bool switchDrag;
        private Bitmap tmpMap;
        private float newangle;
        private float iniangle;

        /// <summary>
        /// Converts the press point to an angle around the image center (68, 68), measured
        /// clockwise on screen from the right: right is about 0, below 90, left about 180, above
        /// 270.
        /// </summary>
        private void pbSwitch_MouseDown(object sender, MouseEventArgs e)
        {
            double newX = e.X - 68;
            double newY = e.Y - 68;
            // Changing a zero vertical offset to 1 avoids division by zero and makes exactly one
            // of the two branches below apply; e.g. (136, 68) gives atan(68) ≈ 89.2°, then 90 −
            // 89.2 ≈ 0.8.
            if (newY == 0) newY++;
            iniangle = (float)(Math.Atan(newX / newY) * 180 / Math.PI) +0;
            // Points below the center use 90 − atan and points above use 270 − atan; e.g. (68, 0)
            // gives atan(0) = 0, so the angle is 270.
            if (newY >= 0) { iniangle = 90 - iniangle; }
            if (newY <= 0) { iniangle = 270 - iniangle; }
            switchDown = true;
        }

        /// <summary>
        /// While pressed, each move recomputes the angle the same way, raises "v" when it grew and
        /// "^" when it shrank, stores it as the new reference, and redraws the knob rotated.
        /// </summary>
        private void pbSwitch_MouseMove(object sender, MouseEventArgs e)
        {
            if (switchDown)
            {
                double newX = e.X - 68;
                double newY = e.Y - 68;
                if (newY == 0) newY++;
                newangle = (float)(Math.Atan(newX / newY) * 180 / Math.PI) + 0;
                if (newY >= 0) { newangle = 90 - newangle; }
                if (newY <= 0) { newangle = 270 - newangle; }
                if (newangle > iniangle) { this.EventBtnPress("v"); }
                if (newangle < iniangle) { EventBtnPress("^"); }
                iniangle = newangle;
                switchDrag = true;

                // The 145° offset sets which pointer angle shows the image unrotated; a fresh
                // rotated copy replaces the picture on each move.
                tmpMap = Rotation(swbmp, newangle - 145);
                pbSwitch.Image = tmpMap;

            }
        }

        /// <summary>
        /// A press and release with no move in between counts as a click and raises "ENTER", and
        /// any movement suppresses it; both flags reset for the next press.
        /// </summary>
        private void pbSwitch_MouseUp(object sender, MouseEventArgs e)
        {
            if (!switchDrag)
            {
                this.EventBtnPress("ENTER");
            }
            switchDrag = false;
            switchDown = false;
        }

        /// <summary>
        /// Rotation Image
        /// </summary>
        /// <param name="b">Input Image</param>
        /// <param name="angle">Roatetd Angle</param>
        /// <returns>Bitmap</returns>
        private Bitmap Rotation(Bitmap b, float angle)
        {
            // Draws b onto a new bitmap of the same size, rotated about its center by translating
            // the origin to the center, rotating, translating back and drawing; parts rotated past
            // the edges are cut off.
            Bitmap bp = new Bitmap(b.Width, b.Height);
            Graphics g = Graphics.FromImage(bp);

            g.TranslateTransform(b.Width / 2f, b.Height / 2f);

            g.RotateTransform(angle);

            g.TranslateTransform(-(float)b.Width / 2, -(float)b.Height / 2);

            g.DrawImage(b, new Point(0, 0));
            g.Dispose();

            return bp;
        }
        #endregion
    }
}
