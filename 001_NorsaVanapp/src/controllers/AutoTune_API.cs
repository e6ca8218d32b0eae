/*
 * Runs a motor autotune on a frequency drive through VFD_Communication and reports readings,
 * progress and status lamps to a registered AutoTune_Interface. The UI first asks for the layouts:
 * GetMotorDataLayout picks the parameter set from the control mode, caches its addresses and sets
 * TuneRun, and GetOutputDataLayout caches the two output labels. SetAutoTune then scales and
 * writes the motor values, saves the value at 0x101, writes the start commands and sets AutoLoop.
 * StartAutoTune launches two threads that pass the flag disAutoTune back and forth and poll until
 * completion, a read error or StopAutoTune. The CL methods run a separate blocking start, run and
 * poll sequence, and the burn-in region forwards calls unchanged.
 */
using System;
using NorsaVan.app.models;
using System.Data;
using System.Threading;
using System.Collections.Generic;
using NorsaVan.app.views;

namespace NorsaVan.app.controllers
{
    class AutoTune_API
    {
        //Variable define
        VFD_Communication myCommunication = new VFD_Communication();
        VFD_DataStructure myDataBaseMethod = new VFD_DataStructure();
        /// <summary>
        /// Shared by every ERROR call, which overwrites its fields and sends the same object each
        /// time.
        /// </summary>
        VFD_DataStructure.Info Info = new VFD_DataStructure.Info();
        /// <summary>
        /// Taken only by StopAutoTune, around its stop and restore writes.
        /// </summary>
        private object _lock = new object();
        Thread AutoTuneWrite;
        Thread AutoTuneReceived;

        /// <summary>
        /// Static, so one registered UI serves all instances; each reporting path returns early
        /// while it is null.
        /// </summary>
        static AutoTune_Interface _UIinterface = null;
        //Variable Define
        private string[] OutputDataLayout = new string[2];
        /// <summary>
        /// Parameter codes used when ControlMode is 3 or less; key2 is used above 3.
        /// </summary>
        private string[] key1 = new string[] { "t1-01", "t1-02", "t1-03", "t1-04", "t1-05", "t1-06", "t1-07" };
        private string[] key2 = new string[] { "t2-00", "t2-02", "t2-03", "t2-04", "t2-05", "t2-06", "t2-07" };
        /// <summary>
        /// Parallel lists with one entry per motor parameter row, in row order: the raw address
        /// text and its parsed number. SetAutoTune indexes addr_mapped by the position of each
        /// motor value.
        /// </summary>
        List<string> addr_mapped_str = new List<string>();
        List<int> addr_mapped = new List<int>();
        /// <summary>
        /// B1_01 holds the value read from 0x101 before a tune, which completion and StopAutoTune
        /// write back.
        /// </summary>
        double ControlMode, B1_01;
        /// <summary>
        /// Address written 1 to start the tune and 0 to stop it; GetMotorDataLayout sets it to 6284
        /// (0x188C) or 6417 (0x1911).
        /// </summary>
        int TuneRun = 0x188c;
        /// <summary>
        /// AutoLoop keeps both poller threads running. disAutoTune is the handoff between them: the
        /// write thread sets it, and the receiver runs one read cycle and clears it.
        /// </summary>
        volatile bool disAutoTune, AutoLoop = false;
        /// <summary>
        /// Poll interval in milliseconds for CheckCLAutoTuneProcess; nTimer2 is its overall limit,
        /// 600000 ms or ten minutes. Both are public and static, so a change affects every
        /// instance.
        /// </summary>
        public static int nTimer1 = 3000;
        public static int nTimer2 = 600000;

        public void Init()
        {
        }

        /// <summary>
        /// Registers the UI that all status, output and info updates go to.
        /// </summary>
        public void SetAutoTuneCallback(AutoTune_Interface UIinterface)
        {
            _UIinterface = UIinterface;
        }

