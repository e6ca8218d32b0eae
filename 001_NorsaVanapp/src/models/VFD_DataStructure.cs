/*
 * Defines the data shapes that the connection, parameter, trend, monitor, burn-in and settings
 * code pass around, along with static helpers that turn objects into YAML text and back.
 * CONNECTIONS stores its connection settings as text produced by YAML(). The YAML_* holders build
 * positional string arrays whose first element is the name of a ConnectMethod member, and DeYAML
 * or BN_DeYAML turn YAML text back into objects. OptionValue turns a textual list of value ranges
 * into numeric min/max pairs. It resolves placeholders by reading drive working values through the
 * single static VFD_Communication instance and by querying the PARAMETERS table. Most nested
 * classes only hold fields that their constructors fill.
 */
using System;
using System.Collections.Generic;
using System.Yaml;
using System.Yaml.Serialization;
using System.Data;

namespace NorsaVan.app.models
{
    public class VFD_DataStructure
    {
        /// <summary>
        /// Holds one of ConnectStatus's three outcomes; no code in this class assigns it, so its
        /// value comes from whoever owns the instance.
        /// </summary>
        public ConnectStatus Connect_Status;
        /// <summary>
        /// Each VFD_DataStructure instance creates its own VFD_Database, but the static OptionValue
        /// does not use it; it calls VFD_Database.findData statically instead.
        /// </summary>
        VFD_Database myDatabase = new VFD_Database();
        /// <summary>
        /// Static so that the static OptionValue can read drive working values through it; one
        /// instance is shared by every OptionValue call.
        /// </summary>
        private static VFD_Communication myCommunication = new VFD_Communication();

        /// <summary>
        /// Shape of a saved connection; connection_parameter is accepted as any object and kept
        /// only as its YAML text, so reading it back needs DeYAML.
        /// </summary>
        public class CONNECTIONS
        {
            public string saved_name;
            public string connection_parameter;
            public bool default_connection;
            public int product_id;
            public string created_at;
            public string updated_at;
            public CONNECTIONS(int product_id, string saved_name, object connection_parameter, bool default_connection, string created_at, string updated_at)
            {
                this.saved_name = saved_name;
                this.default_connection = default_connection;
                this.product_id = product_id;
                // Serialized once at construction; the field is a string, so later changes to the
                // object passed in do not show up here.
                this.connection_parameter = VFD_DataStructure.YAML(connection_parameter);
                this.created_at = created_at;
                this.updated_at = updated_at;
            }
        }
        /// <summary>
        /// Slots are fixed by position: [0] is the literal ComPort, matching ConnectMethod.ComPort,
        /// followed by port type, port, baud rate and extra setting, so readers must index in this
        /// order.
        /// </summary>
        public class YAML_COMPORT
        {
            public string[] yaml_obj;
            public YAML_COMPORT(string RS_Type, string ComPort, string BaudRate, string ExtraSetting)
            {
                yaml_obj = new string[5];
                yaml_obj[0] = "ComPort";
                yaml_obj[1] = RS_Type;
                yaml_obj[2] = ComPort;
                yaml_obj[3] = BaudRate;
                yaml_obj[4] = ExtraSetting;
            }
        }
        /// <summary>
        /// Three slots: [0] is the literal DirectConnect, matching the ConnectMethod member, then
        /// VID at [1] and PID at [2].
        /// </summary>
        public class YAML_DirectConnect
        {
            public string[] yaml_obj;
            public YAML_DirectConnect(string VID, string PID)
            {
                yaml_obj = new string[3];
                yaml_obj[0] = "DirectConnect";
                yaml_obj[1] = VID;
                yaml_obj[2] = PID;
            }
        }
        /// <summary>
        /// Three slots: [0] is the literal Ethernet, matching the ConnectMethod member, then IP at
        /// [1] and port at [2].
        /// </summary>
        public class YAML_Ethernet
        {
            public string[] yaml_obj;
            public YAML_Ethernet(string IP, string Port)
            {
                yaml_obj = new string[3];
                yaml_obj[0] = "Ethernet";
                yaml_obj[1] = IP;
                yaml_obj[2] = Port;
            }
        }
        /// <summary>
        /// Has two shapes: the first constructor fills the saved-signal header (name, display
        /// method, connection and profile ids), and the second fills one channel sample; fields the
        /// chosen constructor skips keep their defaults of null or 0.
        /// </summary>
        public class SIGNAL
        {
            public string saved_name;
            public int display_method;
            public int connection_id;
            public int signal_profile_id;
            public int channel_id;
            public int parameter_id;
            public string line_color;
            public string line_width;
            public string scaling;
            public string value;
            public string time;
            /// <summary>
            /// Only the second constructor sets both time, as text, and datetime, as a number, so a
            /// header-style SIGNAL has time null and datetime 0.
            /// </summary>
            public long datetime;
            public SIGNAL(string saved_name, int display_method, int connection_id, int signal_profile_id)
            {
                this.saved_name = saved_name;
                this.display_method = display_method;
                this.connection_id = connection_id;
                this.signal_profile_id = signal_profile_id;
            }
            public SIGNAL(int channel_id, int parameter_id, string line_color, string line_width, string scaling, string value, string time, long datetime)
            {
                this.channel_id = channel_id;
                this.parameter_id = parameter_id;
                this.line_color = line_color;
                this.line_width = line_width;
                this.scaling = scaling;
                this.value = value;
                this.time = time;
                this.datetime = datetime;
            }
        }
        /// <summary>
        /// parameter_group_code is also the column that OptionValue searches in the PARAMETERS
        /// table when a range bound looks like a group code.
        /// </summary>
        public class PARAMETERS
        {
            public string parameter_group_code;
            public string parameter_name;
            public string value_range;
            public int parameter_group_id;
            public PARAMETERS(string parameter_group_code, string parameter_name, string value_range, int parameter_group_id)
            {
                this.parameter_group_code = parameter_group_code;
                this.parameter_name = parameter_name;
                this.value_range = value_range;
                this.parameter_group_id = parameter_group_id;
            }
        }
        /// <summary>
        /// Both the item number and its working value are kept as text; callers convert them when
        /// they need numbers.
        /// </summary>
        public class ParameterCell
        {
            public string No;
            public string Working_value;
            public ParameterCell(string No, string Working_value)
            {
                this.No = No;
                this.Working_value = Working_value;
            }
        }
        /// <summary>
        /// ShowColumn is a list of column names kept apart from Data_Table, so the subset named
        /// there can differ from the table's full set of columns.
        /// </summary>
        public class ParameterTable
        {
            public List<string> ShowColumn;
            public DataTable Data_Table;
            public ParameterTable(List<string> ShowColumn, DataTable Data_Table)
            {
                this.ShowColumn = ShowColumn;
                this.Data_Table = Data_Table;
            }
        }
        public enum ParameterType
        {
            OverView,
            ReadAll,
            History,
            Modify,
            AutoTune
        }

