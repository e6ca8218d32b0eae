/*
 * Bridges the parameter screens, the local parameter database and the drive link. GetParameter
 * reads rows from VFD_Database, reads live values from the drive through VFD_Communication, and
 * merges them into one cached DataTable per view type; the Search methods then only set row
 * filters on those caches. CheckWorkingValue and SaveParameter validate and write single values,
 * and report status through a UI callback that is shared by every instance. The offline block
 * copies the drive's whole parameter image into a local file, loads it back, appends per-parameter
 * sign and point records, and writes the image back to the drive in fixed 128-byte blocks.
 */
using NorsaVan.app.models;
using NorsaVan.app.views;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using System.Text.RegularExpressions;
using System.Linq;

namespace NorsaVan.app.controllers
{
    class Parameter_API
    {
        /*---------------MVC------------------*/
        VFD_Communication myCommunication = new VFD_Communication();//communication api

        VFD_DataStructure myDataBaseMethod = new VFD_DataStructure();
        /// <summary>
        /// One status object is reused for every report: callers overwrite its Progress and
        /// Information and then push it to _UIinterface, so the UI sees whichever message was set
        /// last.
        /// </summary>
        private VFD_DataStructure.Info ParameterInfo = new VFD_DataStructure.Info();

        private int progress;
        /// <summary>
        /// Static, so every Parameter_API instance reports to whichever UI was registered last
        /// through SetParameterCallback; until then any method that reports status throws
        /// NullReferenceException.
        /// </summary>
        private static Parameter_Interface _UIinterface = null;

        //MultiThread announce
        private readonly object _lock = new object();

        /// <summary>
        /// Caches of the last merged result per view type. InitialDataTable replaces them on each
        /// load, and the Search methods filter them without going back to the drive, so a search
        /// only finds rows after GetParameter has run for the same view type.
        /// </summary>
        private System.Data.DataTable ParameterOverView = new System.Data.DataTable();
        private System.Data.DataTable ParameterReadAll = new System.Data.DataTable();
        /// <summary>
        /// Built with a single "Parameter" column, which is the column
        /// GetParameterChangeHistoryList reads distinct values from.
        /// </summary>
        private System.Data.DataTable ParameterChangeHistory = new System.Data.DataTable() { Columns = { "Parameter" } };
        private System.Data.DataTable ParameterModified = new System.Data.DataTable();
        private System.Data.DataTable ParameterAutoTune = new System.Data.DataTable();

        //data info table group descriptions
        private DataTable ParameterGroupDescriptions;

        //data table name
        private List<string> ColumnName;

        //parameter codes of the selected group
        private List<string> codes;

        /// <summary>
        /// Performs no setup; the object becomes usable once InitColumn and SetParameterCallback
        /// have been called.
        /// </summary>
        public void Init()
        {
        }
        //取得參數列表
        public VFD_DataStructure.ParameterTable GetParameter(VFD_DataStructure.ParameterType parametertype, string Search_Keyword = null)
        {
            // Group descriptions are fetched from the database once per instance, on the first
            // call, and kept for later calls.
            if (ParameterGroupDescriptions == null)
            {
                initParameterGroupDescriptions();
            }

            //Update progress bar
            ParameterInfo.Progress = this.progress;
            //set infomation for information bar: loading
            ParameterInfo.Information = "Loading";
            // Reports "Loading" before the drive read starts, because the mapping below blocks on
            // the drive link and can take a while.
            _UIinterface.SetParameterInfo(ParameterInfo);

            // Each case rebuilds one cache table and wraps it together with the column names. The
            // inner Get methods return null when the drive read yields no cells, and that null is
            // passed through to the caller.
            VFD_DataStructure.ParameterTable ParameterList = null;

            //  1. What is the ParameterType
            switch (parametertype)
            {
                case VFD_DataStructure.ParameterType.OverView:
                    {
                        ParameterList = new VFD_DataStructure.ParameterTable(ColumnName, GetAllParameter(Search_Keyword));
                        break;
                    }
                case VFD_DataStructure.ParameterType.ReadAll:
                    {
                        ParameterList = new VFD_DataStructure.ParameterTable(ColumnName, GetEditParameter());
                        break;
                    }
                case VFD_DataStructure.ParameterType.Modify:
                    {
                        ParameterList = new VFD_DataStructure.ParameterTable(ColumnName, GetModifiedParameter());

                        break;
                    }
                case VFD_DataStructure.ParameterType.History:
                    {
                        ParameterList = new VFD_DataStructure.ParameterTable(ColumnName,GetHistoryParameter());
                        
                        break;
                    }
                case VFD_DataStructure.ParameterType.AutoTune:
                    {
                        ParameterList = new VFD_DataStructure.ParameterTable(ColumnName,GetAutoTuneParameter());
                        
                        break;
                    }
            }
            //is return data is null
            if (ParameterList.Data_Table == null)
            {
                // Null tells the caller that no table could be produced, for example when the
                // drive returned no data.
                return null;
            }
            else
            {
                return ParameterList;
            }
        }
        /// <summary>
        /// Must be called before GetParameter and before any search. InitialDataTable builds
        /// columns from this list, the merge adds six values per row, and the filters index entries
        /// 1, 2 and 4, so the list needs at least six names.
        /// </summary>
        public void InitColumn(List<string> ColumnName) {
            this.ColumnName = ColumnName;
        }
        /// <summary>
        /// Assigns a brand-new table through ref instead of clearing the old one. Anyone still
        /// holding the previous table keeps its old rows and filter, and every column is typed as
        /// string regardless of the values that will be stored.
        /// </summary>
        private void InitialDataTable(ref System.Data.DataTable datatable) { 
            //  clear out all data in table
            datatable = new DataTable();
            //  initial data Table
            for (int i = 0; i < ColumnName.Count; ++i)
            {
                datatable.Columns.Add(ColumnName[i], typeof(string));
            }
        }

        //escape a value used inside a quoted filter expression
        private static string EscapeFilterValue(string value)
        {
            // Doubles single quotes so the value cannot close the quoted literal in a RowFilter
            // expression, e.g. "A'1" becomes "A''1". Null is returned unchanged.
            return value == null ? value : value.Replace("'", "''");
        }