        /// <summary>
        /// Lazily creates the shared dot table and adds one entry per cached address, taking the
        /// dot from getParDot. Entries already present are kept, so the first dot seen for an
        /// address wins. addr_mapped must already be filled by GetMotorDataLayout.
        /// </summary>
        private void InitAutotuneParDot()
        {
            if (VFD_GlobalValue.ParameterPropertyTune == null)
            {
                VFD_GlobalValue.ParameterPropertyTune =
                    new Dictionary<int, VFD_DataStructure.PercentValueDotTick>();
            }

            for (int i = 0; i < addr_mapped.Count; i++)
            {
                if (!(VFD_GlobalValue.ParameterPropertyTune.ContainsKey(addr_mapped[i])))
                {
                    VFD_GlobalValue.ParameterPropertyTune.Add(addr_mapped[i],
                        new VFD_DataStructure.PercentValueDotTick(0,0,myCommunication.getParDot(addr_mapped_str[i]),0));
                }
            }
        }

        /// <summary>
        /// Builds the motor rows the UI edits. The control mode read from A1-02 selects key1 or
        /// key2 and the matching TuneRun, and each row gets a range text taken from the parameter's
        /// option value.
        /// </summary>
        public List<VFD_DataStructure.MotorData> GetMotorDataLayout()
        {
            // The address of A1-02 comes back as hex text and is parsed in base 16.
            ControlMode = myCommunication.getWorkingValue(System.Convert.ToInt32(VFD_Database.getAddrMapped("A1-02"), 16));

            List<string> para_group_code = new List<string>();

            // The two tests cover every control mode, so TuneRun and the key set always match the
            // mode just read.
            if (ControlMode <= 3)
            {
                para_group_code.AddRange(key1);
                TuneRun = 6284;
            }

            if (ControlMode > 3)
            {
                para_group_code.AddRange(key2);
                TuneRun = 6417;
            }

            string[] para_group_code_arr = new string[para_group_code.Count];

            para_group_code.CopyTo(para_group_code_arr);

            List<VFD_DataStructure.MotorData> datalist = new List<VFD_DataStructure.MotorData>();

            DataTable table = VFD_Database.findSectionParameter(para_group_code_arr);

            for (int i = 0; i < table.Rows.Count; i++)
            {
                string format = VFD_Database.GetOptionValue(table.Rows[i]["parameter_group_code"].ToString());

                // An option text containing "xx" is replaced by the min and max of its first
                // option value.
                if (format.IndexOf("xx") > -1)
                {
                    List<VFD_DataStructure.DoubleValue> dvalue = VFD_DataStructure.OptionValue(format);
                    format = Convert.ToString(dvalue[0].min) + "..." + Convert.ToString(dvalue[0].max);
                }

                // Quotes are removed and the range mark becomes a tilde, so "1...50" turns into "(
                // 1~50 )".
                format = "( " + Convert.ToString(format).Replace("\"", "").Replace("...", "~") + " )";

                datalist.Add(new VFD_DataStructure.MotorData(table.Rows[i]["parameter_group_code"].ToString() + " " +
                    table.Rows[i]["parameter_description"].ToString(), table.Rows[i]["unit"].ToString(), format, "null"));

                // Fills the address lists only while they are shorter than the table, so repeated
                // calls with the same row count add no duplicates and keep the addresses from the
                // first call.
                if (addr_mapped_str.Count < table.Rows.Count)
                {
                    addr_mapped_str.Add(table.Rows[i]["addr_mapped"].ToString());
                    // Skips the first two characters and parses the next four as hex, so text such
                    // as "0x0180" gives 384.
                    addr_mapped.Add(Convert.ToInt32(table.Rows[i]["addr_mapped"].ToString().Substring(2,4), 16));
                }
            }

            return datalist;
        }

        /// <summary>
        /// Looks up U1-02 and U1-03 and caches their descriptions for the receiver thread. The rows
        /// are read by position, so the query must return both rows in that order.
        /// </summary>
        public List<VFD_DataStructure.OutputData> GetOutputDataLayout()
        {
            List<NorsaVan.app.models.VFD_DataStructure.OutputData> datalist = new List<NorsaVan.app.models.VFD_DataStructure.OutputData>();

            string[] param_code = { "U1-02", "U1-03" };

            DataTable DT = VFD_Database.findSectionParameter(param_code);

            for (int i = 0; i < param_code.Length; i++)
            {
                datalist.Add(new VFD_DataStructure.OutputData(DT.Rows[i]["parameter_description"].ToString(), DT.Rows[i]["unit"].ToString(), "null"));
                OutputDataLayout[i] = DT.Rows[i]["parameter_description"].ToString();
            }

            return datalist;
        }