        /// <summary>
        /// The optional arguments default time to empty and Value and lTime to 0; no constructor
        /// argument sets Percent, so it starts at 0 until assigned.
        /// </summary>
        public class TrendChannel
        {
            public int channel_id;
            public string ParameterName;
            public string Color;
            public string Width;
            public string Scaling;
            public double Value;
            public double Percent;
            public string time;
            public long lTime;
            public TrendChannel(int channel_id, string ParameterName, string Color, string Width, string Scaling, string time = "", double Value = 0, long lTime = 0)
            {
                this.channel_id = channel_id;
                this.ParameterName = ParameterName;
                this.Color = Color;
                this.Width = Width;
                this.Scaling = Scaling;
                this.time = time;
                this.Value = Value;
                this.lTime = lTime;
            }
        }
        /// <summary>
        /// Start and End are both 0 after construction and must be assigned by the caller.
        /// </summary>
        public class SignalInfo
        {
            public long Start, End;
            public SignalInfo()
            {

            }
        }
        /// <summary>
        /// The optional arguments default time to empty and Value to 0; DisplatMethod is kept as
        /// text under this exact spelling.
        /// </summary>
        public class MonitorChannel
        {
            public int channel_id;
            public string ParameterName;
            public string DisplatMethod;
            public double Value;
            public string time;
            public MonitorChannel(int channel_id, string ParameterName, string DisplatMethod, string time = "", double Value = 0)
            {
                this.channel_id = channel_id;
                this.ParameterName = ParameterName;
                this.DisplatMethod = DisplatMethod;
                this.Value = Value;
                this.time = time;
            }
        }
        /// <summary>
        /// Groups a scaling factor with a unit and a numeric min/max, so the three travel together.
        /// </summary>
        public class SaclingUnitRange
        {
            public double scaling;
            public string unit;
            public double min;
            public double max;
            public SaclingUnitRange(double scaling, string unit, double min, double max)
            {
                this.scaling = scaling;
                this.unit = unit;
                this.min = min;
                this.max = max;
            }
        }
        /// <summary>
        /// Carries percent, value, dot and ticks together as one object; all four are set by the
        /// constructor.
        /// </summary>
        public class PercentValueDotTick
        {
            public double percent;
            public double value;
            public double dot;
            public long ticks;
            public PercentValueDotTick(double percent, double value, double dot, long ticks)
            {
                this.percent = percent;
                this.value = value;
                this.dot = dot;
                this.ticks = ticks;
            }
        }

