/*
 * Gives the rest of the program static SQL access to three SQLite files: USERDATA.db for saved
 * connections, signal profiles and sampled signals; VFD.db for the product and parameter catalogue
 * with its multilanguage strings; and BURNIN.db for burn-in registrations, settings, logs and
 * results. Methods build SQL text, some with SQLiteParameter values and many by string
 * concatenation. They pass it to VFD_SqliteCore.GetDataTable for reads or to
 * SQLiteInsertUpdateDelete for writes. Dispatchers switch on the Table enum or an int mode to
 * reach table helpers, and the delete helpers cascade from groups down to options and strings.
 * Catalogue queries read product and language ids from VFD_GlobalValue, so those must be set
 * before the call.
 */
#region

using System;
using System.Data;
using System.Collections.Generic;
using static NorsaVan.app.models.VFD_DataStructure;
using System.Data.SQLite;
using System.Text;

#endregion

namespace NorsaVan.app.models
{
    /// <summary>
    /// 資料庫操作指令類別
    /// </summary>
    internal class VFD_Database
    {

        #region 資料庫建立資料 C

        /// <summary>
        /// 將資料新增至資料庫之內
        /// </summary>
        /// <param name="DataTableName">資料表名稱</param>
        /// <param name="Data">資料</param>
        public static void createData(Table DataTableName, object Data)
        {
            // Each handled table casts Data to the list type it stores and inserts it element by
            // element. A list of the wrong type throws InvalidCastException at the cast, before
            // anything is written. Table values without a case, such as PRODUCTS or PARAMETERS,
            // fall through the switch and nothing is inserted.
            switch (DataTableName)
            {
                case Table.SIGNAL_VALUES:
                    List<SIGNAL> signalValues = (List<SIGNAL>)Data;
                    for (int i = 0; i < signalValues.Count; i++)
                    {
                        // The second argument is the whole list's Count, not the loop index: for a
                        // three-sample list, each of the three calls receives 3.
                        InsertSignalValues(signalValues[i], signalValues.Count);
                    }
                    break;
                case Table.TEMP_SIGNAL:
                    List<SIGNAL> tempSignals = (List<SIGNAL>)Data;
                    for (int i = 0; i < tempSignals.Count; i++)
                    {
                        // Samples land in tmp_signals, the buffer that getIntervalSignal later
                        // reads back by time range.
                        InsertTempSignal(tempSignals[i], tempSignals.Count);
                    }
                    break;
                case Table.CONNECTIONS:
                    List<CONNECTIONS> connections = (List<CONNECTIONS>)Data;
                    for (int i = 0; i < connections.Count; i++)
                    {
                        // Connections are written through bound parameters, so the saved name and
                        // the connection text reach the database exactly as given, whatever
                        // characters they contain.
                        InsertConnection(connections[i], connections.Count);
                    }
                    break;
            }
        }

        /// <summary>
        /// 插入連線資料
        /// </summary>
        /// <param name="iData">connection物件</param>
        private static void InsertConnection(object iData, int count)
        {
            // The direct cast throws InvalidCastException if iData is not a CONNECTIONS. The count
            // is passed on to SQLiteInsertUpdateDelete untouched.
            CONNECTIONS signal = (CONNECTIONS)iData;
            string commandText =
                "insert into connections (product_id,saved_name,connection_parameters,default_connection,created_at,updated_at) values (" +
                "@product_id,@saved_name,@connection_parameters,@default_connection,@created_at,@updated_at);";
            // ConnectionParameters supplies exactly the six @names this statement uses.
            // UpdateConnection reuses the same array, so a column added here needs a matching
            // parameter there as well.
            VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, count, "USERDATA.db", ConnectionParameters(signal));
        }

        /// <summary>
        /// 插入量測資料
        /// </summary>
        /// <param name="iData">signal物件</param>
        private static void InsertSignalValues(object iData, int count)
        {
         
            // The as cast turns any non-SIGNAL argument into null. That null then throws
            // NullReferenceException on the first field read below, rather than an
            // InvalidCastException here.
            SIGNAL signal = iData as SIGNAL;
            StringBuilder commandText = new System.Text.StringBuilder();
            // Eleven columns are filled in the listed order, each value written as quoted text
            // from its ToString. SIGNAL.datetime goes into the time column and SIGNAL.time into
            // time_real, so the interval queries that filter on time are comparing datetime
            // values.
            commandText.Append( 
                "insert into signal_values (connection_id,parameter_id,time,time_real,value,display_method,line_color,line_width,scaling,signal_profile_id,channel_id) values (" +
                    "'" + signal.connection_id + "',");
            commandText.Append(
                    "'" + signal.parameter_id + "',");
            commandText.Append(
                    "'" + signal.datetime + "',");
            commandText.Append(
                    "'" + signal.time + "',");
            commandText.Append(
                    "'" + signal.value + "',");
            commandText.Append(
                    "'" + signal.display_method + "',");
            commandText.Append(
                    "'" + signal.line_color + "',");
            commandText.Append(
                    "'" + signal.line_width + "',");
            commandText.Append(
                    "'" + signal.scaling + "',");
            commandText.Append(
                    "'" + signal.signal_profile_id + "',");
            commandText.Append(
                    "'" + signal.channel_id  + "');");
           
            // Unlike the other inserts, this one goes through SQLiteHSpeedInsertUpdateDelete with
            // no parameter array. saveTrendMonitorSignal calls VFD_SqliteCore.InitSQLSignal on the
            // same file before its run of calls to this method.
            VFD_SqliteCore.SQLiteHSpeedInsertUpdateDelete(commandText.ToString(), count, "USERDATA.db");
        }