        /// <summary>
        /// Initial lamp set: only Drive ready is lit. The lamp names must match the names sent by
        /// the helper methods below, which update lamps by name.
        /// </summary>
        public List<VFD_DataStructure.StatusData> GetStatusDataLayout()
        {
            List<VFD_DataStructure.StatusData> datalist = new List<VFD_DataStructure.StatusData>();
            datalist.Add(new VFD_DataStructure.StatusData("Drive ready", "#00FF00", true));
            datalist.Add(new VFD_DataStructure.StatusData("Tuning progress", "#00FF00", false));
            datalist.Add(new VFD_DataStructure.StatusData("Tuning completed", "#00FF00", false));
            datalist.Add(new VFD_DataStructure.StatusData("Tuning fault", "#FF0000", false));
            datalist.Add(new VFD_DataStructure.StatusData("Drive error", "#FF0000", false));

            return datalist;
        }

        /// <summary>
        /// Writes the edited motor values and starts the tune. The order is: parameters, E6-09 = 0,
        /// the saved 0x101 set to 2, TuneRun = 1, then 0x2401 = 1. The first write that returns
        /// "Error" reports through ERROR and stops; writes already made stay on the drive.
        /// </summary>
        public void SetAutoTune(List<VFD_DataStructure.MotorData> Motor_setValue)
        {
            InitAutotuneParDot();

            List<int> write_addr = new List<int>();
            List<int> value_int = new List<int>();

            for (int i = 0; i < Motor_setValue.Count; i++)
            {
                // Divides by the parameter's dot to get the raw integer, so "12.5" with a dot of
                // 0.1 is written as 125. A zero dot writes the value rounded as it is.
                double temp = VFD_GlobalValue.ParameterPropertyTune[addr_mapped[i]].dot;
                if (temp != 0)
                {
                    value_int.Add(Convert.ToInt32(Convert.ToDouble(Motor_setValue[i].value) / temp));
                }
                else
                {
                    value_int.Add(Convert.ToInt32(Convert.ToDouble(Motor_setValue[i].value)));
                }
            }

            string[] SectionParameterNameArr = new string[Motor_setValue.Count];
            
            for (int i = 0; i < Motor_setValue.Count; i++)
            {
                // Each item starts with its five-character code, as built by GetMotorDataLayout
                // ("t1-01 ..."), which is used to look the write address up again.
                SectionParameterNameArr[i] = Motor_setValue[i].item.Substring(0, 5);
            }

            DataTable mTable = VFD_Database.findSectionParameter(SectionParameterNameArr);

            for (int i = 0; i < Motor_setValue.Count; i++)
            {
                string str_addr = mTable.Rows[i]["addr_mapped"].ToString();
                int int_addr = Convert.ToInt32(str_addr.Substring(2, 4), 16);
                write_addr.Add(int_addr);
            }

            string result = "unll";

            for (int i = 0; i < write_addr.Count; i++)
            {
                result = myCommunication.WriteParameter(write_addr[i], value_int[i]);

                if (result == "Error")
                {
                    ERROR();
                    return;
                }
            }

            // Saved before 0x101 is overwritten with 2, so completion and StopAutoTune can put it
            // back.
            B1_01 = myCommunication.getWorkingValue(0x101);

            result = myCommunication.WriteParameter(Convert.ToInt32(VFD_Database.getAddrMapped("E6-09"), 16), 0);
            if (result == "Error")
            {
                ERROR();
                return;
            }

            result = myCommunication.WriteParameter(0x101, 2);
            if (result == "Error")
            {
                ERROR();
                return;
            }

            result = myCommunication.WriteParameter(TuneRun, 1);
            if (result == "Error")
            {
                ERROR();
                return;
            }

            result = myCommunication.WriteParameter(0x2401, 1);
            if (result == "Error")
            {
                ERROR();
                return;
            }
            // Set only after every write succeeded; without it the threads that StartAutoTune
            // launches exit at once.
            AutoLoop = true;
        }

