/*
 * Connects a configuration screen to a drive and to the local connection database. It checks for a
 * saved default connection, connects through a serial port found by auto-detection or chosen by
 * hand, and reads drive identification into DriveInfo lists. It also saves, loads, lists and
 * deletes named connection settings stored as YAML. GetDriveOption or SaveConnectObj record the
 * chosen method and data in connect_method and connect_data, and SaveConnection later persists
 * them. The static conn_comport replaces the saved port when the default connection is reopened.
 * An Auto detection that finds a port calls the static callback, so SetConfigurationCallback must
 * run before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorsaVan.app.models;
using NorsaVan.app.views;
using static NorsaVan.app.models.VFD_DataStructure;

namespace NorsaVan.app.controllers
{
    class Configuration_API
    {
        /// <summary>
        /// Static, so every instance shares the callback most recently set through
        /// SetConfigurationCallback.
        /// </summary>
        static Configuration_Interface _UIinterface;
        VFD_Communication myCommunication = new VFD_Communication();
        /// <summary>
        /// Starts true and is changed by SetDefaultConnection. SaveConnection uses it to mark the
        /// saved row as default and to decide whether an existing default row is updated instead of
        /// a new row being added.
        /// </summary>
        bool SetDefaultFlag = true;
        /// <summary>
        /// Last chosen connection, written by GetDriveOption or SaveConnectObj and read by
        /// SaveConnection, which casts connect_data to ComPort when the method is ComPort.
        /// </summary>
        ConnectMethod connect_method;
        Object connect_data;

        /// <summary>
        /// Port name from the last detection or manual choice. When it is non-null,
        /// DefaultConnectionExist uses it in place of the port number stored in the saved default.
        /// </summary>
        public static String conn_comport;

        
        /// <summary>
        /// Returned as-is by DefaultConnectionExist while EnableSimulateMode is true, without
        /// scanning ports or reading the database.
        /// </summary>
        public ConnectStatus SimulateConnectionMode { get; set; }
        public bool EnableSimulateMode { get; set; }

        /// <summary>
        /// Initial method 
        /// </summary>
        public void Init()
        {
            EnableSimulateMode = false;
            SimulateConnectionMode = ConnectStatus.NoDefaultConnection;
        }

        public void SetConfigurationCallback(Configuration_Interface UIinterface)
        {
            _UIinterface = UIinterface;
        }

        /// <summary>
        /// Fixed candidate lists that GetDriveOption shows beside each value read from the drive.
        /// </summary>
        private List<string> GetDriveType()
        {
            List<string> driveType = new List<string>();
            driveType.Add("EVO series");
            return driveType;
        }

        private List<string> GetModele()
        {
            List<string> modele = new List<string>();
            modele.Add("EVO8000");
            modele.Add("EVO6000");
            return modele;
        }

        private List<string> GetSoftwareVersione()
        {
            List<string> soft = new List<string>();
            soft.Add("1.0");
            soft.Add("2.0");
            return soft;
        }

        /// <summary>
        /// Splits the option description on ":" and newline, dropping empty pieces, then rejoins
        /// consecutive pairs. For example, "0:Alpha\n2:Beta" gives tokens [0, Alpha, 2, Beta] and
        /// the entries "0:Alpha" and "2:Beta". With an odd token count the integer division drops
        /// the last token, so 5 tokens give 2 entries.
        /// </summary>
        private List<string> GetControlMethod()
        {
            String[] control_mode;
            List<string> Control_list = new List<string>();

            control_mode = VFD_Database.GetOptionDescription("A1-02").Split(new string[] { ":", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < control_mode.Length / 2; i++)
            {
                Control_list.Add(control_mode[i * 2] + ":" + control_mode[(i * 2) + 1]);
            }
            return Control_list;
        }
       
        /// <summary>
        /// Check the saved connection
        /// </summary>
        /// <returns></returns>
        public ConnectStatus DefaultConnectionExist()
        {
            // Simulation short-circuits the check before any hardware or database access, and it
            // leaves useKeyPad untouched.
            if (EnableSimulateMode)
                return SimulateConnectionMode;
            //This is for keypad type
            VFD_GlobalValue.useKeyPad = false;
            String[] ports = System.IO.Ports.SerialPort.GetPortNames();
            // With no serial ports at all, the result is ConnectError and the saved default is
            // never read.
            if (ports.Length == 0)
            {
                VFD_GlobalValue.useKeyPad = true;
                // no ComPort, Ethernet Port, Direct Connect port, then use keypad to control..
                return ConnectStatus.ConnectError;
            }

            String option = VFD_Database.getDefaultConnection();
            if (option != null)
            {
                // The stored YAML deserialises to a string array. Element 0 is the connection type
                // tag, and for ComPort elements 1 to 4 are the ComPort constructor arguments in
                // order.
                Object saveobj = VFD_DataStructure.DeYAML(option);
                String[] savedata = (String[])saveobj;

                // Because the status starts as ConnectError, the DirectConnect, Ethernet and
                // unknown tags all return ConnectError.
                ConnectStatus connStat = ConnectStatus.ConnectError;
                switch (savedata[0])
                {
                    case "ComPort":
                        ComPort savestru = new ComPort(savedata[1], savedata[2], savedata[3], savedata[4]);
                        if (conn_comport != null)
                        {
                            savestru.PortNumber = conn_comport;
                        }
                        connStat = myCommunication.manu_connect(ConnectMethod.ComPort, savestru);
                        break;
                    case "DirectConnect":
                        break;
                    case "Ethernet":
                        break;
                }
                // On a successful connection the model ID and control model are read from the
                // drive before the status is returned.
                if (connStat == ConnectStatus.ConnectSuccess)
                {
                    myCommunication.GetModelID();
                    myCommunication.GetCntrolmodel();
                }
                VFD_GlobalValue.useKeyPad = true;
                return connStat;
            }
            else
            {
                VFD_GlobalValue.useKeyPad = true;
                return ConnectStatus.NoDefaultConnection;
            }
        }

        /// <summary>
        /// Get the useable connection methods
        /// </summary>
        /// <returns>
        /// Method
        /// </returns>
        public List<Method> GetConnectionOption()
        {
            // Offers only the serial port entry, here with flag false; the auto-detect paths
            // report the same entry with true.
            List<Method> methodlist = new List<Method>();
            methodlist.Add(new Method("Com port",false));                
            return methodlist;
        }

        public bool CheckPortOpen()
        {
            return VFD_CommunicationCore.SPort.IsOpen;
        }

        public void SetPortOpen()
        {
            // The IsOpen guard is needed because SerialPort.Open throws InvalidOperationException
            // when the port is already open.
            if(!VFD_CommunicationCore.SPort.IsOpen)
            {
                VFD_CommunicationCore.SPort.Open();
            }
        }
        /// <summary>
        /// Get the drive information
        /// </summary>
        /// <param name="connectmethod"> Connection method</param>
        /// <param name="connectdata">Connection data, such as the com port setting</param>
        /// <returns>List of detected drive information</returns>
        public List<DriveInfo> GetDriveOption(ConnectMethod connectmethod, Object  connectdata= null)
        {
            // Connects by auto-detection or by explicit serial settings, then reads the four drive
            // identification values. It returns null when the shared serial port did not end up
            // open, and it disconnects after a successful read.
            ComPort autodetect;


            List<Method> methodlist;
            switch (connectmethod)
            {
                case ConnectMethod.Auto:

                    autodetect = new ComPort();
                    if (connectdata != null)
                    {
                        // When connectdata is given, only that port is probed; otherwise every
                        // serial port is tried and the first that connects is returned.
                        autodetect = myCommunication.auto_detect_OneComport(connectdata);
                    }
                    else
                    {
                        // By default, autodetect will detect all comport, replied with a comport that successfully connect.
                        autodetect = myCommunication.auto_detect_comport();
                    }



                    // Only a non-null detection reports to the UI and records the connection. On
                    // failure the state from earlier calls is left as it was, and the port check
                    // below decides the result.
                    if (autodetect != null)
                    {
                        methodlist = new List<Method>();
                        methodlist.Add(new Method("Com port", true));
                        _UIinterface.SetAutoDetectMethod(methodlist);
                        connect_method = ConnectMethod.ComPort;
                        connect_data = autodetect;
                        conn_comport = autodetect.PortNumber;
                    }

                    break;

                case ConnectMethod.ComPort:

                    connect_method = connectmethod;

                    // A null connectdata keeps the previous connect_data, so a repeat call
                    // reconnects with the last settings. The status from manu_connect is not used;
                    // success is judged by whether the port is open.
                    if (connectdata != null)
                    {
                        ComPort savedata = (ComPort)connectdata;
                        connect_data = savedata;
                        conn_comport = savedata.PortNumber;
                    }
                    Console.WriteLine("Manu_connect 2");
                    myCommunication.manu_connect(connectmethod, connect_data);
                    break;
                case ConnectMethod.DirectConnect:
                    break;
                case ConnectMethod.Ethernet:
                    break;
            }
            

            // Each DriveInfo pairs the value read from the drive with the candidate list offered
            // for it.
            if (VFD_CommunicationCore.SPort.IsOpen)
            {
                // Read required value from drive
                DriveInfo drivetype = new DriveInfo();
                drivetype.item = "Drive type";
                drivetype.DetectResult = myCommunication.GetDriveType();
                drivetype.DetectList = GetDriveType();

                DriveInfo model = new DriveInfo();
                model.item = "Model";
                model.DetectResult = myCommunication.GetModel();
                model.DetectList = GetModele();

                DriveInfo software = new DriveInfo();
                software.item = "Software version";
                software.DetectResult = myCommunication.GetSoftVersion();
                software.DetectList = GetSoftwareVersione();
                // The detected software version is appended so the list always contains it, even
                // when it matches one of the fixed entries.
                software.DetectList.Add(software.DetectResult);

                DriveInfo controlmode = new DriveInfo();
                controlmode.item = "Control model";
                controlmode.DetectResult = myCommunication.GetCntrolmodel();
                controlmode.DetectList = GetControlMethod();

                List<DriveInfo> di = new List<DriveInfo>();
                di.Add(drivetype);
                di.Add(model);
                di.Add(software);
                di.Add(controlmode);
                // The port is closed after reading, so later drive access must connect again.
                VFD_Communication.disconnect();
                return di;
            }
            else
            {
                return null;
            }

        }

        public String getDriveType()
        {
            return myCommunication.GetDriveType();
        }

        public String getModel()
        {
            return myCommunication.GetModel();
        }

        public String getSoftVersion()
        {
            return myCommunication.GetSoftVersion();
        }

        /// <summary>
        /// Save the connection parameter, should able to store one default connection.
        /// </summary>
        public void SaveConnection(String saved_name)
        {
            // Only the ComPort method writes anything; DirectConnect and Ethernet return without
            // saving.
            switch (connect_method)
            {
                case ConnectMethod.DirectConnect:
                    break;
                case ConnectMethod.Ethernet:
                    break;
                case ConnectMethod.ComPort:
                    ComPort comport = (ComPort)connect_data;
                    YAML_COMPORT yaml = new YAML_COMPORT(comport.PortType, comport.PortNumber, comport.BaudRate, comport.ExtraSetting);

                    List<CONNECTIONS> connections = new List<CONNECTIONS>();                  
                    // A single timestamp with four fractional-second digits is used as both
                    // creation and update time.
                    String time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:ffff");
                    CONNECTIONS conn = new CONNECTIONS(0, saved_name, yaml.yaml_obj, SetDefaultFlag, time, time);
                    connections.Add(conn);
				  // With the default flag set, an existing default row is updated with conn and
				  // otherwise created. Without the flag, a new row is always added.
				  if(SetDefaultFlag)
					{
					    if(VFD_Database.getDefaultConnection( ) != null)
						{
							//update
							VFD_Database.updateData(VFD_Database.Table.CONNECTIONS,conn);
						}
					    else
						{
							// create
							VFD_Database.createData(VFD_Database.Table.CONNECTIONS,connections);
						}						
					}
				  else{
					    VFD_Database.createData(VFD_Database.Table.CONNECTIONS, connections);
					}
                    break;
            }            
        }

        /// <summary>
        /// Records the same connection state as GetDriveOption, but it neither connects nor reads
        /// from the drive. Auto always probes every port and ignores connectdata.
        /// </summary>
        public void SaveConnectObj(ConnectMethod connectmethod, Object connectdata)
        {
            ComPort autodetect;

            List<Method> methodlist;
            switch (connectmethod)
            {
                case ConnectMethod.Auto:
                    autodetect = myCommunication.auto_detect_comport();
                    if (autodetect != null)
                    {
                        methodlist = new List<Method>();
                        methodlist.Add(new Method("Com port", true));
                        _UIinterface.SetAutoDetectMethod(methodlist);
                        connect_method = ConnectMethod.ComPort;
                        connect_data = autodetect;
                        conn_comport = autodetect.PortNumber;
                    }

                    break;

                case ConnectMethod.ComPort:
                    connect_method = connectmethod;

                    if (connectdata != null)
                    {
                        ComPort savedata = (ComPort)connectdata;
                        connect_data = savedata;
                        conn_comport = savedata.PortNumber;
                    }
                    break;
                case ConnectMethod.DirectConnect:
                    break;
                case ConnectMethod.Ethernet:
                    break;
            }

        }
        public ConnectionOption GetAvailbleConnection()
        {
            ComPort cp = new ComPort();
            // Port names are read fresh on each call, so the list reflects the ports present at
            // that moment.
            String[] ports = System.IO.Ports.SerialPort.GetPortNames();
            cp.PortNumber_List = new List<String>(ports);

            Ethernet e = new Ethernet();
            DirectConnect d = new DirectConnect();            
            ConnectionOption c = new ConnectionOption(d, e, cp);
            return c;
        }

        public void SetDefaultConnection(bool Default)
        {
            SetDefaultFlag = Default;
        }

        public List<String> GetConnectionSavedName()
        {
            List<String> ConnectionSavedName = new List<String>();
            var result = VFD_Database.getAllData(VFD_Database.Table.CONNECTIONS);

            foreach (System.Data.DataRow row in result.Rows)
            {
                // The "as String" cast yields null for a database null value, so such rows add a
                // null name.
                ConnectionSavedName.Add(row["saved_name"] as String);
                
            }

            return ConnectionSavedName;
        }

        public void ChangeDbPassword()
        {
            VFD_SqliteCore.SetDBPassword();
        }
        
        /// <summary>
        /// To avoid same saved_name, once this is to update or to load from database.
        /// </summary>
        /// <param name="saved_name"></param>
        /// <returns></returns>
        public ConnectionOption LoadConnectionSetting(String saved_name)
        {
            ComPort cp = null;
            Ethernet e = null;
            DirectConnect d = null;

            ConnectionOption c = null;

            List<String> searchField = new List<String> { "saved_name" };
            List<String> searchValue = new List<String> { saved_name };
            // The search matches on saved_name only. When several rows match, only the first is
            // used below.
            var result = VFD_Database.findData(VFD_Database.Table.CONNECTIONS, searchField, searchValue);

            if ((result == null) || (result.Rows.Count == 0))
            { 
                return null;
            }
            
            // The connection_parameters column uses the same YAML array layout as the default
            // connection read in DefaultConnectionExist.
            Object saveobj = VFD_DataStructure.DeYAML((String)result.Rows[0]["connection_parameters"]);

            String[] savedata = (String[])saveobj;

            switch (savedata[0])
            {
                case "ComPort":
                    cp = new ComPort(savedata[1],savedata[2],savedata[3],savedata[4]);
                    break;
                case "DirectConnect":
                    break;
                case "Ethernet":
                    break;
            }

            // For ComPort only cp is filled. For the other tags, all three members are null but a
            // ConnectionOption is still returned; only a missing row returns null.
            c = new ConnectionOption(d, e, cp);
            return c;
        }
        
        /// <summary>
        /// To avoid same saved_name, once this is to delete.
        /// </summary>
        /// <param name="saved_name"></param>
        public void DeleteConnectionSetting(String saved_name)
        {
            List<String> searchField = new List<String> { "saved_name" };            
            // Deletes every row whose saved_name equals the given name.
            VFD_Database.deleteData(VFD_Database.Table.CONNECTIONS, searchField, saved_name);
        }

        /// <summary>
        /// Close connection to drive, if any function is going to connect to drive, just simply 
        /// open connection.
        /// </summary>
        public void CloseConnection()
        {
            VFD_Communication.disconnect();
        }

        public bool CheckConnect()
        {
            return VFD_Communication.CheckConnect();
        }

        public bool Unique_connect()
        {
            return VFD_Communication.Unique_connect();
        }

        public void Unique_close()
        {
            VFD_Communication.Unique_close();
        }


    }
}