        /// <summary>
        /// 插入緩衝量測資料
        /// </summary>
        /// <param name="iData">signal物件</param>
        public static void InsertTempSignal(object iData, int count)
        {
         
            // Uses the same column mapping as InsertSignalValues minus connection_id. The cast is
            // direct, so a wrong argument type throws InvalidCastException here rather than a null
            // reference later.
            SIGNAL signal = (SIGNAL)iData;
            string commandText = 
                "insert into tmp_signals (parameter_id,time,time_real,value,display_method,line_color,line_width,scaling,signal_profile_id,channel_id) values (" +
                    "'" + signal.parameter_id + "'," +
                    "'" + signal.datetime + "'," +
                    "'" + signal.time + "'," +
                    "'" + signal.value + "'," +
                    "'" + signal.display_method + "'," +
                    "'" + signal.line_color + "'," +
                    "'" + signal.line_width + "'," +
                    "'" + signal.scaling + "'," +
                    "'" + signal.signal_profile_id + "'," +
                    "'" + signal.channel_id  + "');";
                    // Goes through the ordinary SQLiteInsertUpdateDelete, one statement per
                    // sample.
                    VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText,count, "USERDATA.db");
        }

        /// <summary>
        /// 將參數資料表新增內容至資料庫
        /// </summary>
        /// <param name="iData">選擇的DataTable</param>
        public static void DBE_NewParamsTable(DataTable iData)
        {
            // A null table inserts nothing. For each row the parameter is inserted first, its new
            // id is read back, and then three name strings are attached under object_type
            // 'parameters'. DBE_NewProdParamTable later copies those strings, so this must run for
            // a parameter before its product rows are added.
            if (iData != null)
            {
                for (int j = 0; j < iData.Rows.Count; j++)
                {
                    // parameter_group_id goes through ToString and Convert.ToInt32, so an empty or
                    // non-numeric cell throws FormatException and stops the loop, leaving earlier
                    // rows already written. The other three cells are stored as quoted text.
                    string commandText = "insert into parameters (parameter_group_id,parameter_group_code,unit,addr_mapped) values (" +
                                        "'" + Convert.ToInt32(iData.Rows[j]["parameter_group_id"].ToString()) + "'," +
                                        "'" + iData.Rows[j]["parameter_group_code"].ToString() + "'," +
                                        "'" + iData.Rows[j]["unit"].ToString() + "'," +
                                        "'" + iData.Rows[j]["addr_mapped"].ToString() + "');";
                    VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "VFD.db");

                    //取得剛插入的參數ID
                    commandText = "SELECT * from parameters ";
                    // The new id is taken from the last row of an unordered SELECT * over the
                    // whole table, on the understanding that the row just inserted comes back
                    // last. The full table is re-read once for every input row.
                    DataTable dt = VFD_SqliteCore.GetDataTable(commandText, "VFD.db");
                    int last_index = dt.Rows.Count - 1;
                    int last_id = Convert.ToInt32(dt.Rows[last_index]["id"]);

                    //1033
                    commandText = "insert into multilanguage_strings (cid,object_type,object_id,string_value) values ( '1033','parameters'," +
                                    last_id + ",'" + iData.Rows[j]["1033"].ToString() + "');";
                    VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "VFD.db");

                    //1028
                    commandText = "insert into multilanguage_strings (cid,object_type,object_id,string_value) values ( '1028','parameters'," +
                                    last_id + ",'" + iData.Rows[j]["1028"].ToString() + "');";
                    VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "VFD.db");

                    //2052
                    commandText = "insert into multilanguage_strings (cid,object_type,object_id,string_value) values ( '2052','parameters'," +
                                    last_id + ",'" + iData.Rows[j]["2052"].ToString() + "');";
                    VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "VFD.db");
                }
            }
        }

        /// <summary>
        /// 將產品資料表新增內容至資料庫
        /// </summary>
        /// <param name="iData">選擇的DataTable</param>
        public static void DBE_NewProductTable(DataTable iData)
        {
            // Only product and product_series are written, both as quoted text. No id is read back
            // and no multilanguage strings are created, so DBE_deleteProductTable has no strings
            // to clean up for products.
            if (iData != null)
            {
                for (int j = 0; j < iData.Rows.Count; j++)
                {
                    string commandText = "insert into products (product,product_series) values ('" +
                                        iData.Rows[j]["product"].ToString() + "'," +
                                        "'" + iData.Rows[j]["product_series"].ToString() + "');";
                    VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "VFD.db");
                }
            }
        }

        /// <summary>
        /// 將參數群組資料表新增內容至資料庫
        /// </summary>
        /// <param name="iData">選擇的DataTable</param>
        public static void DBE_NewParamGroupsTable(DataTable iData)
        {
            if (iData != null)
            {
                for (int j = 0; j < iData.Rows.Count; j++)
                {
                    // group is bracketed because it is an SQL keyword. category_id and reserved
                    // are parsed to int and written unquoted, so a non-numeric cell throws
                    // FormatException before the statement runs.
                    string commandText = "insert into parameter_groups ([group],category_id,reserved) values ('" + iData.Rows[j]["group"].ToString() + "'," +
                                                    Convert.ToInt32(iData.Rows[j]["category_id"].ToString()) + "," +
                                                    Convert.ToInt32(iData.Rows[j]["reserved"].ToString()) + ");";
                    VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "VFD.db");

                    //取得剛插入的參數ID
                    commandText = "SELECT * from parameter_groups ";
                    // Uses the same last-row readback as DBE_NewParamsTable, here over
                    // parameter_groups, to learn the group id that the strings below hang on.
                    DataTable dt = VFD_SqliteCore.GetDataTable(commandText, "VFD.db");
                    int last_index = dt.Rows.Count - 1;
                    int last_id = Convert.ToInt32(dt.Rows[last_index]["id"]);

                    //1033
                    commandText = "insert into multilanguage_strings (cid,object_type,object_id,string_value) values ( '1033','parameter_groups'," +
                                    last_id + ",'" + iData.Rows[j]["1033"].ToString() + "');";
                    VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "VFD.db");

                    //1028
                    commandText = "insert into multilanguage_strings (cid,object_type,object_id,string_value) values ( '1028','parameter_groups'," +
                                    last_id + ",'" + iData.Rows[j]["1028"].ToString() + "');";
                    VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "VFD.db");

                    //2052
                    commandText = "insert into multilanguage_strings (cid,object_type,object_id,string_value) values ( '2052','parameter_groups'," +
                                    last_id + ",'" + iData.Rows[j]["2052"].ToString() + "');";
                    VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "VFD.db");
                }
            }
        }


        /// <summary>
        /// 將產品參數表新增內容至資料庫
        /// </summary>
        /// <param name="iData">選擇的DataTable</param>
        public static void DBE_NewProdParamTable(DataTable iData)
        {
            if (iData != null)
            {
                for (int j = 0; j < iData.Rows.Count; j++)
                {
                    // All three cells are parsed to int and written unquoted. The new row's id is
                    // not read back here, because the string copy below finds it itself.
                    string commandText = "insert into product_parameters (product_id,parameter_id,reserved) values (" +
                                        Convert.ToInt32(iData.Rows[j]["product_id"].ToString()) + "," +
                                        Convert.ToInt32(iData.Rows[j]["parameter_id"].ToString()) + "," +
                                        Convert.ToInt32(iData.Rows[j]["reserved"].ToString()) + ");";
                    VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "VFD.db");

                    // The names mode 1 stored under 'parameters' go to the new row, under the
                    // product key that every reader looks a parameter's name up by.
                    commandText = "insert into multilanguage_strings (cid,object_type,object_id,string_value) " +
                        "select ms.cid,'product_parameters',pp.id,ms.string_value from multilanguage_strings ms, product_parameters pp " +
                        "where pp.id = (select max(id) from product_parameters where product_id = @product_id and parameter_id = @parameter_id) " +
                        "and ms.object_type = 'parameters' and ms.object_id = @parameter_id;";
                    // The select joins every string row of the parameter, in any cid, to the
                    // single product_parameters row with the highest id for this product and
                    // parameter pair. A duplicated pair therefore gets copies on its newest row
                    // only. Example: parameter 12 with three strings and a new row id 40 yields
                    // three rows (cid, 'product_parameters', 40, text). A parameter without
                    // strings yields none.
                    VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "VFD.db",
                        new SQLiteParameter("@product_id", Convert.ToInt32(iData.Rows[j]["product_id"].ToString())),
                        new SQLiteParameter("@parameter_id", Convert.ToInt32(iData.Rows[j]["parameter_id"].ToString())));
                }
            }
        }

        /// <summary>
        /// 將參數選項表新增內容至資料庫
        /// </summary>
        /// <param name="iData">選擇的DataTable</param>
        public static void DBE_NewParamOptionsTable(DataTable iData)
        {
            
            if (iData != null)
            {
                for (int j = 0; j < iData.Rows.Count; j++)
                {
                    // product_parameter_id is parsed to int and written bare, and option_value as
                    // quoted text. The option id is then read back by the same last-row rule used
                    // for the other tables.
                    string commandText = "insert into parameter_options (product_parameter_id,option_value) values (" +
                       Convert.ToInt32(iData.Rows[j]["product_parameter_id"].ToString()) + "," +
                       "'" + iData.Rows[j]["option_value"].ToString() + "');";
                    VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "VFD.db");

                    //取得剛插入的ID
                    commandText = "SELECT * from parameter_options ";
                    DataTable dt = VFD_SqliteCore.GetDataTable(commandText, "VFD.db");
                    int last_index = dt.Rows.Count - 1;
                    int last_id = Convert.ToInt32(dt.Rows[last_index]["id"]);

                    //1033
                    commandText = "insert into multilanguage_strings (cid,object_type,object_id,string_value) values ( '1033','parameter_options'," +
                                    last_id + ",'" + iData.Rows[j]["1033"].ToString() + "');";
                    VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "VFD.db");

                    //1028
                    commandText = "insert into multilanguage_strings (cid,object_type,object_id,string_value) values ( '1028','parameter_options'," +
                                    last_id + ",'" + iData.Rows[j]["1028"].ToString() + "');";
                    VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "VFD.db");

                    //2052
                    commandText = "insert into multilanguage_strings (cid,object_type,object_id,string_value) values ( '2052','parameter_options'," +
                                    last_id + ",'" + iData.Rows[j]["2052"].ToString() + "');";
                    VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "VFD.db"); 


                }
            }
        }

        

        /// <summary>
        /// 依DataTable的列表將內容新增至資料庫
        /// </summary>
        /// <param name="iData">選擇的DataTable</param>
        public static void DBE_AddNewDBData(int mode, DataTable iData)
        {
            
            // Mode numbers are 1 parameters, 2 products, 3 parameter groups, 4 product parameters
            // and 5 parameter options; any other value does nothing. DBE_deleteDataTable uses the
            // same numbering. Mode 4 copies names that mode 1 stored, so for a new parameter mode
            // 1 has to run first or its product row gets no names.
            switch (mode)
            {
                case 1:
                    DBE_NewParamsTable(iData);
                    break;
                case 2:
                    DBE_NewProductTable(iData);
                    break;
                case 3:
                    DBE_NewParamGroupsTable(iData);
                    break;
                case 4:
                    DBE_NewProdParamTable(iData);
                    break;
                case 5:
                    DBE_NewParamOptionsTable(iData);
                    break;
            }
        }

        /// <summary>
        /// 具備老化測試註冊的資料表
        /// </summary>
        /// <param name="iData">參數集合</param>
        public static bool BURNIN_NewRegistDevTable(object iData)
        {
            // Registration is keyed by device_sn. The lookup runs before any branching, and only
            // the first matching id is used when a serial appears more than once.
            RegisteredDeviceModel _item = (RegisteredDeviceModel)iData;
            int _did;
            string commandText = "SELECT id from registered_devices where device_sn = '" + _item.device_sn + "'";
            DataTable dt = VFD_SqliteCore.GetDataTable(commandText, "BURNIN.db");



            if (iData != null)
            {
                // A null unregistered_at means a registration. An unknown serial gets a new row
                // and a known one has registered_at overwritten; both paths return true.
                if (_item.unregistered_at == null)
                {
                    // There is no row yet for this serial, so a fresh registration row is inserted
                    // with registered_at only.
                    if (dt.Rows.Count == 0)
                    {
                        //插入新的裝置資料
                        commandText = "insert into registered_devices (device_sn,registered_at) values ('" +
                                        _item.device_sn + "','" + _item.registered_at + "');";

                        VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "BURNIN.db");

                        return true;
                    }
                    else
                    {
                        _did = Convert.ToInt32(dt.Rows[0][0]);
                        commandText = "update  registered_devices set registered_at ='" + _item.registered_at + "' where id = " + _did + ";";
                        VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "BURNIN.db");
                        return true;
                    }
                }
                else
                {
                    // A non-null unregistered_at means an unregistration. An unknown serial
                    // changes nothing, and a known one gets unregistered_at stamped. Both paths
                    // return false, so true comes back only for registrations.
                    if (dt.Rows.Count == 0)
                    {
                        return false;
                    }
                    else
                    {
                        _did = Convert.ToInt32(dt.Rows[0][0]);
                        commandText = "update  registered_devices set unregistered_at ='" + _item.unregistered_at + "' where id = " + _did + ";";
                        VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "BURNIN.db");
                        return false;
                    }
                }                         
            }

            return false;
        }

        /// <summary>
        /// 具備老化測試設定項目的資料表
        /// </summary>
        /// <param name="_settingDict">參數集合</param>
        public static bool BURNIN_NewSettingTable(Dictionary<string,string> _settingDict)
        {
            // An empty dictionary returns false with no writes. Otherwise each key is upserted
            // into settings by name and true is returned.
            if (_settingDict.Count == 0)
            {
                return false;
            }

            string commandText;
            DataTable dt;

            foreach (KeyValuePair<string, string> _kp in _settingDict)
            {
                commandText = "SELECT id from settings where name = '" + _kp.Key + "'";
                dt = VFD_SqliteCore.GetDataTable(commandText, "BURNIN.db");

                if (dt.Rows.Count == 0)
                {
                    //插入新的裝置資料
                    DateTime _stime = DateTime.Now;
                    // Timestamps are written as text with a colon before a four-digit fraction of
                    // seconds. Each field is fixed width, so two values in this format compare in
                    // time order as plain strings.
                    string _sstr = _stime.ToString("yyyy-MM-dd HH:mm:ss:ffff");
                    commandText = "insert into settings (name,value,updated_at) values ('" +
                                    _kp.Key + "','" +  _kp.Value + "','" + _sstr + "');";

                    VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "BURNIN.db");
                }
                else
                {
                    // _sid only proves that the row exists. The update itself is keyed by name,
                    // which hits the same row as long as setting names are unique.
                    int _sid = Convert.ToInt32(dt.Rows[0][0]);
                    DateTime _stime = DateTime.Now;
                    string _sstr = _stime.ToString("yyyy-MM-dd HH:mm:ss:ffff");
                    commandText = "update settings set value = '" + _kp.Value + "',updated_at = '" + _sstr + "' where name = '" + _kp.Key + "';";
                    VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "BURNIN.db");
                }

            }

            return true;
        }

        /// <summary>
        /// 具備老化測試Log的資料表
        /// </summary>
        /// <param name="_settingDict">參數集合</param>
        public static bool BURNIN_NewLogsTable(Dictionary<string, string> _settingDict)
        {
            // The dictionary must hold device_sn, log_time and log_data, or the indexer throws
            // KeyNotFoundException. An unknown serial returns false without writing.
            if (_settingDict.Count == 0)
            {
                return false;
            }

            string commandText;
            DataTable dt;
            int _did;

            commandText = "SELECT id from registered_devices where device_sn = @device_sn";
            dt = VFD_SqliteCore.GetDataTable(commandText, "BURNIN.db", new SQLiteParameter("@device_sn", _settingDict["device_sn"]));

            if (dt.Rows.Count == 0)
            {
                return false;
            }

            _did = Convert.ToInt32(dt.Rows[0][0]);

            // The device id is a parsed int and is concatenated bare. Log time and data are bound
            // as parameters, so any text is stored exactly as given.
            commandText = "insert into burnin_logs (device_id,log_time,log_data) values (" +
                _did + ",@log_time,@log_data);";
            
            VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "BURNIN.db",
                new SQLiteParameter("@log_time", _settingDict["log_time"]), new SQLiteParameter("@log_data", _settingDict["log_data"]));

            return true;


        }

        /// <summary>
        /// 具備老化測試Result的資料表
        /// </summary>
        /// <param name="_settingDict">參數集合</param>
        public static bool BURNIN_NewResultsTable(Dictionary<string, string> _settingDict)
        {
            // Needs the keys device_sn, start_at, end_at, test_passed and last_fault. test_passed
            // must parse as an integer such as "1" or "0"; "true" throws FormatException. An
            // unknown serial returns false.
            if (_settingDict.Count == 0)
            {
                return false;
            }

            string commandText;
            DataTable dt;
            int _did, _burnin_id;

            commandText = "SELECT id from registered_devices where device_sn = '" + _settingDict["device_sn"] + "'";
            dt = VFD_SqliteCore.GetDataTable(commandText, "BURNIN.db");

            if (dt.Rows.Count == 0)
            {
                return false;
            }

            _did = Convert.ToInt32(dt.Rows[0][0]);

            commandText = "SELECT id from burnin_results where device_id = " + _did;
            // At most one result row per device is kept. If one exists, its first id is updated in
            // place; otherwise a new row is inserted. A rerun therefore overwrites the earlier
            // outcome.
            DataTable dt2 = VFD_SqliteCore.GetDataTable(commandText, "BURNIN.db");
            if (dt2.Rows.Count == 0)
            {
                commandText = "insert into burnin_results (device_id,start_at,end_at,test_passed,last_fault) values (" +
                    _did + ",'" + _settingDict["start_at"] + "','" + _settingDict["end_at"] + "'," +
                    Convert.ToInt32(_settingDict["test_passed"]) + ",'" + _settingDict["last_fault"] + "');";
            
                VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "BURNIN.db");
            }
            else
            {
                _burnin_id = Convert.ToInt32(dt2.Rows[0][0]);
                commandText = "update burnin_results set start_at = '" + _settingDict["start_at"] + 
                    "', end_at = '" + _settingDict["end_at"] + "', test_passed = " +
                Convert.ToInt32(_settingDict["test_passed"]) + ", last_fault = '" + _settingDict["last_fault"] + "' where id= " + _burnin_id + ";";

                VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "BURNIN.db");
            }

 
            return true;
        }

        #endregion 資料庫建立資料

        #region 資料庫修改資料 U

        /// <summary>
        /// Only CONNECTIONS is handled, and other tables are ignored. The string result is always
        /// null.
        /// </summary>
        public static string updateData(Table iDataTableName, object iData)
        {
            switch (iDataTableName)
            {
                case Table.CONNECTIONS:
                    UpdateConnection(iData);
                    break;

                default:
                    break;
            }
            return null;
        }

        private static void UpdateConnection(object iData)
        {
            CONNECTIONS connection = (CONNECTIONS)iData;

            // Rows are matched on default_connection rather than on an id or name. Each row
            // holding the same default_connection text is overwritten with this connection's
            // fields, so with the text True that is whichever row is currently marked as default.
            string commandText =
                "update connections set " +
                "[product_id] = @product_id," +
                "[connection_parameters] = @connection_parameters," +
                "[saved_name] = @saved_name," +
                "[created_at] = @created_at," +
                "[updated_at] = @updated_at where" +
                " [default_connection] = @default_connection;";
            VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "USERDATA.db", ConnectionParameters(connection));
        }

        /// <summary>
        /// A connection's fields as the statements' parameters, each stored as its text as before.
        /// </summary>
        private static SQLiteParameter[] ConnectionParameters(CONNECTIONS connection)
        {
            // product_id and default_connection are bound as their ToString text, and a bool true
            // becomes True, the text getDefaultConnection compares against. The other four fields
            // are bound as given.
            return new SQLiteParameter[] {
                new SQLiteParameter("@product_id", connection.product_id.ToString()),
                new SQLiteParameter("@saved_name", connection.saved_name),
                new SQLiteParameter("@connection_parameters", connection.connection_parameter),
                new SQLiteParameter("@default_connection", connection.default_connection.ToString()),
                new SQLiteParameter("@created_at", connection.created_at),
                new SQLiteParameter("@updated_at", connection.updated_at) };
        }

        private static void UpdateParameters(string ColumnName, string KeyWord,object iData)
        {
            PARAMETERS parameter = (PARAMETERS)iData;
        }

        /// <summary>
        /// 依DataTable的列表內容更新資料庫
        /// </summary>
        /// <param name="iData">選擇的DataTable</param>
        public static void DBE_UpdateVFD(DataTable iData)
        {
            // Each input row names a parameters id and its parameter_group_id. Each recognised
            // column is written by its own statement, and columns with other names are ignored.
            // Product and language come from VFD_GlobalValue.DB_Model_ID and DB_LCID, so those
            // must be set to the product and language being edited.
            string commandText = null;

            if (iData != null)
            {
                for (int j = 0; j < iData.Rows.Count; j++)
                {
                    // id and parameter_group_id are parsed from text. A DBNull cell gives an empty
                    // string, which throws FormatException and stops the update part way through.
                    int _id = Convert.ToInt32(iData.Rows[j]["id"].ToString());
                    int _did = Convert.ToInt32(VFD_GlobalValue.DB_Model_ID);
                    int _gid = Convert.ToInt32(iData.Rows[j]["parameter_group_id"].ToString());

                    for (int i = 0; i < iData.Columns.Count; i++)
                    {
                        switch (iData.Columns[i].ColumnName)
                        {
                            case "parameter_group_code":
                                // continue inside the switch moves on to the next column of the
                                // for loop. A DBNull cell therefore leaves the stored value as it
                                // was instead of writing an empty string.
                                if (iData.Rows[j]["parameter_group_code"] == DBNull.Value)
                                    continue;
                                commandText = "update  parameters set parameter_group_code ='" + iData.Rows[j]["parameter_group_code"].ToString()
                                              + "' where id = " + _id + ";";
                                VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "VFD.db");                               
                                break;
                            case "unit":
                                if (iData.Rows[j]["unit"] == DBNull.Value)
                                    continue;
                                commandText = "update  parameters set unit ='" + iData.Rows[j]["unit"].ToString()
                                              + "' where id = " + _id + ";";
                                VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "VFD.db");                               
                                break;
                            case "addr_mapped":
                                if (iData.Rows[j]["addr_mapped"] == DBNull.Value)
                                    continue;
                                commandText = "update  parameters set addr_mapped ='" + iData.Rows[j]["addr_mapped"].ToString()
                                              + "' where id = " + _id + ";";
                                VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "VFD.db");                               
                                break;
                            case "group_description":
                                if (iData.Rows[j]["group_description"] == DBNull.Value)
                                    continue;
                                // Group descriptions are the per-product ones. The subquery finds
                                // the product_parameter_groups row linking the edited product and
                                // this group, and only its string in DB_LCID changes. If no such
                                // link exists, the subquery is NULL and no row is updated.
                                commandText = "update  multilanguage_strings  set string_value ='" + iData.Rows[j]["group_description"].ToString() +
                                "' WHERE cid = '" + VFD_GlobalValue.DB_LCID + "'" +
                                "AND object_type = 'product_parameter_groups' " +
                                "AND object_id  = ( SELECT ppg.id FROM product_parameter_groups ppg WHERE ppg.product_id = " + _did + " AND ppg.parameter_groups_id = " + _gid + ");";
                                VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "VFD.db");
                                break;
                            case "category_description":
                                if (iData.Rows[j]["category_description"] == DBNull.Value)
                                    continue;
                                // The category is reached through the group's category_id. Editing
                                // it changes the text for every group and parameter in that
                                // category, across all products.
                                commandText = "update  multilanguage_strings  set string_value ='" + iData.Rows[j]["category_description"].ToString() +
                                "' WHERE cid = '" + VFD_GlobalValue.DB_LCID + "'" +
                                "AND object_type = 'parameter_categories' " +
                                "AND object_id  =  ( SELECT pg.category_id FROM parameter_groups pg WHERE pg.id = " + _gid +");";
                                VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "VFD.db");
                                break;
                            case "option_value":
                                if (iData.Rows[j]["option_value"] == DBNull.Value)
                                    continue;
                                // Option values are updated for the product_parameters row of this
                                // product and parameter. The product id is bound as @product_id
                                // while the parameter id is concatenated. Each option row under
                                // that product parameter receives the same value.
                                commandText = "update  parameter_options  set option_value ='" + iData.Rows[j]["option_value"].ToString() +
                                "' WHERE product_parameter_id = " +
                                "(SELECT pp.id FROM product_parameters pp WHERE pp.product_id = @product_id AND pp.parameter_id = " + _id + ");";
                                VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "VFD.db", new SQLiteParameter("@product_id", _did));
                                break;
                            case "option_description":
                                if (iData.Rows[j]["option_description"] == DBNull.Value)
                                    continue;
                                // Two nested subqueries go from product and parameter to
                                // product_parameters, then to parameter_options. When several
                                // options exist, the = comparison uses the first id the inner
                                // select returns, so only that option's description changes.
                                commandText = "update  multilanguage_strings  set string_value ='" + iData.Rows[j]["option_description"].ToString() +
                                "' WHERE cid = '" + VFD_GlobalValue.DB_LCID + "'" +
                                "AND object_type = 'parameter_options' " +
                                "AND object_id  =  ( SELECT po.id FROM parameter_options po WHERE po.product_parameter_id = " +
                                "(SELECT pp.id FROM product_parameters pp WHERE pp.product_id = @product_id AND pp.parameter_id = " + _id + "));";
                                VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "VFD.db", new SQLiteParameter("@product_id", _did));
                                break;
                            case "parameter_description":
                                if (iData.Rows[j]["parameter_description"] == DBNull.Value)
                                    continue;
                                // Parameter names are edited under the 'product_parameters' key,
                                // the copy DBE_NewProdParamTable makes. The name therefore changes
                                // for this product only, and the 'parameters' original stays as it
                                // was.
                                commandText = "update  multilanguage_strings  set string_value ='" + iData.Rows[j]["parameter_description"].ToString() +
                                "' WHERE cid = '" + VFD_GlobalValue.DB_LCID + "'" +
                                "AND object_type = 'product_parameters' " +
                                "AND object_id  =  ( SELECT pp.id FROM product_parameters pp WHERE pp.product_id = " + _did + " AND pp.parameter_id = " + _id + ");";
                                VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "VFD.db");
                                break;
                        }
                    }

 
                }
            }

          }


        #endregion 資料庫修改資料

        #region 資料庫讀取資料 R

        /// <summary>
        /// 依選取的欄位搜尋資料庫
        /// </summary>
        /// <param name="iDataTableName">資料表名稱</param>
        /// <param name="ColumnName">欄位名稱</param>
        /// <param name="KeyWord">搜尋條件</param>
        /// <returns>找尋到的資料</returns>
        public static DataTable findData(Table iDataTableName, List<string> ColumnName, List<string> KeyWord)
        {
            // ColumnName and KeyWord are parallel lists. Which elements are used, and whether
            // conditions are joined with and or or, depends on the helper. Tables without a
            // helper, PARAMETER_CATEGORIES and TEMP_SIGNAL among them, return null.
            DataTable temp = null;

            switch (iDataTableName)
            {
                case Table.CONNECTIONS:
                    temp = SelectConnection(ColumnName, KeyWord);
                    break;
                case Table.PRODUCTS:
                    temp = SelectProducts(ColumnName, KeyWord);
                    break;
                case Table.PARAMETERS:
                    temp = SelectParameters(ColumnName, KeyWord);
                    break;
                case Table.PARAMETER_GROUPS:
                    temp = SelectParameterGroups(ColumnName, KeyWord);
                    break;
                case Table.PARAMETER_OPTIONS:
                    temp = SelectParameterOption(ColumnName, KeyWord);
                    break;
                case Table.SIGNAL_PROFILE:
                    temp = SelectSignalProfile(ColumnName, KeyWord);
                    break;
                case Table.SIGNAL_VALUES:
                    temp = SelectSignalValue(ColumnName, KeyWord);
                    break;
                case Table.PARAMETER_CATEGORIES:
                    break;
                default:
                    break;
            }
            return temp;
        }

        /// <summary>
        /// 依選取的資料表搜尋資料庫
        /// </summary>
        /// <param name="iDataTableName">資料表名稱</param>
        /// <returns>找尋到的資料</returns>
        public static DataTable getAllData(Table iDataTableName)
        {
            string commandText;

            // Returns a whole table. connections and signal_profiles come from USERDATA.db and the
            // catalogue tables from VFD.db. PRODUCTS, SIGNAL_VALUES and TEMP_SIGNAL return null.
            switch (iDataTableName)
            {
                case Table.CONNECTIONS:
                    commandText = "select * from connections";
                    return VFD_SqliteCore.GetDataTable(commandText,"USERDATA.db");
                case Table.PARAMETERS:
                    commandText = "select * from parameters";
                    return VFD_SqliteCore.GetDataTable(commandText, "VFD.db");
                case Table.PARAMETER_CATEGORIES:
                    commandText = "select * from parameter_categories";
                    return VFD_SqliteCore.GetDataTable(commandText, "VFD.db");
                case Table.PARAMETER_GROUPS:
                    commandText = "select * from parameter_groups";
                    return VFD_SqliteCore.GetDataTable(commandText, "VFD.db");
                case Table.PARAMETER_OPTIONS:
                    commandText = "select * from parameter_options";
                    return VFD_SqliteCore.GetDataTable(commandText, "VFD.db");
                case Table.SIGNAL_PROFILE:
                    commandText = "select * from signal_profiles";
                    return VFD_SqliteCore.GetDataTable(commandText, "USERDATA.db");
                default:
                    return null;
            }
        }

        /// <summary>
        /// 依選取的資料表搜尋資料庫最後一筆資料
        /// </summary>
        /// <param name="iDataTableName">資料表名稱</param>
        /// <returns>找尋到的資料</returns>
        public static DataTable findLastData(Table iDataTableName)
        {
            string commandText;

            // The newest row is the one with max(id). On an empty table max gives NULL, nothing
            // equals NULL, and the query matches no rows.
            switch (iDataTableName)
            {
                case Table.CONNECTIONS:
                    commandText = "SELECT * FROM connections " +
                                    " where id = (select max(id) from connections) ";
                    return VFD_SqliteCore.GetDataTable(commandText, "USERDATA.db");
                case Table.PARAMETERS:
                    commandText = "SELECT * FROM parameters " +
                                    " where id = (select max(id) from parameters) ";
                    return VFD_SqliteCore.GetDataTable(commandText, "VFD.db");
                case Table.SIGNAL_VALUES:
                    commandText = "SELECT * FROM signal_values " +
                                    " where id = (select max(id) from signal_values) ";
                    return VFD_SqliteCore.GetDataTable(commandText, "USERDATA.db");
                default:
                    return null;
            }
        }

        /// <summary>
        /// 依條件查詢USERDATA[connection table]
        /// </summary>
        /// <param name="ColumnName">欄位名稱</param>
        /// <param name="KeyWord">搜尋文字</param>
        /// <returns>查詢結果</returns>
        private static DataTable SelectConnection(List<string> ColumnName, List<string> KeyWord)
        {
            // Conditions are ORed, with values bound as @keyword0, @keyword1 and so on, while
            // column names go in as text. For columns saved_name and id with keywords A and 3, the
            // where clause is saved_name=@keyword0 or id=@keyword1. KeyWord must be at least as
            // long as ColumnName. An empty ColumnName leaves where followed directly by the
            // semicolon.
            string condition = null;
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();

            for (int i = 0; i < ColumnName.Count; i++)
            {
                condition = condition + ColumnName[i] + "=@keyword" + i;
                parameters.Add(new SQLiteParameter("@keyword" + i, KeyWord[i]));
                if (i != ColumnName.Count - 1)
                {
                    condition = condition + " or ";
                }
            }

            string commandText = "select * from connections where " + condition + ";";
            return VFD_SqliteCore.GetDataTable(commandText, "USERDATA.db", parameters.ToArray());
        }

        /// <summary>
        /// 依條件查詢VFD[products table]
        /// </summary>
        /// <param name="ColumnName">欄位名稱</param>
        /// <param name="KeyWord">搜尋文字</param>
        /// <returns>查詢結果</returns>
        private static DataTable SelectProducts(List<string> ColumnName, List<string> KeyWord)
        {
            // Unlike SelectConnection, conditions are ANDed and each keyword is quoted into the
            // text, so all pairs must match at once.
            string condition = null;

            for (int i = 0; i < ColumnName.Count; i++)
            {
                condition = condition + ColumnName[i] + "='" + KeyWord[i] + "'";
                if (i != ColumnName.Count - 1)
                {
                    condition = condition + " and ";
                }
            }

            string commandText = "select * from products where " + condition + ";";
            return VFD_SqliteCore.GetDataTable(commandText, "VFD.db");
        }

        /// <summary>
        /// 依條件查詢VFD[parameters table]
        /// </summary>
        /// <param name="ColumnName">欄位名稱</param>
        /// <param name="KeyWord">搜尋文字</param>
        /// <returns>查詢結果</returns>
        private static DataTable SelectParameters(List<string> ColumnName, List<string> KeyWord)
        {
            // The joiner is chosen before any padding. It is and when there are fewer than two
            // columns or the first two columns are the same, and or when they differ.
            string condition = null;
            string and_or = " and ";

            if (ColumnName.Count > 1)
            {
                if (ColumnName[0] == ColumnName[1])
                    and_or = " and ";
                else
                    and_or = " or ";
            }

            // The shorter list is padded with copies of its own first element, which changes the
            // caller's lists. Columns [parameter_group_code] with keywords [U1, 01] become two
            // code conditions joined by and. Columns [a, b] with keyword [x] become a LIKE '%x%'
            // or b LIKE '%x%'.
            if (ColumnName.Count > KeyWord.Count)
            {
                for (int i = KeyWord.Count; i < ColumnName.Count; i++)
                    KeyWord.Add(KeyWord[0]);
            }

            if (KeyWord.Count > ColumnName.Count)
            {
                for (int i = ColumnName.Count; i < KeyWord.Count; i++)
                    ColumnName.Add(ColumnName[0]);
            }


            for (int i = 0; i < ColumnName.Count; i++)
            {
                // Each keyword is a substring match through LIKE with % on both sides, so it
                // matches anywhere in the column. SQLite's LIKE ignores ASCII letter case.
                condition = condition + ColumnName[i] + " LIKE '%" + KeyWord[i] + "%'";

                if (i != ColumnName.Count - 1)
                {
                    condition = condition + and_or;
                }
            }

            string commandText = "select * from parameters where " + condition + ";";
            return VFD_SqliteCore.GetDataTable(commandText, "VFD.db");
        }

        /// <summary>
        /// 依條件查詢USERDATA[parameter_groups table]
        /// </summary>
        /// <param name="ColumnName">欄位名稱</param>
        /// <param name="KeyWord">搜尋文字</param>
        /// <returns>查詢結果</returns>
        private static DataTable SelectParameterGroups(List<string> ColumnName, List<string> KeyWord)
        {
            // Only the first column and keyword are used. The column is bracketed so that a
            // keyword name such as group works, and the match is a substring LIKE.
            string commandText = "select * from parameter_groups where " + "[" + ColumnName[0] + "]" +
                                 " LIKE '%" + KeyWord[0] + "%';";

            return VFD_SqliteCore.GetDataTable(commandText, "VFD.db");
        }

        /// <summary>
        /// 依條件查詢USERDATA[parameter_options table]
        /// </summary>
        /// <param name="ColumnName">欄位名稱</param>
        /// <param name="KeyWord">搜尋文字</param>
        /// <returns>查詢結果</returns>
        private static DataTable SelectParameterOption(List<string> ColumnName, List<string> KeyWord)
        {
            // Same single-pair substring search as SelectParameterGroups, here over
            // parameter_options.
            string commandText = "select * from parameter_options where " + "[" + ColumnName[0] + "]" +
                                 " LIKE '%" + KeyWord[0] + "%';";

            return VFD_SqliteCore.GetDataTable(commandText, "VFD.db");
        }

        /// <summary>
        /// 依條件查詢USERDATA[signal_profile table]
        /// </summary>
        /// <param name="ColumnName">欄位名稱</param>
        /// <param name="KeyWord">搜尋文字</param>
        /// <returns>查詢結果</returns>
        private static DataTable SelectSignalProfile(List<string> ColumnName, List<string> KeyWord)
        {

            // Exact match on one column. The keyword is bound as a parameter, while the column
            // name is concatenated.
            string commandText = "select * from signal_profiles where " + ColumnName[0] + "=@keyword;";
            return VFD_SqliteCore.GetDataTable(commandText, "USERDATA.db", new SQLiteParameter("@keyword", KeyWord[0]));

        }

        /// <summary>
        /// 依條件查詢USERDATA[signal_values table]
        /// </summary>
        /// <param name="ColumnName">欄位名稱</param>
        /// <param name="KeyWord">搜尋文字</param>
        /// <returns>查詢結果</returns>
        private static DataTable SelectSignalValue(List<string> ColumnName, List<string> KeyWord)
        {

            // Exact match on the first pair only, with the keyword quoted into the text.
            string commandText = "select * from signal_values where " + ColumnName[0] + "='" + KeyWord[0] + "';";
            return VFD_SqliteCore.GetDataTable(commandText, "USERDATA.db");

        }

        #endregion 資料庫讀取資料

        #region 資料庫刪除資料 D

        /// <summary>
        /// 刪除資料表內容
        /// </summary>
        /// <param name="iDataTableName">資料表名稱</param>
        /// <param name="ColumnName">欄位名稱</param>
        /// <param name="KeyWord">搜尋文字</param>
        public static void deleteData(Table iDataTableName, List<string> ColumnName, string KeyWord)
        {
            string commandText;
            // Each case deletes from one table only and matches one fixed column: connections by
            // saved_name, signal_values by signal_profile_id, and signal_profiles by id. Removing
            // a saved profile together with its samples therefore takes a SIGNAL_VALUES call and a
            // SIGNAL_PROFILE call with the same id.
            switch (iDataTableName)
            {
                case Table.CONNECTIONS:
                    commandText = "delete from connections where saved_name = @saved_name;";
                    VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "USERDATA.db", new SQLiteParameter("@saved_name", KeyWord));
                    break;
                case Table.SIGNAL_VALUES:
                    commandText = "delete from signal_values where signal_profile_id = '" + KeyWord + "';";
                    VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "USERDATA.db");
                    break;
                case Table.SIGNAL_PROFILE:
                    commandText = "delete from signal_profiles where id = '" + KeyWord + "';";
                    VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "USERDATA.db");
                    break;
            }
        }

        /// <summary>
        /// 刪除參數資料表內容
        /// </summary>
        /// <param name="iData">選擇的DataTable</param>
        public static void DBE_deleteParamsTable(DataTable iData)
        {
            // Empty or null input does nothing. For each parameter, its product_parameters rows
            // are deleted first, which also removes their options and option names, and then the
            // parameter row goes. The parameters' own 'parameters' strings are deleted after the
            // loop, for all rows together.
            if (iData != null && iData.Rows.Count > 0)
            {
                for (int j = 0; j < iData.Rows.Count; j++)
                {
                    // Delete product_parameters table 
                    string commandText = "SELECT pp.* FROM  product_parameters pp WHERE pp.parameter_id = " +
                                    Convert.ToInt32(iData.Rows[j]["id"].ToString());
                    // A parameter with no product rows yields an empty table, which
                    // DBE_deleteProdParamTable skips.
                    DataTable dt = VFD_SqliteCore.GetDataTable(commandText, "VFD.db");
                    
                    DBE_deleteProdParamTable(dt);

                    // Delete parameters table 
                    commandText = "delete from parameters where id = " +
                       Convert.ToInt32(iData.Rows[j]["id"].ToString()) + ";";
                    VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "VFD.db");


                }

                // The strings are found by object_id taken from the input rows, so they can still
                // be deleted after the parameter rows themselves are gone.
                DBE_deleteMultiStringsTable(3, iData);
            }

            
        }

        /// <summary>
        /// 刪除產品表內容
        /// </summary>
        /// <param name="iData">選擇的DataTable</param>
        public static void DBE_deleteProductTable(DataTable iData)
        {
            // Follows the same order as for parameters: the product's product_parameters rows and
            // their options go first, then the product row. No multilanguage strings are deleted
            // for a product.
            if (iData != null && iData.Rows.Count > 0)
            {
                for (int j = 0; j < iData.Rows.Count; j++)
                {
                    // Delete product_parameters table 
                    string commandText = "SELECT pp.* FROM  product_parameters pp WHERE pp.product_id = " +
                                    Convert.ToInt32(iData.Rows[j]["id"].ToString());
                    DataTable dt = VFD_SqliteCore.GetDataTable(commandText, "VFD.db");

                    DBE_deleteProdParamTable(dt);

                    // Delete products table 
                    commandText = "delete from products where id = " +
                       Convert.ToInt32(iData.Rows[j]["id"].ToString()) + ";";
                    VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "VFD.db");
                }
            }
        }

        /// <summary>
        /// 刪除參數群組資料表內容
        /// </summary>
        /// <param name="iData">選擇的DataTable</param>
        public static void DBE_deleteParamGroupTable(DataTable iData)
        {
            // This is the deepest cascade. Each group's parameters go through
            // DBE_deleteParamsTable, which in turn clears their product rows, options and strings,
            // before the group row is deleted. The groups' own strings are removed last.
            if (iData != null && iData.Rows.Count > 0)
            {
                for (int j = 0; j < iData.Rows.Count; j++)
                {
                    // Delete parameters table
                    string commandText = "SELECT p.* FROM  parameters p WHERE p.parameter_group_id = " +
                                    Convert.ToInt32(iData.Rows[j]["id"].ToString());
                    DataTable dt = VFD_SqliteCore.GetDataTable(commandText, "VFD.db");                  
                    DBE_deleteParamsTable(dt);
                      
                    
                    // Delete parameter_groups table
                    commandText = "delete from parameter_groups where id = " +
                       Convert.ToInt32(iData.Rows[j]["id"].ToString()) + ";";
                    VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "VFD.db");
                }

                DBE_deleteMultiStringsTable(2, iData);
            }
        }

        /// <summary>
        /// 刪除產品參數表內容
        /// </summary>
        /// <param name="iData">選擇的DataTable</param>
        public static void DBE_deleteProdParamTable(DataTable iData)
        {
            if (iData != null && iData.Rows.Count > 0)
            {
                for (int j = 0; j < iData.Rows.Count; j++)
                {
                    // Delete parameter_options table  
                    string commandText = "SELECT po.* FROM  parameter_options po WHERE po.product_parameter_id = " +
                                    Convert.ToInt32(iData.Rows[j]["id"].ToString());
                    DataTable dt = VFD_SqliteCore.GetDataTable(commandText, "VFD.db");
                    // A product parameter's options, with their names, are deleted before the
                    // product parameter row itself. One with no options goes straight to its own
                    // delete.
                    if (dt != null && dt.Rows.Count > 0) 
                    {
                        DBE_deleteParamOptionsTable(dt);
                        
                    }


                    // Delete product_parameters table 
                    commandText = "delete from product_parameters where id = " +
                       Convert.ToInt32(iData.Rows[j]["id"].ToString()) + ";";
                    VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "VFD.db");
                }
            }
        }

        /// <summary>
        /// 刪除參數選項表內容
        /// </summary>
        /// <param name="iData">選擇的DataTable</param>
        public static void DBE_deleteParamOptionsTable(DataTable iData)
        {
            if (iData != null && iData.Rows.Count > 0)
            {
                // Option names are removed for all input rows first, by object_id, and then each
                // option row is deleted by id.
                DBE_deleteMultiStringsTable(1, iData);

                for (int j = 0; j < iData.Rows.Count; j++)
                {
                    // Delete parameter_options table 
                    string commandText = "delete from parameter_options where id = " +
                       Convert.ToInt32(iData.Rows[j]["id"].ToString()) + ";";
                    VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "VFD.db");
                }

                
            }
        }

        /// <summary>
        /// 刪除多國語系字串表內容
        /// </summary>
        /// <param name="iData">選擇的DataTable</param>
        private static void DBE_deleteMultiStringsTable(int mode, DataTable iData)
        {
            // mode picks the object_type: 1 parameter_options, 2 parameter_groups, 3 parameters;
            // other values delete nothing. Each input row's id is used as object_id. Each matching
            // string is looked up and then deleted by its own id, one statement per string, so an
            // option with three names costs one select and three deletes.
            string commandText = null;
            if (iData != null)
            {
                for (int j = 0; j < iData.Rows.Count; j++)
                {
                    DataTable dt;
                    int i;
                    switch (mode)
                    {
                        case 1://options
                            commandText = "SELECT ms.* FROM  multilanguage_strings ms WHERE ms.object_type = 'parameter_options' AND ms.object_id = " + 
                                Convert.ToInt32(iData.Rows[j]["id"].ToString());
                            dt = VFD_SqliteCore.GetDataTable(commandText, "VFD.db");
                            // A null result is skipped, and an empty result deletes nothing.
                            if (dt != null)
                            {
                                for (i = 0; i < dt.Rows.Count; i++)
                                {
                                    commandText = "delete from multilanguage_strings where id = " +
                                                        Convert.ToInt32(dt.Rows[i]["id"].ToString()) + ";";
                                    VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "VFD.db");
                                }
                            }
                            break;
                        case 2://group
                            commandText = "SELECT ms.* FROM  multilanguage_strings ms WHERE ms.object_type = 'parameter_groups' AND ms.object_id = " + 
                                Convert.ToInt32(iData.Rows[j]["id"].ToString());
                            dt = VFD_SqliteCore.GetDataTable(commandText, "VFD.db");
                            if (dt != null)
                            {
                                for (i = 0; i < dt.Rows.Count; i++)
                                {
                                    commandText = "delete from multilanguage_strings where id = " +
                                                        Convert.ToInt32(dt.Rows[i]["id"].ToString()) + ";";
                                    VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "VFD.db");
                                }
                            }
                            break;
                        case 3://params
                            commandText = "SELECT ms.* FROM  multilanguage_strings ms WHERE ms.object_type = 'parameters' AND ms.object_id = " + 
                                Convert.ToInt32(iData.Rows[j]["id"].ToString());
                            dt = VFD_SqliteCore.GetDataTable(commandText, "VFD.db");
                            if (dt != null)
                            {
                                for (i = 0; i < dt.Rows.Count; i++)
                                {
                                    commandText = "delete from multilanguage_strings where id = " +
                                                        Convert.ToInt32(dt.Rows[i]["id"].ToString()) + ";";
                                    VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "VFD.db");
                                }
                            }
                            break;
                    }

                }
            }

            
        }

        /// <summary>
        /// 依DataTable的列表內容刪除資料庫多餘資料
        /// </summary>
        /// <param name="iData">選擇的DataTable</param>
        public static void DBE_deleteDataTable(int mode, DataTable iData)
        {
            // Uses the same mode numbering as DBE_AddNewDBData. Each mode cascades downward only:
            // groups through parameters, product parameters and options. Nothing deletes upward,
            // so removing an option leaves its product parameter in place.
            switch (mode)
            {
                case 1:
                    DBE_deleteParamsTable(iData);
                    break;
                case 2:
                    DBE_deleteProductTable(iData);
                    break;
                case 3:
                    DBE_deleteParamGroupTable(iData);
                    break;
                case 4:
                    DBE_deleteProdParamTable(iData);
                    break;
                case 5:
                    DBE_deleteParamOptionsTable(iData);
                    break;
            }
        }

        #endregion 資料庫刪除資料

        #region 特定目的SQL函式

      

        /// <summary>
        /// 取得有被選中的趨勢圖參數
        /// </summary>
        /// <returns>有被選中的趨勢圖參數</returns>
        public static DataTable getTrendMonitorParameter()
        {
            // The inner query, shared with the other catalogue lookups below, keeps parameters
            // that have a non-reserved product_parameters row for VFD_GlobalValue.Model_ID. It
            // LEFT JOINs the group name, the group and category descriptions, each option with its
            // description, and the parameter name stored under 'product_parameters', all in
            // VFD_GlobalValue.LCID. A missing text comes back as NULL, and a parameter with
            // several options appears once per option. pg.'group' reads as a column because only
            // an identifier may follow pg.
            string commandText = "SELECT * FROM(" +
                               "SELECT " +
                               "p.* " +
                               ",pg.'group',ms.string_value group_description" +
                               ",pc.category_name,ms0.string_value category_description" +
                               ",po.product_parameter_id,po.option_value,ms1.string_value option_description " +
                               ",ms2.string_value parameter_description FROM " +
                                "parameters p " +
                                "LEFT JOIN parameter_groups pg ON pg.id = p.parameter_group_id " +
                                "LEFT JOIN product_parameter_groups ppg ON ppg.product_id = '" + VFD_GlobalValue.Model_ID +
                                "' AND ppg.parameter_groups_id = pg.id " +
                                "LEFT JOIN multilanguage_strings ms ON ms.cid = '" + VFD_GlobalValue.LCID +
                                "' AND ms.object_type = 'product_parameter_groups' AND ms.object_id = ppg.id " +
                                "LEFT JOIN parameter_categories pc ON pc.id = pg.category_id " +
                                "LEFT JOIN multilanguage_strings ms0 ON ms0.cid = '" + VFD_GlobalValue.LCID +
                                "' AND ms0.object_type = 'parameter_categories' AND ms0.object_id = pc.id " +
                                "LEFT JOIN product_parameters pp ON pp.parameter_id = p.id " +
                                "AND pp.product_id = '" + VFD_GlobalValue.Model_ID + "' " +
                                "LEFT JOIN parameter_options po ON po.product_parameter_id = pp.id " +
                                "LEFT JOIN multilanguage_strings ms1 ON ms1.cid = '" + VFD_GlobalValue.LCID +
                                "' AND ms1.object_type = 'parameter_options' AND ms1.object_id = po.id " +
                                "LEFT JOIN multilanguage_strings ms2 ON ms2.cid = '" + VFD_GlobalValue.LCID +
                                "' AND ms2.object_type = 'product_parameters' AND ms2.object_id = pp.id " +
                                "WHERE p.id IN " +
                                "( SELECT pp.parameter_id FROM product_parameters pp WHERE pp.product_id = '" + VFD_GlobalValue.Model_ID +
                                "' AND pp.reserved = 0  )" +
                                "ORDER BY p.parameter_group_id ASC" +
                                ")pp" +
                                " WHERE " +
                                "(pp.parameter_group_code LIKE 'U1%' " +
                                "OR pp.parameter_group_code = 'U3-06')" +                                
                                "AND pp.unit NOT IN ('NULL', '')";
            

            // The outer filter keeps codes beginning with U1, plus the single code U3-06, and only
            // when unit is neither the text NULL nor empty. A database NULL unit also drops out,
            // since NULL NOT IN (...) is not true.
            return VFD_SqliteCore.GetDataTable(commandText, "VFD.db");
        }

        /// <summary>
        /// 取得所有的參數
        /// </summary>
        /// <returns>所有的參數</returns>
        public static DataTable findAllParameter()
        {
            string commandText = "SELECT * FROM(" +
                               "SELECT " +
                               "p.* " +
                               ",pg.'group',ms.string_value group_description" +
                               ",pc.category_name,ms0.string_value category_description" +
                               ",po.product_parameter_id,po.option_value,ms1.string_value option_description " +
                               ",ms2.string_value parameter_description FROM " +
                                "parameters p " +
                                "LEFT JOIN parameter_groups pg ON pg.id = p.parameter_group_id " +
                                "LEFT JOIN product_parameter_groups ppg ON ppg.product_id = '" + VFD_GlobalValue.Model_ID +
                                "' AND ppg.parameter_groups_id = pg.id " +
                                "LEFT JOIN multilanguage_strings ms ON ms.cid = '" + VFD_GlobalValue.LCID +
                                "' AND ms.object_type = 'product_parameter_groups' AND ms.object_id = ppg.id " +
                                "LEFT JOIN parameter_categories pc ON pc.id = pg.category_id " +
                                "LEFT JOIN multilanguage_strings ms0 ON ms0.cid = '" + VFD_GlobalValue.LCID +
                                "' AND ms0.object_type = 'parameter_categories' AND ms0.object_id = pc.id " +
                                "LEFT JOIN product_parameters pp ON pp.parameter_id = p.id " +
                                "AND pp.product_id = '" + VFD_GlobalValue.Model_ID + "' " +
                                "LEFT JOIN parameter_options po ON po.product_parameter_id = pp.id " +
                                "LEFT JOIN multilanguage_strings ms1 ON ms1.cid = '" + VFD_GlobalValue.LCID +
                                "' AND ms1.object_type = 'parameter_options' AND ms1.object_id = po.id " +
                                "LEFT JOIN multilanguage_strings ms2 ON ms2.cid = '" + VFD_GlobalValue.LCID +
                                "' AND ms2.object_type = 'product_parameters' AND ms2.object_id = pp.id " +
                                "WHERE p.id IN " +
                                "( SELECT pp.parameter_id FROM product_parameters pp WHERE pp.product_id = '" + VFD_GlobalValue.Model_ID +
                                "' AND pp.reserved = 0  )" +
                                "ORDER BY p.parameter_group_id ASC" +
                                ")pp" +
                                " WHERE " +
                                " pp.parameter_group_id > 0 ";


            // Uses the same inner query. The outer filter drops rows whose parameter_group_id is
            // zero or below, or NULL.
            return VFD_SqliteCore.GetDataTable(commandText, "VFD.db");
        }

        /// <summary>
        /// 取得所有"可編輯"的參數
        /// </summary>
        /// <returns>所有代碼開始為"可編輯"的參數</returns>
        public static DataTable findEditParameter()
        {
            string commandText = "SELECT * FROM(" +
                               "SELECT " +
                               "p.* " +
                               ",pg.'group',ms.string_value group_description" +
                               ",pc.category_name,ms0.string_value category_description" +
                               ",po.product_parameter_id,po.option_value,ms1.string_value option_description " +
                               ",ms2.string_value parameter_description FROM " +
                                "parameters p " +
                                "LEFT JOIN parameter_groups pg ON pg.id = p.parameter_group_id " +
                                "LEFT JOIN product_parameter_groups ppg ON ppg.product_id = '" + VFD_GlobalValue.Model_ID +
                                "' AND ppg.parameter_groups_id = pg.id " +
                                "LEFT JOIN multilanguage_strings ms ON ms.cid = '" + VFD_GlobalValue.LCID +
                                "' AND ms.object_type = 'product_parameter_groups' AND ms.object_id = ppg.id " +
                                "LEFT JOIN parameter_categories pc ON pc.id = pg.category_id " +
                                "LEFT JOIN multilanguage_strings ms0 ON ms0.cid = '" + VFD_GlobalValue.LCID +
                                "' AND ms0.object_type = 'parameter_categories' AND ms0.object_id = pc.id " +
                                "LEFT JOIN product_parameters pp ON pp.parameter_id = p.id " +
                                "AND pp.product_id = '" + VFD_GlobalValue.Model_ID + "' " +
                                "LEFT JOIN parameter_options po ON po.product_parameter_id = pp.id " +
                                "LEFT JOIN multilanguage_strings ms1 ON ms1.cid = '" + VFD_GlobalValue.LCID +
                                "' AND ms1.object_type = 'parameter_options' AND ms1.object_id = po.id " +
                                "LEFT JOIN multilanguage_strings ms2 ON ms2.cid = '" + VFD_GlobalValue.LCID +
                                "' AND ms2.object_type = 'product_parameters' AND ms2.object_id = pp.id " +
                                "WHERE p.id IN " +
                                "( SELECT pp.parameter_id FROM product_parameters pp WHERE pp.product_id = '" + VFD_GlobalValue.Model_ID +
                                "' AND pp.reserved = 0  )" +
                                "ORDER BY p.parameter_group_id ASC" +
                                ")pp" +
                                " WHERE " +
                                " ( pp.parameter_group_id < 59" +
                                " OR pp.parameter_group_id > 63)";



            // The outer filter keeps group ids below 59 or above 63, so groups 59 through 63
            // inclusive are left out. Unlike findAllParameter, group 0 stays in, while NULL group
            // ids drop out.
            return VFD_SqliteCore.GetDataTable(commandText, "VFD.db");
        }

        /// <summary>
        /// 取得多國語系表內參數群組相關的內容
        /// </summary>
        /// <returns>取得多國語系表內參數群組相關的內容</returns>
        public static DataTable getGroupDescription()
        {
            string commandText = "SELECT * from multilanguage_strings where object_type = 'parameter_groups'";
            // Returns the group texts in every cid, keyed by an object_id equal to
            // parameter_groups.id. These are the strings DBE_NewParamGroupsTable writes, not the
            // per-product ones the detailed queries show.
            return VFD_SqliteCore.GetDataTable(commandText, "VFD.db");
        }

        /// <summary>
        /// 依自動調校組別搜尋參數
        /// </summary>
        /// <param name="TuneSet">參數代碼條件</param>
        /// <returns>找尋到的資料</returns>
        public static DataTable findAutoTuneParameter(string TuneSet)
        {
            string commandText = "SELECT * FROM(" +
                               "SELECT " +
                               "p.* " +
                               ",pg.'group',ms.string_value group_description" +
                               ",pc.category_name,ms0.string_value category_description" +
                               ",po.product_parameter_id,po.option_value,ms1.string_value option_description " +
                               ",ms2.string_value parameter_description FROM " +
                                "parameters p " +
                                "LEFT JOIN parameter_groups pg ON pg.id = p.parameter_group_id " +
                                "LEFT JOIN product_parameter_groups ppg ON ppg.product_id = '" + VFD_GlobalValue.Model_ID +
                                "' AND ppg.parameter_groups_id = pg.id " +
                                "LEFT JOIN multilanguage_strings ms ON ms.cid = '" + VFD_GlobalValue.LCID +
                                "' AND ms.object_type = 'product_parameter_groups' AND ms.object_id = ppg.id " +
                                "LEFT JOIN parameter_categories pc ON pc.id = pg.category_id " +
                                "LEFT JOIN multilanguage_strings ms0 ON ms0.cid = '" + VFD_GlobalValue.LCID +
                                "' AND ms0.object_type = 'parameter_categories' AND ms0.object_id = pc.id " +
                                "LEFT JOIN product_parameters pp ON pp.parameter_id = p.id " +
                                "AND pp.product_id = '" + VFD_GlobalValue.Model_ID + "' " +
                                "LEFT JOIN parameter_options po ON po.product_parameter_id = pp.id " +
                                "LEFT JOIN multilanguage_strings ms1 ON ms1.cid = '" + VFD_GlobalValue.LCID +
                                "' AND ms1.object_type = 'parameter_options' AND ms1.object_id = po.id " +
                                "LEFT JOIN multilanguage_strings ms2 ON ms2.cid = '" + VFD_GlobalValue.LCID +
                                "' AND ms2.object_type = 'product_parameters' AND ms2.object_id = pp.id " +
                                "WHERE p.id IN " +
                                "( SELECT pp.parameter_id FROM product_parameters pp WHERE pp.product_id = '" + VFD_GlobalValue.Model_ID +
                                "' AND pp.reserved = 0  )" +
                                "ORDER BY p.parameter_group_id ASC" +
                                ")pp" +
                                " WHERE " +
                                " pp.parameter_group_id > 0" +
                                " AND pp.parameter_group_code LIKE '%" + TuneSet + "%'";

            // TuneSet is matched as a substring of the code, so a TuneSet of AB keeps codes such
            // as AB-01 and XAB-2. Groups at zero or below are excluded as well.
            return VFD_SqliteCore.GetDataTable(commandText, "VFD.db");
        }

        /// <summary>
        /// 依指定的參數代碼搜尋參數
        /// </summary>
        /// <param name="parameter">參數代碼</param>
        /// <returns>找尋到的資料</returns>
        public static DataTable findSectionParameter(string[] parameter)
        {
            // Each code is wrapped in single quotes and joined with commas, so [A1-01, A1-02]
            // becomes 'A1-01','A1-02' inside in(). An empty array gives in(), which SQLite accepts
            // and which matches nothing.
            string[] quotedCodes = new string[parameter.Length];
            for (int i = 0; i < parameter.Length; i++)
            {
                quotedCodes[i] = "'" + parameter[i] + "'";
            }
            string codeList;
            codeList = string.Join(",", quotedCodes);


            string commandText = "SELECT * FROM(" +
                               "SELECT " +
                               "p.* " +
                               ",pg.'group',ms.string_value group_description" +
                               ",pc.category_name,ms0.string_value category_description" +
                               ",po.product_parameter_id,po.option_value,ms1.string_value option_description " +
                               ",ms2.string_value parameter_description FROM " +
                                "parameters p " +
                                "LEFT JOIN parameter_groups pg ON pg.id = p.parameter_group_id " +
                                "LEFT JOIN product_parameter_groups ppg ON ppg.product_id = '" + VFD_GlobalValue.Model_ID +
                                "' AND ppg.parameter_groups_id = pg.id " +
                                "LEFT JOIN multilanguage_strings ms ON ms.cid = '" + VFD_GlobalValue.LCID +
                                "' AND ms.object_type = 'product_parameter_groups' AND ms.object_id = ppg.id " +
                                "LEFT JOIN parameter_categories pc ON pc.id = pg.category_id " +
                                "LEFT JOIN multilanguage_strings ms0 ON ms0.cid = '" + VFD_GlobalValue.LCID +
                                "' AND ms0.object_type = 'parameter_categories' AND ms0.object_id = pc.id " +
                                "LEFT JOIN product_parameters pp ON pp.parameter_id = p.id " +
                                "AND pp.product_id = '" + VFD_GlobalValue.Model_ID + "' " +
                                "LEFT JOIN parameter_options po ON po.product_parameter_id = pp.id " +
                                "LEFT JOIN multilanguage_strings ms1 ON ms1.cid = '" + VFD_GlobalValue.LCID +
                                "' AND ms1.object_type = 'parameter_options' AND ms1.object_id = po.id " +
                                "LEFT JOIN multilanguage_strings ms2 ON ms2.cid = '" + VFD_GlobalValue.LCID +
                                "' AND ms2.object_type = 'product_parameters' AND ms2.object_id = pp.id " +
                                "WHERE p.id IN " +
                                "( SELECT pp.parameter_id FROM product_parameters pp WHERE pp.product_id = '" + VFD_GlobalValue.Model_ID +
                                "' AND pp.reserved = 0  )" +
                                "ORDER BY p.parameter_group_id ASC" +
                                ")pp" +
                                " WHERE " +
                                " pp.parameter_group_id > 0" +
                                " AND pp.parameter_group_code in("  + codeList + ")";

            return VFD_SqliteCore.GetDataTable(commandText, "VFD.db");
        }

     

        /// <summary>
        ///   取得該參數的選項值
        /// </summary>
        /// <param name="parameter">控制參數</param>       
        /// <returns>取得該參數的選項值</returns>
        public static string GetOptionValue(string parameter)
        {
               string commandText = "SELECT * FROM(" +
                               "SELECT " +
                               "p.* " +
                               ",pg.'group',ms.string_value group_description" +
                               ",pc.category_name,ms0.string_value category_description" +
                               ",po.product_parameter_id,po.option_value,ms1.string_value option_description " +
                               ",ms2.string_value parameter_description FROM " +
                                "parameters p " +
                                "LEFT JOIN parameter_groups pg ON pg.id = p.parameter_group_id " +
                                "LEFT JOIN product_parameter_groups ppg ON ppg.product_id = '" + VFD_GlobalValue.Model_ID +
                                "' AND ppg.parameter_groups_id = pg.id " +
                                "LEFT JOIN multilanguage_strings ms ON ms.cid = '" + VFD_GlobalValue.LCID +
                                "' AND ms.object_type = 'product_parameter_groups' AND ms.object_id = ppg.id " +
                                "LEFT JOIN parameter_categories pc ON pc.id = pg.category_id " +
                                "LEFT JOIN multilanguage_strings ms0 ON ms0.cid = '" + VFD_GlobalValue.LCID +
                                "' AND ms0.object_type = 'parameter_categories' AND ms0.object_id = pc.id " +
                                "LEFT JOIN product_parameters pp ON pp.parameter_id = p.id " +
                                "AND pp.product_id = '" + VFD_GlobalValue.Model_ID + "' " +
                                "LEFT JOIN parameter_options po ON po.product_parameter_id = pp.id " +
                                "LEFT JOIN multilanguage_strings ms1 ON ms1.cid = '" + VFD_GlobalValue.LCID +
                                "' AND ms1.object_type = 'parameter_options' AND ms1.object_id = po.id " +
                                "LEFT JOIN multilanguage_strings ms2 ON ms2.cid = '" + VFD_GlobalValue.LCID +
                                "' AND ms2.object_type = 'product_parameters' AND ms2.object_id = pp.id " +
                                "WHERE p.id IN " +
                                "( SELECT pp.parameter_id FROM product_parameters pp WHERE pp.product_id = '" + VFD_GlobalValue.Model_ID +
                                "' AND pp.reserved = 0  )" +
                                "ORDER BY p.parameter_group_id ASC" +
                                ")pp" +
                                " WHERE " +
                                " pp.parameter_group_code LIKE '%" + parameter + "%'";

            DataTable dt = VFD_SqliteCore.GetDataTable(commandText, "VFD.db");

            // The code is a substring match, so several parameters may hit and the first row
            // returned wins. For a parameter with several options, that row holds one option's
            // value. An empty result throws IndexOutOfRangeException, and a NULL option_value
            // becomes an empty string through Convert.ToString.
            return Convert.ToString(dt.Rows[0]["option_value"]);
                               
        }

        /// <summary>
        ///   取得該參數的選項描述
        /// </summary>
        /// <param name="parameter">控制參數</param>       
        /// <returns>取得該參數的選項描述</returns>
        public static string GetOptionDescription(string parameter)
        {
            string commandText = "SELECT * FROM(" +
                            "SELECT " +
                            "p.* " +
                            ",pg.'group',ms.string_value group_description" +
                            ",pc.category_name,ms0.string_value category_description" +
                            ",po.product_parameter_id,po.option_value,ms1.string_value option_description " +
                            ",ms2.string_value parameter_description FROM " +
                             "parameters p " +
                             "LEFT JOIN parameter_groups pg ON pg.id = p.parameter_group_id " +
                             "LEFT JOIN product_parameter_groups ppg ON ppg.product_id = '" + VFD_GlobalValue.Model_ID +
                             "' AND ppg.parameter_groups_id = pg.id " +
                             "LEFT JOIN multilanguage_strings ms ON ms.cid = '" + VFD_GlobalValue.LCID +
                             "' AND ms.object_type = 'product_parameter_groups' AND ms.object_id = ppg.id " +
                             "LEFT JOIN parameter_categories pc ON pc.id = pg.category_id " +
                             "LEFT JOIN multilanguage_strings ms0 ON ms0.cid = '" + VFD_GlobalValue.LCID +
                             "' AND ms0.object_type = 'parameter_categories' AND ms0.object_id = pc.id " +
                             "LEFT JOIN product_parameters pp ON pp.parameter_id = p.id " +
                             "AND pp.product_id = '" + VFD_GlobalValue.Model_ID + "' " +
                             "LEFT JOIN parameter_options po ON po.product_parameter_id = pp.id " +
                             "LEFT JOIN multilanguage_strings ms1 ON ms1.cid = '" + VFD_GlobalValue.LCID +
                             "' AND ms1.object_type = 'parameter_options' AND ms1.object_id = po.id " +
                             "LEFT JOIN multilanguage_strings ms2 ON ms2.cid = '" + VFD_GlobalValue.LCID +
                             "' AND ms2.object_type = 'product_parameters' AND ms2.object_id = pp.id " +
                             "WHERE p.id IN " +
                             "( SELECT pp.parameter_id FROM product_parameters pp WHERE pp.product_id = '" + VFD_GlobalValue.Model_ID +
                             "' AND pp.reserved = 0  )" +
                             "ORDER BY p.parameter_group_id ASC" +
                             ")pp" +
                             " WHERE " +
                             " pp.parameter_group_code LIKE '%" + parameter + "%'";

            DataTable dt = VFD_SqliteCore.GetDataTable(commandText, "VFD.db");

            // Mirrors GetOptionValue but returns the option description in VFD_GlobalValue.LCID,
            // with the same first-row and empty-result behaviour.
            return Convert.ToString(dt.Rows[0]["option_description"]);

        }


        //------------------------------------------
        //'Get the control mode ID
        //------------------------------------------
        public static string getControlID(string ControlMode)
        {
            // LIKE without % acts as a case-insensitive match for ASCII text, and any % or _
            // inside ControlMode works as a wildcard. The first id is returned as a string; no
            // match throws IndexOutOfRangeException.
            string commandText = "SELECT id from control_modes where control_mode_parameter_value LIKE '" + ControlMode + "'"; 
            DataTable dt = VFD_SqliteCore.GetDataTable(commandText, "VFD.db");

            return Convert.ToString(dt.Rows[0][0]);

        }

        //------------------------------------------
        //'Get the model ID
        //------------------------------------------
        public static string getModelID(string ModelID)
        {
            // Exact match on the product name. The first id comes back as text, and a name not
            // found in products throws IndexOutOfRangeException at Rows[0].
            string commandText = "SELECT id from products where product = '" + ModelID + "'";
            DataTable dt = VFD_SqliteCore.GetDataTable(commandText, "VFD.db");

            return Convert.ToString(dt.Rows[0][0]);

        }

        //------------------------------------------
        //'Get address mapped
        //------------------------------------------
        public static string getAddrMapped(string parameter_group_code)
        {
            string commandText = "SELECT addr_mapped from parameters where parameter_group_code = '" + parameter_group_code + "'";
            DataTable dt = VFD_SqliteCore.GetDataTable(commandText, "VFD.db");

            // The cell is cast straight to string, so a NULL addr_mapped throws
            // InvalidCastException. An unknown code throws IndexOutOfRangeException.
            return (string)dt.Rows[0][0];

        }

        //------------------------------------------
        //'Get Default Connection
        //'Return: Null or the Create Name
        //------------------------------------------
        public static string getDefaultConnection ()
        {
            // Compares default_connection with the text True, which is how ConnectionParameters
            // stores a bool true. It returns column index 3 of the first such row, so the result
            // depends on the column order of connections. With no default, null is returned.
            string commandText = "SELECT * From connections where default_connection = 'True'";
            DataTable dt = VFD_SqliteCore.GetDataTable(commandText, "USERDATA.db");

            if (dt.Rows.Count != 0)
                return (string)dt.Rows[0][3];

            return null;
        }

        //------------------------------------------
        //'Get the parameter ID
        //------------------------------------------
        public static int getParameterID(string parameter)
        {
            string commandText = "SELECT id from parameters where parameter_group_code = '" + parameter + "'";
            DataTable dt = VFD_SqliteCore.GetDataTable(commandText,"VFD.db");

            // Exact code match. The first id is returned, and an unknown code throws
            // IndexOutOfRangeException.
            return Convert.ToInt32(dt.Rows[0][0]);
        }

        //------------------------------------------
        //'Load the Signal in Time Interval
        //------------------------------------------
        public static DataTable getIntervalSignal(long t1, long t2)
        {
            // Both bounds are exclusive: a t1 of 100 and a t2 of 200 keep rows whose time lies
            // strictly between them, 101 to 199 for whole-number times. The time column holds what
            // InsertTempSignal took from SIGNAL.datetime.
            string commandText = "SELECT * From tmp_signals where time > " + System.Convert.ToString(t1) + " and time < " + System.Convert.ToString(t2);
            DataTable dt = VFD_SqliteCore.GetDataTable(commandText,"USERDATA.db");

            return dt;
        }

        //------------------------------------------
        //'Load the Signal in Time Interval
        //------------------------------------------
        public static DataTable loadIntervalSignal(long t1, long t2)
        {
            // Applies the same exclusive range to signal_values, across every saved profile at
            // once. The time column again holds the SIGNAL.datetime values written by
            // InsertSignalValues.
            string commandText = "SELECT * From signal_values where time > " + System.Convert.ToString(t1) + " and time < " + System.Convert.ToString(t2);
            DataTable dt = VFD_SqliteCore.GetDataTable(commandText, "USERDATA.db");

            return dt;
        }



        //------------------------------------------
        //'取得量測資料
        //------------------------------------------
        public static DataTable getSignalValues(string save_name)
        {
            string commandText = "SELECT id From signal_profiles where saved_name = @saved_name";
            DataTable dt = VFD_SqliteCore.GetDataTable(commandText, "USERDATA.db", new SQLiteParameter("@saved_name", save_name));

            // With no profile of that name, null is returned. With several, the first id the query
            // returns is used.
            if (dt.Rows.Count > 0)
            {
                int signal_profile_id = System.Convert.ToInt32(dt.Rows[0][0]);

                // The profile id is quoted into the filter as text, the same way
                // InsertSignalValues wrote it.
                commandText = "SELECT * From signal_values where signal_profile_id = '" + signal_profile_id + "'";
                return VFD_SqliteCore.GetDataTable(commandText, "USERDATA.db");
            }
            return null;
        }

        //'------------------------------------------
        //'Get the fault message
        //'------------------------------------------
        public static string getFaultMessage(int fault_id)
        {
            // An id of 0 returns No Error without touching the database. Otherwise the message is
            // the multilanguage string in VFD_GlobalValue.LCID, and the result is fault_code
            // followed by the text in parentheses, so code X with text Y gives X(Y). No matching
            // non-reserved row, or no text in that language, throws at Rows[0].
            if (fault_id == 0)
                return "No Error";
            string commandText = "SELECT fm.*, ms.string_value fault_message FROM fault_messages fm,multilanguage_strings ms WHERE fm.reserved = 0 AND fault_id = '" + fault_id +"'" +
                " AND ms.object_type = 'fault_messages' AND ms.object_id = fm.id AND ms.cid = '" + VFD_GlobalValue.LCID + "'";


            DataTable dt = VFD_SqliteCore.GetDataTable(commandText, "VFD.db");
            string temp = System.Convert.ToString(dt.Rows[0]["fault_code"]) + "(" + System.Convert.ToString(dt.Rows[0]["fault_message"]) + ")";

            return temp;

        }

        //'------------------------------------------
        //'Get the warning message
        //'------------------------------------------
        public static string getWarningMessage(int warning_id)
        {
            // Has the same zero shortcut as getFaultMessage, but only warning_code is returned,
            // with no language text joined in.
            if (warning_id == 0)
                return "No Error";

            string commandText = "SELECT wm.* From warning_messages wm WHERE wm.reserved = 0 AND warning_id = '" + warning_id + "' ";
            DataTable dt = VFD_SqliteCore.GetDataTable(commandText, "VFD.db");

                        
            string temp = System.Convert.ToString(dt.Rows[0]["warning_code"]);

            return temp;

        }

        //'------------------------------------------
        //'Save the SignalData into SQL database
        //'------------------------------------------
        public static void saveTrendMonitorSignal(List<SIGNAL> signalData , string save_name)
        {
            // Order matters. The profile row is created first, its id is read back, InitSQLSignal
            // runs on USERDATA.db, and only then are the samples inserted with that id. deleteData
            // with SIGNAL_VALUES and that id later finds them all.
            string commandText = "insert into signal_profiles (saved_name) values (@saved_name);";
            VFD_SqliteCore.SQLiteInsertUpdateDelete(commandText, 1, "USERDATA.db", new SQLiteParameter("@saved_name", save_name));
                
            // The newest profile of that name is the one just added.
            commandText = "SELECT id From signal_profiles where saved_name = @saved_name ORDER BY id DESC";
            DataTable dt = VFD_SqliteCore.GetDataTable(commandText, "USERDATA.db", new SQLiteParameter("@saved_name", save_name));

            // ORDER BY id DESC makes Rows[0] the highest id carrying this name, even when the same
            // name was saved before.
            int signal_profile_id = System.Convert.ToInt32(dt.Rows[0]["id"]);

            VFD_SqliteCore.InitSQLSignal("USERDATA.db");

            for (int i = 0; i < signalData.Count; i++)
            {
                 // The caller's SIGNAL objects are changed in place: each keeps the saved name,
                 // the profile id and connection_id 1 after the call.
                 signalData[i].saved_name = save_name;
                 signalData[i].signal_profile_id = signal_profile_id;
                 signalData[i].connection_id = 1;

                 // Each call receives the full list count, just as createData passes for
                 // SIGNAL_VALUES.
                 InsertSignalValues(signalData[i],signalData.Count);

            }
               
        }


        /// <summary>
        /// 取得資料庫編輯用的參數列表
        /// </summary>
        public static DataTable findDBEParameter()
        {
            // This is the editing variant of the detailed query. It has no outer filter subquery,
            // takes the product and most texts from DB_Model_ID and DB_LCID, keeps reserved
            // product parameters too, drops group ids at zero or below, and leaves out
            // product_parameter_id. DBE_UpdateVFD accepts the description and option columns this
            // query returns, such as group_description and option_value.
            string commandText = "SELECT " +
                               "p.* " +
                               ",pg.'group',ms.string_value group_description" +
                               ",pc.category_name,ms0.string_value category_description" +
                               ",po.option_value,ms1.string_value option_description " +
                               ",ms2.string_value parameter_description FROM " +
                                "parameters p " +
                                "LEFT JOIN parameter_groups pg ON pg.id = p.parameter_group_id " +
                                "LEFT JOIN product_parameter_groups ppg ON ppg.product_id = '" + VFD_GlobalValue.DB_Model_ID +
                                "' AND ppg.parameter_groups_id = pg.id " +
                                "LEFT JOIN multilanguage_strings ms ON ms.cid = '" + VFD_GlobalValue.DB_LCID +
                                "' AND ms.object_type = 'product_parameter_groups' AND ms.object_id = ppg.id " +
                                "LEFT JOIN parameter_categories pc ON pc.id = pg.category_id " +
                                "LEFT JOIN multilanguage_strings ms0 ON ms0.cid = '" + VFD_GlobalValue.DB_LCID +
                                "' AND ms0.object_type = 'parameter_categories' AND ms0.object_id = pc.id " +
                                "LEFT JOIN product_parameters pp ON pp.parameter_id = p.id " +
                                "AND pp.product_id = '" + VFD_GlobalValue.DB_Model_ID + "' " +
                                "LEFT JOIN parameter_options po ON po.product_parameter_id = pp.id " +
                                "LEFT JOIN multilanguage_strings ms1 ON ms1.cid = '" + VFD_GlobalValue.DB_LCID +
                                "' AND ms1.object_type = 'parameter_options' AND ms1.object_id = po.id " +
                                "LEFT JOIN multilanguage_strings ms2 ON ms2.cid = '" + VFD_GlobalValue.LCID +
                                "' AND ms2.object_type = 'product_parameters' AND ms2.object_id = pp.id " +
                                "WHERE p.parameter_group_id > 0 AND p.id IN " +
                                "( SELECT pp.parameter_id FROM product_parameters pp WHERE pp.product_id = '" + VFD_GlobalValue.DB_Model_ID +
                                "' )" +
                                "ORDER BY p.parameter_group_id ASC";

            return VFD_SqliteCore.GetDataTable(commandText, "VFD.db");

        }

        /// <summary>
        /// 依模式取得資料表內容
        /// <param name="mode">資料表代碼</param>
        /// </summary>
        public static DataTable DBE_getTableData(int mode)
        {
            // Modes 2 and 9 both return parameter_options. A mode outside 1 to 9 leaves
            // commandText null and passes it to GetDataTable as it is.
            string commandText = null;

            switch (mode)
            {
                case 1:
                    commandText = "SELECT * from products";
                    break;
                case 2:
                    commandText = "SELECT * from parameter_options ";
                    break;
                case 3:
                    commandText = "SELECT * from language_cids";
                    break;
                case 4:
                    commandText = "SELECT * from parameter_groups ";
                    break;
                case 5:
                    commandText = "SELECT * from parameter_categories ";
                    break;
                case 6:
                    commandText = "SELECT * from parameters ";
                    break;
                case 7:
                    commandText = "SELECT * from product_parameters ";
                    break;
                case 8:
                    commandText = "SELECT * from multilanguage_strings ";
                    break;
                case 9:
                    commandText = "SELECT * from parameter_options ";
                    break;
            }

            return VFD_SqliteCore.GetDataTable(commandText, "VFD.db");

        }

        /// <summary>
        /// 查詢老化測試設定
        /// <param name="_key">KEY</param>
        /// </summary>
        public static string BURNIN_FindSetting(string _key)
        {
            // Returns null when no setting has that name. Otherwise it returns the first value
            // cast to string, which is the text BURNIN_NewSettingTable stored.
            string commandText = "SELECT value from settings where name = '" + _key + "'";

            DataTable dt = VFD_SqliteCore.GetDataTable(commandText, "BURNIN.db");

            if (dt.Rows.Count == 0)
            {
                return null;
            }

            return (string)dt.Rows[0][0];

        }

        /// <summary>
        /// 取得老化測試結果
        /// </summary>
        public static DataTable BURNIN_getTableData(int mode)
        {
            string commandText = null;

            // Only mode 1 is mapped, to burnin_results. Any other mode leaves commandText null.
            switch (mode)
            {
                case 1:
                    commandText = "SELECT * from burnin_results";
                    break;

            }

            return VFD_SqliteCore.GetDataTable(commandText, "BURNIN.db");

        }

        /// <summary>
        /// 取得DEVICE ID / SN
        /// </summary>
        public static string BURNIN_getSN(int _devid)
        {
            string commandText;

            // Works the other way round from the serial lookups in the burn-in writers: a device
            // id, as stored in burnin_results, maps back to its serial. It returns null when no
            // row has that id.
            commandText = "SELECT device_sn from registered_devices where id = " + _devid;

            DataTable dt = VFD_SqliteCore.GetDataTable(commandText, "BURNIN.db");

            if (dt.Rows.Count == 0)
            {
                return null;
            }


            return (string)dt.Rows[0][0];
        }

        public static DataTable getHiddenParameters()
        {
            // Returns plain parameters columns, one row per non-reserved product_hidden_parameters
            // link for VFD_GlobalValue.Model_ID. No texts are joined in.
            string commandText = "SELECT p.* FROM parameters p, product_hidden_parameters php WHERE php.reserved = 0 AND php.parameter_id = p.id AND php.product_id = '" + VFD_GlobalValue.Model_ID + "' ";

            DataTable dt = VFD_SqliteCore.GetDataTable(commandText, "VFD.db");

            return dt;
        }

        #endregion 特定目的SQL函式
        /// <summary>
        /// Selects the table for createData, updateData, findData, getAllData, findLastData and
        /// deleteData. Each of these handles only some values and ignores the rest or returns null.
        /// TEMP_SIGNAL is handled only by createData.
        /// </summary>
        public enum Table
        {
            PRODUCTS, PARAMETERS, PARAMETER_CATEGORIES, PARAMETER_GROUPS, PARAMETER_OPTIONS, CONNECTIONS ,SIGNAL_VALUES ,SIGNAL_PROFILE
            , TEMP_SIGNAL // 用來保存監控時Realtime的數據
        }
    }
}