        /// <summary>
        /// Blocking alternative start. InitialParameter writes 0x0101, 0x188C and 0x2401, and Run
        /// writes the b1 settings, frequency and direction. Any failed write returns false at once.
        /// Any other command writes nothing but still sets AutoLoop and returns true. mPara is read
        /// only by Run.
        /// </summary>
        public bool StartCLAutoTune(int m_cmd, VFD_DataStructure.ExportOpParameterModel mPara)
        {
            string result = null;
            int m_temp;
            switch (m_cmd)
            {
                //Write initial Parameter & Motor Control command(start)
                case (int)AutoTuneActionEnum.InitialParameter:
                    result = myCommunication.WriteParameter(0x0101, 2);//b1-01=2
                    if (result == "Error")
                    {
                        Console.WriteLine("Write PArameter:0x0101  Failed!");
                        return false;
                    }

                    result = myCommunication.WriteParameter(0x188c, 1);//188Ch=1
                    if (result == "Error")
                    {
                        Console.WriteLine("Write PArameter:0x188C  Failed!");
                        return false;
                    }

                    result = myCommunication.WriteParameter(0x2401, 0x01);
                    if (result == "Error")
                    {
                        Console.WriteLine("Write PArameter:0x2401  Failed!");
                        return false;
                    }
                    break;
                //Write initial Parameter & Motor Control command(end)
                case (int)AutoTuneActionEnum.Run:

                    result = myCommunication.WriteParameter(0x0101, 2);//b1-01=2
                    if (result == "Error")
                    {
                        Console.WriteLine("Write PArameter b1-01:0x0101  Failed!");
                        return false;
                    }
                    result = myCommunication.WriteParameter(0x0100, 3);//b1-00=3
                    if (result == "Error")
                    {
                        Console.WriteLine("Write PArameter b1-00:0x0100  Failed!");
                        return false;
                    }

                    // Frequency is sent times 100, so 50 becomes 5000.
                    m_temp = mPara.Op_outputFreq * 100;
                    result = myCommunication.WriteParameter(0x2402, m_temp);//2402h=frequency (*100)
                    if (result == "Error")
                    {
                        Console.WriteLine("Write PArameter:0x2402  Failed!");
                        return false;
                    }

                    // Direction 1 gives 0x01 and direction 2 gives (1 << 1) + 1 = 0x03; the low
                    // bit is always set.
                    m_temp = ((mPara.Op_direction - 1) << 1) + 0x01;
                    result = myCommunication.WriteParameter(0x2401, m_temp);
                    if (result == "Error")
                    {
                        Console.WriteLine("Write PArameter:0x2401  Failed!");
                        return false;
                    }
                    break;
            }
            AutoLoop = true;
            return true;
        }

