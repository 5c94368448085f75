/*
 * Loads ID-to-name tables from Excel workbooks into a dictionary keyed by the first column, from
 * either one file or every workbook in a folder. Both public methods go through the private
 * overload. That overload opens the workbook with the inherited ExcelControl helpers, reads the
 * first sheet's used range as a 2-D array and closes the workbook on every exit. On failure the
 * shared dictionary is cleared, so a folder load stops and returns an empty map rather than
 * partial data.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Checkmates.Entity;
using Checkmates.Output.Excel;

namespace Checkmates.Reader.Excel
{
    public class StudentNumberExcel : ExcelControl
    {
        /// <summary>
        /// 指定したフォルダのExcelファイルをID、名前に変換する
        /// </summary>
        /// <param name="path">Excelファイルが入っているフォルダ名</param>
        /// <returns>変換結果格納場所</returns>
        public Dictionary<string, IdName> GetIdNameByFolder(string path)
        {
            var idNameMap = new Dictionary<string, IdName>();
            if (!Directory.Exists(path))
                return idNameMap;

            // Matches ".xls" and ".xlsx" alike, on every file system.
            var fileName = Directory.GetFiles(path, "*.xls*");
            foreach(var item in fileName)
            {
                // Skips the "~$" owner files that Excel creates beside open workbooks, which
                // cannot be read as data.
                if (Path.GetFileName(item).StartsWith("~$"))
                    continue;
                // All files write into one map, so an ID found in a later file replaces the entry
                // from an earlier one.
                if(!GetIdNameByFile(item, idNameMap))
                {
                    return idNameMap;
                }
            }
            return idNameMap;
        }

        /// <summary>
        /// 指定したExcelファイルをID、名前に変換する
        /// </summary>
        /// <param name="fileName">Excelファイル名</param>
        /// <returns>変換結果格納場所</returns>
        public Dictionary<string, IdName> GetIdNameByFile(string fileName)
        {
            var idNameMap = new Dictionary<string, IdName>();
            // A missing file gives an empty map without any message.
            if (!System.IO.File.Exists(fileName))
                return idNameMap;

            GetIdNameByFile(fileName, idNameMap);

            return idNameMap;
        }

        /// <summary>
        /// 指定したExcelファイルをID、名前に変換する
        /// </summary>
        /// <param name="fileName">Excelファイル名</param>
        /// <param name="idNameMap">変換結果格納場所</param>
        /// <returns>成功：true</returns>
        private bool GetIdNameByFile(string fileName, Dictionary<string, IdName> idNameMap)
        {
            if (!ExcelOpen(fileName))
            {
                ExcelClose();
                idNameMap.Clear();
                return false;
            }
            if (SetActiveSheetNum(1) == null)
            {
                ExcelClose();
                idNameMap.Clear();
                return false;
            }
            object[,] tmp;

            int rowCount = 1;
            try
            {
                tmp = (object[,])_xlSheet.UsedRange.Value;
                // Each row needs at least three columns: ID, main name and sub name.
                if (tmp.GetLength(1) < 3)
                {
                    MessageBox.Show($"エラーが発生しました 。\n{fileName}のデータ数が合っていません。",
                        "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    ExcelClose();
                    idNameMap.Clear();
                    return false;
                }
                // The array from UsedRange.Value is 1-based, so rows run from 1 to GetLength(0)
                // inclusive. Every row is loaded, including any header row.
                for (rowCount = 1; rowCount <= tmp.GetLength(0); rowCount++)
                {
                    // An empty cell is null, so ToString throws and the catch reports this row. A
                    // single-cell range is not an array, so the cast above fails and the catch
                    // reports row 1.
                    idNameMap[tmp[rowCount, 1].ToString()] = new IdName() { MainName = tmp[rowCount, 2].ToString(), SubName = tmp[rowCount, 3].ToString() };
                }
            }
            catch
            {
                MessageBox.Show($"エラーが発生しました 。\n{fileName}:{rowCount}行目のデータ数が合っていません。",
                    "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ExcelClose();
                idNameMap.Clear();
                return false;
            }
            ExcelClose();
            return true;
        }
    }
}