        /// <summary>
        /// Pairs a text species and item with a color and an on/off status flag.
        /// </summary>
        public class DriveStatus
        {
            public string species;
            public string item;
            public string color;
            public bool status;
            public DriveStatus(string species, string item, string color, bool status)
            {
                this.species = species;
                this.item = item;
                this.color = color;
                this.status = status;
            }
        }
        /// <summary>
        /// Same item/value string shape as FaultTrace, but kept as a separate type.
        /// </summary>
        public class FaultHistory
        {
            public string item;
            public string value;
            public FaultHistory(string iitem, string ivalue)
            {
                item = iitem;
                value = ivalue;
            }
        }
        /// <summary>
        /// Same item/value string shape as FaultHistory, but kept as a separate type.
        /// </summary>
        public class FaultTrace
        {
            public string item;
            public string value;
            public FaultTrace(string iitem, string ivalue)
            {
                item = iitem;
                value = ivalue;
            }
        }
        /// <summary>
        /// Progress starts at 0 and Information at null until a caller sets them.
        /// </summary>
        public class Info
        {
            public int Progress;
            public string Information;
            public Info()
            {

            }
        }
        /// <summary>
        /// value is taken from the leading four characters of item, so item must begin with four
        /// digits.
        /// </summary>
        public class RestoreList
        {
            public string item;
            public int value;
            public RestoreList(string item)
            {
                this.item = item;
                // Example: an item of "0042abc" gives value 42. An item shorter than four
                // characters makes Substring throw, and non-numeric leading characters make
                // Convert.ToInt32 throw a FormatException.
                this.value = Convert.ToInt32(item.Substring(0, 4));
            }
        }
        /// <summary>
        /// An item label paired with a flag saying whether that item is enabled.
        /// </summary>
        public class Method
        {
            public string item;
            public bool enable;
            public Method(string iitem, bool ienable)
            {
                item = iitem;
                enable = ienable;
            }
        }

        /// <summary>
        /// The first three names match the tag strings that the YAML_* holders write at
        /// yaml_obj[0]; Auto has no matching holder here.
        /// </summary>
        public enum ConnectMethod
        {
            DirectConnect,
            Ethernet,
            ComPort,
            Auto
        }
        /// <summary>
        /// Three outcomes: no default connection, success or error.
        /// </summary>
        public enum ConnectStatus
        {
            NoDefaultConnection,
            ConnectSuccess,
            ConnectError
        }

