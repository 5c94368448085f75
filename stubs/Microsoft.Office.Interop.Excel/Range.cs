// A stand-in for Microsoft Excel's interop assembly (Microsoft.Office.Interop.Excel): a rectangle
// of cells of a ClosedXML worksheet, read and written as Excel's COM Range does.
using System;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public class Range
    {
        internal IXLWorksheet Sheet { get; }
        internal int Row1 { get; }
        internal int Col1 { get; }
        internal int Row2 { get; }
        internal int Col2 { get; }

        internal Range(IXLWorksheet sheet, int row1, int col1, int row2, int col2)
        {
            Sheet = sheet;
            Row1 = row1;
            Col1 = col1;
            Row2 = row2;
            Col2 = col2;
        }

        IXLRange XLRange => Sheet.Range(Row1, Col1, Row2, Col2);

        /// <summary>The cell at [row, column], counted from 1 at this range's top-left cell.</summary>
        public Range this[object RowIndex, object ColumnIndex]
        {
            get
            {
                int row = Row1 + Convert.ToInt32(RowIndex) - 1;
                int col = Col1 + Convert.ToInt32(ColumnIndex) - 1;
                return new Range(Sheet, row, col, row, col);
            }
        }

        /// <summary>
        /// One cell: its value (double, string, bool, DateTime; null when empty). Several cells: a
        /// 1-based object[,]. Setting an array writes it from the top-left cell; setting one value
        /// writes it to every cell; null empties a cell and keeps its format.
        /// </summary>
        public object Value
        {
            get
            {
                if (Row1 == Row2 && Col1 == Col2)
                {
                    return ToObject(Sheet.Cell(Row1, Col1).Value);
                }
                var values = (object[,])Array.CreateInstance(typeof(object), new[] { Row2 - Row1 + 1, Col2 - Col1 + 1 }, new[] { 1, 1 });
                for (int r = Row1; r <= Row2; r++)
                {
                    for (int c = Col1; c <= Col2; c++)
                    {
                        values[r - Row1 + 1, c - Col1 + 1] = ToObject(Sheet.Cell(r, c).Value);
                    }
                }
                return values;
            }
            set
            {
                if (value is object[,] array)
                {
                    int rowBase = array.GetLowerBound(0);
                    int colBase = array.GetLowerBound(1);
                    int rows = Math.Min(array.GetLength(0), Row2 - Row1 + 1);
                    int cols = Math.Min(array.GetLength(1), Col2 - Col1 + 1);
                    for (int r = 0; r < rows; r++)
                    {
                        for (int c = 0; c < cols; c++)
                        {
                            Sheet.Cell(Row1 + r, Col1 + c).Value = ToCellValue(array[rowBase + r, colBase + c]);
                        }
                    }
                }
                else
                {
                    var cellValue = ToCellValue(value);
                    for (int r = Row1; r <= Row2; r++)
                    {
                        for (int c = Col1; c <= Col2; c++)
                        {
                            Sheet.Cell(r, c).Value = cellValue;
                        }
                    }
                }
            }
        }

        /// <summary>The top-left cell's text as shown.</summary>
        public object Text => Sheet.Cell(Row1, Col1).GetFormattedString();

        public Borders Borders => new Borders(this);

        /// <summary>Makes the top-left cell the active cell of the sheet, and the sheet the active one.</summary>
        public object Select()
        {
            Sheet.SetTabActive();
            Sheet.Cell(Row1, Col1).SetActive();
            return true;
        }

        /// <summary>Distance in points from the top of the sheet.</summary>
        public double Top
        {
            get
            {
                double top = 0;
                for (int r = 1; r < Row1; r++) top += Sheet.Row(r).Height;
                return top;
            }
        }

        /// <summary>Distance in points from the left of the sheet (column widths taken as 7-pixel characters).</summary>
        public double Left
        {
            get
            {
                double left = 0;
                for (int c = 1; c < Col1; c++) left += ColumnPoints(c);
                return left;
            }
        }

        public double Height
        {
            get
            {
                double height = 0;
                for (int r = Row1; r <= Row2; r++) height += Sheet.Row(r).Height;
                return height;
            }
        }

        double ColumnPoints(int col)
        {
            return (Sheet.Column(col).Width * 7 + 5) * 0.75;
        }

        internal void SetEdge(XlBordersIndex index, XLBorderStyleValues style)
        {
            var range = XLRange;
            switch (index)
            {
                case XlBordersIndex.xlEdgeLeft:
                    range.FirstColumn().Style.Border.LeftBorder = style;
                    break;
                case XlBordersIndex.xlEdgeRight:
                    range.LastColumn().Style.Border.RightBorder = style;
                    break;
                case XlBordersIndex.xlEdgeTop:
                    range.FirstRow().Style.Border.TopBorder = style;
                    break;
                case XlBordersIndex.xlEdgeBottom:
                    range.LastRow().Style.Border.BottomBorder = style;
                    break;
            }
        }

        /// <summary>As in Excel, colouring the whole collection draws every line of the range, inner ones too.</summary>
        internal void SetAllBorders(XLColor color)
        {
            var border = XLRange.Style.Border;
            border.OutsideBorder = XLBorderStyleValues.Thin;
            border.InsideBorder = XLBorderStyleValues.Thin;
            border.OutsideBorderColor = color;
            border.InsideBorderColor = color;
        }

        static object ToObject(XLCellValue value)
        {
            switch (value.Type)
            {
                case XLDataType.Blank: return null;
                case XLDataType.Boolean: return value.GetBoolean();
                case XLDataType.Number: return value.GetNumber();
                case XLDataType.Text: return value.GetText();
                case XLDataType.DateTime: return value.GetDateTime();
                case XLDataType.TimeSpan: return value.GetTimeSpan().TotalDays;
                default: return value.ToString();
            }
        }

        /// <summary>Numbers become numbers (NaN and infinities #NUM!, as Excel shows them), text stays text, "" empties the cell as in Excel.</summary>
        static XLCellValue ToCellValue(object value)
        {
            switch (value)
            {
                case null: return Blank.Value;
                case string s: return s.Length == 0 ? Blank.Value : (XLCellValue)s;
                case bool b: return b;
                case DateTime d: return d;
                case TimeSpan t: return t;
                case sbyte _: case byte _: case short _: case ushort _: case int _: case uint _:
                case long _: case ulong _: case float _: case double _: case decimal _:
                    double n = Convert.ToDouble(value);
                    if (double.IsNaN(n) || double.IsInfinity(n)) return XLError.NumberInvalid;
                    return n;
                default: return value.ToString();
            }
        }
    }

    public class Borders
    {
        readonly Range _range;

        internal Borders(Range range)
        {
            _range = range;
        }

        public Border this[XlBordersIndex Index] => new Border(_range, Index);

        /// <summary>A System.Drawing.Color, or Excel's BGR number.</summary>
        public object Color
        {
            get => null;
            set => _range.SetAllBorders(Border.ToXLColor(value));
        }
    }

    public class Border
    {
        readonly Range _range;
        readonly XlBordersIndex _index;

        internal Border(Range range, XlBordersIndex index)
        {
            _range = range;
            _index = index;
        }

        /// <summary>xlContinuous draws a thin line on that edge.</summary>
        public object LineStyle
        {
            get => null;
            set => _range.SetEdge(_index, Convert.ToInt32(value) == (int)XlLineStyle.xlContinuous ? XLBorderStyleValues.Thin : XLBorderStyleValues.None);
        }

        internal static XLColor ToXLColor(object value)
        {
            if (value is System.Drawing.Color color)
            {
                return XLColor.FromArgb(color.R, color.G, color.B);
            }
            int bgr = Convert.ToInt32(value);
            return XLColor.FromArgb(bgr & 0xFF, (bgr >> 8) & 0xFF, (bgr >> 16) & 0xFF);
        }
    }
}
