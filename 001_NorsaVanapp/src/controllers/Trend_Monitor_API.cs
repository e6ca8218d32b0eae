/*
 * Runs the trend and monitor acquisition for a VFD and serves the buffered and saved samples to a
 * UI callback. SetTrend and SetMonitor fill parallel global lists of selected channels, their
 * addresses, ids and comp flags. StartTrend and StartMonitor read S2-00 into _pcomp and clear the
 * buffer. They then start a writer thread, which issues a keypad read for every selected address,
 * and a receiver thread, which turns ParameterProperty entries into SIGNAL records. The two
 * threads take turns through a volatile flag and append to the static signalData under _lock. The
 * interval, zoom, save and load methods read that buffer or a saved profile from VFD_Database, and
 * ResetChannel builds the lookup tables that the value and percent computations index by address.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using System.Linq;
using System.Threading;
using NorsaVan.app.models;
using NorsaVan.app.views;

namespace NorsaVan.app.controllers
{
    class Trend_Monitor_API
    {
        private VFD_Communication myCommunication = new VFD_Communication();
        /// <summary>
        /// Guards signalData, which the pollers of every instance fill while the UI reads, saves
        /// or clears it.
        /// </summary>
        private static object _lock = new object();
        public Trend_Monitor_API()
        {
        }
        /// <summary>
        /// Static, so every instance reports to the callback set last through
        /// SetTrendMonitorCallback; StartTrend and StartMonitor start no threads while it is null.
        /// </summary>
        private static Trend_Monitor_Interface _UIinterface = null;
        /// <summary>
        /// Live sample buffer shared by all instances: receiver threads append, ClearSignal empties
        /// it, and the interval, zoom and save methods read it under _lock.
        /// </summary>
        private static List<VFD_DataStructure.SIGNAL> signalData = new List<VFD_DataStructure.SIGNAL>();

        /// <summary>
        /// Rows of the profile loaded by GetSignalInfo; LoadIntervalSignal reads only this table,
        /// so GetSignalInfo must run first.
        /// </summary>
        private DataTable LoadSignal;
        /// <summary>
        /// Each thread field stays null until its Start method creates the thread and is reset to
        /// null by the matching Stop method, so a second start while threads run creates no
        /// duplicates.
        /// </summary>
        private Thread MonitorWrite = null;
        private Thread MonitorReceived = null;
        private Thread TrendWrite = null;
        private Thread TrendReceived = null;
        /// <summary>
        /// Set when the S2-00 parameter reads as 1; together with a channel's comp flag it makes
        /// the receivers multiply the raw value by 10.
        /// </summary>
        private bool _pcomp = false;

        /// <summary>
        /// Turn flag between TrendWriteThread and TrendReceivedThread: false means the writer
        /// issues the reads next, true means the receiver records the values.
        /// </summary>
        private volatile bool disTrend = false;
        /// <summary>
        /// Same turn flag for MonitorWriteThread and MonitorReceivedThread.
        /// </summary>
        private volatile bool disMonitor = false;
        /// <summary>
        /// Cache filled once by GetSignalSaclingUnitRange; while it is non-null, later calls return
        /// it without touching the device or database.
        /// </summary>
        private Hashtable ParameterInfo;
        public void Init()
        {
        }

        public void SetTrendMonitorCallback(Trend_Monitor_Interface UIinterface)
        {
            _UIinterface = UIinterface;
        }

        /// <summary>
        /// Builds the address tables before the scaling ranges, because GetSignalSaclingUnitRange
        /// returns null while VFD_GlobalValue.ParameterProperty is still null.
        /// </summary>
        public void ResetChannel()
        {
            // readParameter stays set for the whole rebuild and is cleared only after both table
            // builds have returned.
            VFD_GlobalValue.readParameter = true;
            long tick1, tick2;
            tick1 = DateTime.Now.Ticks;
            tick2 = DateTime.Now.Ticks;
            // Spins for at most 10,000,000 ticks of 100 ns, which is one second, while readKeyPad
            // is set, then goes on whether or not the keypad flag cleared.
            while (VFD_GlobalValue.readKeyPad && (tick2 - tick1) < 10000000)
            {
                tick2 = DateTime.Now.Ticks;
            }
            GetPercentValueDotTick();
            GetSignalSaclingUnitRange();
            VFD_GlobalValue.readParameter = false;
        }
        /// <summary>
        /// Each entry is the group code, a space and the description, for example "01-02 Speed";
        /// SetTrend later takes the first five characters as the code.
        /// </summary>
        public List<string> GetTrendParameters()
        {
            List<string> retName = new List<string>();
            try
            {
                DataTable dt = VFD_Database.getTrendMonitorParameter();
                foreach (DataRow row in dt.Rows)
                {
                    retName.Add(Convert.ToString(row["parameter_group_code"]) + " " + Convert.ToString(row["parameter_description"]));
                }
                // The sentinel entry that SetTrend and SetMonitor compare against to skip a
                // channel; its code "00-00" also has a zero entry in GetSignalSaclingUnitRange.
                retName.Add("00-00 No Signal Selected");
            }
            catch
            {
                // Any database or conversion failure yields null rather than a partial list.
                return null;
            }
            return retName;
        }
        public List<string> GetTrendMonitorSavedName()
        {
            List<string> retName = new List<string>();
            try
            {
                // One name per SIGNAL_PROFILE row, in table order; a failure returns null.
                DataTable dt = VFD_Database.getAllData(VFD_Database.Table.SIGNAL_PROFILE);
                foreach (DataRow row in dt.Rows)
                {
                    retName.Add(Convert.ToString(row["saved_name"]));
                }
            }
            catch
            {
                return null;
            }
            return retName;
        }
        /// <summary>
        /// Needs at least six entries, because indexes 0 to 5 are read unconditionally and a
        /// shorter list throws ArgumentOutOfRangeException.
        /// </summary>
        public void SetTrend(List<VFD_DataStructure.TrendChannel> signals)
        {
            // All five lists are rebuilt together, so index i in each of them describes the same
            // selected channel.
            VFD_GlobalValue.Trend_signal_setting.Clear();
            VFD_GlobalValue.Trend_signal_parameter.Clear();
            VFD_GlobalValue.Trend_signal_parameter_addr.Clear();
            VFD_GlobalValue.Trend_signal_parameter_id.Clear();
            VFD_GlobalValue.Trend_signal_parameter_comp.Clear();
            for (int index = 0; index < 6; index++)
            {
                // Skipped channels add nothing, so the lists hold only the selected channels,
                // packed in order; the channel_id kept in the setting still identifies the UI
                // channel.
                if (!signals[index].ParameterName.Equals("00-00 No Signal Selected"))
                {
                    VFD_GlobalValue.Trend_signal_setting.Add(signals[index]);
                    // The code is stored upper-cased, while getAddrMapped and getParameterID below
                    // get the first five characters as typed.
                    VFD_GlobalValue.Trend_signal_parameter.Add(signals[index].ParameterName.Substring(0, 5).ToUpper());
                    string addr = VFD_Database.getAddrMapped(signals[index].ParameterName.Substring(0, 5));
                    // The whole mapped string is parsed as hexadecimal, and that integer is the
                    // key into ParameterProperty and the comp dictionary.
                    int addr_ret = Convert.ToInt32(addr, 16);
                    VFD_GlobalValue.Trend_signal_parameter_addr.Add(addr_ret);
                    int id = VFD_Database.getParameterID(signals[index].ParameterName.Substring(0, 5));
                    VFD_GlobalValue.Trend_signal_parameter_id.Add(id);
                    // Codes present in Trend_Params_Comp_list get a true comp flag, which matters
                    // only when _pcomp is also set.
                    if (!VFD_GlobalValue.Trend_Params_Comp_list.ContainsKey(signals[index].ParameterName.Substring(0, 5).ToUpper()))
                    {
                        // The comp flag is keyed by address; two channels on one address share it.
                        VFD_GlobalValue.Trend_signal_parameter_comp[addr_ret] = false;
                    }
                    else
                    {
                        VFD_GlobalValue.Trend_signal_parameter_comp[addr_ret] = true;
                    }
                }
            }
        }

        public void _trendActionCallback(object stateInfo)
        {

        }


        /// <summary>
        /// Later calls read Trend_signal_parameter_addr and the other trend lists, so SetTrend has
        /// to run first for any channel to be sampled.
        /// </summary>
        public void StartTrend()
        {
            string addr = VFD_Database.getAddrMapped("S2-00");
            // Characters 2 to 5 of the mapped string are parsed as hexadecimal; a string shorter
            // than six characters throws here.
            int addr_ret = Convert.ToInt32(addr.Substring(2, 4), 16);
            VFD_GlobalValue.readParameter = true;
            long tick1, tick2;
            tick1 = DateTime.Now.Ticks;
            tick2 = DateTime.Now.Ticks;
            while (VFD_GlobalValue.readKeyPad && (tick2 - tick1) < 10000000)
            {
                tick2 = DateTime.Now.Ticks;
            }
            // S2-00 is read only when the keypad flag cleared within the wait; otherwise _pcomp
            // keeps the value from the previous start.
            if (!VFD_GlobalValue.readKeyPad)
            {
                double value_data = myCommunication.getRTU_Rvalue(addr_ret);
                // When the first read returns 16777215 it is read exactly once more, and whatever
                // the second read returns is used.
                if(value_data == 16777215)
                    value_data = myCommunication.getRTU_Rvalue(addr_ret);
                _pcomp = value_data == 1;
            }
            VFD_GlobalValue.readParameter = false;

            // The buffer is emptied before polling starts, so interval, zoom and save cover only
            // this run.
            ClearSignal();

            // Without a callback the method returns here, after the parameter read and the buffer
            // clear, and readSignal is left unchanged.
            if (_UIinterface == null) return;
            // readSignal is also the loop condition of the monitor threads, so trend and monitor
            // polling are controlled by one flag.
            VFD_GlobalValue.readSignal = true;
            if (TrendReceived == null)
            {
                TrendReceived = new Thread(new ThreadStart(this.TrendReceivedThread));
                TrendReceived.Start();
            }
            if (TrendWrite == null)
            {
                TrendWrite = new Thread(new ThreadStart(this.TrendWriteThread));
                TrendWrite.Start();
            }
        }
        public void StopTrend()
        {
            // Clearing readSignal also ends the loops of any running monitor threads, because they
            // test the same flag.
            VFD_GlobalValue.readSignal = false;
            if (TrendReceived != null)
            {
                // With readSignal cleared the threads leave their loops after the current round,
                // and the stop waits for that. Only a thread still running after a second is
                // aborted. The field is reset so the next start creates a new thread.
                if (!TrendReceived.Join(1000))
                    TrendReceived.Abort();
                TrendReceived = null;
            }
            if (TrendWrite != null)
            {
                if (!TrendWrite.Join(1000))
                    TrendWrite.Abort();
                TrendWrite = null;
            }
        }
        /// <summary>
        /// A spin loop with no wait: on each writer turn it requests every trend address once and
        /// then hands the turn to the receiver.
        /// </summary>
        private void TrendWriteThread()
        {
            while (VFD_GlobalValue.readSignal)
            {
                if (!disTrend)
                {
                    // Count is read on every pass, so a list that SetTrend changes while polling
                    // runs is seen in the next round.
                    for (int i = 0; i < VFD_GlobalValue.Trend_signal_parameter_addr.Count; i++)
                    {
                        myCommunication.ReadVfdKeyPadData(VFD_GlobalValue.Trend_signal_parameter_addr[i]);
                    }
                    // Set only after all requests in the round are issued, so the receiver never
                    // starts a round halfway through them.
                    disTrend = true;
                }
            }
        }
        private void MonitorWriteThread()
        {
            while (VFD_GlobalValue.readSignal)
            {
                if (!disMonitor)
                {
                    for (int i = 0; i < VFD_GlobalValue.Monitor_signal_parameter_addr.Count; i++)
                    {
                        myCommunication.ReadVfdKeyPadData(VFD_GlobalValue.Monitor_signal_parameter_addr[i]);
                    }
                    disMonitor = true;
                }
            }
        }
        /// <summary>
        /// On each receiver turn it converts every selected channel's current ParameterProperty
        /// entry into a SIGNAL record and returns the turn to the writer.
        /// </summary>
        private void TrendReceivedThread()
        {
            while (VFD_GlobalValue.readSignal)
            {
                if (disTrend)
                {
                    try
                    {
                        double value;
                        // Every channel in a round gets this same timestamp, so samples of one
                        // round can be grouped by their ticks.
                        DateTime _time = DateTime.Now;
                        for (int i = 0; i < VFD_GlobalValue.Trend_signal_setting.Count; i++)
                        {
                            int addr = VFD_GlobalValue.Trend_signal_parameter_addr[i];
                            // Example: dot 0.01 and raw value 1234 give 12.34, or 123.4 when
                            // _pcomp and the channel's comp flag are both set.
                            if(_pcomp && VFD_GlobalValue.Trend_signal_parameter_comp[addr])
                                value = VFD_GlobalValue.ParameterProperty[addr].dot * (VFD_GlobalValue.ParameterProperty[addr].value * 10);
                            else
                                value = VFD_GlobalValue.ParameterProperty[addr].dot * VFD_GlobalValue.ParameterProperty[addr].value;
                            VFD_DataStructure.SIGNAL signal = new VFD_DataStructure.SIGNAL(VFD_GlobalValue.Trend_signal_setting[i].channel_id,
                                VFD_GlobalValue.Trend_signal_parameter_id[i],
                                VFD_GlobalValue.Trend_signal_setting[i].Color,
                                VFD_GlobalValue.Trend_signal_setting[i].Width,
                                VFD_GlobalValue.Trend_signal_setting[i].Scaling,
                                Convert.ToString(value),
                                _time.ToString("yyyy-MM-dd HH:mm:ss:ffff"),
                                _time.Ticks);
                            // Only the append is locked, so readers can run between two channels
                            // of a round and see a round that is not yet complete.
                            lock (_lock)
                                signalData.Add(signal);
                        }
                        // If an exception is thrown before this line, disTrend stays true and the
                        // loop retries the round at once without new requests; samples added
                        // before the exception stay in the buffer.
                        disTrend = false;
                    }
                    catch
                    {
                    }
                }

            }
        }
        /// <summary>
        /// Works like TrendReceivedThread, but stores no color, width or scaling and also pushes
        /// the round's values to the UI.
        /// </summary>
        private void MonitorReceivedThread()
        {
            while (VFD_GlobalValue.readSignal)
            {
                if (disMonitor)
                {
                    try
                    {
                        double value;
                        DateTime _time = DateTime.Now;
                        // Values in monitor channel order, one per selected channel, given to
                        // SetMonitorValue in one call per round.
                        List<double> valueArray = new List<double>();
                        for (int i = 0; i < VFD_GlobalValue.Monitor_signal_setting.Count; i++)
                        {
                            int addr = VFD_GlobalValue.Monitor_signal_parameter_addr[i];
                            if(_pcomp && VFD_GlobalValue.Monitor_signal_parameter_comp[addr])
                                value = VFD_GlobalValue.ParameterProperty[addr].dot * (VFD_GlobalValue.ParameterProperty[addr].value * 10);
                            else
                                value = VFD_GlobalValue.ParameterProperty[addr].dot * VFD_GlobalValue.ParameterProperty[addr].value;
                            valueArray.Add(value);
                            VFD_DataStructure.SIGNAL signal = new VFD_DataStructure.SIGNAL(VFD_GlobalValue.Monitor_signal_setting[i].channel_id,
                                VFD_GlobalValue.Monitor_signal_parameter_id[i],
                                null,
                                null,
                                null,
                                Convert.ToString(value),
                                _time.ToString("yyyy-MM-dd HH:mm:ss:ffff"),
                                _time.Ticks);
                            lock (_lock)
                                signalData.Add(signal);
                        }
                        // The callback is not null-checked here; StartMonitor creates this thread
                        // only while a callback is set.
                        _UIinterface.SetMonitorValue(valueArray);
                        disMonitor = false;
                    }
                    catch(Exception e)
                    {
                        // Exceptions are written to the console, and disMonitor then stays true,
                        // so the round is retried at once.
                        Console.WriteLine(e);
                    }
                }
            }

        }


        /// <summary>
        /// Returns the buffered samples from 3,000,000 ticks (0.3 s) before start up to stop, both
        /// bounds exclusive, each with a percent for plotting.
        /// </summary>
        public List<VFD_DataStructure.TrendChannel> GetIntervalSignal(DateTime start, DateTime stop)
        {
            List<VFD_DataStructure.TrendChannel> retList = new List<VFD_DataStructure.TrendChannel>();
            int index = 0;
            bool haveStart = false;
            // The lock is held for the whole scan, so the receiver threads wait to append until it
            // ends.
            lock (_lock)
            for (int i = index; i < signalData.Count; i++)
            { 
                if (!haveStart && signalData[i].datetime > start.Ticks)
                {
                    haveStart = true;
                    index = i;
                }
                // The 0.3 s lead takes in the last samples just before the window, so a plotted
                // line can begin at its left edge.
                if (signalData[i].datetime > (start.Ticks - 3000000) && signalData[i].datetime < stop.Ticks)
                {
                    VFD_DataStructure.TrendChannel channel = new VFD_DataStructure.TrendChannel(signalData[i].channel_id,
                        null,
                        null,
                        null,
                        null,
                        signalData[i].time,
                        Convert.ToDouble(signalData[i].value),
                        signalData[i].datetime);
                    int parameter_id = signalData[i].parameter_id;
                    // channelParameter maps the sample's parameter id to its address; it is filled
                    // by GetPercentValueDotTick, and a missing id throws KeyNotFoundException.
                    int addr = VFD_GlobalValue.channelParameter[parameter_id];
                    // The setting of the sample's channel (unused channels have none). The scaling
                    // name selects the factor in channelSacle.
                    string _scaleing = VFD_GlobalValue.Trend_signal_setting.First(setting => setting.channel_id == signalData[i].channel_id).Scaling;
                    // First throws InvalidOperationException when no trend setting has the
                    // sample's channel id; nothing in this method catches it.
                    double _scale = VFD_GlobalValue.channelSacle[_scaleing];
                    // Example: value 30, scale factor 2 and percent 60 give 30 * 2 / 60 = 1; a
                    // percent of 0 gives Infinity or NaN instead of an exception.
                    channel.Percent = (channel.Value * _scale) / VFD_GlobalValue.ParameterProperty[addr].percent;
                    retList.Add(channel);
                }
            }
            return retList;
        }
        /// <summary>
        /// Same conversion as GetIntervalSignal, but only samples strictly between start and stop,
        /// with no lead before start.
        /// </summary>
        public List<VFD_DataStructure.TrendChannel> GetZoomSignal(DateTime start, DateTime stop)
        {
            List<VFD_DataStructure.TrendChannel> retList = new List<VFD_DataStructure.TrendChannel>();
            lock (_lock)
            for (int i = 0; i < signalData.Count; i++)
            {
                if (signalData[i].datetime > start.Ticks && signalData[i].datetime < stop.Ticks)
                {
                    VFD_DataStructure.TrendChannel channel = new VFD_DataStructure.TrendChannel(signalData[i].channel_id,
                        null,
                        null,
                        null,
                        null,
                        signalData[i].time,
                        Convert.ToDouble(signalData[i].value),
                        signalData[i].datetime);
                    int parameter_id = signalData[i].parameter_id;
                    int addr = VFD_GlobalValue.channelParameter[parameter_id];
                    string _scaleing = VFD_GlobalValue.Trend_signal_setting.First(setting => setting.channel_id == signalData[i].channel_id).Scaling;
                    double _scale = VFD_GlobalValue.channelSacle[_scaleing];
                    channel.Percent = (channel.Value * _scale) / VFD_GlobalValue.ParameterProperty[addr].percent;
                    retList.Add(channel);
                }
            }
            return retList;
        }
        /// <summary>
        /// Loads the saved profile's rows into LoadSignal for later use by LoadIntervalSignal, and
        /// returns the tick range of the recording.
        /// </summary>
        public VFD_DataStructure.SignalInfo GetSignalInfo(string saveName)
        {
            LoadSignal = VFD_Database.getSignalValues(saveName);

            if (LoadSignal == null)
            {
                return null;
            }
            // Column 3 holds ticks; the range is taken from the first and last rows as returned,
            // so it depends on that row order, and an empty table makes Rows[0] throw.
            long start = Int64.Parse(Convert.ToString(LoadSignal.Rows[0][3]));
            long end = Int64.Parse(Convert.ToString(LoadSignal.Rows[LoadSignal.Rows.Count - 1][3]));

            return new VFD_DataStructure.SignalInfo()
            {
                Start = start,
                End = end
            };
        }
        /// <summary>
        /// Filters the rows that GetSignalInfo loaded, keeping those whose column-3 ticks lie
        /// strictly between start and stop.
        /// </summary>
        public List<VFD_DataStructure.TrendChannel> LoadIntervalSignal(DateTime start, DateTime stop)
        {
            List<VFD_DataStructure.TrendChannel> retSignal = new List<VFD_DataStructure.TrendChannel>();

            long startTime = start.Ticks;
            long stopTime = stop.Ticks;

            for (int i = 0; i < LoadSignal.Rows.Count; i++)
            {
                long _time = Int64.Parse(Convert.ToString(LoadSignal.Rows[i][3]));
                if (_time > startTime && _time < stopTime)
                {
                    VFD_DataStructure.TrendChannel temp = new VFD_DataStructure.TrendChannel(
                        Convert.ToInt32(LoadSignal.Rows[i]["channel_id"]),
                        null,
                        Convert.ToString(LoadSignal.Rows[i]["line_color"]),
                        Convert.ToString(LoadSignal.Rows[i]["line_width"]),
                        Convert.ToString(LoadSignal.Rows[i]["scaling"]),
                        Convert.ToString(LoadSignal.Rows[i]["time_real"]),
                        Convert.ToDouble(LoadSignal.Rows[i]["value"]),
                        long.Parse(LoadSignal.Rows[i]["time"].ToString()));
                    int parameter_id = Convert.ToInt32(LoadSignal.Rows[i]["parameter_id"]);
                    int addr = VFD_GlobalValue.channelParameter[parameter_id];
                    // Saved samples use a fixed factor of 100 instead of a channelSacle entry; for
                    // example value 30 with percent 60 gives 50.
                    temp.Percent = (temp.Value * 100) / VFD_GlobalValue.ParameterProperty[addr].percent;
                    retSignal.Add(temp);
                }
            }
            return retSignal;
        }
        /// <summary>
        /// The whole buffer is passed to the database under _lock, so both receiver threads block
        /// until the save returns.
        /// </summary>
        public void SaveSignalData(string isaved_name)
        {
            try
            {
                lock (_lock)
                    VFD_Database.saveTrendMonitorSignal(signalData, isaved_name);
            }
            catch
            {
                // The failure goes to the callback the save attached, so it is not taken as saved.
                if (_UIinterface != null)
                    _UIinterface.SetTrendMonitorInfo(new VFD_DataStructure.Info() { Information = "save error" });
            }
        }
        public void ClearSignal()
        {
            lock (_lock)
                signalData.Clear();
        }
        /// <summary>
        /// With a null name it returns the live static buffer itself, not a copy, without taking
        /// _lock; with a name it reads the saved rows from the database.
        /// </summary>
        public List<VFD_DataStructure.SIGNAL> LoadSignalData(string isaved_name)
        {
            if (isaved_name == null)
            {
                return signalData;
            }
            else
            {
                int id = 0;
                try
                {
                    VFD_Database.Table table = VFD_Database.Table.SIGNAL_PROFILE;
                    List<string> columns = new List<string>();
                    columns.Add("saved_name");
                    DataTable dt = VFD_Database.findData(table, columns, new List<string> { isaved_name });
                    // The profile id is the first column of the first matching row; no match or a
                    // failed query lands in the catch.
                    id = Convert.ToInt32(dt.Rows[0][0]);
                }
                catch
                {
                    // This failure path reports a plain string, while a successful load below
                    // reports an Info object.
                    _UIinterface.SetTrendMonitorInfo("not found");
                    return null;
                }
                VFD_Database.Table table2 = VFD_Database.Table.SIGNAL_VALUES;
                List<string> columns2 = new List<string>();
                columns2.Add("signal_profile_id");
                // All value rows of the profile, converted in the order the query returns them.
                DataTable dt2 = VFD_Database.findData(table2, columns2, new List<string> { Convert.ToString(id) });//signal_profile_id
                VFD_DataStructure.Info tempInfo = new VFD_DataStructure.Info();
                List<VFD_DataStructure.SIGNAL> retSignal = new List<VFD_DataStructure.SIGNAL>();
                for (int i = 0; i < dt2.Rows.Count; i++)
                {
                    DateTime _time = new DateTime(long.Parse(dt2.Rows[i]["time"].ToString()));
                    // Rebuilt records carry parameter id 0, "XXX" in place of color, width and
                    // scaling, and 0 ticks; the time text is rebuilt from the stored "time" ticks.
                    VFD_DataStructure.SIGNAL temp = new VFD_DataStructure.SIGNAL(Convert.ToInt32(dt2.Rows[i]["channel_id"]), 0,
                        "XXX", "XXX", "XXX", dt2.Rows[i]["value"].ToString(),_time.ToString("yyyy-MM-dd HH:mm:ss:ffff"),0);
                    retSignal.Add(temp);
                }
                tempInfo.Progress = 0;
                tempInfo.Information = "Load Complete";
                _UIinterface.SetTrendMonitorInfo(tempInfo);
                return retSignal;
            }
        }
        /// <summary>
        /// Removes a saved recording by name; any failure, including an unknown name, is caught, so
        /// the method never throws.
        /// </summary>
        public void DeleteSignalData(string isaved_name)
        {
            VFD_DataStructure.Info tempInfo = new VFD_DataStructure.Info();
            try
            {
                VFD_Database.Table table = VFD_Database.Table.SIGNAL_PROFILE;
                List<string> columns = new List<string>();
                columns.Add("saved_name");
                string signal_id = Convert.ToString(VFD_Database.findData(table, columns, new List<string> { isaved_name }).Rows[0][0]);
                // The value rows are deleted first, then the profile row they point to through
                // signal_profile_id.
                VFD_Database.deleteData(VFD_Database.Table.SIGNAL_VALUES, new List<string> { "signal_profile_id" }, signal_id);
                VFD_Database.deleteData(VFD_Database.Table.SIGNAL_PROFILE, new List<string> { "id" }, signal_id);
                tempInfo.Information = "delete complete";
            }
            catch
            {
                tempInfo.Information = "delete error";
            }
        }
        /// <summary>
        /// Builds, once, a table from group code to percent, unit and two range values, and copies
        /// each percent into ParameterProperty.
        /// </summary>
        public Hashtable GetSignalSaclingUnitRange()
        {
            if (ParameterInfo != null)
                return ParameterInfo;

            VFD_GlobalValue.readParameter = true;

            double percent_min;
            DataTable dt = VFD_Database.getTrendMonitorParameter();
            // Needs GetPercentValueDotTick to have filled ParameterProperty, or the method returns
            // null.
            if (dt.Rows.Count == 0 || VFD_GlobalValue.ParameterProperty == null)
                return null;
            ParameterInfo = new Hashtable();
            int count = 0;
            foreach (DataRow row in dt.Rows)
            {
                double[] ranges = myCommunication.getParPercentMinMax
                    (Convert.ToString(row["parameter_group_code"]));
                // Each code's array from the communication layer supplies element 2 as the percent
                // and elements 0 and 1 as the range's last two arguments.
                if (ranges.Count() > 1)
                {
                    percent_min = ranges[2];
                    if (row["addr_mapped"] == null)
                        return null;
                    // Same address derivation as GetPercentValueDotTick (characters 2 to 5 read as
                    // hexadecimal), so the key matches the existing entry.
                    int addr = Convert.ToInt32(Convert.ToString(row["addr_mapped"]).Substring(2, 4), 16);
                    // A code whose address is not in ParameterProperty makes the whole method
                    // return null.
                    if (VFD_GlobalValue.ParameterProperty.ContainsKey(addr))
                        VFD_GlobalValue.ParameterProperty[addr].percent = percent_min;
                    else
                        return null;
                    VFD_DataStructure.SaclingUnitRange t = new VFD_DataStructure.SaclingUnitRange(
                        percent_min,
                        Convert.ToString(row["unit"]),
                        ranges[0],
                        ranges[1]);
                    ParameterInfo.Add(row["parameter_group_code"], t);
                    count++;
                }
                else return null;

            }
            VFD_DataStructure.SaclingUnitRange noSelect = new VFD_DataStructure.SaclingUnitRange(
                    0,
                    "null",
                    0,
                    0);
            // Entry for the "00-00 No Signal Selected" sentinel, so a channel with no signal still
            // finds a zero range.
            ParameterInfo.Add("00-00", noSelect);
            VFD_GlobalValue.readParameter = false;
            return ParameterInfo;
        }
        /// <summary>
        /// Builds ParameterProperty and channelParameter once; while ParameterProperty is non-null,
        /// later calls do nothing.
        /// </summary>
        public void GetPercentValueDotTick()
        {
            if (VFD_GlobalValue.ParameterProperty != null)
                return;
            DataTable dt = VFD_Database.getTrendMonitorParameter();
            VFD_GlobalValue.ParameterProperty = new Dictionary<int, VFD_DataStructure.PercentValueDotTick>();
            VFD_GlobalValue.channelParameter = new Dictionary<int, int>();
            foreach (DataRow row in dt.Rows)
            {
                string parameter_group_code = Convert.ToString(row["parameter_group_code"]);
                string addr_mapped = Convert.ToString(row["addr_mapped"]);
                // Characters 2 to 5 of addr_mapped are read as hexadecimal; every address-keyed
                // lookup in this class uses that integer.
                int addr_mapped_value = Convert.ToInt32(addr_mapped.Substring(2, 4), 16);
                // Each entry starts with a value of 0 and takes its percent from element 2 of
                // getParPercentMinMax and its dot from getParDot; a duplicate address makes Add
                // throw.
                VFD_GlobalValue.ParameterProperty.Add(addr_mapped_value,
                    new VFD_DataStructure.PercentValueDotTick(
                        myCommunication.getParPercentMinMax(parameter_group_code)[2],
                        0,
                        myCommunication.getParDot(addr_mapped),
                        0));
                // Maps the parameter's row id to its address, which is how the interval and zoom
                // methods go from a sample's parameter_id to its ParameterProperty entry.
                VFD_GlobalValue.channelParameter.Add(Convert.ToInt32(row["id"]), addr_mapped_value);
            }
        }
        /// <summary>
        /// Builds the same list as GetTrendParameters, ending with the same sentinel entry.
        /// </summary>
        public List<string> GetMonitorParameters()
        {
            List<string> retName = new List<string>();
            try
            {
                DataTable dt = VFD_Database.getTrendMonitorParameter();
                foreach (DataRow row in dt.Rows)
                {
                    retName.Add(Convert.ToString(row["parameter_group_code"]) + " " + Convert.ToString(row["parameter_description"]));
                }
                retName.Add("00-00 No Signal Selected");
            }
            catch
            {
                return null;
            }
            return retName;
        }
        /// <summary>
        /// Same as SetTrend, but reads exactly the first four entries; a shorter list throws.
        /// </summary>
        public void SetMonitor(List<VFD_DataStructure.MonitorChannel> signals)
        {
            VFD_GlobalValue.Monitor_signal_setting.Clear();
            VFD_GlobalValue.Monitor_signal_parameter.Clear();
            VFD_GlobalValue.Monitor_signal_parameter_addr.Clear();
            VFD_GlobalValue.Monitor_signal_parameter_id.Clear();
            VFD_GlobalValue.Monitor_signal_parameter_comp.Clear();
            for (int index = 0; index < 4; index++)
            {
                if (!signals[index].ParameterName.Equals("00-00 No Signal Selected"))
                {
                    VFD_GlobalValue.Monitor_signal_setting.Add(signals[index]);
                    // Unlike the trend list, the full display name is stored here, not the
                    // upper-cased five-character code.
                    VFD_GlobalValue.Monitor_signal_parameter.Add(signals[index].ParameterName);
                    string addr = VFD_Database.getAddrMapped(signals[index].ParameterName.Substring(0, 5));
                    int addr_ret = Convert.ToInt32(addr, 16);
                    VFD_GlobalValue.Monitor_signal_parameter_addr.Add(addr_ret);
                    int id = VFD_Database.getParameterID(signals[index].ParameterName.Substring(0, 5));
                    VFD_GlobalValue.Monitor_signal_parameter_id.Add(id);
                    // Monitor channels also take their comp flag from Trend_Params_Comp_list.
                    if (!VFD_GlobalValue.Trend_Params_Comp_list.ContainsKey(signals[index].ParameterName.Substring(0, 5).ToUpper()))
                    {
                        VFD_GlobalValue.Monitor_signal_parameter_comp[addr_ret] = false;
                    }
                    else
                    {
                        VFD_GlobalValue.Monitor_signal_parameter_comp[addr_ret] = true;
                    }
                }
            }
        }
        /// <summary>
        /// Same sequence as StartTrend, but starts the monitor thread pair; SetMonitor has to run
        /// first to select channels.
        /// </summary>
        public void StartMonitor()
        {
            string addr = VFD_Database.getAddrMapped("S2-00");
            int addr_ret = Convert.ToInt32(addr.Substring(2, 4), 16);
            VFD_GlobalValue.readParameter = true;
            long tick1, tick2;
            tick1 = DateTime.Now.Ticks;
            tick2 = DateTime.Now.Ticks;
            while (VFD_GlobalValue.readKeyPad && (tick2 - tick1) < 10000000)
            {
                tick2 = DateTime.Now.Ticks;
            }
            if (!VFD_GlobalValue.readKeyPad)
            {
                double value_data = myCommunication.getRTU_Rvalue(addr_ret);
                if (value_data == 16777215)
                    value_data = myCommunication.getRTU_Rvalue(addr_ret);
                _pcomp = value_data == 1;
            }
            VFD_GlobalValue.readParameter = false;
            // Clears the same static buffer as StartTrend, so starting the monitor discards trend
            // samples that were not saved.
            ClearSignal();

            if (_UIinterface == null) return;
            VFD_GlobalValue.readSignal = true;
            if (MonitorReceived == null)
            {
                MonitorReceived = new Thread(new ThreadStart(this.MonitorReceivedThread));
                MonitorReceived.Start();
            }
            if (MonitorWrite == null)
            {
                MonitorWrite = new Thread(new ThreadStart(this.MonitorWriteThread));
                MonitorWrite.Start();
            }
        }
        /// <summary>
        /// Same shutdown as StopTrend for the monitor threads, and the cleared readSignal also ends
        /// the trend loops.
        /// </summary>
        public void StopMonitor()
        {
            VFD_GlobalValue.readSignal = false;
            if (MonitorReceived != null)
            {
                if (!MonitorReceived.Join(1000))
                    MonitorReceived.Abort();
                MonitorReceived = null;
            }
            if (MonitorWrite != null)
            {
                if (!MonitorWrite.Join(1000))
                    MonitorWrite.Abort();
                MonitorWrite = null;
            }
        }
        public string GetVFDModel()
        {
            return "V1000";
        }
        /// <summary>
        /// Passes the call straight to this instance's VFD_Communication.
        /// </summary>
        public double[] getParPercentMinMax(string parameter_group_code)
        {
            return myCommunication.getParPercentMinMax(parameter_group_code);
        }
    }
}
