/*
 * Hosts one meter display control, which fills the panel and is replaced whenever SetMode picks a
 * different meter type. The panel keeps its own copy of the value, range and unit. When a meter is
 * created, or the panel is resized, resize and _setValues push that copy into the current meter,
 * so a mode switch does not lose the last reading. The constructor starts in the angular gadget
 * mode.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace vfd.app.views.uicomponent
{
    public class MonitorPanel : UserControlBase
    {
        /// <summary>
        /// MT_UNKNOWN is the starting mode, so the constructor's first SetMode call always builds a
        /// meter.
        /// </summary>
        public enum eMeterType
        {
            MT_UNKNOWN = -1,
            MT_AugularGadget = 0,
            MT_SlidingScale = 1
            , MT_LCD = 2
        };
        /// <summary>
        /// Compared in SetMode, so asking again for the mode already shown keeps the existing meter
        /// instead of rebuilding it.
        /// </summary>
        private eMeterType _emTypeCur = eMeterType.MT_UNKNOWN;

        /// <summary>
        /// The default 0 to 60 range matches the defaults Monitor_Base sets, so a fresh meter
        /// already agrees with the panel.
        /// </summary>
        private double _MaxValue = 60;
        private double _MinValue = 0;
        protected double Value = 0;

        private string _unit = "";

        private System.ComponentModel.IContainer components;

        public Size OriSize { get; private set; }
        private Monitor_Base _monitorCur;

        public MonitorPanel()
        {
            InitializeComponent();
            // Records the designer size, 158x198 from InitializeComponent, before any later
            // resizing by the parent.
            OriSize = this.Size;

            SetMode(eMeterType.MT_AugularGadget);
            
        }

        public void SetValue(double i_dValue)
        {
            Value = i_dValue;
            _setValues();
         
            
        }

        public void SetMinMax(double i_dMinValue, double i_dMaxValue)
        {
            _MinValue = i_dMinValue;
            _MaxValue = i_dMaxValue;
            _setValues();
        }

        public void SetDisplayUnit(string i_sUnit)
        {
            _unit = i_sUnit;
            if (_monitorCur != null)
            {
                _monitorCur.DisplayUnit = _unit;
                _monitorCur.Invalidate(true);
            }
        }

        public void SetMode(eMeterType type)
        {
            if (_emTypeCur != type)
            {
                // The old meter is disposed and all child controls are removed before the
                // replacement is created, so at most one meter is hosted at a time.
                if (null != _monitorCur) _monitorCur.Dispose();
                this.Controls.Clear();

                switch (type)
                {
                    case eMeterType.MT_AugularGadget:
                        {
                            _monitorCur = new Monitor_AugularGadget();
                            // The stored unit is passed on only to the angular meter when it is
                            // created; other meters get it through a later SetDisplayUnit call.
                            _monitorCur.DisplayUnit = _unit;
                            break;
                        }
                    case eMeterType.MT_LCD:
                        {                            
                            Monitor_LCD m = new Monitor_LCD();
                            m.SetFontDarkColor(
                                Color.Green
                                );
                            _monitorCur = m;                            
                            break;
                        }
                    case eMeterType.MT_SlidingScale:
                        {
                            _monitorCur = new Monitor_SlidingScale();
                            break;
                        }
                }
                _emTypeCur = type;
                // For MT_UNKNOWN nothing is added, and the panel stays empty.
                if (eMeterType.MT_UNKNOWN != _emTypeCur)
                {
                    // Sizing happens before Add, so the meter appears at full size at (0,0) and
                    // already holds the stored value and range.
                    resize();
                    this.Controls.Add(_monitorCur);
                    _monitorCur.Visible = true;
                }
    
            }
        }

        protected void resize()
        {
            if (_monitorCur != null)
            {
                _monitorCur.Size = this.Size;
                _monitorCur.Location = new Point(0,0);
                _setValues();
            }
        }

        private void MonitorPanel_SizeChanged(object sender, EventArgs e)
        {
            resize();
        }


        private void _setValues()
        {
            if (_monitorCur != null)
            {
                _monitorCur.SetValue(Value);
                // The value is set before the range. Monitor_Base.SetMinMax keeps the old range
                // when max is not above min, so SetMinMax(10, 10) here leaves the meter at its
                // previous range, for example 0 to 60.
                _monitorCur.SetMinMax(_MinValue, _MaxValue);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "MonitorPanel";
            this.Size = new System.Drawing.Size(158, 198);
            this.SizeChanged += new System.EventHandler(this.MonitorPanel_SizeChanged);
            this.ResumeLayout(false);
        }
    }
}
