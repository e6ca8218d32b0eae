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
            List<string[]> lines = Header(i_config).Select(line => new[] { line }).ToList();
            lines.Add(new string[0]);
            lines.Add(TrendColumns);
            lines.AddRange(Rows(i_signals));
            File.WriteAllLines(i_config.FilePath, lines.Select(cells => string.Join(",", cells.Select(cell => "\"" + (cell ?? "").Replace("\"", "\"\"") + "\""))));
        }
    }
}
