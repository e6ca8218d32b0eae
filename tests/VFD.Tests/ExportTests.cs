/*
 * Writes parameter tables and trend samples through the PDF, XLS and CSV exporters into a temp
 * folder, then reads the files back as lines of text. PdfLines gathers the strings of each page's
 * show-text operators in drawing order, and XlsLines joins each row's cells with bars. Each
 * expected array therefore lists the header lines, then the column headings, then the rows. The
 * parameter config shows two of the table's four columns, under new headings.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Content;
using PdfSharp.Pdf.Content.Objects;
using PdfSharp.Pdf.IO;
using vfd.app.models;
using Xunit;
using static NorsaVan.app.models.VFD_DataStructure;
using static vfd.app.models.ExportFileBase;

namespace VFD.Tests
{
    public class ExportTests
    {
        /// <summary>
        /// Created once, when the class is first used; each test writes its files here.
        /// </summary>
        private static readonly string Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "vfd-exports")).FullName;

        private static DataTable Parameters()
        {
            DataTable table = new DataTable();
            foreach (string column in new[] { "Parameter", "Description", "Working Value", "Hidden" })
                table.Columns.Add(column);
            // Description and Hidden are filled in but are not in ShowColumns, so the expected
            // output checks that they stay out.
            table.Rows.Add("C1-01", "Acceleration Time 1", "3", "x");
            table.Rows.Add("A1-02", "Control Method Selection", "0", "y");
            return table;
        }

        private static ExportParameterConfig ParameterConfig(string file)
        {
            return new ExportParameterConfig
            {
                DriveType = "EVO series", Model = "EVO8000", Software = "0.18 2612", FilePath = Path.Combine(Folder, file),
                ShowColumns = new List<ExportParameterConfig.HeaderColumn>
                {
                    new ExportParameterConfig.HeaderColumn { DisplayName = "Code", ColumnName = "Parameter" },
                    new ExportParameterConfig.HeaderColumn { DisplayName = "Value", ColumnName = "Working Value" }
                }
            };
        }

        private static ExportTrendConfig TrendConfig(string file)
        {
            // ApplicationName becomes the first line of every trend export.
            return new ExportTrendConfig { DriveType = "EVO series", Model = "EVO8000", Software = "0.18", ApplicationName = "VFD", FilePath = Path.Combine(Folder, file) };
        }

        /// <summary>
        /// The first argument becomes the Channel column, the sixth becomes the Value and the
        /// seventh becomes the Time.
        /// </summary>
        private static readonly List<SIGNAL> Samples = new List<SIGNAL>
        {
            new SIGNAL(1, 33, null, null, null, "60", "2026-12-13 10:00:00:0000", 1),
            new SIGNAL(3, 34, null, null, null, "3.5", "2026-12-13 10:00:00:1000", 2)
        };

        private static List<string> PdfLines(string path)
        {
            PdfDocument document = PdfReader.Open(path, PdfDocumentOpenMode.Import);
            // Only Tj operators are read, taking each one's string operand.
            return document.Pages.Cast<PdfPage>().SelectMany(page => ContentReader.ReadContent(page).OfType<COperator>())
                .Where(op => "Tj" == op.OpCode.Name).Select(op => ((CString)op.Operands[0]).Value).ToList();
        }

        private static List<string> XlsLines(string path, int index = 0)
        {
            using (FileStream file = File.OpenRead(path))
            {
                ISheet sheet = new HSSFWorkbook(file).GetSheetAt(index);
                // Rows run from 0 to LastRowNum. A missing row reads as an empty string, which is
                // how the blank line after the header appears.
                return Enumerable.Range(0, sheet.LastRowNum + 1).Select(r => sheet.GetRow(r))
                    .Select(row => null == row ? "" : string.Join("|", row.Cells.Select(cell => cell.StringCellValue))).ToList();
            }
        }

        [Fact]
        public void PdfExportsCarryTheHeaderAndTheShownColumnsOfEveryRow()
        {
            ExportFilePDF.ExportParameter(Parameters(), ParameterConfig("parameters.pdf"));
            ExportFilePDF.ExportTrend(Samples, TrendConfig("trend.pdf"));

            List<string> parameters = PdfLines(Path.Combine(Folder, "parameters.pdf"));
            // The headings come from DisplayName, and each row gives only its Parameter and
            // Working Value cells.
            Assert.Equal(new[] { "Drive type: EVO series", "Model: EVO8000", "Software: 0.18 2612", "Code", "Value", "C1-01", "3", "A1-02", "0" }, parameters);
            List<string> trend = PdfLines(Path.Combine(Folder, "trend.pdf"));
            Assert.Equal(new[] { "VFD", "Drive type: EVO series", "Model: EVO8000", "Software: 0.18", "Time", "Channel", "Value",
                "2026-12-13 10:00:00:0000", "1", "60", "2026-12-13 10:00:00:1000", "3", "3.5" }, trend);
        }

        [Fact]
        public void XlsExportsCarryTheHeaderAndTheShownColumnsOfEveryRow()
        {
            ExportFileXLS.ExportParameter(Parameters(), ParameterConfig("parameters.xls"));
            ExportFileXLS.ExportTrend(Samples, TrendConfig("trend.xls"));

            Assert.Equal(new[] { "Drive type: EVO series", "Model: EVO8000", "Software: 0.18 2612", "", "Code|Value", "C1-01|3", "A1-02|0" }, XlsLines(Path.Combine(Folder, "parameters.xls")));
            Assert.Equal(new[] { "VFD", "Drive type: EVO series", "Model: EVO8000", "Software: 0.18", "", "Time|Channel|Value",
                "2026-12-13 10:00:00:0000|1|60", "2026-12-13 10:00:00:1000|3|3.5" }, XlsLines(Path.Combine(Folder, "trend.xls")));

            // A sheet holds 65,536 rows: the six header lines and 70,000 samples go on in a second sheet.
            ExportFileXLS.ExportTrend(Enumerable.Range(0, 70000).Select(i => new SIGNAL(1, 33, null, null, null, i.ToString(), "10:00", i)).ToList(), TrendConfig("long.xls"));
            Assert.Equal("10:00|1|65529", XlsLines(Path.Combine(Folder, "long.xls")).Last());
            List<string> more = XlsLines(Path.Combine(Folder, "long.xls"), 1);
            Assert.Equal(new[] { "10:00|1|65530", "10:00|1|69999" }, new[] { more.First(), more.Last() });
        }

        [Fact]
        public void CsvExportsCarryTheHeaderAndEveryRow()
        {
            ExportFileCSV.ExportTrend(Samples, TrendConfig("trend.csv"));

            // Every field is quoted, while the blank separator line stays empty.
            Assert.Equal(new[] { "\"VFD\"", "\"Drive type: EVO series\"", "\"Model: EVO8000\"", "\"Software: 0.18\"", "", "\"Time\",\"Channel\",\"Value\"",
                "\"2026-12-13 10:00:00:0000\",\"1\",\"60\"", "\"2026-12-13 10:00:00:1000\",\"3\",\"3.5\"" }, File.ReadAllLines(Path.Combine(Folder, "trend.csv")));
        }
    }
}