        /// <summary>
        /// Polls progress and the value at 0x1D02 every nTimer1 ms until the tune finishes,
        /// AutoLoop is cleared or nTimer2 ms pass. On success it waits 5 s, writes 0x10 to 0x2401
        /// and returns true.
        /// </summary>
        public bool CheckCLAutoTuneProcess()
        {
            DateTime Dt_StartTime = new System.DateTime(2014, 12, 1);
            DateTime Dt_CurrTime = DateTime.Now;
            // Both times are measured from the same fixed reference, which cancels out, so m_timer
            // is the number of milliseconds since this call started.
            long ticks = Dt_CurrTime.Ticks - Dt_StartTime.Ticks;
            TimeSpan ts = new TimeSpan(ticks);
            double tms_1 = ts.TotalMilliseconds;
            double TotalTimer = nTimer2;
            double m_timer = 0;

            // The limit is checked only between polls, so a run can overshoot it by up to one
            // sleep plus the read time.
            while (AutoLoop && m_timer <= TotalTimer)
            {
                try
                {
                    VFD_DataStructure.TuneProgress m_TuneProgress = myCommunication.getTuneProgress(0x2490);
                    double job = myCommunication.getWorkingValue(0x1D02);

                    Dt_CurrTime = DateTime.Now;
                    ticks = Dt_CurrTime.Ticks - Dt_StartTime.Ticks;
                    ts = new TimeSpan(ticks);
                    double tms_2 = ts.TotalMilliseconds;
                    m_timer = tms_2 - tms_1;

                    // Done only when the drive reports finish, progress is 100 and the 0x1D02
                    // value is zero.
                    if (m_TuneProgress.finish == true && m_TuneProgress.progress == 100 && job == 0)
                    {
                        Thread.Sleep(5000);
                        myCommunication.WriteParameter(0x2401, 0x10);
                        AutoLoop = false;
                        return true;
                    }
                    Thread.Sleep(nTimer1);
                }
                catch (Exception e)
                {
                    // A failed read sends the same 0x10 write as a normal finish before returning
                    // false.
                    myCommunication.WriteParameter(0x2401, 0x10);
                    Console.WriteLine(e);
                    return false;
                }
            }
            // Reached on timeout, and also when AutoLoop was cleared elsewhere; both cases write 0
            // and return false.
            myCommunication.WriteParameter(0x2401, 0);
            Console.WriteLine("CheckCLAutoTuneProcess Timeout! ");
            return false;
        }

        /// <summary>
        /// Runs the Run sequence of StartCLAutoTune.
        /// </summary>
        public bool CheckCLRunProcess(VFD_DataStructure.ExportOpParameterModel mPara)
        {
            return StartCLAutoTune((int)AutoTuneActionEnum.Run, mPara);
        }

