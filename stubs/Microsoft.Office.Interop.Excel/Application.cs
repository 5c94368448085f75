// A stand-in for Microsoft Excel's interop assembly (Microsoft.Office.Interop.Excel): no Excel
// process is started; workbooks are .xlsx files read and written through ClosedXML.
using System;
using System.Collections.Generic;
using System.IO;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Holds the open workbooks. The window and alert flags are only stored: there is no window.</summary>
    public class Application
    {
        public bool Visible { get; set; }
        public bool DisplayAlerts { get; set; }
        public bool ScreenUpdating { get; set; }
        public bool EnableEvents { get; set; }
        public XlWindowState WindowState { get; set; }

        public Workbooks Workbooks { get; }

        public Application()
        {
            Workbooks = new Workbooks();
        }

        /// <summary>Closes every open workbook without saving. Calling it again does nothing.</summary>
        public void Quit()
        {
            Workbooks.Close();
        }
    }

    public class Workbooks
    {
        readonly List<Workbook> _books = new List<Workbook>();

        /// <summary>Opens an .xlsx file. Backslash paths work on Linux too. ClosedXML cannot read .xls.</summary>
        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null,
            object Password = null, object WriteResPassword = null, object IgnoreReadOnlyRecommended = null,
            object Origin = null, object Delimiter = null, object Editable = null, object Notify = null,
            object Converter = null, object AddToMru = null, object Local = null, object CorruptLoad = null)
        {
            var book = new Workbook(this, new XLWorkbook(Workbook.LocalPath(Filename)));
            _books.Add(book);
            return book;
        }

        public void Close()
        {
            foreach (var book in _books.ToArray())
            {
                book.Close(false);
            }
        }

        internal void Remove(Workbook book) => _books.Remove(book);
    }

    public class Workbook
    {
        readonly Workbooks _owner;
        internal XLWorkbook Book { get; private set; }

        internal Workbook(Workbooks owner, XLWorkbook book)
        {
            _owner = owner;
            Book = book;
        }

        public Sheets Worksheets => new Sheets(this);
        public Sheets Sheets => new Sheets(this);

        /// <summary>Only stored: the stand-in keeps no "changed" state.</summary>
        public bool Saved { get; set; }

        /// <summary>Saves a real .xlsx, overwriting an existing file silently.</summary>
        public void SaveAs(object Filename, object FileFormat = null, object Password = null, object WriteResPassword = null,
            object ReadOnlyRecommended = null, object CreateBackup = null, object AccessMode = null,
            object ConflictResolution = null, object AddToMru = null, object TextCodepage = null,
            object TextVisualLayout = null, object Local = null)
        {
            Book.SaveAs(LocalPath(Filename.ToString()));
        }

        /// <summary>Closes the book, saving first only when SaveChanges is true. Calling it again does nothing.</summary>
        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            if (Book == null)
            {
                return;
            }
            if (SaveChanges is bool save && save)
            {
                if (Filename != null) Book.SaveAs(LocalPath(Filename.ToString()));
                else Book.Save();
            }
            Book.Dispose();
            Book = null;
            _owner.Remove(this);
        }

        internal static string LocalPath(string path)
        {
            return Path.DirectorySeparatorChar == '\\' ? path : path.Replace('\\', Path.DirectorySeparatorChar);
        }
    }

    public class Sheets
    {
        readonly Workbook _book;

        internal Sheets(Workbook book)
        {
            _book = book;
        }

        public int Count => _book.Book.Worksheets.Count;

        /// <summary>1-based position, or a sheet name.</summary>
        public Worksheet this[object Index]
        {
            get
            {
                var sheets = _book.Book.Worksheets;
                return new Worksheet(Index is string name ? sheets.Worksheet(name) : sheets.Worksheet(Convert.ToInt32(Index)));
            }
        }

        /// <summary>Adds a new sheet before the active one, as Excel does, named SheetN.</summary>
        public Worksheet Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            var sheets = _book.Book.Worksheets;
            int position = 1;
            foreach (var ws in sheets)
            {
                if (ws.TabActive)
                {
                    position = ws.Position;
                }
            }
            int n = sheets.Count + 1;
            while (sheets.Contains("Sheet" + n))
            {
                n++;
            }
            var added = sheets.Add("Sheet" + n, position);
            return new Worksheet(added);
        }
    }
}
