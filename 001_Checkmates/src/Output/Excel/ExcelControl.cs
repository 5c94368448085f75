/*
 * Drives one hidden Excel instance through COM interop for derived report writers. ExcelOpen
 * starts or reuses the application and opens a workbook, SetActiveSheetNum picks a 1-based sheet
 * and exposes it and its cells through the protected fields, ExcelSaveAs writes the workbook to a
 * path, and ExcelClose releases the held COM objects from the innermost outward and quits Excel.
 * The fields form one chain, application to workbooks to workbook to sheet to cells, and each is
 * set to null after release, so ExcelClose can run again without harm. Failures are reported with
 * message boxes rather than thrown.
 */
using System;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Checkmates.Output.Excel
{
    public class ExcelControl
    {
        /// <summary>
        /// The application and its Workbooks collection are created on the first ExcelOpen, reused
        /// by later calls, and let go only in ExcelClose.
        /// </summary>
        Microsoft.Office.Interop.Excel.Application _xlApp;
        Microsoft.Office.Interop.Excel.Workbooks _xlBooks;
        Microsoft.Office.Interop.Excel.Workbook _xlBook;
        Microsoft.Office.Interop.Excel.Sheets _xlSheets;
        /// <summary>
        /// These hold the sheet last chosen by SetActiveSheetNum and that sheet's Cells, which
        /// derived classes index as [row, column] starting from 1.
        /// </summary>
        protected Microsoft.Office.Interop.Excel.Worksheet _xlSheet;
        protected Microsoft.Office.Interop.Excel.Range _xlRange;

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~ExcelControl()
        {
            // Runs ExcelClose when the object is collected while Excel is still held, so the
            // instance is quit and its references dropped.
            ExcelClose();
        }

        /// <summary>
        /// アクティブ=シート番号＝1からカウント
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        protected Microsoft.Office.Interop.Excel.Range SetActiveSheetNum(int num)
        {
            try
            {
                // Without an open workbook there is no sheet to select, so null comes back with no
                // message shown.
                if (_xlBook == null)
                {
                    return null;
                }
                else
                {
                    // The previous sheet and its Cells range are released before being replaced,
                    // so each field keeps a single COM reference however often sheets are
                    // switched.
                    if (_xlSheet != null)
                    {
                        ReleaseComObject(_xlSheet);
                        _xlSheet = null;
                    }

                    // An index past the last sheet adds a new sheet instead of failing; with 3
                    // sheets, num 4 and num 10 both add exactly one sheet.
                    if (num > _xlBook.Worksheets.Count)
                    {
                        _xlSheet = _xlBook.Worksheets.Add();
                    }
                    else
                    {
                        _xlSheet = _xlBook.Worksheets[num];
                    }

                    if (_xlRange != null)
                    {
                        ReleaseComObject(_xlRange);
                        _xlRange = null;
                    }
                    _xlRange = _xlSheet.Cells;
                }
            }
            catch (Exception ex)
            {
                // Any COM failure shows a warning, shuts Excel down through ExcelClose and returns
                // null, which callers treat as the signal to stop.
                System.Windows.Forms.MessageBox.Show("エラーが発生しました 。" + ex.Message.ToString(), "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ExcelClose();
                return null;
            }

            return _xlRange;
        }

        /// <summary>
        /// エクセルの取得
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        protected bool ExcelOpen(string fileName)
        {
            try
            {
                // A later ExcelOpen on the same object skips startup, keeps the running Excel and
                // only opens another workbook into _xlBook.
                if (_xlApp == null)
                {
                    _xlApp = new Microsoft.Office.Interop.Excel.Application();

                    // 画面を最小化で追加
                    _xlApp.WindowState = Microsoft.Office.Interop.Excel.XlWindowState.xlMinimized;
                    // Excelを表示しない
                    _xlApp.Visible = false;
                    // 保存時のメッセージボックスの表示有無
                    _xlApp.DisplayAlerts = false;
                    // 画面の更新を行なわない
                    _xlApp.ScreenUpdating = false;
                    // イベントを発生させない
                    _xlApp.EnableEvents = false;

                    _xlBooks = _xlApp.Workbooks;
                }

                _xlBook = _xlBooks.Open(fileName);
            }
            catch (Exception ex)
            {
                // Everything is released before the user is asked, so a Retry starts from a fresh
                // Excel instance; Abort returns false.
                Common.OutputErrLog("Err発生=" + ex.StackTrace);
                ExcelClose();
                var result = MessageBox.Show(fileName + "を\n開く際に下記のエラーを検知しました。\n\n" + ex.Message, "エラー",
                    MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Warning);
                if (result == DialogResult.Abort)
                {
                    return false;
                }
                else if (result == DialogResult.Retry)
                {
                    try
                    {
                        // The startup settings are repeated because ExcelClose has just set _xlApp
                        // and _xlBooks to null.
                        _xlApp = new Microsoft.Office.Interop.Excel.Application();

                        // 画面を最小化で追加
                        _xlApp.WindowState = Microsoft.Office.Interop.Excel.XlWindowState.xlMinimized;
                        // Excelを表示しない
                        _xlApp.Visible = false;
                        // 保存時のメッセージボックスの表示有無
                        _xlApp.DisplayAlerts = false;
                        // 画面の更新を行なわない
                        _xlApp.ScreenUpdating = false;
                        // イベントを発生させない
                        _xlApp.EnableEvents = false;

                        _xlBooks = _xlApp.Workbooks;

                        _xlBook = _xlBooks.Open(fileName);
                    }
                    catch (Exception ex2)
                    {
                        Common.OutputErrLog("Err発生(Retry)=" + ex2.StackTrace.ToString());
                        ExcelClose();
                        result = MessageBox.Show(fileName + "に\n再試行しましたが下記のエラーを検知しました。\n\n" + ex2.Message + "\n\n処理を続ける場合 = OK\n処理を終了する場合 = キャンセル", "エラー",
                            MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                        // Cancel after the second failure returns false.
                        if (result == DialogResult.Cancel)
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// エクセルの保存
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        protected bool ExcelSaveAs(string fileName)
        {
            try
            {
                // SaveAs writes to the given path, and marking the book as saved makes Excel treat
                // it as unchanged from then on.
                _xlBook.SaveAs(fileName);
                _xlBook.Saved = true;
            }
            catch (Exception ex)
            {
                Common.OutputErrLog("Err発生=" + ex.StackTrace.ToString());
                var result = MessageBox.Show(fileName + "に\n保存する際に下記のエラーを検知しました。\n\n" + ex.Message, "エラー",
                    MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Warning);
                // Abort closes Excel and returns false; Retry tries the same SaveAs once more, and
                // a second failure closes Excel before asking whether to go on.
                if (result == DialogResult.Abort)
                {
                    ExcelClose();
                    return false;
                }
                else if (result == DialogResult.Retry)
                {
                    try
                    {
                        _xlBook.SaveAs(fileName);
                        _xlBook.Saved = true;
                    }
                    catch (Exception ex2)
                    {
                        Common.OutputErrLog("Err発生(Retry)=" + ex2.StackTrace.ToString());
                        ExcelClose();
                        result = MessageBox.Show(fileName + "に\n再度保存を試しましたが下記のエラーを検知しました。\n\n" + ex2.Message + "\n\n処理を続ける場合 = OK\n処理を終了する場合 = キャンセル", "エラー",
                            MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                        if (result == DialogResult.Cancel)
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Releases a COM object; anything else (null, objects that are not COM) is left as it is.
        /// </summary>
        public static int ReleaseComObject(object o)
        {
            // The result is the wrapper's remaining reference count from Marshal.ReleaseComObject,
            // or 0 when nothing was released, which lets ExcelClose loop until the count reaches
            // 0.
            return o != null && System.Runtime.InteropServices.Marshal.IsComObject(o) ? System.Runtime.InteropServices.Marshal.ReleaseComObject(o) : 0;
        }

        /// <summary>
        /// エクセルの解放
        /// </summary>
        protected void ExcelClose()
        {
            // Release runs from the innermost object outward: cells range, sheet, workbook,
            // workbooks collection, application.
            if (_xlRange != null)
            {
                ReleaseComObject(_xlRange);
                _xlRange = null;
            }

            if (_xlSheet != null)
            {
                ReleaseComObject(_xlSheet);
                _xlSheet = null;
            }

            if (_xlSheets != null)
            {
                ReleaseComObject(_xlSheets);
                _xlSheets = null;
            }

            if (_xlBook != null)
            {
                // Close(false) discards unsaved changes, so only what ExcelSaveAs has written
                // survives.
                _xlBook.Close(false);
                ReleaseComObject(_xlBook);
                _xlBook = null;
            }

            if (_xlBooks != null)
            {
                ReleaseComObject(_xlBooks);
                _xlBooks = null;
            }

            if (_xlApp != null)
            {
                _xlApp.Quit();
                // Quit asks Excel to exit, and releasing until the count is 0 drops every
                // reference this wrapper holds so the process is not kept alive by it.
                while (ReleaseComObject(_xlApp) > 0) { }
                _xlApp = null;
            }

            // Collects the wrappers never released by hand, such as collections and cell ranges
            // fetched inline during writing.
            GC.Collect();
        }
    }
}
