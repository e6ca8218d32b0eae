/*
 * Writes a parameter table or a list of signal samples as a PDF with PdfSharp. ExportParameter and
 * ExportTrend turn their input into header lines, column titles and string rows using the base
 * class helpers, then hand them to write. write sizes the columns once, draws every line at a
 * fixed step down the page, and opens a new page when the bottom margin is passed. The nested
 * resolver is installed process-wide on first use and serves the "Sans" faces from TrueType files
 * found on the machine.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using static NorsaVan.app.models.VFD_DataStructure;

namespace vfd.app.models
{
    /// <summary>
    /// PDF exports: the header lines, then the column titles and the rows as a table over as many
    /// A4 pages as it takes.
    /// </summary>
    public class ExportFilePDF : ExportFileBase
    {
        private const double Margin = 40;
        private const double LineHeight = 14;

        /// <summary>The machine's sans-serif TrueType font (Arial on Windows, DejaVu Sans on Linux).</summary>
        private class FontResolver : IFontResolver
        {
            /// <summary>
            /// Folders that do not exist on the current system are skipped in GetFont by the
            /// Directory.Exists filter.
            /// </summary>
            private static readonly string[] Folders = { Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "/usr/share/fonts" };

            public FontResolverInfo ResolveTypeface(string i_sFamily, bool i_bBold, bool i_bItalic)
            {
                // The family name and italic flag are ignored; only bold picks the face name,
                // which PdfSharp later passes back to GetFont.
                return new FontResolverInfo(i_bBold ? "bold" : "regular");
            }

            public byte[] GetFont(string i_sFace)
            {
                string[] names = "bold" == i_sFace ? new[] { "arialbd.ttf", "DejaVuSans-Bold.ttf" } : new[] { "arial.ttf", "DejaVuSans.ttf" };
                // Search order is folder first, then name, so Arial wins over DejaVu where both
                // exist; First throws when no file matches anywhere, and the export then fails.
                string file = Folders.Where(Directory.Exists)
                    .SelectMany(folder => names.SelectMany(name => Directory.GetFiles(folder, name, SearchOption.AllDirectories)))
                    .First();
                return File.ReadAllBytes(file);
            }
        }

        public static void ExportParameter(DataTable i_table, ExportParameterConfig i_config)
        {
            write(i_config.FilePath, Header(i_config), i_config.ShowColumns.Select(column => column.DisplayName).ToArray(), Rows(i_table, i_config));
        }

        public static void ExportTrend(List<SIGNAL> i_signals, ExportTrendConfig i_config)
        {
            write(i_config.FilePath, Header(i_config), TrendColumns, Rows(i_signals));
        }

        private static void write(string i_sPath, List<string> i_header, string[] i_columns, List<string[]> i_rows)
        {
            // The resolver is global to PdfSharp, so one already set elsewhere is kept rather than
            // replaced.
            if (null == GlobalFontSettings.FontResolver)
            {
                GlobalFontSettings.FontResolver = new FontResolver();
            }
            XPdfFontOptions encoding = new XPdfFontOptions(PdfFontEncoding.WinAnsi);
            XFont font = new XFont("Sans", 8, XFontStyleEx.Regular, encoding);
            XFont bold = new XFont("Sans", 8, XFontStyleEx.Bold, encoding);
            PdfDocument document = new PdfDocument();
            // gfx and y are shared by both lambdas: newPage replaces them, and line reads and
            // advances them.
            XGraphics gfx = null;
            double y = 0;
            double[] widths = columnWidths(i_columns, i_rows, font);
            Action newPage = () =>
            {
                PdfPage page = document.AddPage();
                gfx = XGraphics.FromPdfPage(page);
                y = Margin;
            };
            Action<string[], XFont> line = (cells, f) =>
            {
                // The check runs before drawing, so every line, header lines included, moves to a
                // fresh page once y has passed the bottom margin.
                if (y > gfx.PageSize.Height - Margin)
                {
                    newPage();
                }
                double x = Margin;
                for (int c = 0; c < cells.Length; c++)
                {
                    gfx.DrawString(cells[c] ?? "", f, XBrushes.Black, new XPoint(x, y));
                    // Cells past the measured column count get no width, so they are drawn on top
                    // of each other.
                    x += c < widths.Length ? widths[c] : 0;
                }
                y += LineHeight;
            };
            newPage();
            foreach (string text in i_header)
            {
                line(new[] { text }, bold);
            }
            // Leaves one empty line between the header and the column titles, with no page check
            // of its own.
            y += LineHeight;
            line(i_columns, bold);
            foreach (string[] row in i_rows)
            {
                line(row, font);
            }
            document.Save(i_sPath);
        }

        /// <summary>Each column as wide as its widest cell, shrunk together to fit the page.</summary>
        private static double[] columnWidths(string[] i_columns, List<string[]> i_rows, XFont i_font)
        {
            XGraphics measure = XGraphics.CreateMeasureContext(new XSize(1000, 1000), XGraphicsUnit.Point, XPageDirection.Downwards);
            // A column's width is its widest text among the title and that column's cells (a short
            // row counts as ""), plus 10 points; for example, a widest text of 50 points gives 60.
            double[] widths = i_columns.Select((title, c) => i_rows.Select(row => c < row.Length ? row[c] ?? "" : "")
                .Concat(new[] { title })
                .Max(text => measure.MeasureString(text, i_font).Width) + 10).ToArray();
            // 595 by 842 points is A4, so 515 points fit between the margins. Widths summing to
            // 1030 are halved, and a sum of 400 keeps scale 1, because columns are never widened.
            double scale = Math.Min(1, (new XSize(595, 842).Width - 2 * Margin) / widths.Sum());
            return widths.Select(width => width * scale).ToArray();
        }
    }
}
