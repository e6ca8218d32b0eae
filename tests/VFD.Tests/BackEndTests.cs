/*
 * Calls VFDService directly, without the screens, against the bench's simulated drive and the
 * program's databases. The register tests connect through Bench and read values back in working
 * units. The database test edits, adds and deletes rows through the numbered DBE_ table kinds,
 * restores the edited texts and deletes what it added. The burn-in tests write the burn-in
 * database and use the second port opened by Unique_connect. Tests on that port reset the drive
 * and globals in finally blocks and wrap calls in Returns, so a blocked read fails the test rather
 * than hanging it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using NorsaVan.app.models;
using VFD_API;
using Xunit;
using static NorsaVan.app.models.VFD_DataStructure;

namespace VFD.Tests
{
    /// <summary>VFDService calls that tools other than the screens make.</summary>
    public class BackEndTests : IClassFixture<Bench>
    {
        private readonly Bench _bench;

        public BackEndTests(Bench bench)
        {
            _bench = bench;
        }

        [Fact]
        public void ASingleRegisterWriteReadsBackInItsUnits()
        {
            VFDService service = _bench.Connect();
            Assert.Equal("Success", service.SetParameter(0x2402, 3000));
            // 3000 written reads back as 30, so this register's working value is the raw value
            // divided by 100.
            Assert.Equal(30, service.getWorkingValue(0x2402));
            // This write is not checked. It leaves 0x2402 at 6000 on the fixture's drive, which
            // later tests in the class share.
            service.SetParameter(0x2402, 6000);
        }

        [Fact]
        public void TheDatabaseEditorUpdatesAddsAndDeletesRowsOfTheModelsCatalogue()
        {
            // These globals choose the model and language whose rows GetDBParameter returns; the
            // option edit below shows that switching the model changes them.
            VFD_GlobalValue.DB_Model_ID = "1";
            VFD_GlobalValue.DB_LCID = "1033";
            VFDService service = new VFDService();
            DataRow c101 = service.GetDBParameter().Select("parameter_group_code = 'C1-01'").Single();

            // The edited unit and texts are what the editor and the screens read back.
            string[] columns = { "unit", "parameter_description", "group_description", "category_description" };
            DataTable edit = new DataTable();
            edit.Columns.Add("id");
            edit.Columns.Add("parameter_group_id");
            edit.Columns.AddRange(columns.Select(column => new DataColumn(column)).ToArray());
            // The row's id and parameter_group_id pick the parameter to change, and the other four
            // columns carry the new values.
            edit.Rows.Add(c101["id"], c101["parameter_group_id"], "min", "Ramp time", "Ramp group", "Setup category");
            service.DBE_UpdateVFD(edit);
            DataRow edited = service.GetDBParameter().Select("parameter_group_code = 'C1-01'").Single();
            Assert.Equal(new[] { "min", "Ramp time", "Ramp group", "Setup category" }, columns.Select(column => edited[column]));
            // Writing C1-01's old values back restores the catalogue for the rest of the run.
            foreach (string column in columns)
                edit.Rows[0][column] = c101[column];
            service.DBE_UpdateVFD(edit);

            // A new parameter shows the names it was added with once it is linked to the model.
            DataTable parameter = new DataTable();
            foreach (string column in new[] { "parameter_group_id", "parameter_group_code", "unit", "addr_mapped", "1033", "1028", "2052" })
                parameter.Columns.Add(column);
            parameter.Rows.Add(c101["parameter_group_id"], "C1-03", "s", "0x0583", "Acceleration Time 2", "Acceleration Time 2", "Acceleration Time 2");
            service.DBE_AddNewDBData(1, parameter);
            // Table kind 6 lists parameter rows, and the new row's id is needed for the link row.
            DataRow c103 = service.DBE_getTableData(6).Select("parameter_group_code = 'C1-03'").Single();
            DataTable link = new DataTable();
            link.Columns.AddRange(new[] { new DataColumn("product_id"), new DataColumn("parameter_id"), new DataColumn("reserved") });
            // Kind 4 rows link a product to a parameter; this one links product 1 to the new
            // parameter, with reserved 0.
            link.Rows.Add(1, c103["id"], 0);
            service.DBE_AddNewDBData(4, link);
            Assert.Equal("Acceleration Time 2", service.GetDBParameter().Select("parameter_group_code = 'C1-03'").Single()["parameter_description"]);
            DataTable gone = new DataTable();
            gone.Columns.Add("id");
            gone.Rows.Add(c103["id"]);
            // Kind 1 deletes by id, the same kind that added the parameter.
            service.DBE_deleteDataTable(1, gone);

            DataTable product = new DataTable();
            product.Columns.Add("product");
            product.Columns.Add("product_series");
            product.Rows.Add("EVO9000", "9000");
            service.DBE_AddNewDBData(2, product);
            DataRow added = service.DBE_getTableData(1).Select("product = 'EVO9000'").Single();

            // An option edited for the new model leaves the first model's option of the same
            // parameter as it was.
            link.Rows[0].ItemArray = new[] { added["id"], c101["id"], 0 };
            service.DBE_AddNewDBData(4, link);
            DataTable option = new DataTable();
            foreach (string column in new[] { "product_parameter_id", "option_value", "1033", "1028", "2052" })
                option.Columns.Add(column);
            // Single requires the new model to have exactly one link, the one just made, and its
            // id ties the option to it.
            option.Rows.Add(service.DBE_getTableData(7).Select("product_id = " + added["id"]).Single()["id"], "0.0...100.0", "", "", "");
            service.DBE_AddNewDBData(5, option);
            DataTable optionEdit = new DataTable();
            optionEdit.Columns.AddRange(new[] { new DataColumn("id"), new DataColumn("parameter_group_id"), new DataColumn("option_value") });
            optionEdit.Rows.Add(c101["id"], c101["parameter_group_id"], "0.0...50.0");
            // With DB_Model_ID switched, DBE_UpdateVFD changes the new model's option; c101's id
            // and group id still name the parameter.
            VFD_GlobalValue.DB_Model_ID = added["id"].ToString();
            service.DBE_UpdateVFD(optionEdit);
            Assert.Equal("0.0...50.0", service.GetDBParameter().Select("parameter_group_code = 'C1-01'").Single()["option_value"]);
            VFD_GlobalValue.DB_Model_ID = "1";
            Assert.Equal("0.0...6000.0", service.GetDBParameter().Select("parameter_group_code = 'C1-01'").Single()["option_value"]);

            gone.Rows[0]["id"] = added["id"];
            // Kind 2 deletes a model by id, the same kind that added it.
            service.DBE_deleteDataTable(2, gone);
            Assert.Empty(service.DBE_getTableData(1).Select("product = 'EVO9000'"));
        }

        [Fact]
        public void BurnInRecordsADevicesSettingsLogAndResult()
        {
            VFDService service = new VFDService();
            Assert.True(service.BURNIN_NewRegistDevTable(new RegisteredDeviceModel { device_sn = "SN-1", registered_at = "2026-12-13 10:00" }));
            Assert.True(service.BURNIN_NewSettingTable(new Dictionary<string, string> { { "cycle", "30" } }));
            Assert.True(service.BURNIN_NewSettingTable(new Dictionary<string, string> { { "cycle", "45" } }));
            // Two settings share the key "cycle", and the later value, 45, is the one found.
            Assert.Equal("45", service.BURNIN_FindSetting("cycle"));

            Dictionary<string, string> log = new Dictionary<string, string> { { "device_sn", "SN-1" }, { "log_time", "10:01" }, { "log_data", "motor's running" } };
            Assert.True(service.BURNIN_NewLogsTable(log));
            // The apostrophe must be stored as written, and a raw query reads it back unchanged.
            Assert.Equal("motor's running", DatabaseTests.Scalar("BURNIN.db", "SELECT log_data FROM burnin_logs"));
            log["device_sn"] = "SN-2";
            // SN-2 was never registered, so its log is refused.
            Assert.False(service.BURNIN_NewLogsTable(log));

            Assert.True(service.BURNIN_NewResultsTable(new Dictionary<string, string>
            {
                { "device_sn", "SN-1" }, { "start_at", "10:00" }, { "end_at", "12:00" }, { "test_passed", "1" }, { "last_fault", "0" }
            }));
            // Single requires the results table to hold just this one row.
            DataRow result = service.BURNIN_getTableData(1).Rows.Cast<DataRow>().Single();
            Assert.Equal("12:00", result["end_at"]);
            Assert.Equal("SN-1", service.BURNIN_getSN(System.Convert.ToInt32(result["device_id"])));
        }

        [Fact]
        public void BurnInFramesAndTheCopyCommandGoThroughTheSecondPort()
        {
            _bench.Drive.BurnIn = true;
            VFDService service = _bench.Connect();
            Assert.True(service.Unique_connect());
            // A second call finds the burn-in port open and opens it again.
            Assert.True(service.Unique_connect());
            try
            {
                // Characters 2..6 name the drive's O2-03 family; the others are digits of its code.
                const string device = "110D221001234056789012345";
                Assert.Equal("Success", service.BurnIn_WriteParameter(device, 0x0581, 55));
                // 55 reads back as 5.5 on this port, so this register's working value is raw
                // divided by 10.
                Assert.Equal(5.5, service.BurnIn_getWorkingValue(device, 0x0581));

                // The copy unit's read of its first block, as the parameter export sends it.
                VFD_GlobalValue.Function_Code = 0x66;
                VFD_GlobalValue.Request_Code = 0;
                // The seven bytes are the request and 148 the reply length asked for; reply bytes
                // 8 and 9 must then be 0x66, the function code set above, followed by 0x01.
                List<byte> reply = service.Unique_Command(new List<byte> { 0, 0, 0, 0, 0, 1, 0x80 }, 148);
                Assert.Equal(148, reply.Count);
                Assert.Equal(new byte[] { 0x66, 0x01 }, reply.Skip(8).Take(2));

                // A tool frame is echoed; the call ends on its own timeout with both frames.
                string exchange = Returns(() => service.BurnIn_CommunicationTool(device, new List<byte> { 0x41, 0x42 }));
                // The backreference requires the received hex to equal the sent text exactly,
                // which starts with 4C 54.
                Assert.Matches("^Send(4C 54 .*)Receive\\1$", exchange);
            }
            finally
            {
                // Closing the port and clearing BurnIn run even when an assert fails, so later
                // tests get the normal drive.
                service.Unique_close();
                _bench.Drive.BurnIn = false;
            }
        }

        [Fact]
        public void CallsToASilentDriveReturnTheirErrorValuesOnBothPorts()
        {
            VFDService service = _bench.Connect();
            // The drive now answers only at address 9, so requests to address 1 go unanswered.
            _bench.Drive.Address = 9;
            try
            {
                // The link check goes to the configured address.
                VFD_GlobalValue.VFD_Address = 9;
                Assert.True(service.CheckConnect());
                VFD_GlobalValue.VFD_Address = 1;
                Assert.False(service.CheckConnect());

                // With VFD_Address back at 1, the write and the stop check get no reply and return
                // their failure values.
                Assert.Equal("Error", service.SetParameter(0x2402, 3000));
                Assert.False(service.CheckCLStopProcess());

                Assert.True(service.Unique_connect());
                const string device = "110D221001234056789012345";
                // 777777.0 is what the read returns with no reply, and the raw command returns an
                // empty list.
                Assert.Equal(777777.0, Returns(() => service.BurnIn_getWorkingValue(device, 0x0581)));
                Assert.Empty(Returns(() => service.Unique_Command(new List<byte> { 0, 0, 0, 0, 0, 1, 0x80 }, 148)));
            }
            finally
            {
                service.Unique_close();
                VFD_GlobalValue.VFD_Address = 1;
                _bench.Drive.Address = 1;
            }
        }

        /// <summary>A call that must return: on the second port, which has no read timeout, a blocked read never would.</summary>
        private static T Returns<T>(Func<T> call)
        {
            // The call runs on a pool thread, and if it never returns it stays blocked there after
            // the assert fails.
            Task<T> task = Task.Run(call);
            Assert.True(task.Wait(5000), "the call did not return");
            // An exception from the call is thrown by Wait above, wrapped in an
            // AggregateException.
            return task.Result;
        }
    }
}
