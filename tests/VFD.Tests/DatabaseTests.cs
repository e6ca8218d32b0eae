/*
 * Opens the installed SQLite databases in the app data folder with the shared password. It checks
 * that installation stored them encrypted, and that ChangeDbPassword restores a stripped schema
 * while keeping saved rows. The second test reads the shipped catalogue through VFDService, with
 * the product chosen in the constructor, which runs again for each test.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text;
using NorsaVan.app.models;
using VFD_API;
using Xunit;
using static NorsaVan.app.models.VFD_DataStructure;

namespace VFD.Tests
{
    public class DatabaseTests
    {
        private const string Password = "CHANGE_ME_DB_PASSWORD";

        public DatabaseTests()
        {
            // The drive's model string selects the product; EVO8000 is products.id 1.
            VFD_GlobalValue.Model_ID = "1";
            Assert.NotNull(AppData.Folder);
        }

        private static void Execute(string database, string sql)
        {
            using (SQLiteConnection connection = Open(database))
                new SQLiteCommand(sql, connection).ExecuteNonQuery();
        }

        /// <summary>The first value a query gives, read from the installed database.</summary>
        internal static object Scalar(string database, string sql)
        {
            // ExecuteScalar returns the first column of the first row, or null when the query
            // gives no rows.
            using (SQLiteConnection connection = Open(database))
                return new SQLiteCommand(sql, connection).ExecuteScalar();
        }

        private static SQLiteConnection Open(string database)
        {
            SQLiteConnection connection = new SQLiteConnection("Data Source=" + Path.Combine(AppData.Folder, database) + ";Version=3;");
            // The password must be set before Open so that System.Data.SQLite can read the
            // encrypted file.
            connection.SetPassword(Password);
            connection.Open();
            return connection;
        }

        [Fact]
        public void InstallEncryptsTheDatabasesAndAnUpdateKeepsTheUsersRows()
        {
            foreach (string name in new[] { "USERDATA.db", "VFD.db", "BURNIN.db" })
            {
                // A plain SQLite file starts with these 15 ASCII bytes; an encrypted one does not.
                byte[] header = File.ReadAllBytes(Path.Combine(AppData.Folder, name)).Take(15).ToArray();
                Assert.NotEqual("SQLite format 3", Encoding.ASCII.GetString(header));
            }
            VFDService service = new VFDService();
            service.SaveConnectObj(ConnectMethod.ComPort, new ComPort("RS-485", "/dev/ttyUSB9", "9600", "8N2R"));
            service.SaveConnection("kept");
            // Removes a table and a column while the saved connection stays in place.
            Execute("USERDATA.db", "DROP TABLE tmp_signals; ALTER TABLE signal_profiles DROP COLUMN saved_name;");

            service.ChangeDbPassword();

            Assert.Contains("kept", service.GetConnectionSavedName());
            Assert.Equal("/dev/ttyUSB9", service.LoadConnectionSetting("kept").myComPort.PortNumber);
            // Both statements throw unless the table and the column are back.
            Execute("USERDATA.db", "SELECT saved_name FROM signal_profiles; SELECT count(*) FROM tmp_signals;");
        }

        [Fact]
        public void TheShippedCatalogueAnswersTheJobsReads()
        {
            VFDService service = new VFDService();
            // Parameter group letters come back in this order for the overview.
            Assert.Equal(new List<string> { "A", "b", "C", "d", "E", "o", "S", "T", "U" }, service.GetParameterGroups(ParameterType.OverView));
            Assert.Equal("0x0002", service.getAddrMapped("A1-02"));
            Assert.Equal("0x1D02", service.getAddrMapped("U1-02"));
            // Editable parameters are read by their code column from the returned DataTable. C1-01
            // is in the list and U1-02 is not.
            List<string> editable = service.GetEditParameterList().Rows.Cast<System.Data.DataRow>().Select(row => (string)row["parameter_group_code"]).ToList();
            Assert.Contains("C1-01", editable);
            Assert.DoesNotContain("U1-02", editable);
            // Fault code 2 maps to its text, and code 0 maps to "No Error".
            Assert.Equal("oC(Overcurrent)", service.getFaultMessage(2));
            Assert.Equal("No Error", service.getFaultMessage(0));
            // The restore list holds four modes, checked by value alone.
            Assert.Equal(new[] { 0, 1110, 2220, 3330 }, service.GetRestoreListLayout().Select(mode => mode.value));
            // The monitor list ends with the no-signal entry that an unused channel takes.
            Assert.Equal(new List<string> { "U1-00 Frequency Reference", "U1-02 Output Frequency", "U1-03 Output Current", "00-00 No Signal Selected" }, service.GetMonitorParameters());
        }
    }
}
