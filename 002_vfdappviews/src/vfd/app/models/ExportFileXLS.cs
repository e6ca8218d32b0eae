using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS;
using NPOI.SS.UserModel;
using static NorsaVan.app.models.VFD_DataStructure;

namespace vfd.app.models
{
    /// <summary>
    /// Excel (.xls) exports: the header lines, an empty row, the column titles, then the rows,
    /// going on in further sheets when one is full.
    /// </summary>
    public class ExportFileXLS : ExportFileBase
    {
        public static void ExportParameter(DataTable i_table, ExportParameterConfig i_config)
        {
            write(i_config.FilePath, "Parameters", Header(i_config), i_config.ShowColumns.Select(column => column.DisplayName).ToArray(), Rows(i_table, i_config));
        }

        public static void ExportTrend(List<SIGNAL> i_signals, ExportTrendConfig i_config)
        {
            write(i_config.FilePath, "Signals", Header(i_config), TrendColumns, Rows(i_signals));
        }

        private static void write(string i_sPath, string i_sSheet, List<string> i_header, string[] i_columns, List<string[]> i_rows)
        {
            HSSFWorkbook workbook = new HSSFWorkbook();
            ISheet sheet = workbook.CreateSheet(i_sSheet);
            List<string[]> lines = Lines(i_header, i_columns, i_rows);
            // An .xls sheet holds 65,536 rows; the lines go on in a new sheet.
            int nSheetRows = SpreadsheetVersion.EXCEL97.MaxRows;
            for (int r = 0; r < lines.Count; r++)
            {
                if (0 < r && 0 == r % nSheetRows)
                {
                    sheet = workbook.CreateSheet(i_sSheet + " " + (r / nSheetRows + 1));
                }
                IRow row = sheet.CreateRow(r % nSheetRows);
                for (int c = 0; c < lines[r].Length; c++)
                {
                    row.CreateCell(c).SetCellValue(lines[r][c]);
                }
            }
            using (FileStream file = File.Create(i_sPath))
            {
                workbook.Write(file);
            }
        }
    }
}