        /// <summary>
        /// Writes 0x10 to 0x2401, the same stop command used elsewhere, and returns false if the
        /// write fails.
        /// </summary>
        public bool CheckCLStopProcess()
        {
            string result = null;

            //write 0X2401H=0X10
            result = myCommunication.WriteParameter(0x2401, 0x10);
            if (result == "Error")
            {
                Console.WriteLine("Write PArameter:0x2402  Failed!");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each thread is created only when none is running. If AutoLoop is false, both threads
        /// end at once, and the next start creates them again.
        /// </summary>
        public void StartAutoTune()
        {
            // Without a UI both threads would exit immediately, so none are started.
            if (_UIinterface == null)
            {
                return;
            }

            // Cleared so the receiver waits for the write thread's first handoff.
            disAutoTune = false;

            if (AutoTuneReceived == null || !AutoTuneReceived.IsAlive)
            {
                AutoTuneReceived = new System.Threading.Thread(AutoTuneReceivedThread);
                AutoTuneReceived.Start();
            }

            if (AutoTuneWrite == null || !AutoTuneWrite.IsAlive)
            {
                AutoTuneWrite = new System.Threading.Thread(AutoTuneWriteThread);
                AutoTuneWrite.Start();
            }
        }

        public void StopAutoTune()
        {
            // With AutoLoop cleared the pollers end after their current exchange. A stop waits for
            // that, so its writes do not meet their reads on the link, the aborts below find no
            // running thread and the lamps it reports are the last.
            AutoLoop = false;
            if (AutoTuneWrite != null)
                AutoTuneWrite.Join(1000);
            if (AutoTuneReceived != null)
                AutoTuneReceived.Join(1000);
            // Turns the three tuning lamps off; the drive lamps stay as they were.
            TuningStop();

            //Set--- write 0x2401 is 0x10 ----> stop tune process
            string result;

            lock (_lock)
            {
                result = myCommunication.WriteParameter(0x2401, 16);
                if (result == "Error")
                {
                    // The stop write is retried once; the result of the retry is not checked, and
                    // the restore steps run either way.
                    result = myCommunication.WriteParameter(0x2401, 16);
                }

                // Clears the start flag and then restores 0x101 from B1_01, reporting through
                // ERROR and returning on the first failure.
                result = myCommunication.WriteParameter(TuneRun, 0);
                if (result == "Error")
                {
                    ERROR();
                    return;
                }

                result = myCommunication.WriteParameter(0x101, B1_01);
                if (result == "Error")
                {
                    ERROR();
                    return;
                }

                disAutoTune = false;

                VFD_GlobalValue.readParameter = false;

                
                // Clearing the fields lets the next StartAutoTune create new threads.
                if (AutoTuneWrite != null)
                {
                    AutoTuneWrite.Abort();
                    AutoTuneWrite = null;
                }

                if (AutoTuneReceived != null)
                {
                    AutoTuneReceived.Abort();
                    AutoTuneReceived = null;
                }
                
            }

        }

        /// <summary>
        /// Writes one parameter directly, outside the tune sequence.
        /// </summary>
        public string SetParameter(int parameter, double value)
        {
            return myCommunication.WriteParameter(parameter, value);
        }

        /// <summary>
        /// Re-arms the handoff whenever the receiver clears it. With no sleep, the receiver's next
        /// cycle starts as soon as it finishes the last one.
        /// </summary>
        private void AutoTuneWriteThread()
        {
            while (AutoLoop)
            {
                if (_UIinterface == null)
                {
                    return;
                }

                if (!disAutoTune)
                {
                    disAutoTune = true;
                }
            }
        }

        /// <summary>
        /// Each cycle reads 0x1D02 and 0x1D03, shows them as Hz and A under the cached labels, and
        /// updates the progress lamp and value. When the drive reports finish at 100 it stops the
        /// tune, restores 0x101, shows Complete and ends both loops.
        /// </summary>
        private void AutoTuneReceivedThread()
        {
            while (AutoLoop)
            {
                if (_UIinterface == null)
                {
                    return;
                }

                if (disAutoTune)
                {
                    try
                    {
                        double rIOcurrent = myCommunication.getWorkingValue(0x1D02);
                        double current = myCommunication.getWorkingValue(0x1D03);

                        //Abnormal drive memory data reads back as 888888
                        if (rIOcurrent == 888888 || current == 888888)
                        {
                            // On that reading, the cycle checks the connection through
                            // Configuration_API and skips the display.
                            Configuration_API myConfiguration_API = new Configuration_API();
                            myConfiguration_API.DefaultConnectionExist();
                        }
                        else
                        {
                            VFD_DataStructure.TuneProgress progress = myCommunication.getTuneProgress(0x2490);

                            _UIinterface.SetOutputData(new VFD_DataStructure.OutputData(OutputDataLayout[0], "Hz", Convert.ToString(rIOcurrent)));
                            _UIinterface.SetOutputData(new VFD_DataStructure.OutputData(OutputDataLayout[1], "A", Convert.ToString(current)));

                            TuningProgress();
                            _UIinterface.SetAutoTuneInfo(new VFD_DataStructure.Info() { Progress = progress.progress });

                            if (progress.finish == true && progress.progress == 100)
                            {
                                myCommunication.WriteParameter(0x2401, 16);
                                myCommunication.WriteParameter(0x101, B1_01);
                                VFD_DataStructure.Info myInfo = new VFD_DataStructure.Info();
                                myInfo.Information = "Complete";
                                myInfo.Progress = 100;

                                TuningCompleted();
                                _UIinterface.SetAutoTuneInfo(myInfo);

                                // Clearing AutoLoop ends this thread and the write thread.
                                // Clearing the fields lets a later start create them anew.
                                AutoLoop = false;

                                AutoTuneWrite = null;

                                AutoTuneReceived = null;
                            }
                        }

                        // Hands control back to the write thread, which sets the flag again for
                        // the next cycle.
                        disAutoTune = false;
                    }
                    catch (Exception e) when (!(e is ThreadAbortException))
                    {
                        // A read that throws ends the watch and is reported, rather than retried
                        // for ever. The abort of a stop that outwaited this thread is no failed read.
                        Console.WriteLine(e);
                        ERROR();
                        AutoLoop = false;
                    }
                }
            }
        }

        /// <summary>
        /// Sends the shared Info as "Error" with Progress 100 and switches the drive lamps to
        /// error; it does nothing without a UI.
        /// </summary>
        private void ERROR()
        {
            if (_UIinterface == null)
            {
                return;
            }

            Info.Information = "Error";
            Info.Progress = 100;

            DriveError();

            _UIinterface.SetAutoTuneInfo(Info);
        }

        /// <summary>
        /// Lights Drive ready and turns Drive error off.
        /// </summary>
        private void DriveReady()
        {
            if (_UIinterface == null)
            {
                return;
            }

            _UIinterface.SetStatusData(new VFD_DataStructure.StatusData("Drive ready", "#00FF00", true));
            _UIinterface.SetStatusData(new VFD_DataStructure.StatusData("Drive error", "#FF0000", false));

        }

        /// <summary>
        /// Lights only Tuning progress among the three tuning lamps.
        /// </summary>
        private void TuningProgress()
        {
            if (_UIinterface == null)
            {
                return;
            }

            _UIinterface.SetStatusData(new VFD_DataStructure.StatusData("Tuning progress", "#00FF00", true));
            _UIinterface.SetStatusData(new VFD_DataStructure.StatusData("Tuning completed", "#00FF00", false));
            _UIinterface.SetStatusData(new VFD_DataStructure.StatusData("Tuning fault", "#FF0000", false));
        }

        /// <summary>
        /// Lights only Tuning completed among the three tuning lamps.
        /// </summary>
        private void TuningCompleted()
        {
            if (_UIinterface == null)
            {
                return;
            }
            _UIinterface.SetStatusData(new VFD_DataStructure.StatusData("Tuning progress", "#00FF00", false));
            _UIinterface.SetStatusData(new VFD_DataStructure.StatusData("Tuning completed", "#00FF00", true));
            _UIinterface.SetStatusData(new VFD_DataStructure.StatusData("Tuning fault", "#FF0000", false));
        }

        /// <summary>
        /// Lights only Tuning fault among the three tuning lamps.
        /// </summary>
        private void TuningFault()
        {
            if (_UIinterface == null)
            {
                return;
            }

            _UIinterface.SetStatusData(new VFD_DataStructure.StatusData("Tuning progress", "#00FF00", false));
            _UIinterface.SetStatusData(new VFD_DataStructure.StatusData("Tuning completed", "#00FF00", false));
            _UIinterface.SetStatusData(new VFD_DataStructure.StatusData("Tuning fault", "#FF0000", true));
        }

        /// <summary>
        /// Turns Drive ready off and lights Drive error.
        /// </summary>
        private void DriveError()
        {
            if (_UIinterface == null)
            {
                return;
            }

            _UIinterface.SetStatusData(new VFD_DataStructure.StatusData("Drive ready", "#00FF00", false));
            _UIinterface.SetStatusData(new VFD_DataStructure.StatusData("Drive error", "#FF0000", true));
        }

        /// <summary>
        /// Turns all three tuning lamps off.
        /// </summary>
        private void TuningStop()
        {
            if (_UIinterface == null)
            {
                return;
            }

            _UIinterface.SetStatusData(new VFD_DataStructure.StatusData("Tuning progress", "#00FF00", false));
            _UIinterface.SetStatusData(new VFD_DataStructure.StatusData("Tuning completed", "#00FF00", false));
            _UIinterface.SetStatusData(new VFD_DataStructure.StatusData("Tuning fault", "#FF0000", false));
        }

        #region "Burn-In Communication"

        /// <summary>
        /// Burn-In Communication Tool
        /// </summary>
        public string BurnIn_CommunicationTool(string dev_code, List<byte> Value)
        {
            // Each burn-in method passes its device code and arguments straight to
            // VFD_Communication, without touching any autotune state.
            return myCommunication.BurnIn_CommunicationTool(dev_code,Value);
        }

        public double BurnIn_getWorkingValue(string dev_code, int parameter_Addr)
        {
            return myCommunication.BurnIn_getWorkingValue(dev_code, parameter_Addr);
        }

        public string BurnIn_WriteParameter(string dev_code, int parameter_Addr, int value)
        {
            return myCommunication.BurnIn_WriteParameter(dev_code, parameter_Addr, value);
        }

        public List<byte> Unique_Command(List<byte> data, int Request_Quantity)
        {
            return myCommunication.Unique_Command(data, Request_Quantity);
        }

        #endregion
    }
}
