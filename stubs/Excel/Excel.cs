// Stand-in for Excel's interop library (Microsoft.Office.Interop.Excel). Excel is a host program and is
// not rebuilt here. Written only from the program's caller (src/ExcelReports/PrePost.cs), with only the
// members that caller uses. Cells keep what is written; formatting setters just store values. When
// Application.Visible becomes true, the active sheet's non-empty cells are written to standard output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlBordersIndex
    {
        xlEdgeTop,
        xlEdgeBottom,
        xlEdgeLeft,
        xlEdgeRight
    }

    public enum XlLineStyle
    {
        xlContinuous,
        xlDouble
    }

    public enum XlBorderWeight
    {
        xlThick
    }

    public enum XlHAlign
    {
        xlHAlignCenter,
        xlHAlignCenterAcrossSelection
    }

    public enum XlVAlign
    {
        xlVAlignCenter
    }

    public class Application
    {
        private bool visible;

        public Application()
        {
            Workbooks = new Workbooks();
        }

        public Workbooks Workbooks { get; }

        public bool UserControl { get; set; }

        /// <summary>Setting this to true writes the active sheet's cells to standard output.</summary>
        public bool Visible
        {
            get { return visible; }
            set
            {
                bool becomesVisible = value && !visible;
                visible = value;
                if (becomesVisible && Workbooks.Active != null)
                {
                    Workbooks.Active.ActiveSheet.WriteTo(Console.Out);
                }
            }
        }
    }

    public class Workbooks
    {
        private readonly List<Workbook> workbooks = new List<Workbook>();

        internal Workbook Active => workbooks.LastOrDefault();

        /// <summary>Adds an empty workbook with one sheet; the template is ignored.</summary>
        public Workbook Add(object template)
        {
            var workbook = new Workbook();
            workbooks.Add(workbook);
            return workbook;
        }
    }

    public class _Workbook
    {
        internal _Workbook()
        {
        }

        public Worksheet ActiveSheet { get; } = new Worksheet();
    }

    public class Workbook : _Workbook
    {
        internal Workbook()
        {
        }
    }

    public class _Worksheet
    {
        private readonly Dictionary<(int Row, int Column), object> values = new Dictionary<(int Row, int Column), object>();

        internal _Worksheet()
        {
            Cells = new Range(this, 1, 1, int.MaxValue, int.MaxValue);
        }

        /// <summary>The sheet's cells, addressed as Cells[row, column] from 1.</summary>
        public Range Cells { get; }

        /// <summary>The range between two corners such as "E1" and "C1", in any order.</summary>
        public Range get_Range(object cell1, object cell2)
        {
            var (row1, column1) = ParseAddress(Convert.ToString(cell1));
            var (row2, column2) = ParseAddress(Convert.ToString(cell2));
            return new Range(this, Math.Min(row1, row2), Math.Min(column1, column2),
                Math.Max(row1, row2), Math.Max(column1, column2));
        }

        internal object GetValue(int row, int column)
        {
            values.TryGetValue((row, column), out object value);
            return value;
        }

        internal void SetValue(int row, int column, object value)
        {
            values[(row, column)] = value;
        }

        /// <summary>One line per row with a non-empty cell, cells from column 1 separated by tabs.</summary>
        internal void WriteTo(TextWriter writer)
        {
            var cells = values
                .Where(cell => !string.IsNullOrEmpty(Convert.ToString(cell.Value)))
                .Select(cell => cell.Key)
                .ToList();
            foreach (var row in cells.Select(cell => cell.Row).Distinct().OrderBy(row => row))
            {
                int lastColumn = cells.Where(cell => cell.Row == row).Max(cell => cell.Column);
                var texts = Enumerable.Range(1, lastColumn).Select(column => Convert.ToString(GetValue(row, column)));
                writer.WriteLine(string.Join("\t", texts));
            }
            writer.Flush();
        }

        private static (int Row, int Column) ParseAddress(string address)
        {
            string text = (address ?? "").Trim().ToUpperInvariant();
            int column = 0;
            int i = 0;
            while (i < text.Length && text[i] >= 'A' && text[i] <= 'Z')
            {
                column = column * 26 + (text[i] - 'A' + 1);
                i++;
            }
            if (column == 0 || !int.TryParse(text.Substring(i), out int row) || row < 1)
            {
                throw new ArgumentException("Not a cell address: " + address, nameof(address));
            }
            return (row, column);
        }
    }

    public class Worksheet : _Worksheet
    {
        internal Worksheet()
        {
        }
    }

    public class Range
    {
        private readonly _Worksheet sheet;
        private readonly int firstRow;
        private readonly int firstColumn;
        private readonly int lastRow;
        private readonly int lastColumn;

        internal Range(_Worksheet sheet, int firstRow, int firstColumn, int lastRow, int lastColumn)
        {
            this.sheet = sheet;
            this.firstRow = firstRow;
            this.firstColumn = firstColumn;
            this.lastRow = lastRow;
            this.lastColumn = lastColumn;
        }

        /// <summary>
        /// The cell at row and column (from 1, relative to this range's first cell). Getting returns a
        /// Range for that cell; setting writes the cell's value as given.
        /// </summary>
        public object this[object row, object column]
        {
            get
            {
                int r = firstRow + Convert.ToInt32(row) - 1;
                int c = firstColumn + Convert.ToInt32(column) - 1;
                return new Range(sheet, r, c, r, c);
            }
            set
            {
                sheet.SetValue(firstRow + Convert.ToInt32(row) - 1, firstColumn + Convert.ToInt32(column) - 1, value);
            }
        }

        public Font Font { get; } = new Font();

        public Borders Borders { get; } = new Borders();

        public Interior Interior { get; } = new Interior();

        public XlHAlign HorizontalAlignment { get; set; }

        public XlVAlign VerticalAlignment { get; set; }

        public double ColumnWidth { get; set; }

        public bool WrapText { get; set; }

        public string NumberFormat { get; set; }

        /// <summary>The whole columns of this range.</summary>
        public Range EntireColumn => new Range(sheet, 1, firstColumn, int.MaxValue, lastColumn);

        public void AutoFit()
        {
        }
    }

    public class Font
    {
        internal Font()
        {
        }

        public bool Bold { get; set; }

        public double Size { get; set; }

        public int ColorIndex { get; set; }
    }

    public class Borders
    {
        private readonly Dictionary<XlBordersIndex, Border> borders = new Dictionary<XlBordersIndex, Border>();

        internal Borders()
        {
        }

        public Border this[XlBordersIndex index]
        {
            get
            {
                if (!borders.TryGetValue(index, out Border border))
                {
                    border = new Border();
                    borders[index] = border;
                }
                return border;
            }
        }
    }

    public class Border
    {
        internal Border()
        {
        }

        public XlLineStyle LineStyle { get; set; }

        public XlBorderWeight Weight { get; set; }

        public int ColorIndex { get; set; }
    }

    public class Interior
    {
        internal Interior()
        {
        }

        public int ColorIndex { get; set; }
    }
}
