using System.Collections.Generic;
using System.IO;
using System.Linq;
using static NorsaVan.app.models.VFD_DataStructure;

namespace vfd.app.models
{
    /// <summary>
    /// CSV exports: the header lines, an empty line, the column titles, then the rows, each cell
    /// quoted.
    /// </summary>
    public class ExportFileCSV : ExportFileBase
    {
        public static void ExportTrend(List<SIGNAL> i_signals, ExportTrendConfig i_config)
        {
            File.WriteAllLines(i_config.FilePath, Lines(Header(i_config), TrendColumns, Rows(i_signals)).Select(cells => string.Join(",", cells.Select(cell => "\"" + (cell ?? "").Replace("\"", "\"\"") + "\""))));
        }
    }
}
