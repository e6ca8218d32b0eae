/*
 * Wraps seven worker objects behind one class that callers use for all drive access: parameters,
 * auto-tune, connection configuration, drive status and fault history, keypad, factory-default
 * restore, and trend and monitor signals. Most public methods pass their arguments to a worker and
 * return its result unchanged. Workers report back by calling this class's Set... methods, which
 * cast the payload and raise the matching typed event. The constructor initializes every worker,
 * and all but the parameter worker start with no callback. Start-style methods attach this
 * instance before launching work, so a worker's reports reach the events only while it holds this
 * instance as its callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using NorsaVan.app.controllers;
using static NorsaVan.app.models.VFD_DataStructure;
using NorsaVan.app.views;

namespace VFD_API
{
	/// <summary>
	/// Implements the listed interfaces so this one instance can be passed to each worker's
	/// Set...Callback method. Events are instance members, so handlers must be attached to the same
	/// object that starts the work.
	/// </summary>
	public class VFDService : Parameter_Interface, AutoTune_Interface, Configuration_Interface, DriveStatus_FaultHistory_Interface, KeyPad_Interface, LoadFactoryDefaults_Interface, Trend_Monitor_Interface
	{
		/// <summary>
		/// These delegates and the enums below are nested in VFDService, so code elsewhere names
		/// them as VFDService.DE_ParameterInfo and so on.
		/// </summary>
		public delegate void DE_ParameterInfo(Info info);

		public delegate void DE_AutoTuneInfo(Info i_info);

		public delegate void DE_AutoTuneOutput(OutputData i_info);

		public delegate void DE_AutoTuneStatus(StatusData i_info);

		public delegate void DE_ConfigInfo(Info i_info);

		/// <summary>
		/// Receives the worker's method list as is; SetAutoDetectMethod neither casts nor copies it
		/// before raising EventConfigAuto.
		/// </summary>
		public delegate void DE_ConfigAuto(List<Method> method_status);

		public delegate void DE_DriveStatusInfo(List<DriveStatus> info);

		public delegate void DE_FaultHistoryInfo(FaultHistory info);

		public delegate void DE_FaultTraceInfo(List<FaultTrace> info);

		/// <summary>
		/// Chooses which background refresh AutoRefresh starts or stops.
		/// </summary>
		public enum EFunction
		{
			EF_FaultHistroy,
			EF_FaultTrace,
			EF_DrivateStatus
		}

		public delegate void KeyPadDisplayCallback(string i_sDisplay);

		/// <summary>
		/// Every value except NO is a single bit (1, 2, 4 up to 0x100), and SetKeyPadDisplay casts
		/// the drive's alert_led straight to this type, so one value can carry several lamps; for
		/// example 0x41 arrives as RUN (1) plus Fault (0x40). The enum has no Flags attribute, so
		/// ToString on such a combined value gives "65" rather than the lamp names.
		/// </summary>
		public enum ELCD
		{
			NO = -1,
			RUN = 1,
			LORE = 2,
			REV = 4,
			EXT = 8,
			CAN_ERR = 0x10,
			CAN_RUN = 0x20,
			Fault = 0x40,
			HZ = 0x80,
			RPM = 0x100
		}

		/// <summary>
		/// In this class it is raised only from SetKeyPadDisplay, which always passes true for
		/// i_bOn.
		/// </summary>
		public delegate void KeyPadLCDCallback(ELCD i_e, bool i_bOn);

		public delegate void DE_LoadFactoryDefaultsInfo(Info info);

		public delegate void DE_SignalInfo(Info info);

		public delegate void DE_Signal(List<double> signal);

		/// <summary>
		/// Workers are built by field initializers, which run before the constructor body, so each
		/// one exists before its Init call there; nothing in this class replaces them afterwards.
		/// </summary>
		private Parameter_API Parameter_worker = new Parameter_API();

		/// <summary>
		/// Compared by IsWorkingValueCheckOK.
		/// </summary>
		private const string _WORKINGVALUE_ALLOW = "Allow";

		private AutoTune_API AutoTune_worker = new AutoTune_API();

		private Configuration_API Configuration_worker = new Configuration_API();

		private DriveStatus_FaultHistory_API DriveStatus_FaultHistory_worker = new DriveStatus_FaultHistory_API();

		private KeyPad_API KeyPad_worker = new KeyPad_API();

		private LoadFactoryDefaults_API LoadFactoryDefaults_worker = new LoadFactoryDefaults_API();

		private Trend_Monitor_API Trend_Monitor_worker = new Trend_Monitor_API();

		/// <summary>
		/// Raised only through SetParameterInfo, which the parameter worker can reach because
		/// InitParameter registers this instance.
		/// </summary>
		public event DE_ParameterInfo EventParameterInfo;

		/// <summary>
		/// Unlike the other Init methods, this registers this instance as the callback straight
		/// away, so parameter reports are forwarded from construction on with no separate start
		/// call.
		/// </summary>
		public void InitParameter()
		{
			Parameter_worker.Init();
			Parameter_worker.SetParameterCallback(this);
		}

		public void InitTableColumn(List<string> ColumnName)
		{
			Parameter_worker.InitColumn(ColumnName);
		}

		public ParameterTable GetParameter(ParameterType parametertype, string Search_Keyword)
		{
			return Parameter_worker.GetParameter(parametertype, Search_Keyword);
		}

		public DataTable GetDBParameter()
		{
			return Parameter_worker.GetDBParameter();
		}

		public void DBE_UpdateVFD(DataTable Table)
		{
			Parameter_worker.DBE_UpdateVFD(Table);
		}

		public void DBE_AddNewDBData(int mode, DataTable Table)
		{
			Parameter_worker.DBE_AddNewDBData(mode, Table);
		}

		public void DBE_deleteDataTable(int mode, DataTable Table)
		{
			Parameter_worker.DBE_deleteDataTable(mode, Table);
		}

		public DataTable DBE_getTableData(int mode)
		{
			return Parameter_worker.DBE_getTableData(mode);
		}

		public string getAddrMapped(string parameter_group_code)
		{
			return Parameter_worker.getAddrMapped(parameter_group_code);
		}

		public bool BURNIN_NewRegistDevTable(object iData)
		{
			return Parameter_worker.BURNIN_NewRegistDevTable(iData);
		}

		public bool BURNIN_NewSettingTable(Dictionary<string, string> _settingDict)
		{
			return Parameter_worker.BURNIN_NewSettingTable(_settingDict);
		}

		public bool BURNIN_NewLogsTable(Dictionary<string, string> _settingDict)
		{
			return Parameter_worker.BURNIN_NewLogsTable(_settingDict);
		}

		public bool BURNIN_NewResultsTable(Dictionary<string, string> _settingDict)
		{
			return Parameter_worker.BURNIN_NewResultsTable(_settingDict);
		}

		public string BURNIN_FindSetting(string _key)
		{
			return Parameter_worker.BURNIN_FindSetting(_key);
		}

		public DataTable BURNIN_getTableData(int mode)
		{
			return Parameter_worker.BURNIN_getTableData(mode);
		}

		public string BURNIN_getSN(int _devid)
		{
			return Parameter_worker.BURNIN_getSN(_devid);
		}

		public DataTable getHiddenParameters()
		{
			return Parameter_worker.getHiddenParameters();
		}

		public double getWorkingValue(int parameter)
		{
			return Parameter_worker.getWorkingValue(parameter);
		}

		public string getFaultMessage(int fault_id)
		{
			return Parameter_worker.getFaultMessage(fault_id);
		}

		public string getWarningMessage(int warning_id)
		{
			return Parameter_worker.getWarningMessage(warning_id);
		}

		public List<string> GetParameterGroups(ParameterType parametertype)
		{
			return Parameter_worker.GetParameterGroups(parametertype);
		}

		public List<string> GetParameterCodes(ParameterType parametertype, string parameter_group)
		{
			return Parameter_worker.GetParameterCodes(parametertype, parameter_group);
		}

		public DataTable SearchParameterGroups(ParameterType parametertype, string parameter_group)
		{
			return Parameter_worker.SearchParameterGroups(parametertype, parameter_group);
		}

		public DataTable SearchParameterCodes(ParameterType parametertype, string parameter_code)
		{
			return Parameter_worker.SearchParameterCodes(parametertype, parameter_code);
		}

		public DataTable SearchParameter(ParameterType parametertype, string keyword)
		{
			return Parameter_worker.SearchParameter(parametertype, keyword);
		}

		public bool IsWorkingValueCheckOK(string i_sInput)
		{
			// Exact, case-sensitive match against _WORKINGVALUE_ALLOW ("Allow"); "allow" or
			// " Allow" returns false.
			return i_sInput == _WORKINGVALUE_ALLOW;
		}

		public List<byte> ReadVFDSetting(ushort m_address)
		{
			return Parameter_worker.ReadVFDSetting(m_address);
		}

		public List<VFDParamList> GetVFDSetting(bool m_file, Dictionary<string, int> param_pos = null)
		{
			return Parameter_worker.GetVFDSetting(m_file, param_pos);
		}

		public List<VFDParamList> GetVFDFileSetting(string m_path, Dictionary<string, int> param_pos)
		{
			return Parameter_worker.GetVFDFileSetting(m_path, param_pos);
		}

		public bool SetVFDFilePointSetting(List<VFDParamList> param_pos, string m_path)
		{
			return Parameter_worker.SetVFDFilePointSetting(param_pos, m_path);
		}

		public bool WriteVFDFileSetting(string m_path)
		{
			return Parameter_worker.WriteVFDFileSetting(m_path);
		}

		public DataTable GetEditParameterList()
		{
			return Parameter_worker.GetEditParameterList();
		}

		public List<string> GetParameterChangeHistoryList()
		{
			return Parameter_worker.GetParameterChangeHistoryList();
		}

		public string CheckWorkingValue(string parameter, string value)
		{
			return Parameter_worker.CheckWorkingValue(parameter, value);
		}

		public string ChangValueInformation(string parameter, string value)
		{
			return Parameter_worker.ChangValueInformation(parameter, value);
		}

		public string SaveParameter(List<ParameterCell> Parameter_Cells)
		{
			return Parameter_worker.SaveParameter(Parameter_Cells);
		}

		/// <summary>
		/// The payload is cast with as, so anything that is not an Info reaches subscribers as null
		/// instead of throwing; with no subscribers the call does nothing.
		/// </summary>
		public void SetParameterInfo(object info)
		{
			// The event is read twice, once for the check and once for the call; if another thread
			// removes the last handler in between, the call will throw NullReferenceException.
			if (EventParameterInfo != null)
			{
				EventParameterInfo(info as Info);
			}
		}

		/// <summary>
		/// Initializes every worker in a fixed order, configuration first and fault history last.
		/// The Init methods are public and can be called again later. Each such call re-runs the
		/// worker's Init and resets its callback to the starting state: null for every worker
		/// except the parameter worker, which gets this instance.
		/// </summary>
		public VFDService()
		{
			InitConfiguration();
			InitKeyPad();
			InitSignal();
			InitAutoTune();
			InitParameter();
			InitLoadFactoryDefaults();
			InitDriveStatus_FaultHistory();
		}

		public string GetVFDType()
		{
			return Configuration_worker.getDriveType();
		}

		public string GetVFDModel()
		{
			return Configuration_worker.getModel();
		}

		public string GetVFDSoftWareVersion()
		{
			return Configuration_worker.getSoftVersion();
		}

		public void ChangeDbPassword()
		{
			Configuration_worker.ChangeDbPassword();
		}

		public void ChangeKpBtn()
		{
			KeyPad_worker.InitBtn();
		}

		/// <summary>
		/// Case-insensitive whole-string test: "complete" or "Complete" gives true, " COMPLETE" or
		/// "COMPLETED" gives false, and a null Information gives false. The i_info argument itself
		/// must not be null.
		/// </summary>
		public static bool IsInfoComplete(Info i_info)
		{
			return (i_info.Information != null) && ("COMPLETE" == i_info.Information.ToUpper());
		}

		/// <summary>
		/// Substring test after upper-casing, so "Read error" and "ERROR_TIMEOUT" both count, as
		/// does any text that merely contains the word, such as "NoError". A null Information gives
		/// false.
		/// </summary>
		public static bool HasInfoError(Info i_info)
		{
			return (i_info.Information != null) && i_info.Information.ToUpper().Contains("ERROR");
		}

		public event DE_AutoTuneInfo EventAutoTuneInfo;

		public event DE_AutoTuneOutput EventAutoTuneOutput;

		public event DE_AutoTuneStatus EventAutoTuneStatus;

		/// <summary>
		/// Leaves the auto-tune worker without a callback; SetAutoTune and StartAutoTune attach
		/// this instance and StopAutoTune removes it.
		/// </summary>
		public void InitAutoTune()
		{
			AutoTune_worker.Init();
			AutoTune_worker.SetAutoTuneCallback(null);
		}

		public List<MotorData> GetMotorDataLayout()
		{
			return AutoTune_worker.GetMotorDataLayout();
		}

		public List<OutputData> GetOutputDataLayout()
		{
			return AutoTune_worker.GetOutputDataLayout();
		}

		public List<StatusData> GetStatusDataLayout()
		{
			return AutoTune_worker.GetStatusDataLayout();
		}

		public void SetAutoTune(List<MotorData> Motor_setValue)
		{
			// Attached here already, so a failed write reaches subscribers.
			AutoTune_worker.SetAutoTuneCallback(this);
			AutoTune_worker.SetAutoTune(Motor_setValue);
		}

		/// <summary>
		/// StartCLAutoTune and the CheckCL... methods do not touch the callback; they use whatever
		/// SetAutoTune or StartAutoTune left attached.
		/// </summary>
		public void StartCLAutoTune(int m_cmd, ExportOpParameterModel mPara)
		{
			AutoTune_worker.StartCLAutoTune(m_cmd, mPara);
		}

		public bool CheckCLAutoTuneProcess()
		{
			return AutoTune_worker.CheckCLAutoTuneProcess();
		}

		public bool CheckCLRunProcess(ExportOpParameterModel mPara)
		{
			return AutoTune_worker.CheckCLRunProcess(mPara);
		}

		public bool CheckCLStopProcess()
		{
			return AutoTune_worker.CheckCLStopProcess();
		}

		/// <summary>
		/// The callback is attached before the start call, so output, status and info reports from
		/// the run go to EventAutoTuneOutput, EventAutoTuneStatus and EventAutoTuneInfo.
		/// </summary>
		public void StartAutoTune()
		{
			AutoTune_worker.SetAutoTuneCallback(this);
			AutoTune_worker.StartAutoTune();
		}

		public void StopAutoTune()
		{
			// The stop's lamp reports reach subscribers; nothing after it does.
			AutoTune_worker.StopAutoTune();
			AutoTune_worker.SetAutoTuneCallback(null);
		}

		/// <summary>
		/// Goes through the auto-tune worker, not Parameter_worker, and returns that worker's
		/// string result unchanged.
		/// </summary>
		public string SetParameter(int parameter, double value)
		{
			return AutoTune_worker.SetParameter(parameter, value);
		}

		/// <summary>
		/// The BurnIn_ methods and Unique_Command also go to the auto-tune worker and leave its
		/// callback as it is.
		/// </summary>
		public string BurnIn_CommunicationTool(string dev_code, List<byte> Value)
		{
			return AutoTune_worker.BurnIn_CommunicationTool(dev_code, Value);
		}

		public double BurnIn_getWorkingValue(string dev_code, int parameter_Addr)
		{
			return AutoTune_worker.BurnIn_getWorkingValue(dev_code, parameter_Addr);
		}

		public string BurnIn_WriteParameter(string dev_code, int parameter_Addr, int value)
		{
			return AutoTune_worker.BurnIn_WriteParameter(dev_code, parameter_Addr, value);
		}

		public List<byte> Unique_Command(List<byte> data, int Request_Quantity)
		{
			return AutoTune_worker.Unique_Command(data, Request_Quantity);
		}

		/// <summary>
		/// Follows the same as-cast rule as SetParameterInfo, so a payload that is not OutputData
		/// is delivered as null.
		/// </summary>
		public void SetOutputData(object info)
		{
			if (EventAutoTuneOutput != null)
			{
				EventAutoTuneOutput(info as OutputData);
			}
		}

		/// <summary>
		/// Delivers null for a payload that is not StatusData.
		/// </summary>
		public void SetStatusData(object info)
		{
			if (EventAutoTuneStatus != null)
			{
				EventAutoTuneStatus(info as StatusData);
			}
		}

		/// <summary>
		/// Carries the auto-tune worker's Info reports; subscribers can classify them with
		/// IsInfoComplete and HasInfoError.
		/// </summary>
		public void SetAutoTuneInfo(object infos)
		{
			if (EventAutoTuneInfo != null)
			{
				EventAutoTuneInfo(infos as Info);
			}
		}

		public event DE_ConfigInfo EventConfigInfo;

		public event DE_ConfigAuto EventConfigAuto;

		/// <summary>
		/// Holds no state of its own: reads and writes go straight to the configuration worker, so
		/// the value read here is always that worker's current one.
		/// </summary>
		public bool EnableSimulate
		{
			get
			{
				return Configuration_worker.EnableSimulateMode;
			}
			set
			{
				Configuration_worker.EnableSimulateMode = value;
			}
		}

		/// <summary>
		/// Like EnableSimulate, this is stored only in the configuration worker.
		/// </summary>
		public ConnectStatus SimulateConnectionMode
		{
			get
			{
				return Configuration_worker.SimulateConnectionMode;
			}
			set
			{
				Configuration_worker.SimulateConnectionMode = value;
			}
		}

		/// <summary>
		/// Leaves the configuration callback empty until GetDriveOption or SaveConnectObj attaches
		/// this instance; InitConfiguration is the only method here that clears it again.
		/// </summary>
		public void InitConfiguration()
		{
			Configuration_worker.Init();
			Configuration_worker.SetConfigurationCallback(null);
		}

		public List<Method> GetConnectionOption()
		{
			return Configuration_worker.GetConnectionOption();
		}

		public ConnectionOption GetAvailbleConnection()
		{
			return Configuration_worker.GetAvailbleConnection();
		}

		/// <summary>
		/// Attaches this instance before the query so reports raised while drives are looked up
		/// reach EventConfigInfo or EventConfigAuto. The callback stays attached after the call
		/// returns.
		/// </summary>
		public List<DriveInfo> GetDriveOption(ConnectMethod connectmethod, object connectdata)
		{
			Configuration_worker.SetConfigurationCallback(this);
			return Configuration_worker.GetDriveOption(connectmethod, connectdata);
		}

		public bool CheckPortOpen()
		{
			return Configuration_worker.CheckPortOpen();
		}

		public void SetPortOpen()
		{
			Configuration_worker.SetPortOpen();
		}

		public void SetDefaultConnection(bool Default)
		{
			Configuration_worker.SetDefaultConnection(Default);
		}

		public void SaveConnection(string saved_name)
		{
			Configuration_worker.SaveConnection(saved_name);
		}

		/// <summary>
		/// Attaches the callback before storing the connection, for the same reason as
		/// GetDriveOption.
		/// </summary>
		public void SaveConnectObj(ConnectMethod connectmethod, object connectdata)
		{
			Configuration_worker.SetConfigurationCallback(this);
			Configuration_worker.SaveConnectObj(connectmethod, connectdata);
		}

		public void DeleteConnectionSetting(string saved_name)
		{
			Configuration_worker.DeleteConnectionSetting(saved_name);
		}

		public List<string> GetConnectionSavedName()
		{
			return Configuration_worker.GetConnectionSavedName();
		}

		public ConnectionOption LoadConnectionSetting(string saved_name)
		{
			return Configuration_worker.LoadConnectionSetting(saved_name);
		}

		/// <summary>
		/// Only writes a console line and raises no event; auto-detect results reach subscribers
		/// through SetAutoDetectMethod.
		/// </summary>
		public void SetAutoDetectInfo(object method_status)
		{
			Console.WriteLine("SetAutoDetectInfo");
		}

		/// <summary>
		/// Logs first, then forwards the payload as Info, or as null if it is some other type.
		/// </summary>
		public void SetManuSettingInfo(object info)
		{
			Console.WriteLine("SetManuSettingInfo");
			if (EventConfigInfo != null)
			{
				EventConfigInfo(info as Info);
			}
		}

		public ConnectStatus DefaultConnectionExist()
		{
			return Configuration_worker.DefaultConnectionExist();
		}

		public void CloseConnection()
		{
			Configuration_worker.CloseConnection();
		}

		public bool CheckConnect()
		{
			return Configuration_worker.CheckConnect();
		}

		/// <summary>
		/// Unique_connect and Unique_close go to the configuration worker and do not touch its
		/// callback.
		/// </summary>
		public bool Unique_connect()
		{
			return Configuration_worker.Unique_connect();
		}

		public void Unique_close()
		{
			Configuration_worker.Unique_close();
		}

		public void SetAutoDetectMethod(List<Method> method_status)
		{
			Console.WriteLine("SetAutoDetectMethod");
			if (EventConfigAuto != null)
			{
				EventConfigAuto(method_status);
			}
		}

		public event DE_DriveStatusInfo EventDriveStatusInfo;

		public event DE_FaultHistoryInfo EventFaultHistoryInfo;

		public event DE_FaultTraceInfo EventFaultTraceInfo;

		/// <summary>
		/// The fault-trace and drive-status refreshes share this one callback slot, which stays
		/// empty until AutoRefresh enables either of them.
		/// </summary>
		public void InitDriveStatus_FaultHistory()
		{
			DriveStatus_FaultHistory_worker.Init();
			DriveStatus_FaultHistory_worker.SetFaultTraceCallback(null);
		}

		public List<DriveStatus> GetDriveStatusLayout()
		{
			return DriveStatus_FaultHistory_worker.GetDriveStatusLayout();
		}

		public List<FaultHistory> GetFaultHistoryLayout()
		{
			return DriveStatus_FaultHistory_worker.GetFaultHistoryLayout();
		}

		public List<FaultTrace> GetFaultTraceLayout()
		{
			return DriveStatus_FaultHistory_worker.GetFaultTraceLayout();
		}

		/// <summary>
		/// Enabling attaches this instance and then starts the refresh; disabling stops it and then
		/// detaches. Both refreshes share one callback slot, so disabling one clears it for both.
		/// For example, after enabling EF_FaultTrace and EF_DrivateStatus and then disabling
		/// EF_FaultTrace, the worker holds a null callback even though the status refresh was not
		/// stopped here.
		/// </summary>
		public void AutoRefresh(EFunction i_ef, bool i_bEnable)
		{
			if (i_bEnable)
			{
				switch (i_ef)
				{
				case EFunction.EF_FaultHistroy:
					break;
				case EFunction.EF_FaultTrace:
					DriveStatus_FaultHistory_worker.SetFaultTraceCallback(this);
					DriveStatus_FaultHistory_worker.StartAutoRefreshFaultTrace();
					break;
				case EFunction.EF_DrivateStatus:
					DriveStatus_FaultHistory_worker.SetFaultTraceCallback(this);
					DriveStatus_FaultHistory_worker.StartAutoRefreshDrivateStatus();
					break;
				}
				// The return keeps an enable request out of the stop switch below.
				return;
			}
			switch (i_ef)
			{
			case EFunction.EF_FaultHistroy:
				break;
			case EFunction.EF_FaultTrace:
				DriveStatus_FaultHistory_worker.StopAutoRefreshFaultTrace();
				DriveStatus_FaultHistory_worker.SetFaultTraceCallback(null);
				break;
			case EFunction.EF_DrivateStatus:
				DriveStatus_FaultHistory_worker.StopAutoRefreshDrivateStatus();
				DriveStatus_FaultHistory_worker.SetFaultTraceCallback(null);
				break;
			}
		}

		/// <summary>
		/// Delivers null for a payload that is not a FaultHistory.
		/// </summary>
		public void SetFaultHistory(object info)
		{
			if (EventFaultHistoryInfo != null)
			{
				EventFaultHistoryInfo(info as FaultHistory);
			}
		}

		/// <summary>
		/// The list is passed through as is, with no cast.
		/// </summary>
		public void SetFaultTrace(List<FaultTrace> info)
		{
			if (EventFaultTraceInfo != null)
			{
				EventFaultTraceInfo(info);
			}
		}

		public void SetDriveStatus(List<DriveStatus> info)
		{
			if (EventDriveStatusInfo != null)
			{
				EventDriveStatusInfo(info);
			}
		}

		public event KeyPadDisplayCallback EventKeyPadDisplayCallback;

		public event KeyPadLCDCallback EventKeyPadLCDCallback;

		/// <summary>
		/// true attaches this instance and false detaches it, so keypad display and lamp events
		/// fire only while the setup is enabled.
		/// </summary>
		public void LunchKeyPadSetup(bool i_bEnable)
		{
			KeyPad_worker.SetKeyPadCallback(i_bEnable ? this : null);
		}

		public void InitKeyPad()
		{
			KeyPad_worker.Init();
			KeyPad_worker.SetKeyPadCallback(null);
		}

		/// <summary>
		/// Key presses go to the worker whatever the callback state; display changes come back
		/// through SetKeyPadDisplay only while LunchKeyPadSetup(true) is in effect.
		/// </summary>
		public void EventBtnPressHandler(string i_sKeyValue)
		{
			KeyPad_worker.RunKeyPadFunction(i_sKeyValue);
		}

		/// <summary>
		/// Uses a direct cast rather than as, so a payload of another type throws
		/// InvalidCastException instead of reaching subscribers as null. The display text goes out
		/// first, then the lamp state, always with i_bOn true. alert_led is cast to ELCD without a
		/// range check, so 0x81 arrives as HZ plus RUN.
		/// </summary>
		public void SetKeyPadDisplay(object info)
		{
			KeyPadInfo keyPadInfo = (KeyPadInfo)info;
			if (EventKeyPadDisplayCallback != null)
			{
				EventKeyPadDisplayCallback(keyPadInfo.display_led);
			}
			if (EventKeyPadLCDCallback != null)
			{
				EventKeyPadLCDCallback((ELCD)keyPadInfo.alert_led, true);
			}
		}

		public event DE_LoadFactoryDefaultsInfo EventLoadFactoryDefaultsInfo;

		/// <summary>
		/// Stays without a callback until SetRestoreMode attaches one.
		/// </summary>
		public void InitLoadFactoryDefaults()
		{
			LoadFactoryDefaults_worker.Init();
			LoadFactoryDefaults_worker.SetLoadFactoryDefaultCallback(null);
		}

		public List<RestoreList> GetRestoreListLayout()
		{
			return LoadFactoryDefaults_worker.GetRestoreListLayout();
		}

		/// <summary>
		/// Configures and launches the restore in one call: the callback is attached and the mode
		/// handed over before StartLoadFactoryDefault runs. The callback stays attached afterwards,
		/// and only InitLoadFactoryDefaults clears it.
		/// </summary>
		public void SetRestoreMode(string i_sModeName)
		{
			RestoreList restoreList = new RestoreList(i_sModeName);
			LoadFactoryDefaults_worker.SetLoadFactoryDefaultCallback(this);
			LoadFactoryDefaults_worker.SetRestoreMode(restoreList);
			LoadFactoryDefaults_worker.StartLoadFactoryDefault();
		}

		public void SetLoadFactoryDefaultInfo(object info)
		{
			if (EventLoadFactoryDefaultsInfo != null)
			{
				EventLoadFactoryDefaultsInfo(info as Info);
			}
		}

		public event DE_SignalInfo EventSignalInfo;

		public event DE_Signal EventSignal;

		/// <summary>
		/// Trend and monitor share this worker and its single callback slot.
		/// </summary>
		public void InitSignal()
		{
			Trend_Monitor_worker.Init();
			Trend_Monitor_worker.SetTrendMonitorCallback(null);
		}

		public List<string> GetMonitorParameters()
		{
			return Trend_Monitor_worker.GetMonitorParameters();
		}

		/// <summary>
		/// The callback is attached before starting so the first samples can reach EventSignal.
		/// </summary>
		public void StartMonitor()
		{
			Trend_Monitor_worker.SetTrendMonitorCallback(this);
			Trend_Monitor_worker.StartMonitor();
		}

		public void StopMonitor()
		{
			// Detached after the stop has waited for the pollers, so none meets a null callback.
			Trend_Monitor_worker.StopMonitor();
			Trend_Monitor_worker.SetTrendMonitorCallback(null);
		}

		public void SetMonitor(List<MonitorChannel> signals)
		{
			Trend_Monitor_worker.SetMonitor(signals);
		}

		public double[] getParPercentMinMax(string parameter_group_code)
		{
			return Trend_Monitor_worker.getParPercentMinMax(parameter_group_code);
		}

		public List<string> GetTrendParameters()
		{
			return Trend_Monitor_worker.GetTrendParameters();
		}

		public void ResetChannel()
		{
			Trend_Monitor_worker.ResetChannel();
		}

		public void StartTrend()
		{
			Trend_Monitor_worker.SetTrendMonitorCallback(this);
			Trend_Monitor_worker.StartTrend();
		}

		/// <summary>
		/// Detaches before stopping, the reverse of StopMonitor's order, so the trend's stop runs
		/// with no callback attached. Because trend and monitor share the slot, this also detaches
		/// it while a monitor may still be running.
		/// </summary>
		public void StopTrend()
		{
			Trend_Monitor_worker.SetTrendMonitorCallback(null);
			Trend_Monitor_worker.StopTrend();
		}

		public void SetTrend(List<TrendChannel> signals)
		{
			Trend_Monitor_worker.SetTrend(signals);
		}

		public void ClearSignal()
		{
			Trend_Monitor_worker.ClearSignal();
		}

		/// <summary>
		/// SaveSignalData and LoadSignalData attach this instance and leave it attached, so info
		/// about the save or load can reach EventSignalInfo. Only StopMonitor, StopTrend and
		/// InitSignal detach it.
		/// </summary>
		public void SaveSignalData(string i_sSaveName)
		{
			Trend_Monitor_worker.SetTrendMonitorCallback(this);
			Trend_Monitor_worker.SaveSignalData(i_sSaveName);
		}

		public List<string> GetTrendMonitorSavedName()
		{
			return Trend_Monitor_worker.GetTrendMonitorSavedName();
		}

		public List<SIGNAL> LoadSignalData(string isaved_name)
		{
			Trend_Monitor_worker.SetTrendMonitorCallback(this);
			return Trend_Monitor_worker.LoadSignalData(isaved_name);
		}

		public void DeleteSignalData(string isaved_name)
		{
			Trend_Monitor_worker.DeleteSignalData(isaved_name);
		}

		public Hashtable GetSignalSaclingUnitRange()
		{
			return Trend_Monitor_worker.GetSignalSaclingUnitRange();
		}

		/// <summary>
		/// Trend and monitor samples both raise EventSignal, so a subscriber cannot tell them apart
		/// from the event alone; the list is passed through as is.
		/// </summary>
		public void SetTrendValue(List<double> signal)
		{
			if (EventSignal != null)
			{
				EventSignal(signal);
			}
		}

		/// <summary>
		/// GetIntervalSignal and LoadIntervalSignal both pass the range through unchanged and,
		/// unlike LoadSignalData, do not attach the callback.
		/// </summary>
		public List<TrendChannel> GetIntervalSignal(DateTime start, DateTime stop)
		{
			return Trend_Monitor_worker.GetIntervalSignal(start, stop);
		}

		/// <summary>
		/// Raises the same event as SetTrendValue.
		/// </summary>
		public void SetMonitorValue(List<double> signal)
		{
			if (EventSignal != null)
			{
				EventSignal(signal);
			}
		}

		/// <summary>
		/// Delivers null for a payload that is not an Info.
		/// </summary>
		public void SetTrendMonitorInfo(object info)
		{
			if (EventSignalInfo != null)
			{
				EventSignalInfo(info as Info);
			}
		}

		public SignalInfo GetSignalInfo(string saveName)
		{
			return Trend_Monitor_worker.GetSignalInfo(saveName);
		}

		public List<TrendChannel> LoadIntervalSignal(DateTime start, DateTime stop)
		{
			return Trend_Monitor_worker.LoadIntervalSignal(start, stop);
		}
	}
}
