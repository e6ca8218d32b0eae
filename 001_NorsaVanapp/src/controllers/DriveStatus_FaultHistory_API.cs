/*
 * Feeds a drive status and fault screen by reading values from the drive and labelling them with
 * parameter descriptions from the database. Layout methods return one-shot lists of status bits,
 * fault history and fault trace values. Two BackgroundWorkers each loop once per second and report
 * progress; their progress handlers re-read values and push them to the static callback. Init,
 * then SetFaultTraceCallback, must run before either refresh starts. GetFaultTraceLayout must run
 * before the fault trace refresh, because it fills the item lists that the refresh reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorsaVan.app.models;
using NorsaVan.app.views;
using System.ComponentModel;
using System.Threading;
using static NorsaVan.app.models.VFD_DataStructure;
using System.Data;



namespace NorsaVan.app.controllers
{
    class DriveStatus_FaultHistory_API
    {
        /// <summary>
        /// Static and shared by every instance; while it is null, the workers end and the progress
        /// handlers do nothing.
        /// </summary>
        static DriveStatus_FaultHistory_Interface _UIinterface;
        VFD_Communication myCommunication = new VFD_Communication();

        BackgroundWorker Bw_FaultTrace;
        BackgroundWorker Bw_DrivateStatus;

        /// <summary>
        /// Set by a start that finds its worker still ending after a stop; the worker is started
        /// again once it has ended.
        /// </summary>
        bool restartFaultTrace, restartDrivateStatus;

        /// <summary>
        /// Index-aligned lists: traceItem holds display labels and traceItemCode the matching
        /// parameter codes. Both are filled by GetFaultTraceLayout and read by the fault trace
        /// refresh.
        /// </summary>
        private List<String> traceItem = new List<String>();
        private List<String> traceItemCode = new List<String>();

        /// <summary>
        /// Initail API status
        /// </summary>
        public void Init()
        {
            // Setup background thread
            // For fault trace value
            if (Bw_FaultTrace == null)
            {
                Bw_FaultTrace = new BackgroundWorker();
                Bw_FaultTrace.WorkerReportsProgress = true;
                Bw_FaultTrace.WorkerSupportsCancellation = true;
                Bw_FaultTrace.DoWork += Bw_FaultTrace_DoWork;
                Bw_FaultTrace.ProgressChanged += Bw_FaultTrace_ProgressChanged;
                Bw_FaultTrace.RunWorkerCompleted += Bw_FaultTrace_RunWorkerCompleted;
            }

            if (Bw_DrivateStatus == null)
            {
                // For drive status value
                Bw_DrivateStatus = new BackgroundWorker();
                Bw_DrivateStatus.WorkerReportsProgress = true;
                Bw_DrivateStatus.WorkerSupportsCancellation = true;
                Bw_DrivateStatus.DoWork += Bw_DrivateStatus_DoWork;
                Bw_DrivateStatus.ProgressChanged += Bw_DrivateStatus_ProgressChanged;
                Bw_DrivateStatus.RunWorkerCompleted += Bw_DrivateStatus_RunWorkerCompleted;
            }

        }

        public void SetFaultTraceCallback(DriveStatus_FaultHistory_Interface UIinterface)
        {
            _UIinterface = UIinterface;
        }

        /// <summary>
        /// Expects at least 5 basic and 11 I/O flags from the drive; shorter lists throw
        /// ArgumentOutOfRangeException. Each entry carries a fixed colour string.
        /// </summary>
        public List<DriveStatus> GetDriveStatusLayout()
        {
            List<DriveStatus> DS = new List<DriveStatus>();


            // Get basic status
            List<Boolean> basicResult = new List<Boolean>();
            basicResult = myCommunication.getDriveBasicStatus();

            
            DS.Add(new DriveStatus( "Basic", "Run", "#FF0000", basicResult[0]));
            DS.Add(new DriveStatus( "Basic", "Reverse", "#00FF00", basicResult[1]));
            DS.Add(new DriveStatus( "Basic", "Ready", "#FF0000", basicResult[2]));
            DS.Add(new DriveStatus( "Basic", "Fault", "#00FF00", basicResult[3]));
            DS.Add(new DriveStatus( "Basic", "Data setting error", "#00FF00", basicResult[4]));            

            List<Boolean> ioResult = new List<Boolean>();

            ioResult = myCommunication.getDriveIoStatus();

            // Get I/O status
            DS.Add(new DriveStatus( "IO", "Terminal S1", "#FF0000", ioResult[0]));
            DS.Add(new DriveStatus( "IO", "Terminal S2", "#00FF00", ioResult[1]));
            DS.Add(new DriveStatus( "IO", "Terminal S3", "#FF0000", ioResult[2]));
            DS.Add(new DriveStatus( "IO", "Terminal S4", "#FF0000", ioResult[3]));
            DS.Add(new DriveStatus( "IO", "Terminal S5", "#00FF00", ioResult[4]));
            DS.Add(new DriveStatus( "IO", "Terminal S6", "#FF0000", ioResult[5]));
            DS.Add(new DriveStatus( "IO", "Terminal S7", "#FF0000", ioResult[6]));
            DS.Add(new DriveStatus( "IO", "Relay 1", "#FF0000", ioResult[7]));
            DS.Add(new DriveStatus( "IO", "Relay 2", "#FF0000", ioResult[8]));
            DS.Add(new DriveStatus( "IO", "P1", "#00FF00", ioResult[9]));
            DS.Add(new DriveStatus( "IO", "P2", "#00FF00", ioResult[10]));
            return DS;
        }

        public List<FaultHistory> GetFaultHistoryLayout()
        {
            List<FaultHistory> FH = new List<FaultHistory>();

            // Get the resulted fault history string
            List<String> faultHistoryResult = new List<String>();
            faultHistoryResult = myCommunication.getDriveFaultHistory();

            String[] FaultCodeList = new String[] { "U2-00","U2-01","U2-02","U2-03","U2-04"};
           
            // Row i is paired with faultHistoryResult[i]. This relies on the query returning at
            // least five rows in the same order as FaultCodeList and on the drive returning at
            // least five entries.
            DataTable searchResult = VFD_Database.findSectionParameter(FaultCodeList);
            for (int i = 0; i < FaultCodeList.Length; i++)
            {
                //U2-00 Most recent fault
                FH.Add(new FaultHistory(searchResult.Rows[i]["parameter_group_code"].ToString() + " " + searchResult.Rows[i]["parameter_description"].ToString(), faultHistoryResult[i]));
            }

            return FH;

        }

        public List<FaultTrace> GetFaultTraceLayout()
        {
            List<FaultTrace> FTrace = new List<FaultTrace>();

            String[] TraceCodeList = new String[] { "U2-06","U2-07","U2-08","U2-09","U2-10","U2-11"};

            DataTable searchResult = VFD_Database.findSectionParameter(TraceCodeList);
            for (int i = 0; i < searchResult.Rows.Count; i++)
            {
                String AddressStr = searchResult.Rows[i]["addr_mapped"].ToString();
                // Parses characters 2 to 5 of addr_mapped as hexadecimal; for example, "0x0080"
                // gives "0080", which is 128. The string needs at least six characters.
                int Address = Convert.ToInt32(AddressStr.Substring(2, 4), 16);

                double IdriveTraceValue = myCommunication.getWorkingValue(Address);

                String driveTraceValueStr = IdriveTraceValue.ToString();

                String traceItemStr = searchResult.Rows[i]["parameter_group_code"].ToString() + " " + searchResult.Rows[i]["parameter_description"].ToString() + " (" + searchResult.Rows[i]["unit"].ToString() + ")";

                FTrace.Add(new FaultTrace(traceItemStr, driveTraceValueStr));
                // The lists only grow while shorter than the row count. A first call with six rows
                // adds all six, and later calls add none, so repeated layouts do not duplicate
                // items.
                if (traceItem.Count < searchResult.Rows.Count)
                {
                    traceItem.Add(traceItemStr);
                    traceItemCode.Add(searchResult.Rows[i]["parameter_group_code"].ToString());
                }
                
            }
            return FTrace;

        }




        
        /// <summary>
        /// Checks the callback and cancellation before each one-second sleep, so a stop is noticed
        /// up to about a second later. Setting e.Cancel marks the completed run as cancelled. The
        /// progress value is not used.
        /// </summary>
        private void Bw_FaultTrace_DoWork(object sender, DoWorkEventArgs e)
        {
            while (true)
            {
                // Check whether the form reference is available
                if (_UIinterface == null)
                    return;

                if (Bw_FaultTrace.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                Thread.Sleep(1000);
                Bw_FaultTrace.ReportProgress(00);
            }
        }

        private void Bw_FaultTrace_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Check whether the form reference is available
            if (_UIinterface == null)
                return;

            // The result is read by index for each trace item, so it must hold at least
            // traceItem.Count entries.
            List<String> resultArray = myCommunication.getDriveFaulTrace(traceItemCode);

            List<FaultTrace> FTrace = new List<FaultTrace>();
            for (int i =0; i < traceItem.Count; i++)
            {
                FTrace.Add(new FaultTrace(traceItem[i], resultArray[i]));
            }

            _UIinterface.SetFaultTrace(FTrace);
            
            return;
        }

        /// <summary>
        /// Runs after the worker ends and starts it again when a Start arrived while a cancellation
        /// was still pending.
        /// </summary>
        private void Bw_FaultTrace_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (restartFaultTrace)
            {
                restartFaultTrace = false;
                StartAutoRefreshFaultTrace();
            }
        }

        public void StartAutoRefreshFaultTrace()
        {
            // Check whether the form reference is available
            if (_UIinterface == null)
                return;

            // IsBusy check prevents an exception from starting a worker that is still running; one
            // still ending after a stop is started again when it has ended. Init must run first,
            // because the worker is null before it.
            if (!Bw_FaultTrace.IsBusy)
                Bw_FaultTrace.RunWorkerAsync();
            else
                restartFaultTrace = Bw_FaultTrace.CancellationPending;

        }

        /// <summary>
        /// Clearing the flag first means a Start followed by a Stop during wind-down does not
        /// restart the worker. CancelAsync works because Init enabled WorkerSupportsCancellation.
        /// </summary>
        public void StopAutoRefreshFaultTrace()
        {
            restartFaultTrace = false;
            Bw_FaultTrace.CancelAsync();
        }
        
        /// <summary>
        /// Same loop as the fault trace worker: a null-callback and cancellation check, a
        /// one-second sleep, then a progress report.
        /// </summary>
        private void Bw_DrivateStatus_DoWork(object sender, DoWorkEventArgs e)
        {
            while (true)
            {
                // Check whether the form reference is available
                if (_UIinterface == null)
                    return;

                if (Bw_DrivateStatus.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                Thread.Sleep(1000);
                Bw_DrivateStatus.ReportProgress(00);
            }
        }

        private void Bw_DrivateStatus_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Check whether the form reference is available
            if (_UIinterface == null)
                return;

            // The whole status layout is re-read from the drive on each tick.
            List<DriveStatus> t = GetDriveStatusLayout();
            _UIinterface.SetDriveStatus(t);
            return;
        }

        private void Bw_DrivateStatus_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (restartDrivateStatus)
            {
                restartDrivateStatus = false;
                StartAutoRefreshDrivateStatus();
            }
        }
        
        /// <summary>
        /// Mirrors StartAutoRefreshFaultTrace. A busy worker that is not cancelling leaves the flag
        /// false and keeps its current run; one that is cancelling sets the flag and is restarted
        /// on completion.
        /// </summary>
        public void StartAutoRefreshDrivateStatus()
        {
            // Check whether the form reference is available
            if (_UIinterface == null)
                return;

            if (!Bw_DrivateStatus.IsBusy)
                Bw_DrivateStatus.RunWorkerAsync();
            else
                restartDrivateStatus = Bw_DrivateStatus.CancellationPending;

        }

        /// <summary>
        /// Clears any pending restart before requesting cancellation, as the fault trace stop does.
        /// </summary>
        public void StopAutoRefreshDrivateStatus()
        {
            restartDrivateStatus = false;
            Bw_DrivateStatus.CancelAsync();
        }
        
    }
}