        /// <summary>
        /// The parameterless constructor leaves VID and PID null and gives only the option lists.
        /// </summary>
        public class DirectConnect
        {
            public string VID;
            public string PID;
            /// <summary>
            /// Offered VID choices as hexadecimal text; neither constructor checks VID against this
            /// list.
            /// </summary>
            public List<string> VID_List = new List<string>
            {
                "0x1254",
                "0x6532",
                "0x7896",
                "0x5522"
            };
            /// <summary>
            /// Offered PID choices; as with VID, PID is not checked against them.
            /// </summary>
            public List<string> PID_List = new List<string>
            {
                "0x1254",
                "0x6532",
                "0x7896",
                "0x4253"
            };
            /// <summary>
            /// Leaves VID and PID null, so callers can read the option lists before any choice is
            /// made.
            /// </summary>
            public DirectConnect()
            {

            }
            public DirectConnect(string iVID, string iPID)
            {
                VID = iVID;
                PID = iPID;
            }
        }
        /// <summary>
        /// The parameterless constructor leaves IP and Port null; the two lists are only offered
        /// choices and are not checked by either constructor.
        /// </summary>
        public class Ethernet
        {
            public string IP;
            public string Port;
            public List<string> IP_List = new List<string>
            {
                "192.168.0.1",
                "127.0.0.1"
            };
            public List<string> Port_List = new List<string>
            {
                "3000",
                "1000",
                "80"
            };
            /// <summary>
            /// Leaves IP and Port null so the choice lists can be read without a selection.
            /// </summary>
            public Ethernet()
            {

            }
            public Ethernet(string iIP, string iPort)
            {
                IP = iIP;
                Port = iPort;
            }
        }
        /// <summary>
        /// Port type, port, baud rate and extra setting are all strings; the lists below are
        /// choices, and no constructor checks its arguments against them.
        /// </summary>
        public class ComPort
        {
            public string PortType;
            public string PortNumber;
            public string BaudRate;
            public string ExtraSetting;
            public List<string> PortType_List = new List<string>
            {
                "RS-485"
            };
            /// <summary>
            /// Unlike the other option lists it starts empty, so port names must be added before it
            /// offers anything.
            /// </summary>
            public List<string> PortNumber_List = new List<string>();
            /// <summary>
            /// Kept in the written order rather than numeric order, so the first entry is 9600 and
            /// 1200 comes last.
            /// </summary>
            public List<string> BaudRate_List = new List<string>
            {
                "9600",
                "19200",
                "38400",
                "57600",
                "76800",
                "115200",
                "4800",
                "2400",
                "1200"
            };
            /// <summary>
            /// Offered extra-setting codes as written; ComPort stores whichever string it is given.
            /// </summary>
            public List<string> ExtraSetting_List = new List<string>
            {
                "8N2R",
                "8N1R",
                "8E1R",
                "8O1R"
            };
            /// <summary>
            /// Leaves all four selected fields null.
            /// </summary>
            public ComPort()
            {

            }
            public ComPort(string PortType, string PortNumber, string BaudRate, string ExtraSetting)
            {
                this.PortType = PortType;
                this.PortNumber = PortNumber;
                this.BaudRate = BaudRate;
                this.ExtraSetting = ExtraSetting;
            }
        }
        /// <summary>
        /// Bundles one holder per transport so a caller can pass every choice at once; any of the
        /// three may be null if the caller passes null.
        /// </summary>
        public class ConnectionOption
        {
            public DirectConnect myDirectConnection;
            public Ethernet myEthernet;
            public ComPort myComPort;
            public ConnectionOption(DirectConnect imyDirectConnection, Ethernet imyEthernet, ComPort imyComPort)
            {
                myDirectConnection = imyDirectConnection;
                myEthernet = imyEthernet;
                myComPort = imyComPort;
            }
        }
        /// <summary>
        /// DetectList starts null, not empty, until it is assigned.
        /// </summary>
        public class DriveInfo
        {
            public string item;
            public string DetectResult;
            public List<string> DetectList;
            public DriveInfo()
            {

            }
        }
        /// <summary>
        /// Item, unit, range and value are all kept as text.
        /// </summary>
        public class MotorData
        {
            public string item;
            public string Unit;
            public string Range;
            public string value;
            public MotorData(string iitem, string iUnit, string iRange, string ivalue)
            {
                item = iitem;
                Unit = iUnit;
                Range = iRange;
                value = ivalue;
            }
        }
        /// <summary>
        /// Like MotorData without the range.
        /// </summary>
        public class OutputData
        {
            public string item;
            public string Unit;
            public string value;
            public OutputData(string iitem, string iUnit, string ivalue)
            {
                item = iitem;
                Unit = iUnit;
                value = ivalue;
            }
        }
        /// <summary>
        /// light is the on/off flag for the item shown with the given color.
        /// </summary>
        public class StatusData
        {
            public string item;
            public string color;
            public bool light;
            public StatusData(string item, string color, bool light)
            {
                this.item = item;
                this.color = color;
                this.light = light;
            }
        }
        /// <summary>
        /// finish and progress are set together, so a single object reports both.
        /// </summary>
        public class TuneProgress
        {
            public bool finish;
            public int progress;
            public TuneProgress(bool finish, int progress)
            {
                this.finish = finish;
                this.progress = progress;
            }
        }
        /// <summary>
        /// One column name with its value as text; both start null.
        /// </summary>
        public class DBEData
        {
            public string ColumnName;
            public string value;
            public DBEData()
            {

            }
        }
        /// <summary>
        /// Auto-properties with defaults of 0 or null; Op_mParameter stays null until a list is
        /// assigned.
        /// </summary>
        public class ExportOpParameterModel
        {
            public string Op_connFile { get; set; }
            public List<float> Op_mParameter { get; set; }
            public int Op_controlMode { get; set; }
            public string Op_tuningMode { get; set; }
            public string Op_reportFile { get; set; }
            public int Op_tuningAttemps { get; set; }
            public int Op_cycleTime { get; set; }
            public int Op_acceTime { get; set; }
            public int Op_deceTime { get; set; }
            public int Op_direction { get; set; }
            public int Op_outputFreq { get; set; }
            public int Op_carrFreq { get; set; }
            public int Op_tuningTimes { get; set; }
            public string Op_sdirection { get; set; }
            public double Op_interval { get; set; }
            public int Op_continuously { get; set; }
        }
        /// <summary>
        /// Times and log fields are strings, while device_id and test_passed are ints.
        /// </summary>
        public class RegisteredDeviceModel
        {
            public string device_sn { get; set; }
            public string registered_at { get; set; }
            public string unregistered_at { get; set; }
            public string name { get; set; }
            public string value { get; set; }
            public string updated_at { get; set; }
            public int device_id { get; set; }
            public string start_at { get; set; }
            public string end_at { get; set; }
            public int test_passed { get; set; }
            public string last_fault { get; set; }
            public string log_time { get; set; }
            public string log_data { get; set; }

        }
        /// <summary>
        /// Every value, including numeric-looking ones such as total_pages and devices_per_page, is
        /// a string, so consumers convert them.
        /// </summary>
        public class AppUISetting
        {
            public string device_color_initial { get; set; }
            public string device_color_registered { get; set; }
            public string device_color_connected { get; set; }
            public string device_color_running_pass { get; set; }
            public string device_color_fault_occur { get; set; }
            public string device_flashing_interval { get; set; }
            public string device_flashing_background { get; set; }
            public string total_pages { get; set; }
            public string devices_per_page { get; set; }
        }
        /// <summary>
        /// All settings are strings, including the flags, so their meaning depends on how consumers
        /// compare the text.
        /// </summary>
        public class AppBasicSetting
        {
            public string notification_level { get; set; }
            public string burnin_time { get; set; }
            public string monitor_signal1 { get; set; }
            public string monitor_signal2 { get; set; }
            public string monitor_signal3 { get; set; }
            public string log_signal1 { get; set; }
            public string log_signal2 { get; set; }
            public string log_signal3 { get; set; }
            public string burnin_with_io_jig { get; set; }
            public string generate_report_test_finished { get; set; }
        }
        /// <summary>
        /// Holds a single string setting.
        /// </summary>
        public class AppConnectSetting {
            public string connect_auto_detect { get; set; }
        }
        /// <summary>
        /// SMTP and notification settings, all kept as strings, including the port.
        /// </summary>
        public class AppEmailSetting
        {
            public string smtp_server_name { get; set; }
            public string smtp_server_port { get; set; }
            public string auth_account { get; set; }
            public string auth_password { get; set; }
            public string people_to_notify { get; set; }
            public string enable_notificaiton { get; set; }
            public string email_header { get; set; }
            public string email_footer { get; set; }
        }