        /* communication Time */
        Thread ReadParTime;
        static DateTime startT;
        /// <summary>
        /// true starts a new background thread running CntTimethrd; false aborts the thread started
        /// by the previous true call.
        /// </summary>
        private void StartCntTime(bool action)
        {
            if (action == true)
            {
                ReadParTime = new Thread(new ThreadStart(CntTimethrd));
                ReadParTime.Start();
            }
            else
                ReadParTime.Abort();
        }
        /// <summary>
        /// Loops continuously with no sleep, comparing the current time against the static startT.
        /// </summary>
        private void CntTimethrd() {

            while (true)
            {
                // 500000000 ticks at 100 ns per tick is 50 seconds since startT. Once that is
                // exceeded, the thread prints a message and aborts itself.
                if ((DateTime.Now.Ticks - startT.Ticks) > 500000000)
                {
                    Console.WriteLine("------連線逾時-----");
                    ReadParTime.Abort();
                }
            }
        }
        /************ UI views algorithm *************/
        //  get all data from "parameter_groups" table
        private void initParameterGroupDescriptions()
        {
            // Loads the whole group description table in one call; GetParameter only triggers this
            // when the field is still null.
            ParameterGroupDescriptions = VFD_Database.getGroupDescription();
        }
        /// <summary>
        /// Reads live values for every row in Parameters and appends one display row per matched
        /// parameter to Table. It returns false only when the drive returned no cells at all.
        /// </summary>
        private bool MappingParameter(ref DataTable Parameters,ref DataTable Table) {
            lock (_lock)
            {
                // The lock keeps two merges from using the drive link and the shared cursor logic
                // at the same time. ReadAll receives the same table it is mapped against, so its
                // result order is expected to follow the row order.
                List<VFD_DataStructure.data_cell> myroengdata = myCommunication.ReadAll(Parameters);
                if (myroengdata.Count == 0)
                {
                    return false;
                }
                else
                {
                    //mapping between address and dta in database
                    int i = 0;
                    string tt_parameter_type = "";
                    // Rows and read cells are walked in step. The cursor i only advances when a
                    // row's code equals the current cell's No, so rows with no matching cell are
                    // skipped. Once the last cell has been consumed, the method returns
                    // immediately.
                    foreach (DataRow readrow in Parameters.Rows)
                    {
                        string date_code = Convert.ToString(readrow["parameter_group_code"]);
                        if (date_code.Equals(myroengdata[i].No))
                        {
                            //find data table "group_description"
                            int parameter_group_id = Convert.ToInt32(readrow["parameter_group_id"]);
                            var group_description = Convert.ToString(readrow["group"]) + " " + Convert.ToString(readrow["group_description"]);

                            //find data table "option_description"
                            var option_des = Convert.ToString(readrow["option_description"]).Split(new string[] { ":", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                            // The option text is a "value:label" list split on colons and
                            // newlines. For example "0:Off\n1:On" gives ["0","Off","1","On"];
                            // pairs are checked at even indexes, so a working value equal to "1"
                            // selects "On".
                            tt_parameter_type = "";
                            for (int op_id = 0; op_id < option_des.Length / 2; ++op_id)//find target and judge whether has data
                            {
                                if (option_des[op_id * 2].Equals(myroengdata[i].Working_value))
                                {
                                    tt_parameter_type = option_des[op_id * 2 + 1];
                                    break;
                                }
                            }//find target and judge whether has data
                            // With no options, or with no pair matching the working value, the
                            // option column stays empty.
                            if (option_des.Length == 0)
                                tt_parameter_type = "";
                            // Row layout is group text, code, description, working value, option
                            // text, default value. The target table therefore needs at least six
                            // columns, or DataRowCollection.Add throws.
                            Table.Rows.Add(new Object[] { group_description, Convert.ToString(readrow["parameter_group_code"]), Convert.ToString(readrow["parameter_description"]), myroengdata[i].Working_value, tt_parameter_type, myroengdata[i].Defaults });
                            // Stopping after the last cell prevents myroengdata[i] from being
                            // indexed past its end on later rows.
                            if (i < (myroengdata.Count - 1))
                                ++i;
                            else
                                return true;
                        }
                    }
                }

                return true;
            }
        }
        /// <summary>
        /// Same lockstep merge as MappingParameter, except that only parameters whose working value
        /// differs from their default are added. Matched rows still advance the cursor even when
        /// they are not added.
        /// </summary>
        private bool ChangHistoryParameter( ref DataTable Parameters,ref DataTable Table) {
            //first STEP, extract data from parameter table if "Working_value != Defaults"
            lock (_lock)
            {
                List<VFD_DataStructure.data_cell> myroengdata = myCommunication.ReadAll(Parameters);
                if (myroengdata.Count == 0)
                {
                    return false;
                }
                else
                {
                    //mapping between address and dta in database
                    int i = 0;
                    // As in MappingParameter, the option text is reset for every row.
                    string tt_parameter_type = "";
                    foreach (DataRow readrow in Parameters.Rows)
                    {
                        string date_code = Convert.ToString(readrow["parameter_group_code"]);
                        if (date_code.Equals(myroengdata[i].No))
                        {
                            //find data table "group_description"
                            int parameter_group_id = Convert.ToInt32(readrow["parameter_group_id"]);
                            var group_description = Convert.ToString(readrow["group"]) + " " + Convert.ToString(readrow["group_description"]);

                            //find data table "option_description"
                            var option_des = Convert.ToString(readrow["option_description"]).Split(new string[] { ":", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                            tt_parameter_type = "";
                            for (int op_id = 0; op_id < option_des.Length / 2; ++op_id)//find target and judge whether has data
                            {
                                if (option_des[op_id * 2].Equals(myroengdata[i].Working_value))
                                {
                                    tt_parameter_type = option_des[op_id * 2 + 1];
                                    break;
                                }
                            }//find target and judge whether has data
                            if (option_des.Length == 0)
                                tt_parameter_type = "";
                            // For example, a working value of 50 with a default of 60 is added,
                            // while equal values are skipped.
                            if (myroengdata[i].Working_value != myroengdata[i].Defaults)
                            {
                                //check again whether data is change or not
                                Table.Rows.Add(new Object[] { group_description, Convert.ToString(readrow["parameter_group_code"]), Convert.ToString(readrow["parameter_description"]), myroengdata[i].Working_value, tt_parameter_type, myroengdata[i].Defaults });
                            }

                            if (i < (myroengdata.Count - 1))
                                ++i;
                            else
                                return true;
                        }
                    }
                }

                return true;
            }
        }
        /****************** VFD_Database ********************/
        //Get table "parameters", return DataTable
        private DataTable GetAllParameter(string Search_Keyword = null)
        {
            // With a keyword, the full parameter table is filtered before any drive read, so only
            // matching parameters are requested from the drive. Without one, every parameter is
            // read.
            DataTable Table = null;
            if (Search_Keyword != null)
            {
                Table = VFD_Database.findAllParameter();
                DataView table_view = Table.DefaultView;
                // Matches the keyword anywhere in the code or the description. Only quotes are
                // escaped, so "A1" matches "A1-02" as well as any description that contains "A1".
                table_view.RowFilter = "parameter_group_code like '%" + EscapeFilterValue(Search_Keyword) + "%' or parameter_description like '%" + EscapeFilterValue(Search_Keyword) + "%'";
                Table = table_view.ToTable();
            }
            else {
                Table = VFD_Database.findAllParameter();
            }

            // The cache is rebuilt before the merge, so a failed read leaves an empty overview
            // table, and later overview searches return null.
            InitialDataTable(ref ParameterOverView);

            //mapping between address and dta in database
            bool IsSuccess = MappingParameter(ref Table, ref ParameterOverView);

            // A false result means the drive returned no cells; the caller gets null instead of
            // the empty table.
            if (!IsSuccess) {
                return null;
            }
            else {
                return ParameterOverView;
            }
        }
        /// <summary>
        /// These members pass their arguments straight through to the matching VFD_Database calls
        /// and return their results unchanged.
        /// </summary>
        public DataTable GetDBParameter() {
            return VFD_Database.findDBEParameter();
        }
        public DataTable DBE_getTableData(int mode)
        {
            return VFD_Database.DBE_getTableData(mode);
        }
        public void DBE_UpdateVFD(DataTable Table) {
            VFD_Database.DBE_UpdateVFD(Table);
        }
        public void DBE_AddNewDBData(int mode, DataTable Table) {
            VFD_Database.DBE_AddNewDBData(mode, Table);
        }
        public void DBE_deleteDataTable(int mode, DataTable Table) {
            VFD_Database.DBE_deleteDataTable(mode,Table);
        }

        public string getAddrMapped(string parameter_group_code) {
            return VFD_Database.getAddrMapped(parameter_group_code);
        }

        /// <summary>
        /// The burn-in members are also direct pass-throughs to VFD_Database and add no checks of
        /// their own.
        /// </summary>
        public bool BURNIN_NewRegistDevTable(object iData)
        {
            return VFD_Database.BURNIN_NewRegistDevTable(iData);
        }
        public bool BURNIN_NewSettingTable(Dictionary<string, string> _settingDict)
        {
            return VFD_Database.BURNIN_NewSettingTable(_settingDict);
        }
        public bool BURNIN_NewLogsTable(Dictionary<string, string> _settingDict)
        {
            return VFD_Database.BURNIN_NewLogsTable(_settingDict);
        }
        public bool BURNIN_NewResultsTable(Dictionary<string, string> _settingDict)
        {
            return VFD_Database.BURNIN_NewResultsTable(_settingDict);
        }
        public string BURNIN_FindSetting(string _key)
        {
            return VFD_Database.BURNIN_FindSetting(_key);
        }
        public DataTable BURNIN_getTableData(int mode)
        {
            return VFD_Database.BURNIN_getTableData(mode);
        }
        public string BURNIN_getSN(int _devid)
        {
            return VFD_Database.BURNIN_getSN(_devid);
        }

        public DataTable getHiddenParameters() {
            return VFD_Database.getHiddenParameters();
        }
        /// <summary>
        /// Reads one live value from the drive by its numeric parameter address, as used for A1-02
        /// in GetAutoTuneParameter.
        /// </summary>
        public double getWorkingValue(int parameter)
        {
            return myCommunication.getWorkingValue(parameter);
        }
        //取得故障碼
        public string getFaultMessage(int fault_id)
        {
            return VFD_Database.getFaultMessage(fault_id);
        }
        //取得警告碼
        public string getWarningMessage(int warning_id)
        {
            return VFD_Database.getWarningMessage(warning_id);
        }//GetParameter

#region 資料庫新增
        //get all data from table "parameters" which is editable.
        private DataTable GetEditParameter()
        {
            // Same flow as GetAllParameter, but the source rows are the editable parameters and
            // the result goes into the ReadAll cache.
            DataTable Table = VFD_Database.findEditParameter();
            InitialDataTable(ref ParameterReadAll);
            bool IsSuccess =  MappingParameter(ref Table,ref ParameterReadAll);
            if (!IsSuccess)
            {
                return null;
            }
            else {
                
                return ParameterReadAll;
            }
        }
        //get all data from db or VFD which is editable and modified, user have assigned which datas are modified.
        private DataTable GetModifiedParameter()
        {
            // Uses the editable parameter rows as well, but merges through ChangHistoryParameter,
            // so only parameters whose working value differs from the default end up in the Modify
            // cache.
            DataTable Table = VFD_Database.findEditParameter();
            InitialDataTable(ref ParameterModified);
            bool IsSuccess = ChangHistoryParameter(ref Table, ref ParameterModified);
            if (!IsSuccess)
            {
                return null;
            }
            else
            {

                return ParameterModified;
            }
        }
        //get auto-tune parameters  // read a1-02 for choosing d2 or d3
        public DataTable GetAutoTuneParameter()
        {
            //judge a1-02
            double a1_02 = myCommunication.getWorkingValue(Convert.ToInt32(VFD_Database.getAddrMapped("A1-02"), 16));

            // The mapped address of A1-02 is parsed as hexadecimal before being read from the
            // drive. A value up to 3 picks the D2 group and anything above 3 picks D3; a NaN fails
            // both comparisons and keeps D2.
            string autotune_group_code = "D2";  //d2
            if (a1_02 <= 3) autotune_group_code = "D2";
            if (a1_02 > 3) autotune_group_code = "D3";


            //get parameter from db
            DataTable Table = VFD_Database.findAutoTuneParameter(autotune_group_code);

            // The AutoTune cache is rebuilt only after the group choice, so it holds only the D2
            // or the D3 rows.
            InitialDataTable(ref ParameterAutoTune);
            bool IsSuccess = MappingParameter(ref Table, ref ParameterAutoTune);

            if (!IsSuccess)
            {
                return null;
            }
            else {
                return ParameterAutoTune;
            }
        }

        //get all data and sorted by time
        private DataTable GetHistoryParameter()
        {
            // Returns null in every case.
            return null;
        }
#endregion
        /// <summary>
        /// Returns the raw editable parameter rows from the database, with no drive read and no
        /// merge.
        /// </summary>
        public DataTable GetEditParameterList() {
            return VFD_Database.findEditParameter();
        }

        //Get Parameter Select list
        //get parameter groups(all(new A~Q), edited(old A~F and o,n,etc., A-U), modified)
        public List<string> GetParameterGroups(VFD_DataStructure.ParameterType parametertype)
        {
            // Returns the group list that the selector offers for each view. History and any other
            // type return null.
            switch (parametertype)
            {
                case VFD_DataStructure.ParameterType.OverView:
                    {
                        return GetAllGroups();
                    }
                case VFD_DataStructure.ParameterType.ReadAll:
                    {
                        return GetEditGroups();
                    }
                case VFD_DataStructure.ParameterType.Modify:
                    {
                        return GetModifiedGroups();
                    }
                case VFD_DataStructure.ParameterType.AutoTune:
                    {
                        return GetAutoTuneGroups();
                    }
                default:
                    {
                        return null;
                    }
            }
        }

        private List<string> GetAllGroups()
        {
            // Takes the second column of every category row as the group name.
            DataTable Table = VFD_Database.getAllData(VFD_Database.Table.PARAMETER_CATEGORIES);
            List<string> result = new List<string>();
            for (int i = 0; i < Table.Rows.Count; ++i)
            {
                result.Add(Convert.ToString(Table.Rows[i][1]));
            }
            return result;
        }

        private List<string> GetEditGroups()
        {
            // A fixed list in this order. It does not depend on the database or on the drive.
            List<string> result = new List<string>() { "A", "b", "C", "L", "D", "E", "P", "n", "o", "T", "F" };
            return result;
        }

        private List<string> GetModifiedGroups()
        {
            List<string> result = new List<string>() { "A", "b", "C", "L", "D", "E", "P", "n", "o", "T", "F" };
            return result;
        }
        private List<string> GetAutoTuneGroups() {
            List<string> result = new List<string>() { "D" };
            return result;
        }

        //Get Parameter Select list
        //get parameters under parameter group(eg. A)
        public List<string> GetParameterCodes(VFD_DataStructure.ParameterType parametertype, string parameter_group)
        {
            switch (parametertype)
            {
                case VFD_DataStructure.ParameterType.OverView:
                    {
                        return GetAllCodes(parameter_group);
                    }
                case VFD_DataStructure.ParameterType.ReadAll:
                    {
                        return GetEditCodes(parameter_group);
                    }
                case VFD_DataStructure.ParameterType.Modify:
                    {
                        return GetModifiedCodes(parameter_group);
                    }
                case VFD_DataStructure.ParameterType.AutoTune:
                    {
                        return GetAutoTuneCodes(parameter_group);
                    }
                default:
                    {
                        return null;
                    }
            }
        }  

        private List<string> GetAllCodes(string parameter_group)
        {
            // Each Get*Codes call replaces the shared codes field, so a list returned earlier is
            // not changed by a later call. The four variants run the same query for the exact
            // group value and take column 1 of each row.
            codes = new List<string>();
            DataTable Table = VFD_Database.findData(VFD_Database.Table.PARAMETERS, new List<string>() { "parameter_group_code" }, new List<string>() { parameter_group });
            for (int i = 0; i < Table.Rows.Count; ++i)
            {
                codes.Add(Convert.ToString(Table.Rows[i][1]));
            }
            return codes;
        }

        private List<string> GetEditCodes(string parameter_group)
        {
            codes = new List<string>();
            DataTable Table = VFD_Database.findData(VFD_Database.Table.PARAMETERS, new List<string>() { "parameter_group_code" }, new List<string>() { parameter_group });
            for (int i = 0; i < Table.Rows.Count; ++i)
            {
                codes.Add(Convert.ToString(Table.Rows[i][1]));
            }
            return codes;
        }

        private List<string> GetModifiedCodes(string parameter_group)
        {
            codes = new List<string>();
            DataTable Table = VFD_Database.findData(VFD_Database.Table.PARAMETERS, new List<string>() { "parameter_group_code" },new List<string>(){ parameter_group });
            for (int i = 0; i < Table.Rows.Count; ++i)
            {
                codes.Add(Convert.ToString(Table.Rows[i][1]));
            }
            return codes;
        }

        private List<string> GetAutoTuneCodes(string parameter_group)
        {
            codes = new List<string>();
            DataTable Table = VFD_Database.findData(VFD_Database.Table.PARAMETERS, new List<string>() { "parameter_group_code" },new List<string>(){ parameter_group });
            for (int i = 0; i < Table.Rows.Count; ++i)
            {
                codes.Add(Convert.ToString(Table.Rows[i][1]));
            }
            return codes;
        }

        //Search Parameter by group
        public DataTable SearchParameterGroups(VFD_DataStructure.ParameterType parametertype, string parameter_group)
        {

            // Dispatches to a filter on the cached table of the given view. History is not handled
            // here and returns null.
            switch (parametertype)
            {
                case VFD_DataStructure.ParameterType.OverView:
                    {
                        return SearchAllGroups(parameter_group);
                    }
                case VFD_DataStructure.ParameterType.ReadAll:
                    {
                        return SearchEditGroups(parameter_group);
                    }
                case VFD_DataStructure.ParameterType.Modify:
                    {
                        return SearchModifiedGroups(parameter_group);
                    }
                case VFD_DataStructure.ParameterType.AutoTune:
                    {
                        return SearchAutoTuneGroups(parameter_group);
                    }
                default:
                    {
                        return null;
                    }
            }
        }

        private DataTable SearchAllGroups(string parameter_group)
        {
            // The filter is set on DefaultView while the table itself is returned, so only
            // consumers that read through DefaultView see the reduced rows. An empty cache returns
            // null, for example before the first load.
            if (ParameterOverView.Rows.Count > 0)
            {
                ParameterOverView.DefaultView.RowFilter = (ColumnName[1] + " like '%" + EscapeFilterValue(parameter_group) + "%'");
                return ParameterOverView;
            }
            return null;    
        }

        private DataTable SearchEditGroups(string parameter_group)
        {
            if (ParameterReadAll.Rows.Count > 0)
            {
                ParameterReadAll.DefaultView.RowFilter = (ColumnName[1] + " like '%" + EscapeFilterValue(parameter_group) + "%'");
                return ParameterReadAll;
            }
            return null;
        }

        private DataTable SearchModifiedGroups(string parameter_group)
        {
            if (ParameterModified.Rows.Count > 0)
            {
                ParameterModified.DefaultView.RowFilter = (ColumnName[1] + " like '%" + EscapeFilterValue(parameter_group) + "%'");
                return ParameterModified;
            }
            return null;
        }

        private DataTable SearchAutoTuneGroups(string parameter_group)
        {
            if (ParameterAutoTune.Rows.Count > 0)
            {
                ParameterAutoTune.DefaultView.RowFilter = (ColumnName[1] + " like '%" + EscapeFilterValue(parameter_group) + "%'");
                return ParameterAutoTune;
            }
            return null;
        }
        
        //Search Parameter by code
        public DataTable SearchParameterCodes(VFD_DataStructure.ParameterType parametertype, string parameter_code)
        {

            // OverView goes to SearchAllGroups, which builds the same filter on the same cache
            // that SearchAllCodes does, so the result matches.
            switch (parametertype)
            {
                case VFD_DataStructure.ParameterType.OverView:
                    {
                        return SearchAllGroups(parameter_code);
                    }
                case VFD_DataStructure.ParameterType.ReadAll:
                    {
                        return SearchEditCodes(parameter_code);
                    }
                case VFD_DataStructure.ParameterType.Modify:
                    {
                        return SearchModifiedCodes(parameter_code);
                    }
                case VFD_DataStructure.ParameterType.AutoTune:
                    {
                        return SearchAutoTuneCodes(parameter_code);
                    }
                default:
                    {
                        return null;
                    }
            }
        }
        /// <summary>
        /// Same code-column LIKE filter as the group search. The pattern is wrapped in '%' on both
        /// sides, so "02" matches "A1-02" and "b1-02" alike.
        /// </summary>
        private DataTable SearchAllCodes(string parameter_code)
        {
            if (ParameterOverView.Rows.Count > 0)
            {
                ParameterOverView.DefaultView.RowFilter = (ColumnName[1] + " like '%" + EscapeFilterValue(parameter_code) + "%'");
                return ParameterOverView;
            }
            return null;
        }
        private DataTable SearchEditCodes(string parameter_code)
        {
            if (ParameterReadAll.Rows.Count > 0)
            {
                ParameterReadAll.DefaultView.RowFilter = (ColumnName[1] + " like '%" + EscapeFilterValue(parameter_code) + "%'");
                return ParameterReadAll;
            }
            return null;
        }
        private DataTable SearchModifiedCodes(string parameter_code)
        {
            if (ParameterModified.Rows.Count > 0)
            {
                ParameterModified.DefaultView.RowFilter = (ColumnName[1] + " like '%" + EscapeFilterValue(parameter_code) + "%'");
                return ParameterModified;
            }
            return null;
        }
        private DataTable SearchAutoTuneCodes(string parameter_code)
        {
            if (ParameterAutoTune.Rows.Count > 0)
            {
                ParameterAutoTune.DefaultView.RowFilter = (ColumnName[1] + " like '%" + EscapeFilterValue(parameter_code) + "%'");
                return ParameterAutoTune;
            }
            return null;
        }
        //Search Parameter by number or name
        public DataTable SearchParameter(VFD_DataStructure.ParameterType parametertype, string keyword)
        {

            // Free-text search over the cached table of the given view; unlisted types return
            // null.
            switch (parametertype)
            {
                case VFD_DataStructure.ParameterType.OverView:
                    {
                        return SearchAllParameter(keyword);
                    }
                case VFD_DataStructure.ParameterType.ReadAll:
                    {
                        return SearchEditParameter(keyword);
                    }
                case VFD_DataStructure.ParameterType.Modify:
                    {
                        return SearchModifiedParameter(keyword);
                    }
                case VFD_DataStructure.ParameterType.History:
                    {
                        return SearchChangeHistoryParameter(keyword);
                    }
                case VFD_DataStructure.ParameterType.AutoTune:
                    {
                        return SearchAutoTuneParameter(keyword);
                    }
                default:
                    {
                        return null;
                    }
            }
        }
        private DataTable SearchAllParameter(string keyword)
        {
            if (ParameterOverView.Rows.Count > 0)
            {
                // The keyword is escaped once and then used in three LIKE terms: code, description
                // and option text (ColumnName entries 1, 2 and 4).
                keyword = EscapeFilterValue(keyword);
                ParameterOverView.DefaultView.RowFilter = (ColumnName[1] + " like '%" + keyword + "%' or " + ColumnName[2] + " like '%" + keyword + "%' or " + ColumnName[4] + " like '%" + keyword + "%'");
                return ParameterOverView;
            }
            return null;
        }

        private DataTable SearchEditParameter(string keyword)
        {
            if (ParameterReadAll.Rows.Count > 0)
            {
                keyword = EscapeFilterValue(keyword);
                ParameterReadAll.DefaultView.RowFilter = (ColumnName[1] + " like '%" + keyword + "%' or " + ColumnName[2] + " like '%" + keyword + "%' or " + ColumnName[4] + " like '%" + keyword + "%'");
                return ParameterReadAll;
            }
            return null;
        }

        private DataTable SearchModifiedParameter(string keyword)
        {
            if (ParameterModified.Rows.Count > 0)
            {
                keyword = EscapeFilterValue(keyword);
                ParameterModified.DefaultView.RowFilter = (ColumnName[1] + " like '%" + keyword + "%' or " + ColumnName[2] + " like '%" + keyword + "%' or " + ColumnName[4] + " like '%" + keyword + "%'");
                return ParameterModified;
            }
            return null;
        }

        private DataTable SearchChangeHistoryParameter(string keyword)
        {
            if (ParameterChangeHistory.Rows.Count > 0)
            {
                keyword = EscapeFilterValue(keyword);
                ParameterChangeHistory.DefaultView.RowFilter = (ColumnName[1] + " like '%" + keyword + "%' or " + ColumnName[2] + " like '%" + keyword + "%' or " + ColumnName[4] + " like '%" + keyword + "%'");
                return ParameterChangeHistory;
            }
            return null;
        }

        private DataTable SearchAutoTuneParameter(string keyword)
        {
            if (ParameterAutoTune.Rows.Count > 0)
            {
                keyword = EscapeFilterValue(keyword);
                ParameterAutoTune.DefaultView.RowFilter = (ColumnName[1] + " like '%" + keyword + "%' or " + ColumnName[2] + " like '%" + keyword + "%' or " + ColumnName[4] + " like '%" + keyword + "%'");
                return ParameterAutoTune;
            }
            return null;
        }
        

        //check if parameter data is within the range
        public string CheckWorkingValue(string parameter, string value)
        {
            // Returns "Allow" when the value lies inside one of the parameter's allowed ranges,
            // otherwise "Error". Both outcomes are also reported to the UI, except that d1-01
            // reports nothing when it succeeds.
            double defaut_result = 0;
            string option_value;
            List<VFD_DataStructure.DoubleValue> Option_Value = new List<VFD_DataStructure.DoubleValue>();//store the option value(could be aother range which seperated by comma)
            double addr_tuning = 0;
            double addr_total_tuning = 0;

            //turn value into int
            if (parameter != "d1-01")
            {
                defaut_result = Convert.ToDouble(value);
            }
            // The option value is fetched for d1-01 too, even though d1-01 is later checked by a
            // pattern instead.
            option_value = VFD_Database.GetOptionValue(parameter);//get option_value from parameters
            //Make sure 0 ~ max point before entering  
            if ((parameter.Substring(0, 2).Equals("A2")) && Convert.ToInt32(parameter.Substring(3, 2)) < 32)
            {
                //find first word
                string first_addr = option_value.Substring(1, 2);
                // For A2 parameters numbered below 32 (e.g. "A2-05" gives 5), the option string
                // holds two references: two characters at positions 1–2 with an offset at
                // positions 4–5, and another pair at 11–12 and 14–15. The string must be at least
                // 16 characters long.
                int first_offset = Convert.ToInt32(option_value.Substring(4, 2));
                foreach (var address in VFD_GlobalValue.Parameter_encode)
                {
                    if ((address.Value.ToUpper()) == (first_addr.ToUpper()))
                    {
                        // The reference is resolved by case-insensitive lookup in Parameter_encode
                        // and turned into key*128+offset; key 3 with offset 10 gives 394. Without
                        // a match the bound stays 0.
                        addr_tuning = (address.Key) * 128 + first_offset;
                        break;
                    }
                }
                //find second word
                first_addr = option_value.Substring(11, 2);
                first_offset = Convert.ToInt32(option_value.Substring(14, 2));
                foreach (var address in VFD_GlobalValue.Parameter_encode)
                {
                    if ((address.Value.ToUpper()) == (first_addr.ToUpper()))
                    {
                        addr_total_tuning = (address.Key) * 128 + first_offset;
                        break;
                    }
                }
                // The two derived numbers form the only range for these A2 parameters, with the
                // first as min and the second as max.
                Option_Value.Add(new VFD_DataStructure.DoubleValue(addr_tuning, addr_total_tuning));
            }
            else if (parameter != "d1-01")
            {
                // Every other parameter takes its range list from the option string; there can be
                // several ranges.
                Option_Value = VFD_DataStructure.OptionValue(option_value);
            }
            if (parameter != "d1-01")
            {
                for (int i = 0; i < Option_Value.Count; ++i)
                {
                    // Both ends are inclusive. The first range that contains the value wins, e.g.
                    // 5 passes the range 0–5.
                    if (defaut_result >= Option_Value[i].min && defaut_result <= Option_Value[i].max)
                    {
                        ParameterInfo.Progress = this.progress;
                        ParameterInfo.Information = "operation_successful";
                        _UIinterface.SetParameterInfo(ParameterInfo);
                        return "Allow";
                    }
                }
            }
            else if (parameter == "d1-01") {
                // d1-01 accepts exactly one hexadecimal digit: "7" or "c" pass, while "10" and ""
                // fall through to the error path.
                if (Regex.IsMatch(value, "^[0-9]{1}$") || Regex.IsMatch(value, "^[A-Fa-f]{1}$"))
                {
                    return "Allow";
                }
            }
            // Reached when no range matched or when d1-01 failed its pattern.
            ParameterInfo.Progress = this.progress;
            ParameterInfo.Information = "sys_io_error";
            _UIinterface.SetParameterInfo(ParameterInfo);
            return "Error";
        }
        //save paramter to memory
        public string SaveParameter(List<VFD_DataStructure.ParameterCell> Parameter_Cells)
        {
            // Writes the cells in list order and stops at the first failure. Cells before it stay
            // written, and the status reflects only the last result.
            string result = "Success";

            for (int i = 0; i < Parameter_Cells.Count; i++)
            {
                //第二步，索引address     
                string addr = VFD_Database.getAddrMapped(Parameter_Cells[i].No);
                // The mapped address is expected to carry a two-character prefix followed by four
                // hex digits; "0x01A3", for example, becomes 419. This lookup and parse are
                // outside the try block, so their exceptions reach the caller.
                int intAddr = Convert.ToInt32(addr.Substring(2, 4), 16); //convert addr to num from HEX

                //第四步， 更改這一個位置的值
                int parameter = intAddr;
                try
                {
                    result = myCommunication.WriteParameter(parameter, Convert.ToDouble(Parameter_Cells[i].Working_value));
                    // An "Error" reply from the drive stops the loop, and no later cell is
                    // attempted.
                    if (result == "Error")
                        break;
                }
                catch (Exception)
                {
                     // Any exception from the conversion or the write is turned into an "Error"
                     // result instead of being propagated.
                     ParameterInfo.Progress = this.progress;
                     ParameterInfo.Information = "sys_io_error";
                     _UIinterface.SetParameterInfo(ParameterInfo);
                     result = "Error";
                     break;
                }
            }
            ParameterInfo.Progress = this.progress;
            // Reports success or sys_io_error based on the final result; after a caught exception
            // this repeats the status already sent.
            ParameterInfo.Information = result == "Error" ? "sys_io_error" : "operation_successful";
            _UIinterface.SetParameterInfo(ParameterInfo);
            return result;
        }
        //Get the sql data from display, call after finish readchanghistoryparameter
        public List<string> GetParameterChangeHistoryList() {
            // Takes distinct "Parameter" values through DefaultView, so any row filter currently
            // set on the history table limits the list.
            List<string> result = new List<string>();
            DataTable distinctParameterName = ParameterChangeHistory.DefaultView.ToTable(true, "Parameter");

            for (int i = 0; i < distinctParameterName.Rows.Count; ++i) {
                result.Add(distinctParameterName.Rows[i]["Parameter"].ToString());
            }
            return result;
            
        }

        //For showing appropriate information to the changed value
        public string ChangValueInformation(string parameter,string value) {
            // The value must parse as a double. It is then formatted back, so "1.0" is looked up
            // as "1" among the split option tokens.
            double defaut_result = Convert.ToDouble(value);
            string option_description = VFD_Database.GetOptionDescription(parameter);
            string[] starr = option_description.Split(new string[] { ":", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            // With "0:Off\n1:On" and value "1", the index is 2 and "On" is returned. When no token
            // matches, or the match is the last token, the whole description is returned.
            int index = Array.IndexOf(starr,defaut_result.ToString());
            if (index == -1 || starr.Length == index+1)
            {
                return option_description;
            }
            else {
                return starr[index + 1];
            }
        }



        //----VFD source code for offline ----//
        //step2:read all VFD parameters

        //read all vfd parameters from vfd.
        public List<Byte> ReadVFDSetting(UInt16 m_address)
        {
            // Sends one block-read request and expects a 148-byte reply from the drive. The
            // request is two zero bytes, then the address in big-endian, then the item number in
            // big-endian, then 0x80.
            UInt16 m_item = 0x01;       //  component number
            int resLen = 148;           //  resource length

            List<Byte> m_data = new List<Byte>();

            // The function and request codes live in shared global state and are set before
            // Unique_Command runs, so they must not be changed by another request in between.
            VFD_GlobalValue.Function_Code = 0x66;
            VFD_GlobalValue.Request_Code = 0x00;

            //  組合欲傳送Vector
            m_data.Add(0);
            // Address 0x0180, for example, is sent as 0x01 followed by 0x80.
            m_data.Add(0);
            m_data.Add((byte)(m_address >> 8));
            m_data.Add((byte)(m_address & 0x00FF));
            m_data.Add((byte)(m_item >> 8));
            m_data.Add((byte)(m_item & 0x00FF));

            m_data.Add(0x80);
            return (myCommunication.Unique_Command(m_data, resLen));
        }
        //step3:transform vfd data to ui or csv
        public List<VFD_DataStructure.VFDParamList> GetVFDSetting(bool m_file, Dictionary<string, int> param_pos = null)
        {
            // Reads the whole parameter image block by block and decodes it into a list. When
            // m_file is true, it also writes the image to vfd-parameter.csv as a 7-byte model
            // header followed by 128 raw bytes per block.
            string file_name = "vfd-parameter.csv";
            int data_type = 0;
            int total_data = 0;
            int times = 0;
            ushort addr_offset = 0x0000;
            int count_transform = 0;
            Byte[] m_rread_data_ver;
            List<VFD_DataStructure.VFDParamList> param_list = new List<VFD_DataStructure.VFDParamList>();
            //  initial file
            if (m_file == true)
            {
                FileStream _fileStream;
                if (File.Exists(file_name))
                {
                    // The file is emptied first. The header write further down opens it in Append
                    // mode and seeks to 0, which works here because the file is already empty.
                    _fileStream = File.Open(file_name, FileMode.OpenOrCreate, FileAccess.Write);
                    _fileStream.Seek(0, SeekOrigin.Begin);
                    _fileStream.SetLength(0);                   // first of all, clean every things in the file
                    _fileStream.Close();
                }
                else
                {
                    _fileStream = File.Open(file_name, FileMode.OpenOrCreate, FileAccess.Write);
                    _fileStream.Close();
                }
            }

            //  generate dictionary for transform
            Dictionary<int, string> vfd_dict = new Dictionary<int, string>();
            // The first seven characters of the model string choose the parameter name table and
            // the block count, which is 1024/64 = 16 or 512/64 = 8. Model_STR shorter than seven
            // characters makes Substring throw.
            vfd_dict = VFD_GlobalValue.VFD_Params_8000; // 1st object: global variation vfd model id
            if (VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO8000"))
            {
                data_type = 1024;
                times = data_type / 64;
                vfd_dict = VFD_GlobalValue.VFD_Params_8000;
            }
            else if (VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO6800"))
            {
                data_type = 1024;
                times = data_type / 64;
                vfd_dict = VFD_GlobalValue.VFD_Params_6800;
            }
            else if (VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO6000"))
            {
                data_type = 512;
                times = data_type / 64;
                vfd_dict = VFD_GlobalValue.VFD_Params_6000;
            }
            else if (VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO8002"))
            {
                data_type = 1024;
                times = data_type / 64;
                vfd_dict = VFD_GlobalValue.VFD_Params_8002;
            }
            else if (VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO8003"))
            {
                data_type = 1024;
                times = data_type / 64;
                vfd_dict = VFD_GlobalValue.VFD_Params_8003;
            }
            else if (VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO6801"))
            {
                data_type = 1024;
                times = data_type / 64;
                vfd_dict = VFD_GlobalValue.VFD_Params_6801;
            }
            else if (VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO6803"))
            {
                data_type = 512;
                times = data_type / 64;
                vfd_dict = VFD_GlobalValue.VFD_Params_6803;
            }
            else
            {
                // With zero blocks no read happens, and the list comes back empty for an
                // unrecognized model.
                times = 0;
            }

            total_data = times * 128;
            //transform vector to csv
            if (m_file == true)
            {
                // Writes the seven model characters at the start of the file, and SetLength(0)
                // removes anything left from earlier runs.
                byte[] data = System.Text.Encoding.Default.GetBytes(VFD_GlobalValue.Model_STR.Substring(0, 7));// counting: data type + space + name
                FileStream _fileStream = new FileStream(file_name, FileMode.Append, FileAccess.Write); // write into new file
                _fileStream.Seek(0, SeekOrigin.Begin);
                _fileStream.SetLength(0);                                                               //first of all, clean every things in the file
                _fileStream.Write(data, 0, 7);       // the 7th data is model string. which is used to find data type
                _fileStream.Close();                                                                     //close file after writting
            }


            count_transform = 0;
            //  How much comes
            for (uint i = 0; i < times; ++i)
            {
                // The connection is checked once per block; if it is down, the whole read returns
                // null with no partial list.
                if (myCommunication.Unique_CheckConnect(VFD_GlobalValue.VFD_Address))
                {
                    // Each block is tried up to three times. A success breaks out of the loop, and
                    // the third failure returns null.
                    for (int j = 0; j < 3; j++)
                    {
                        List<Byte> m_read_data = ReadVFDSetting(addr_offset);
                        m_rread_data_ver = m_read_data.ToArray();

                        // Only a reply of exactly 148 bytes is accepted; a shorter or longer reply
                        // counts as a failed attempt.
                        if (m_read_data.Count > 0 && m_read_data.Count == 148)
                        {
                            m_rread_data_ver = m_read_data.ToArray();

                            // Bytes 8 and 9 of the reply must carry 0x66 and 0x01 before the data
                            // is used.
                            if (m_rread_data_ver[8] == 0x66 && m_rread_data_ver[9] == 0x01)
                            {
                                // Bytes 16 to 143 hold 64 values of two bytes each. k is advanced
                                // twice per value, and count_transform indexes the name table
                                // across all blocks, so block 2 starts at name 64.
                                for (int k = 16; k < 144; ++k, ++count_transform)
                                {
                                    string del = vfd_dict[count_transform];
                                    // Values are little-endian: low byte 0x34 and high byte 0x12
                                    // give 0x1234 = 4660.
                                    int val = m_rread_data_ver[k] + (m_rread_data_ver[++k] << 8);
                                    // A value whose upper-cased name is in param_pos gets that
                                    // position; any other value gets -1.
                                    if (param_pos != null && param_pos.ContainsKey(del.ToUpper()) && param_pos.Count > 0)
                                        param_list.Add(new VFD_DataStructure.VFDParamList(del, val, param_pos[del.ToUpper()], 0, false));
                                    else
                                        param_list.Add(new VFD_DataStructure.VFDParamList(del, val, -1, 0, false));
                                }
                                // Without a file, the parsed block is kept and nothing is written.
                                if (m_file == false)
                                {
                                    break;
                                }
                                FileStream _fileStream = new FileStream(file_name, FileMode.Append, FileAccess.Write); // write into new file
                                // Only the 128 data bytes are appended. For 16 blocks the file
                                // ends up at 7 + 16*128 = 2055 bytes.
                                _fileStream.Write(m_rread_data_ver, 16, 128);
                                _fileStream.Close();                                                                     //close file after writting
                                break;
                            }
                        }
                        // Reached when the attempt just made failed; the third failed attempt ends
                        // the whole read.
                        if (j >= 2)     //means third times haven't connect yet
                        {
                            return null;
                        }
                    }
                }
                else
                {
                    return null;
                }
                // Block addresses step by 128: 0x0000, 0x0080, 0x0100 and so on.
                addr_offset += 128;
            }
            if (VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO8000") || VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO6800")
                 || VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO8002") || VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO8003")
                 || VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO6801"))
            {
                // A partial image is rejected: 1024-value models must return exactly 1024 entries
                // and 512-value models exactly 512.
                if (param_list.Count != 1024)
                {
                    return null;
                }
            }
            if (VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO6000") || VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO6803"))
            {
                if (param_list.Count != 512)
                {
                    return null;
                }
            }
            return param_list;

        }

        /// <summary>
        /// Loads an image file written by GetVFDSetting and SetVFDFilePointSetting: a 7-byte model
        /// header, two bytes per value, then nine bytes per value holding a sign flag and a point.
        /// The file's model must match the connected model.
        /// </summary>
        public List<VFD_DataStructure.VFDParamList> GetVFDFileSetting(string m_path, Dictionary<string, int> param_pos)
        {
            Byte[] file_data;
            int total_data = 0;
            int type_cnt = 0;
            int i = 0;
            List<VFD_DataStructure.VFDParamList> param_list = new List<VFD_DataStructure.VFDParamList>();

            Dictionary<int, string> vfd_dict = new Dictionary<int, string>();
            vfd_dict = VFD_GlobalValue.VFD_Params_8000;
            if (VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO8000"))
            {
                // 11271 = 7 header bytes + 1024*2 value bytes + 1024*9 point bytes. 1024-value
                // models read that much; the 512-value models read 10247.
                total_data = 11271;
                type_cnt = 1024;
                vfd_dict = VFD_GlobalValue.VFD_Params_8000;
            }
            else if (VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO6800"))
            {
                total_data = 11271;
                type_cnt = 1024;
                vfd_dict = VFD_GlobalValue.VFD_Params_6800;
            }
            else if (VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO6000"))
            {
                total_data = 10247;
                type_cnt = 512;
                vfd_dict = VFD_GlobalValue.VFD_Params_6000;
            }
            else if (VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO8002"))
            {
                total_data = 11271;
                type_cnt = 1024;
                vfd_dict = VFD_GlobalValue.VFD_Params_8002;
            }
            else if (VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO8003"))
            {
                total_data = 11271;
                type_cnt = 1024;
                vfd_dict = VFD_GlobalValue.VFD_Params_8003;
            }
            else if (VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO6801"))
            {
                total_data = 11271;
                type_cnt = 1024;
                vfd_dict = VFD_GlobalValue.VFD_Params_6801;
            }
            else if (VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO6803"))
            {
                total_data = 10247;
                type_cnt = 512;
                vfd_dict = VFD_GlobalValue.VFD_Params_6803;
            }
            else
            {
                // An unrecognized model returns null before the file is opened.
                return null;
            }
            file_data = new byte[total_data];  
            // FileMode.Open throws when the path does not exist; no existence check is made first.
            FileStream _fileStream = new FileStream(m_path, FileMode.Open, FileAccess.Read);
            Array.Clear(file_data, 0, file_data.Length);       // Clean data
            // A shorter file fills only part of the buffer. The rest stays zero because of the
            // clear above, so missing point records decode as a false flag and a 0.0 point.
            _fileStream.Read(file_data, 0, total_data);         // Read file
            _fileStream.Close();

            byte[] str_array = new byte[7];
            Array.Copy(file_data, 0, str_array, 0, 7);
            string temp_str = System.Text.Encoding.Default.GetString(str_array);
            // The header from the file is upper-cased before comparison; Model_STR is used as it
            // is.
            if (VFD_GlobalValue.Model_STR.Substring(0, 7).Equals(temp_str.ToUpper()))
            {
                int cnt = 7;
                for (i = 0; i < type_cnt; ++i)
                {
                    string del = vfd_dict[i];
                    // Same little-endian pairing as the drive read. cnt is bumped once inside the
                    // expression and once more at the end of the loop, so it moves two bytes per
                    // value.
                    int val = file_data[cnt] + (file_data[++cnt] << 8);//(low bytes + (highbytes<<8))
                    if (param_pos.ContainsKey(del.ToUpper()))
                        param_list.Add(new VFD_DataStructure.VFDParamList(del, val, param_pos[del.ToUpper()], 0, false));
                    else
                        param_list.Add(new VFD_DataStructure.VFDParamList(del, val, -1, 0, false));
                    ++cnt;
                }
                //count how many file list data is OK! If data is correct, count must equal type_cnt
                if (param_list.Count == type_cnt)
                {
                    // Point records start right after the values, at 7 + type_cnt*2; for 1024
                    // values record j starts at 2055 + j*9.
                    for (int j = 0; j < type_cnt; j++)
                    {
                        // The first byte of each record is the sign flag, where any nonzero byte
                        // means true, and the next eight bytes are read by BitConverter as a
                        // double.
                        param_list[j].negative = Convert.ToBoolean(file_data[7 + type_cnt * 2 + j * 9]);
                        param_list[j].point = BitConverter.ToDouble(file_data, 7 + type_cnt * 2 + j * 9 + 1);
                    }
                    return param_list;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        //if it is the right time to revise
        public bool SetVFDFilePointSetting(List<VFD_DataStructure.VFDParamList> param_pos, string m_path)
        {
            // Appends one 9-byte point record per entry to vfd-parameter.csv. It must run after
            // GetVFDSetting has written the header and values, so the records land at the offsets
            // GetVFDFileSetting reads.
            string file_name = "vfd-parameter.csv";
            long size = 0;
            byte[] file_data;
            int total_data = 0;
            if (File.Exists(file_name))
            {
                size = new System.IO.FileInfo(file_name).Length;
                // A file under 500 bytes counts as an incomplete image, and nothing is appended.
                if (size < 500) // means not completed
                    return false;
            }
            else
                return false;

            // 1024 entries give 1024*9 = 9216 bytes, placed after the 2055-byte value section.
            total_data = param_pos.Count * 9;       // 1 byte + 8 bytes = 9
            file_data = new byte[total_data];
            int cnt = 0;
            foreach (VFD_DataStructure.VFDParamList data in param_pos)
            {
                file_data[cnt] = Convert.ToByte(data.negative);
                byte[] m_tmp = System.BitConverter.GetBytes(data.point);
                // The flag is written at cnt, then cnt is moved past it before the eight double
                // bytes are copied. With the += 8 below, each record advances 9 bytes: 0–8, 9–17,
                // and so on.
                Buffer.BlockCopy(m_tmp, 0, file_data, ++cnt, 8);
                cnt += 8;
            }
            // Append mode places the records after whatever the file already holds; calling this
            // twice adds a second set of records.
            FileStream _fileStream = new FileStream(file_name, FileMode.Append, FileAccess.Write); // write into new file
            _fileStream.Write(file_data, 0, total_data);
            _fileStream.Close();                                                                     //close file after writting

            return true;
        }

        //write vfd file setting
        public bool WriteVFDFileSetting(string m_path)
        {
            // Sends the value blocks of an image file back to the drive, 128 bytes per request.
            // The first block opens the transfer, the last closes it, and any error or lost
            // connection returns false.
            ushort addr_offset = 0;
            Byte[] file_data = new byte[128];
            int times = 0;
            int j = 0;
            int total_data = 0;

            //  judge vfd parameter compatible or not.
            if (VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO8000") || VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO6800")
                || VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO8002") || VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO8003")
                || VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO6801"))
            {
                // 1024 values span 16 blocks of 128 bytes, while 512 values span 8. The point
                // records that follow the values in the file are not sent.
                total_data = 1024;
                times = total_data / 64;
            }
            else if (VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO6000") || VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO6803"))
            {
                total_data = 512;
                times = total_data / 64;
            }
            else
            {
                return false;
            }

            if (File.Exists(m_path))
            {
                using (FileStream _fileStream = new FileStream(m_path, FileMode.Open, FileAccess.Read))
                {
                    Array.Clear(file_data, 0, file_data.Length);
                    _fileStream.Read(file_data, 0, 7);       // the 7th data is model string. which is used to find data type
                    // The whole 128-byte buffer is decoded, but only its first seven characters
                    // are compared with the model; the trailing bytes are zeros.
                    string str_data = System.Text.Encoding.Default.GetString(file_data);
                    if (VFD_GlobalValue.Model_STR.Substring(0, 7).Equals(str_data.Substring(0, 7)))
                    {
                        // Each Read takes the next 128 bytes from where the last one ended. Past
                        // the end of the file the buffer stays zero, because it is cleared before
                        // every read.
                        for (j = 0; j < times; ++j)
                        {
                            Array.Clear(file_data, 0, file_data.Length);
                            _fileStream.Read(file_data, 0, 128);
                            List<Byte> m_data = file_data.ToList();
                            List<Byte> m_result;
                            int tim = 0;
                            // The same block is resent up to three times. A lost connection ends the
                            // write with false.
                            while (tim < 3)
                            {
                                if (!myCommunication.Unique_CheckConnect(VFD_GlobalValue.VFD_Address))
                                    return false;
                                // Block 0 is sent as START, the last block (index 15 for
                                // 1024-value models, 7 for 512-value models) as DONE, and all
                                // others as DATA. The last-block indexes match times - 1 for each
                                // model group above.
                                if (j == 0)                                         //start file write
                                    m_result = WriteVFDSetting(VFD_GlobalValue.DOWN_JOB.START, addr_offset, m_data);
                                else if ((j == 7 && VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO6000")) ||
                                     (j == 15 && VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO8000")) ||
                                     (j == 15 && VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO6800")) ||
                                     (j == 15 && VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO8002")) ||
                                     (j == 15 && VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO8003")) ||
                                     (j == 15 && VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO6801")) ||
                                     (j == 7 && VFD_GlobalValue.Model_STR.Substring(0, 7).Equals("EVO6803")))         //stop file write
                                    m_result = WriteVFDSetting(VFD_GlobalValue.DOWN_JOB.DONE, addr_offset, m_data);
                                else
                                    m_result = WriteVFDSetting(VFD_GlobalValue.DOWN_JOB.DATA, addr_offset, m_data);

                                // A successful write is acknowledged with exactly 21 bytes; any
                                // other length counts as a failed attempt.
                                if (m_result.Count > 0 && m_result.Count == 21)
                                {
                                    break;
                                }
                                else
                                {
                                    if (++tim >= 3)
                                    {
                                        return false;
                                    }
                                }
                            }
                            // Keeps the drive address in step with the file position, moving 128
                            // per block just as the read does.
                            addr_offset += 128;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Builds a write request from two zero bytes, the big-endian address, item 0x80 and the
        /// 128 data bytes, for 134 bytes in all, then sends it and expects a 21-byte reply.
        /// </summary>
        private List<Byte> WriteVFDSetting(VFD_GlobalValue.DOWN_JOB m_mode, ushort m_address, List<byte> data)
        {
            UInt16 m_item = 0x80;
            int resLen = 21;

            List<Byte> m_data = new List<Byte>();
            //  組合欲傳送Vector
            m_data.Add(0);
            m_data.Add(0);
            m_data.Add((byte)(m_address >> 8));
            m_data.Add((byte)(m_address & 0x00FF));
            m_data.Add((byte)(m_item >> 8));
            m_data.Add((byte)(m_item & 0x00FF));
            m_data.AddRange(data);

            // The request code in shared global state selects start, data or done; it is set just
            // before the send so that the command carries it.
            switch (m_mode)
            {
                case VFD_GlobalValue.DOWN_JOB.START:
                    VFD_GlobalValue.Function_Code = 0x66;
                    VFD_GlobalValue.Request_Code = 0x02;
                    break;
                case VFD_GlobalValue.DOWN_JOB.DATA:
                    VFD_GlobalValue.Function_Code = 0x66;
                    VFD_GlobalValue.Request_Code = 0x03;
                    break;
                case VFD_GlobalValue.DOWN_JOB.DONE:
                    VFD_GlobalValue.Function_Code = 0x66;
                    VFD_GlobalValue.Request_Code = 0x04;
                    break;
                default:
                    return null;
            }
            return (myCommunication.Unique_Command(m_data, resLen));
        }
        //Call back

        public void SetParameterCallback(Parameter_Interface UIinterface)
        {
            // Registers the UI that receives every status report. The field is static, so this
            // call also changes the target for all other instances.
            _UIinterface = UIinterface;
        }
    }
}
