/*
 * Polls a drive's keypad display on a timer and maps on-screen button names to numeric codes for
 * the connected model. Init hooks the communication layer's static keypad event, so each
 * KeyPadInfo it reports is pushed to the registered view. SetKeyPadCallback registers that view
 * and starts or stops the timer. Each tick reads keypad data unless a connect, parameter read or
 * signal read is flagged in the shared global state. InitBtn must run before RunKeyPadFunction,
 * which stores the chosen button's code in VFD_GlobalValue.KeyPadbtnID, and ticks and button
 * presses share one lock.
 */
using System;
using System.Collections;
using System.Threading;
using NorsaVan.app.models;
using NorsaVan.app.views;

namespace NorsaVan.app.controllers
{
    class KeyPad_API
    {
        private VFD_Communication myCommunication = new VFD_Communication();
        /// <summary>
        /// Static, so every instance forwards keypad data to the same view, and the latest
        /// registration replaces any earlier one.
        /// </summary>
        private static KeyPad_Interface _UIinterface;
        private object _lock = new object();
        private System.Threading.Timer KeyPadTimer;
        /// <summary>
        /// Maps a button name to its code for the detected model; it is null until InitBtn has run.
        /// </summary>
        private Hashtable KeyPad_Button;
        public void Init()
        {
            // The event is static, so the handler receives keypad data raised by any communication
            // instance.
            VFD_Communication.DisplayKeyPad_event += new VFD_Communication.DE_DisplayKeyPad(myCore_DisplayKeyPad_event);
        }
        //初始化按鈕功能列表
        public void InitBtn()
        {
            // A fresh table is built on each call, so calling again cannot hit Hashtable.Add's
            // duplicate-key exception. Each code is a single bit (1, 2, 4 … 1024), and DISPLAY is
            // 0.
            KeyPad_Button = new Hashtable();
            //To get Model_STR
            if (VFD_GlobalValue.Model_STR == null)
                myCommunication.GetModelID();
            // Only the first seven characters of the model string choose the layout. An unmatched
            // model leaves the table empty, so no button name will set a code.
            switch (VFD_GlobalValue.Model_STR.Substring(0, 7))
            {
                #region "EVO8000"
                case "EVO8000":
                case "EVO8002":
                case "EVO8003":
                    KeyPad_Button.Add("RESET", 1);
                    KeyPad_Button.Add("FWD", 2);
                    KeyPad_Button.Add("FN1", 4);
                    KeyPad_Button.Add("v", 8);
                    KeyPad_Button.Add("^", 16);
                    KeyPad_Button.Add("MENU", 32);
                    KeyPad_Button.Add("ENTER", 64);
                    KeyPad_Button.Add("LO", 128);
                    KeyPad_Button.Add("FN2", 256);
                    KeyPad_Button.Add("RUN", 512);
                    KeyPad_Button.Add("STOP", 1024);
                    KeyPad_Button.Add("DISPLAY", 0);
                    break;
                #endregion "EVO8000"
                #region "EVO6000"
                case "EVO6000":
                    KeyPad_Button.Add("^", 1);
                    KeyPad_Button.Add("v", 2);
                    KeyPad_Button.Add("ENTER", 4);
                    KeyPad_Button.Add("MENU", 8);
                    KeyPad_Button.Add("STOP", 16);
                    KeyPad_Button.Add("RESET", 32);
                    KeyPad_Button.Add("RUN", 64);
                    KeyPad_Button.Add("DISPLAY", 0);
                    break;
                #endregion "EVO6000"
                #region "EVO6800"
                // Same names and codes as the EVO8000 group.
                case "EVO6800":
                case "EVO6801":
                case "EVO6803":
                    KeyPad_Button.Add("RESET", 1);
                    KeyPad_Button.Add("FWD", 2);
                    KeyPad_Button.Add("FN1", 4);
                    KeyPad_Button.Add("v", 8);
                    KeyPad_Button.Add("^", 16);
                    KeyPad_Button.Add("MENU", 32);
                    KeyPad_Button.Add("ENTER", 64);
                    KeyPad_Button.Add("LO", 128);
                    KeyPad_Button.Add("FN2", 256);
                    KeyPad_Button.Add("RUN", 512);
                    KeyPad_Button.Add("STOP", 1024);
                    KeyPad_Button.Add("DISPLAY", 0);
                    break;
                    #endregion "EVO6800"
                default:
                    break;
            }
        }
        /*------------------------------------------------------------
         * This function is callback for VFD_Communication
         *------------------------------------------------------------*/
        private void myCore_DisplayKeyPad_event(VFD_DataStructure.KeyPadInfo kp_info)
        {
            // Info is forwarded only when it is non-null and a view is registered; otherwise the
            // update is dropped.
            if (kp_info != null)
            {
                if (_UIinterface != null)
                    _UIinterface.SetKeyPadDisplay(kp_info);
            }
        }
        /*------------------------------------------------------------
         * This function is Initialize the UI
         *------------------------------------------------------------*/
        public void SetKeyPadCallback(KeyPad_Interface UIinterface)
        {

            _UIinterface = UIinterface;
            // Passing null unregisters the view: the polling timer is disposed and useKeyPad is
            // cleared. When no timer exists, the flag is left as it is.
            if (_UIinterface == null)
            {
                if (KeyPadTimer != null)
                {
                    KeyPadTimer.Dispose();
                    KeyPadTimer = null;
                    VFD_GlobalValue.useKeyPad = false;
                }
                return;
            }
            VFD_GlobalValue.useKeyPad = true;
            TimerCallback timerCB = new TimerCallback(_KeyPadActionCallback);
            // A longer link timeout gives a slower poll: 600 ms instead of 200 ms. A timer made on
            // an earlier call is disposed first, so only one polls.
            if (KeyPadTimer != null)
                KeyPadTimer.Dispose();
            if (VFD_GlobalValue.TimeOut > 5000000)
            {
                // A due time of 0 makes the first poll run at once, before the first period
                // elapses.
                KeyPadTimer = new System.Threading.Timer(timerCB, null, 0, 600);
            }
            else
            {
                KeyPadTimer = new System.Threading.Timer(timerCB, null, 0, 200);
            }
        }
        /*------------------------------------------------------------
         * This function is DisplayKeyPad Callback
         *-------------------------------------------------------------*/
        private void _KeyPadActionCallback(object stateInfo)
        {
            DisplayKeyPad(null, null);
         }
        /*-------------------------------------------------------------
         * This function is DisplayKeyPad
         *-------------------------------------------------------------*/
        private void DisplayKeyPad(Object sender, EventArgs e)
        {
            if (_UIinterface == null)
                return;
            // Timer ticks run on thread-pool threads and can overlap. The lock serializes the
            // reads with each other and with RunKeyPadFunction.
            lock (_lock)
            {
                if (VFD_GlobalValue.useKeyPad)
                {
                    // The keypad read is skipped while another operation holds the link.
                    // readKeyPad is raised for the duration of the read so that this state is
                    // visible too.
                    if(!VFD_GlobalValue.tryConnect && !VFD_GlobalValue.readParameter && !VFD_GlobalValue.readSignal)
                    {
                        VFD_GlobalValue.readKeyPad = true;
                        myCommunication.ReadVfdKeyPadData(0);
                        VFD_GlobalValue.readKeyPad = false;
                    }
                }
            }
        }
        /*-------------------------------------------------------------
         * This function is AccessParameter 
         *-------------------------------------------------------------*/
        public void RunKeyPadFunction(string ButtonName)
        {
            lock (_lock)
            {
                // useKeyPad is set even when the name is not in the map.
                VFD_GlobalValue.useKeyPad = true;
                // A name missing from the model's map presses nothing. The shared lock keeps this
                // write from landing in the middle of a poll.
                if (KeyPad_Button[ButtonName] != null)
                    VFD_GlobalValue.KeyPadbtnID = (int)KeyPad_Button[ButtonName];
            }
        }
    }
}
