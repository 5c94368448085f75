// A stand-in for Microsoft Excel's interop assembly (Microsoft.Office.Interop.Excel): only the
// enum members the program uses, with Excel's values.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlWindowState
    {
        xlMaximized = -4137,
        xlMinimized = -4140,
        xlNormal = -4143,
    }

    public enum XlBordersIndex
    {
        xlEdgeLeft = 7,
        xlEdgeTop = 8,
        xlEdgeBottom = 9,
        xlEdgeRight = 10,
    }

    public enum XlLineStyle
    {
        xlContinuous = 1,
    }
}