        /// <summary>
        /// The dictionary is created with the object, so it is empty rather than null; BN_DeYAML
        /// expects YAML text that deserializes to this type.
        /// </summary>
        public class YAML_BurninLog
        {
            public Dictionary<string, string> yaml_obj = new Dictionary<string, string>();
        }

        /// <summary>
        /// Bundles an item's integer value with its position, a double point and a negative flag,
        /// exactly as passed.
        /// </summary>
        public class VFDParamList
        {
            public string item;
            public int value;
            public int position;
            public double point;
            public bool negative;
            public VFDParamList(string item, int value, int position, double point, bool negative)
            {
                this.item = item;
                this.value = value;
                this.position = position;
                this.point = point;
                this.negative = negative;
            }
        }
        /// <summary>
        /// Pairs the display text with an integer alert state.
        /// </summary>
        public class KeyPadInfo
        {
            public string display_led;
            public int alert_led;
            public KeyPadInfo(string display_led, int alert_led)
            {
                this.display_led = display_led;
                this.alert_led = alert_led;
            }
        }
        /// <summary>
        /// Like ParameterCell with an added Defaults string.
        /// </summary>
        public class data_cell
        {
            public string No;
            public string Working_value;
            public string Defaults;
            public data_cell(string No, string Working_value, string Defaults)
            {
                this.No = No;
                this.Working_value = Working_value;
                this.Defaults = Defaults;
            }
        }

        /// <summary>
        /// A new serializer is created on each call and its text is returned unchanged; CONNECTIONS
        /// relies on this to store connection_parameter.
        /// </summary>
        public static string YAML(object obj)
        {
            YamlSerializer yml = new YamlSerializer();
            string str = yml.Serialize(obj);
            return str;
        }
        /// <summary>
        /// Deserialize's result is cast to object[] and only the first document is returned; any
        /// later documents are dropped, and an empty array makes [0] throw.
        /// </summary>
        public static object DeYAML(string str)
        {
            YamlSerializer yml = new YamlSerializer();
            object obj = ((object[])yml.Deserialize(str))[0];
            return obj;
        }
        /// <summary>
        /// Same as DeYAML, but the first document is cast to YAML_BurninLog; any other type throws
        /// InvalidCastException. The result is still typed object.
        /// </summary>
        public static object BN_DeYAML(string str)
        {
            YamlSerializer yml = new YamlSerializer();
            object obj = (YAML_BurninLog)((object[])yml.Deserialize(str))[0];
            return obj;
        }

