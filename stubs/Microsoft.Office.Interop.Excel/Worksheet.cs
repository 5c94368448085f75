// A stand-in for Microsoft Excel's interop assembly (Microsoft.Office.Interop.Excel): a worksheet
// of a ClosedXML workbook.
using System;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public class Worksheet
    {
        internal IXLWorksheet Sheet { get; }

        internal Worksheet(IXLWorksheet sheet)
        {
            Sheet = sheet;
        }

        public string Name
        {
            get => Sheet.Name;
            set => Sheet.Name = value;
        }

        /// <summary>Every cell of the sheet; index it as [row, column] from 1.</summary>
        public Range Cells => new Range(Sheet, 1, 1, XLHelper.MaxRowNumber, XLHelper.MaxColumnNumber);

        /// <summary>Worksheet.Range[cell1, cell2]: a range given by an address ("C4", "A1:B2") or by two corner ranges.</summary>
        public RangeAccessor Range => new RangeAccessor(this);

        /// <summary>From the first to the last cell that holds something; A1 alone on an empty sheet, as in Excel.</summary>
        public Range UsedRange
        {
            get
            {
                var used = Sheet.RangeUsed();
                if (used == null)
                {
                    return new Range(Sheet, 1, 1, 1, 1);
                }
                return new Range(Sheet, used.FirstRow().RowNumber(), used.FirstColumn().ColumnNumber(),
                    used.LastRow().RowNumber(), used.LastColumn().ColumnNumber());
            }
        }

        /// <summary>Makes this the sheet the saved file opens on.</summary>
        public void Select(object Replace = null)
        {
            Sheet.SetTabActive();
        }

        /// <summary>Removes the sheet. Like Excel, a workbook keeps at least one sheet.</summary>
        public void Delete()
        {
            if (Sheet.Workbook.Worksheets.Count <= 1)
            {
                throw new InvalidOperationException("A workbook must contain at least one visible worksheet.");
            }
            Sheet.Delete();
        }

        /// <summary>
        /// ClosedXML cannot read or change charts: the chart objects returned here only store what
        /// is set on them, and the charts in the file (if any) keep their own ranges and size.
        /// </summary>
        public ChartObject ChartObjects(object Index = null)
        {
            return new ChartObject();
        }
    }

    /// <summary>What Worksheet.Range[...] indexes.</summary>
    public class RangeAccessor
    {
        readonly Worksheet _sheet;

        internal RangeAccessor(Worksheet sheet)
        {
            _sheet = sheet;
        }

        public Range this[object Cell1, object Cell2 = null]
        {
            get
            {
                var first = ToRange(Cell1);
                if (Cell2 == null)
                {
                    return first;
                }
                var second = ToRange(Cell2);
                return new Range(_sheet.Sheet,
                    Math.Min(first.Row1, second.Row1), Math.Min(first.Col1, second.Col1),
                    Math.Max(first.Row2, second.Row2), Math.Max(first.Col2, second.Col2));
            }
        }

        Range ToRange(object cell)
        {
            if (cell is Range range)
            {
                return range;
            }
            var r = _sheet.Sheet.Range(cell.ToString());
            return new Range(_sheet.Sheet, r.FirstRow().RowNumber(), r.FirstColumn().ColumnNumber(),
                r.LastRow().RowNumber(), r.LastColumn().ColumnNumber());
        }
    }

    /// <summary>Charts cannot be edited through ClosedXML: every member only stores its value.</summary>
    public class ChartObject
    {
        public Chart Chart { get; } = new Chart();
        public double Top { get; set; }
        public double Left { get; set; }
        public double Height { get; set; }
        public object Select(object Replace = null) => true;
    }

    /// <summary>Charts cannot be edited through ClosedXML: SetSourceData and the series do nothing to the file.</summary>
    public class Chart
    {
        public PlotArea PlotArea { get; } = new PlotArea();
        public void SetSourceData(Range Source, object PlotBy = null) { }
        public Series SeriesCollection(object Index = null) => new Series();
    }

    public class PlotArea
    {
        public double Top { get; set; }
        public double Height { get; set; }
    }

    public class Series
    {
        public object XValues { get; set; }
        public object Values { get; set; }
    }
}
