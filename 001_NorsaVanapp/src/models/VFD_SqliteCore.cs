/*
 * Manages SQLite database files kept in the VFD folder under APPDATA. SetDBPassword prepares them:
 * it copies shipped files from the working directory, sets their password, and brings an existing
 * USERDATA.db up to the shipped schema by adding missing tables and columns. OpenConn turns a
 * database name into an open connection. CreateSQLiteTable, GetDataTable and the two insert
 * methods all run under the static lock oDBlock, and each opens and closes its own connection. The
 * high-speed path instead reuses a static connection and transaction, which InitSQLSignal must
 * create before the first call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Data.SQLite;
using System.Linq;

namespace NorsaVan.app.models
{
    class VFD_SqliteCore
    {
        public int operator_count;

        /// <summary>
        /// Serializes the statement and query methods across threads, because the batch lists and
        /// the high-speed connection are static and shared.
        /// </summary>
        static object oDBlock = new object();
        /// <summary>
        /// Null until the first OpenConn call fills it through initDBpath.
        /// </summary>
        static string DBpath = null;
        /// <summary>
        /// Pending batch for SQLiteInsertUpdateDelete; entry i of SqlParameterList belongs to
        /// statement i of this list.
        /// </summary>
        static List<string> SqlStringList = new List<string>();
        static List<SQLiteParameter[]> SqlParameterList = new List<SQLiteParameter[]>();
        /// <summary>
        /// Connection and open transaction for the high-speed path, created by InitSQLSignal.
        /// </summary>
        static SQLiteConnection siganl_icn = null;
        static SQLiteTransaction signal_SqlTransaction= null;
        /// <summary>
        /// Number of statements run on the high-speed path since the last commit.
        /// </summary>
        static int insertCount = 0;

        static void initDBpath()
        {
            DBpath = Path.Combine(Environment.GetEnvironmentVariable("APPDATA"),"VFD");
        }

        /// <summary>
        /// USERDATA.db is copied only when it is missing, and otherwise migrated in place so its
        /// rows survive. VFD.db and BURNIN.db are deleted and recopied on every call, so any
        /// changes to the APPDATA copies are lost.
        /// </summary>
        public static void SetDBPassword()
        {
            SQLiteConnection sqlite_icn = new SQLiteConnection();

            string dbaddress = Path.Combine(Environment.GetEnvironmentVariable("APPDATA"), "VFD");
            string u_dbaddress = dbaddress + "\\USERDATA.db";
            string vfd_dbaddress = dbaddress + "\\VFD.db";
            string btdb_dbaddress = dbaddress + "\\BURNIN.db";

            string conn_USER_String = string.Format(@"Data Source=" + u_dbaddress + ";Version=3;New=False;Compress=True;");
            string conn_VFD_String = string.Format(@"Data Source=" + vfd_dbaddress + ";Version=3;New=False;Compress=True;");
            string conn_BUNRINS_String = string.Format(@"Data Source=" + btdb_dbaddress + ";Version=3;New=False;Compress=True;");

            string SqlSelectString = "";

            // The fresh copy is opened without a password, and ChangePassword then sets one.
            if (!File.Exists(u_dbaddress))
            {
                File.Copy("USERDATA.db", Path.Combine(dbaddress, "USERDATA.db"));
                sqlite_icn.ConnectionString = conn_USER_String;
                if (sqlite_icn.State == ConnectionState.Open)
                    sqlite_icn.Close();

                sqlite_icn.Open();
                sqlite_icn.ChangePassword("CHANGE_ME_DB_PASSWORD");
                sqlite_icn.Close();
            }
            else
            {
                // An index has a row of its own under its table's name, so the names are taken
                // once each.
                SqlSelectString = "SELECT DISTINCT tbl_name from sqlite_master";

                // Following OpenConn's naming, LOC_USERDATA.db is the shipped file in the working
                // directory, read without a password, while USERDATA.db is the user's copy in
                // APPDATA.
                DataTable workdingdtb = GetDataTable(SqlSelectString, "LOC_USERDATA.db");
                DataTable oridtb = GetDataTable(SqlSelectString, "USERDATA.db");

                // The user's names go first and the shipped names second, so compresultt[0] holds
                // tables only the shipped file has and compresultt[1] holds tables both files
                // have.
                List<string>[] compresultt = CompareTable(oridtb, workdingdtb);
 
                foreach (string Name in compresultt[0])
                {
                    // The shipped table's own CREATE statement is read from sqlite_master and run
                    // on the user database, so the table is created there with no rows.
                    SqlSelectString = "select sql from sqlite_master where name = '" + Name.Replace("'", "''") + "'";
                    SqlSelectString = GetDataTable(SqlSelectString, "LOC_USERDATA.db").Rows[0][0].ToString();
                    CreateSQLiteTable(SqlSelectString, "USERDATA.db");

                }

                foreach (string Name in compresultt[1])
                {
                    // Doubling embedded quotes keeps a name that contains a quote character a
                    // single identifier.
                    string quotedName = "\"" + Name.Replace("\"", "\"\"") + "\"";

                    SqlSelectString = "PRAGMA table_info(" + quotedName + ")";
                    DataTable ttt = GetDataTable(SqlSelectString, "LOC_USERDATA.db");

                    SqlSelectString = "SELECT * From " + quotedName;
                    DataTable rdtdb = GetDataTable(SqlSelectString, "USERDATA.db");

                    
                    List<string> miscolname = ComparaField(rdtdb, ttt);

                    foreach (string miscol in miscolname)
                    {
                        // Each column is added with no type or default, so existing rows hold NULL
                        // in it. Count 1 runs the statement at once only while the shared batch
                        // list holds no other pending statement.
                        SqlSelectString = "Alter table " + quotedName + " ADD " + "\"" + miscol.Replace("\"", "\"\"") + "\"";
                        SQLiteInsertUpdateDelete(SqlSelectString, 1, "USERDATA.db");
                    }

                    SqlSelectString = "SELECT * From " + quotedName;
                    DataTable ndtdb = GetDataTable(SqlSelectString, "USERDATA.db");


                }
            }

            if (File.Exists(vfd_dbaddress))
            {
                File.Delete(Path.Combine(dbaddress, "VFD.db"));
            }
                File.Copy("VFD.db", Path.Combine(dbaddress,"VFD.db"));
            sqlite_icn.ConnectionString = conn_VFD_String;
            if (sqlite_icn.State == ConnectionState.Open)
                sqlite_icn.Close();

            sqlite_icn.Open();
            sqlite_icn.ChangePassword("CHANGE_ME_DB_PASSWORD");
            sqlite_icn.Close();

            if (File.Exists(btdb_dbaddress))
            {
                File.Delete(Path.Combine(dbaddress, "BURNIN.db"));
            }
                File.Copy("BURNIN.db", Path.Combine(dbaddress, "BURNIN.db"));
            sqlite_icn.ConnectionString = conn_BUNRINS_String;
            if (sqlite_icn.State == ConnectionState.Open)
                sqlite_icn.Close();

            sqlite_icn.Open();
            sqlite_icn.ChangePassword("CHANGE_ME_DB_PASSWORD");
            sqlite_icn.Close();


        }

        /// <summary>
        /// Returns two lists: names in new_tb2_names that are absent from old_tb1, then names
        /// present in both, with sqlite_sequence left out of the second list only. Example: old {A,
        /// sqlite_sequence} and new {A, B, sqlite_sequence} give [{B}, {A}]. Names are matched by
        /// exact string equality.
        /// </summary>
        static List<string>[] CompareTable(DataTable old_tb1, DataTable new_tb2_names)
        {
            List< string > newtable_names = new List<string>();
            List<string> sametable_names = new List<string>();
            for (int i = 0; i < new_tb2_names.Rows.Count; i++)
            {
                string t2name = Convert.ToString(new_tb2_names.Rows[i]["tbl_name"]);
                if (
                old_tb1.AsEnumerable().Where(
                c => c.Field<string>("tbl_name").Equals(t2name)).Count() <= 0)
                    newtable_names.Add(t2name);
                else
                {
                    if (!t2name.Equals("sqlite_sequence"))
                        sametable_names.Add(t2name);
                }
            }
            List<string>[] result = { newtable_names, sametable_names };

            return result;
        }

        /// <summary>
        /// Returns, in newfield's row order, each value of its name column for which old_tb has no
        /// column.
        /// </summary>
        static List<string> ComparaField(DataTable old_tb, DataTable newfield)
        {
            List<string> result = new List<string>();
            for (int i = 0; i < newfield.Rows.Count; i++)
            {
                // 在oldtable檢查是否存在

                string newfieldname = Convert.ToString(newfield.Rows[i]["name"]);
                if (!old_tb.Columns.Contains(newfieldname))
                {
                    result.Add(newfieldname);
                }

            }

            return result;
        }

        /// <summary>
        /// Example: "LOC_VFD.db" opens VFD.db relative to the working directory with no password,
        /// while "VFD.db" opens APPDATA\VFD\VFD.db with the password. A name shorter than four
        /// characters makes Substring throw. The caller receives an open connection and closes it.
        /// </summary>
        public static SQLiteConnection OpenConn(string Database_Name)
        {
            if (DBpath == null)
                initDBpath();
            
                bool SetPassword = false;
            string conn_String = "";
            if (Database_Name.Substring(0,4).Equals("LOC_"))
            {
                conn_String = string.Format(@"Data Source=" + Database_Name.Substring(4, Database_Name.Length - 4) + ";Version=3;New=False;Compress=True;");
            }
            else
            {
                conn_String = string.Format(@"Data Source=" + DBpath + "\\" + Database_Name + ";Version=3;New=False;Compress=True;");
                SetPassword = true;
            }


            SQLiteConnection sqlite_cn = new SQLiteConnection();
            sqlite_cn.ConnectionString = conn_String;
            if (sqlite_cn.State == ConnectionState.Open)
                sqlite_cn.Close();
            // The password is set before Open so that it is in effect when the file opens.
            if (SetPassword)
                sqlite_cn.SetPassword("CHANGE_ME_DB_PASSWORD");
            sqlite_cn.Open();


            return sqlite_cn;
        }

        /// <summary>
        /// Runs one statement inside its own transaction; on failure it rolls back and rethrows.
        /// </summary>
        public static void CreateSQLiteTable(string CreateTableString, string db)
        {
            lock (oDBlock)
            {
                SQLiteConnection cn = OpenConn(db);

                SQLiteCommand sc = new SQLiteCommand(CreateTableString, cn);

                SQLiteTransaction myTrans = cn.BeginTransaction();
                try
                {
                    sc.Transaction = myTrans;
                    sc.ExecuteNonQuery();
                    myTrans.Commit();
                }
                catch (Exception e)
                {
                    myTrans.Rollback();
                    throw e;
                }

                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }

        }

        /// <summary>
        /// Statements accumulate in a shared static list and run only when the list size equals
        /// count. Callers sharing the list must agree on count. If a batch fails it is dropped and
        /// nothing is rethrown. The parameters go with their statement.
        /// </summary>
        public static void SQLiteInsertUpdateDelete(string SqlSelectString, int count, string db, params SQLiteParameter[] parameters)
        {
            lock (oDBlock)
            {

                SqlStringList.Add(SqlSelectString);
                SqlParameterList.Add(parameters);

                // Example: three calls with count 3 run nothing on the first two calls, then all
                // three statements, in order and in one transaction, on the third. The batch runs
                // against the db named by the call that completes it.
                if (SqlStringList.Count == count)
                {
                    SQLiteConnection cn = OpenConn(db);

                    try {
                        SQLiteTransaction myTrans = cn.BeginTransaction();
                        for (int i = 0; i < count; i++)
                        {
                            SQLiteCommand sc = new SQLiteCommand(SqlStringList[i], cn);
                            sc.Parameters.AddRange(SqlParameterList[i]);
                            sc.ExecuteNonQuery();
                        }
                        myTrans.Commit();
                        SqlStringList.Clear();
                        SqlParameterList.Clear();
                        if (cn.State == ConnectionState.Open)
                            cn.Close();
                    }catch(Exception e)
                    {
                        SqlStringList.Clear();
                        SqlParameterList.Clear();
                        Console.WriteLine(e);

                        if (cn.State == ConnectionState.Open)
                            cn.Close();

                    }

                }

            }

        }

        /// <summary>
        /// Binds the parameters to the select command and returns the first table the query fills.
        /// A statement that yields no result set leaves Tables[0] missing, which throws. All rows
        /// are loaded before the connection closes.
        /// </summary>
        public static DataTable GetDataTable(string SQLiteString, string db, params SQLiteParameter[] parameters)
        {
            DataTable workingdtb = new DataTable();
            lock (oDBlock)
            {
                SQLiteConnection cn = OpenConn(db);

                SQLiteDataAdapter UserDBAdapter = new SQLiteDataAdapter(SQLiteString, cn);
                UserDBAdapter.SelectCommand.Parameters.AddRange(parameters);
                DataSet UserDBSet = new DataSet();
                UserDBSet.Clear();
                UserDBAdapter.Fill(UserDBSet);
                workingdtb = UserDBSet.Tables[0];

                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
            return workingdtb;
        }

        /// <summary>
        /// Must run before SQLiteHSpeedInsertUpdateDelete. It opens db and begins the transaction
        /// that later statements run inside, and it takes no lock.
        /// </summary>
        public static void InitSQLSignal(string db)
        {
            siganl_icn = OpenConn(db);
            signal_SqlTransaction = siganl_icn.BeginTransaction();

        }

        /// <summary>
        /// Counts each statement in insertCount and commits once the count reaches count. Example:
        /// with count 100, statements 1 to 99 wait in the open transaction and the 100th commits
        /// all of them. Any exception is swallowed, after insertCount has already been incremented.
        /// </summary>
        public static void SQLiteHSpeedInsertUpdateDelete(string SqlSelectString, int count, string db)
        {
            lock (oDBlock)
            {      
                try
                {
                        insertCount++;
                        // No transaction is assigned to the command; it runs on the connection
                        // that holds signal_SqlTransaction.
                        SQLiteCommand sc = new SQLiteCommand(SqlSelectString, siganl_icn);
                        sc.ExecuteNonQuery();

                        if (count == insertCount)
                        {
                            insertCount = 0;
                            signal_SqlTransaction.Commit();
                            // After a commit, the static connection is reopened and then closed
                            // and the transaction cleared, so InitSQLSignal must run again before
                            // further statements.
                            siganl_icn = OpenConn(db);
                            signal_SqlTransaction = siganl_icn.BeginTransaction();
                            siganl_icn.Close();
                            signal_SqlTransaction = null;
                }
                }
                catch
                {
                                      
                }

            }

        }
    }
}