        /// <summary>
        /// Numeric bound pair produced by OptionValue; a single value gives min equal to max.
        /// </summary>
        public class DoubleValue
        {
            public double min;
            public double max;
            public DoubleValue(double min, double max)
            {
                this.min = min;
                this.max = max;
            }
        }
        /// <summary>
        /// Text bound pair that OptionValue rewrites in place before converting it to DoubleValue.
        /// </summary>
        public class StringValue
        {
            public string min;
            public string max;
            public StringValue(string min, string max)
            {
                this.min = min;
                this.max = max;
            }
        }
        /// <summary>
        /// Parses a comma-separated range list into numeric pairs in two passes. The first pass
        /// splits the entries into StringValue bounds, resolving hex working-value addresses, xx
        /// scaling tags and parameter group codes into plain numbers. The second pass parses every
        /// bound with a single CastLevel chosen across all entries. Example: "0...100,200" becomes
        /// (0,100) and (200,200). Null input throws in Split, and input with no non-empty entries
        /// makes strValue[0] throw.
        /// </summary>
        public static List<DoubleValue> OptionValue(string option_value)
        {
            List<StringValue> strValue = new List<StringValue>();
            // Shared by all entries and only ever overwritten, so the last assignment in the loop
            // wins. 2 means parsing with the en-US culture, 3 means parsing with the current
            // culture, and 0 means no entry forced a choice.
            int CastLevel = 0;

            // Empty pieces, such as those from ",," or a trailing comma, are dropped and produce
            // no pair.
            string[] range = option_value.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < range.Length; i++)
            {
                // Double quotes are removed so that quoted entries parse like bare ones.
                range[i] = range[i].Replace("\"", "");
                // The test is > 0 rather than >= 0, so an entry that begins with "..." is not
                // split and is kept as a single value.
                if (range[i].IndexOf("...") > 0)
                {
                    // Text before "..." becomes min and text after it becomes max; for example
                    // "1.5...60xxC1-09" gives min "1.5" and max "60xxC1-09".
                    strValue.Add(new StringValue(range[i].Substring(0, range[i].IndexOf("...")), range[i].Substring(range[i].IndexOf("...") + 3, range[i].Length - (range[i].IndexOf("...") + 3))));
                }
                else
                {
                    // A single value is its own range: "200" gives min = max = "200".
                    strValue.Add(new StringValue(range[i], range[i]));
                }
            }
            for (int i = 0; i < strValue.Count; i++)
            {
                // A bound starting with 0x is a hex address; it is replaced by the drive's working
                // value at that address, read through myCommunication, and turned back into text.
                if (strValue[i].min.IndexOf("0x") == 0)
                {
                    strValue[i].min = Convert.ToString(myCommunication.getWorkingValue(Convert.ToInt32(strValue[i].min, 16)));
                    CastLevel = 2;
                }
                if (strValue[i].max.IndexOf("0x") == 0)
                {
                    strValue[i].max = Convert.ToString(myCommunication.getWorkingValue(Convert.ToInt32(strValue[i].max, 16)));
                    CastLevel = 2;
                }

                // Only max is checked for the xx tag. The text before "xx" is the number and min
                // is scaled by the same factor. Each branch replaces max with a plain number, so
                // at most one tag's rewrite applies to an entry.
                if (strValue[i].max.IndexOf("xx") > -1)
                {
                    //Scaling
                    if (strValue[i].max.IndexOf("xxC1-09") > -1)
                    {
                        // The factor is read from the drive; a reading of 0 is replaced by 0.1.
                        // Example: "0...100xxC1-09" with a factor of 0.5 becomes min 0 and max 50.
                        double Multi = myCommunication.getWorkingValue(1417);
                        if (Multi == 0)
                        {
                            Multi = 0.1;
                        }
                        // Parsed with en-US so a "." decimal separator is read the same way in
                        // every culture.
                        strValue[i].max = Convert.ToString(Convert.ToDouble(strValue[i].max.Substring(0, strValue[i].max.IndexOf("xx")), System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) * Multi);
                        strValue[i].min = Convert.ToString(Convert.ToDouble(strValue[i].min, System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) * Multi);
                    }
                    // Both Amp and HPWatts are looked up for every xxO2-03 tag, even the V form,
                    // which uses neither, so a missing table entry throws for all three forms.
                    if (strValue[i].max.IndexOf("xxO2-03") > -1)
                    {
                        int CurrentLevel = 0;

                        try
                        {
                            // Takes four characters starting at index 3 of the model string; if
                            // that fails, because the string is too short, null or non-numeric,
                            // 8000 is used.
                            CurrentLevel = Convert.ToInt32(VFD_GlobalValue.Model_STR.Substring(3, 4));
                        }
                        catch
                        {
                            CurrentLevel = 8000;
                        }
                        // The drive's working value, truncated to an int, indexes VFD_HP directly
                        // and is added to CurrentLevel to form the VFD_current key.
                        int HPCode = Convert.ToInt32(myCommunication.getWorkingValue(5891));

                        // Example: CurrentLevel 8002 with HPCode 5 gives 8007, and the switch
                        // below then adds 64, looking up 8071.
                        int VFDPNCodeIndex = HPCode + CurrentLevel;
                        double tempValue = myCommunication.getWorkingValue(6);
                        string ModeType = null;
                        // A working value of 0 selects the HD entry of a VFD_Current and any other
                        // value selects ND, matching that class's two dictionary keys.
                        if (tempValue == 0)
                        {
                            ModeType = "HD";
                        }
                        else
                        {
                            ModeType = "ND";
                        }
                        double Amp = 0;
                        // The offset depends on the exact model level; levels not listed,
                        // including 6000, 6800 and 8000, use the bare sum.
                        switch (CurrentLevel)
                        {
                            case 6000:
                            case 6800:
                            case 8000:
                                Amp = VFD_GlobalValue.VFD_current[VFDPNCodeIndex].current[ModeType];
                                break;
                            case 6801:  //S
                                Amp = VFD_GlobalValue.VFD_current[VFDPNCodeIndex + 80].current[ModeType];
                                break;
                            case 6803:  //H
                                Amp = VFD_GlobalValue.VFD_current[VFDPNCodeIndex + 144].current[ModeType];
                                break;
                            case 8002:  //S
                                Amp = VFD_GlobalValue.VFD_current[VFDPNCodeIndex + 64].current[ModeType];
                                break;
                            case 8003:  //H
                                Amp = VFD_GlobalValue.VFD_current[VFDPNCodeIndex + 128].current[ModeType];
                                break;
                            default:
                                Amp = VFD_GlobalValue.VFD_current[VFDPNCodeIndex].current[ModeType];
                                break;
                        }

                        // Looked up by HPCode alone, with no CurrentLevel offset.
                        double HPWatts = VFD_GlobalValue.VFD_HP[HPCode];
                        // The V form keeps the numbers as they are when HPCode is below 32 and
                        // doubles both bounds from 32 up; for example "0...200xxO2-03V" with
                        // HPCode 40 gives 0 to 400.
                        if (strValue[i].max.IndexOf("xxO2-03V") > -1)
                        {
                            if (HPCode < 32)
                            {
                                strValue[i].max = Convert.ToString(Convert.ToDouble(strValue[i].max.Substring(0, strValue[i].max.IndexOf("xx")), System.Globalization.CultureInfo.CreateSpecificCulture("en-US")));
                                strValue[i].min = Convert.ToString(Convert.ToDouble(strValue[i].min, System.Globalization.CultureInfo.CreateSpecificCulture("en-US")));
                            }
                            if (HPCode >= 32)
                            {
                                strValue[i].max = Convert.ToString(Convert.ToDouble(strValue[i].max.Substring(0, strValue[i].max.IndexOf("xx")), System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) * 2);
                                strValue[i].min = Convert.ToString(Convert.ToDouble(strValue[i].min, System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) * 2);
                            }
                        }
                        if (strValue[i].max.IndexOf("xxO2-03I") > -1)
                        {
                            strValue[i].max = Convert.ToString(Convert.ToDouble(strValue[i].max.Substring(0, strValue[i].max.IndexOf("xx")), System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) * 1 / 100 * Amp);
                            strValue[i].min = Convert.ToString(Convert.ToDouble(strValue[i].min, System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) * 1 / 100 * Amp);
                        }
                        // The W form multiplies by 0.75 and by HPWatts; for example a max of 100
                        // with HPWatts 2 gives 150.
                        if (strValue[i].max.IndexOf("xxO2-03W") > -1)
                        {
                            strValue[i].max = Convert.ToString(Convert.ToDouble(strValue[i].max.Substring(0, strValue[i].max.IndexOf("xx")), System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) * 0.75 * HPWatts);
                            strValue[i].min = Convert.ToString(Convert.ToDouble(strValue[i].min, System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) * 0.75 * HPWatts);
                        }
                    }
                    // Any tagged entry forces the en-US parse, unless a later step or a later
                    // entry overrides it.
                    CastLevel = 2;
                }

                // A "-" at index 2 marks a parameter group code; the bound is replaced by the
                // first column of the first PARAMETERS row with that code.
                if (strValue[i].min.IndexOf("-") == 2)
                {
                    List<string> column = new List<string>();
                    List<string> value = new List<string>();
                    column.Add("parameter_group_code");
                    value.Add(strValue[i].min);
                    // If no row matches, Rows[0] throws.
                    strValue[i].min = Convert.ToString(VFD_Database.findData(VFD_Database.Table.PARAMETERS, column, value).Rows[0][0]);
                    CastLevel = 3;
                }
                // This else pairs only with the max group-code check, so an entry whose min was a
                // group code still goes through the numeric checks below.
                if (strValue[i].max.IndexOf("-") == 2)
                {
                    List<string> column = new List<string>();
                    List<string> value = new List<string>();
                    column.Add("parameter_group_code");
                    value.Add(strValue[i].max);
                    strValue[i].max = Convert.ToString(VFD_Database.findData(VFD_Database.Table.PARAMETERS, column, value).Rows[0][0]);
                    CastLevel = 3;
                }
                else
                {
                    // A leading "-", a negative number, forces the en-US parse.
                    if (strValue[i].min.IndexOf("-") == 0)
                    {
                        //no support
                        CastLevel = 2;
                    }
                    if (strValue[i].max.IndexOf("-") == 0)
                    {
                        CastLevel = 2;
                    }
                    else
                    {
                        double outValue;
                        // These checks use the current culture; a bound that fails to parse
                        // switches the level to en-US.
                        if (!double.TryParse(strValue[i].min, out outValue))
                        {
                            CastLevel = 2;
                        }
                        if (!double.TryParse(strValue[i].max, out outValue))
                        {
                            CastLevel = 2;
                        }
                    }
                }
            }
            // Only the first entry's min is checked; a comma there forces the current-culture
            // parse.
            if (strValue[0].min.IndexOf(",") > -1)
            {
                CastLevel = 3;
            }
            // CastLevel is still 0 only when no entry had hex, a tag, a group code or a leading
            // minus, and every bound parsed in the current culture.
            if (CastLevel == 0)
            {
                // A decimal point in any bound means the culture-fixed parse of level 2.
                if (strValue.Exists(v => v.min.IndexOf(".") > -1 || v.max.IndexOf(".") > -1))
                {
                    CastLevel = 2;
                }
                else
                {
                    CastLevel = 3;
                }
            }
            List<DoubleValue> dValue = new List<DoubleValue>();
            // Every pair is converted with the same level, so a single entry can change how all
            // the others are parsed.
            switch (CastLevel)
            {
                // Reads each bound as base-16 text.
                case 1:
                    for (int i = 0; i < strValue.Count; i++)
                    {
                        dValue.Add(new DoubleValue(Convert.ToInt32(strValue[i].min, 16), Convert.ToInt32(strValue[i].max, 16)));
                    }
                    break;
                // Culture-fixed parse, with "." as the decimal separator.
                case 2:
                    for (int i = 0; i < strValue.Count; i++)
                    {
                        dValue.Add(new DoubleValue(Convert.ToDouble(strValue[i].min, System.Globalization.CultureInfo.CreateSpecificCulture("en-US")), Convert.ToDouble(strValue[i].max, System.Globalization.CultureInfo.CreateSpecificCulture("en-US"))));
                    }
                    break;
                // Parses with the thread's current culture.
                case 3:
                    for (int i = 0; i < strValue.Count; i++)
                    {
                        dValue.Add(new DoubleValue(Convert.ToDouble(strValue[i].min), Convert.ToDouble(strValue[i].max)));
                    }
                    break;
            }

            return dValue;
        }

        /// <summary>
        /// Pairs one value with its tick count.
        /// </summary>
        public class TrendMonitorInfo
        {
            public double values;
            public long ticks;
            public TrendMonitorInfo(double values, long ticks)
            {
                this.values = values;
                this.ticks = ticks;
            }
        }
        /// <summary>
        /// Holds exactly the two keys HD and ND, which OptionValue selects between through
        /// ModeType.
        /// </summary>
        public class VFD_Current
        {
            public Dictionary<string, double> current;
            public VFD_Current(double HD, double ND)
            {
                current = new Dictionary<string, double>();
                current.Add("HD", HD);
                current.Add("ND", ND);
            }
        }
    }
}
