// Stand-in for Excel (Microsoft.Office.Interop.Excel): a worksheet whose cells are kept in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Stand-in for a worksheet.
    /// </summary>
    public class Worksheet
    {
        private readonly Dictionary<(int Row, int Column), object> _cells = new Dictionary<(int Row, int Column), object>();

        internal Worksheet(Application application)
        {
            Application = application;
            Cells = new Range(this, 1, 1, int.MaxValue, int.MaxValue);
        }

        internal Application Application { get; }

        internal HashSet<(int, int, int, int)> MergedAreas { get; } = new HashSet<(int, int, int, int)>();

        /// <summary>
        /// All cells; Cells[row, column] is one cell, counted from 1.
        /// </summary>
        public Range Cells { get; }

        /// <summary>
        /// Range[cell, cell] is the block between two cells.
        /// </summary>
        public Range Range => Cells;

        internal void SetCell(int row, int column, object value) => _cells[(row, column)] = value;

        /// <summary>
        /// One line a row from row 1 to the last used one, the cells separated by tabs.
        /// </summary>
        internal IEnumerable<string> ToLines()
        {
            int rows = _cells.Count == 0 ? 0 : _cells.Keys.Max(k => k.Row);
            int columns = _cells.Count == 0 ? 0 : _cells.Keys.Max(k => k.Column);
            for (int row = 1; row <= rows; row++)
                yield return string.Join("\t", Enumerable.Range(1, columns).Select(column =>
                    _cells.TryGetValue((row, column), out object value) ? Convert.ToString(value, CultureInfo.InvariantCulture) : string.Empty));
        }
    }

    /// <summary>
    /// Stand-in for a block of cells of a worksheet.
    /// </summary>
    public class Range
    {
        private readonly Worksheet _sheet;
        private readonly int _row1, _column1, _row2, _column2;

        internal Range(Worksheet sheet, int row1, int column1, int row2, int column2)
        {
            _sheet = sheet;
            _row1 = row1;
            _column1 = column1;
            _row2 = row2;
            _column2 = column2;
        }

        public Application Application => _sheet.Application;

        public Borders Borders { get; } = new Borders();

        /// <summary>
        /// The cell at row and column, counted from 1 within this range.
        /// </summary>
        public Range this[int row, int column]
            => new Range(_sheet, _row1 + row - 1, _column1 + column - 1, _row1 + row - 1, _column1 + column - 1);

        /// <summary>
        /// The block from one cell to the other.
        /// </summary>
        public Range this[object cell1, object cell2]
        {
            get
            {
                Range a = (Range)cell1, b = (Range)cell2;
                return new Range(_sheet, Math.Min(a._row1, b._row1), Math.Min(a._column1, b._column1), Math.Max(a._row2, b._row2), Math.Max(a._column2, b._column2));
            }
        }

        /// <summary>
        /// Joins the block into one cell, which shows the value of its top-left cell.
        /// </summary>
        public void Merge(object across) => _sheet.MergedAreas.Add((_row1, _column1, _row2, _column2));

        /// <summary>
        /// A two-dimensional array fills the block from its top-left cell; one value goes into every
        /// cell, or into the top-left one of a merged block.
        /// </summary>
        public object Value2
        {
            set
            {
                if (value is object[,] block)
                {
                    for (int r = 0; r < block.GetLength(0); r++)
                        for (int c = 0; c < block.GetLength(1); c++)
                            _sheet.SetCell(_row1 + r, _column1 + c, block[r, c]);
                    return;
                }
                bool merged = _sheet.MergedAreas.Contains((_row1, _column1, _row2, _column2));
                for (int r = _row1; r <= (merged ? _row1 : _row2); r++)
                    for (int c = _column1; c <= (merged ? _column1 : _column2); c++)
                        _sheet.SetCell(r, c, value);
            }
        }
    }

    /// <summary>
    /// Stand-in for the borders of a range; a text file shows none.
    /// </summary>
    public class Borders
    {
        public object LineStyle { get; set; }
    }
}
