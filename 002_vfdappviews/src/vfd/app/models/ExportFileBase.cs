using System.Collections.Generic;
using System.Data;
using System.Linq;
using static NorsaVan.app.models.VFD_DataStructure;

namespace vfd.app.models
{
    /// <summary>
    /// What the exports share: their settings, the header lines about the drive and the table of
    /// rows; ExportFilePDF and ExportFileXLS lay them out in their format.
    /// </summary>
    public class ExportFileBase
    {
        public enum EType
        {
            ET_XLS,
            ET_PFD
        }

        public class ExportTrendConfig
        {
            public string DriveType { get; set; }
            public string Model { get; set; }
            public string Software { get; set; }
            public string FilePath { get; set; }
            public string ApplicationName { get; set; }
        }

        public class ExportParameterConfig
        {
            public class HeaderColumn
            {
                public string DisplayName { get; set; }
                public string ColumnName { get; set; }
            }

            public string DriveType { get; set; }
            public string Model { get; set; }
            public string Software { get; set; }
            public string FilePath { get; set; }
            public List<HeaderColumn> ShowColumns { get; set; }
        }

        protected static readonly string[] TrendColumns = { "Time", "Channel", "Value" };

        protected static List<string> Header(ExportParameterConfig i_config)
        {
            return new List<string> { "Drive type: " + i_config.DriveType, "Model: " + i_config.Model, "Software: " + i_config.Software };
        }

        protected static List<string> Header(ExportTrendConfig i_config)
        {
            return new List<string> { i_config.ApplicationName, "Drive type: " + i_config.DriveType, "Model: " + i_config.Model, "Software: " + i_config.Software };
        }

        /// <summary>The table's cells of the shown columns, row by row.</summary>
        protected static List<string[]> Rows(DataTable i_table, ExportParameterConfig i_config)
        {
            return i_table.Rows.Cast<DataRow>()
                .Select(row => i_config.ShowColumns.Select(column => System.Convert.ToString(row[column.ColumnName])).ToArray())
                .ToList();
        }

        /// <summary>A file's lines: the header lines, an empty line, the column titles, then the rows.</summary>
        protected static List<string[]> Lines(List<string> i_header, string[] i_columns, List<string[]> i_rows)
        {
            List<string[]> lines = i_header.Select(line => new[] { line }).ToList();
            lines.Add(new string[0]);
            lines.Add(i_columns);
            lines.AddRange(i_rows);
            return lines;
        }

        /// <summary>One row per sample: time, channel, value.</summary>
        protected static List<string[]> Rows(List<SIGNAL> i_signals)
        {
            return i_signals.Select(signal => new[] { signal.time, signal.channel_id.ToString(), signal.value }).ToList();
        }
    }
}
