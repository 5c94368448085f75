/*
 * Builds a per-subject score report in a 22x12 object array and writes it into a template
 * workbook, which is saved under the given name. Subject summaries come from the OverallResult
 * aggregates, while the score-range counts are recomputed from the raw rows using their 教科
 * (subject) and 点数 (score) columns. The array must be filled completely before the ExcelControl
 * base methods run, in this order: open the template, select sheet 1, write through the shared
 * _xlSheet and _xlRange fields, save, then close.
 */
using System;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Checkmates.Entity;
using GeneralClass.Entity;

namespace Checkmates.Output.Excel
{
    public class ScoreDistributionExcel: ExcelControl
    {
        /// <summary>
        /// Fills a 22x12 grid in memory and writes it to the template's first sheet in one Range
        /// assignment; returns false if the template cannot be opened, the write fails or the save is aborted.
        /// </summary>
        public bool Output(string fileName, OverallResult overallResult, EnumerableRowCollection<DataRow> dataRows)
        {
            // With N subjects the last row written is index 8+2N, so the 22 rows hold at most six
            // subjects, and the 12 columns hold the label plus eleven score bins.
            object[,] arrReport = new object[22, 12];
            int r = 0;

            // -----試験データ
            arrReport[r, 0] = "試験日";
            // The date cell is stamped with the current date at run time; the exam-name row and
            // the row after it are left empty.
            arrReport[r, 2] = DateTime.Now.ToString("yyyy/MM/dd");
            r++;
            arrReport[r, 0] = "試験名";
            r++;
            r++;
            int c = 0;
            arrReport[r, c++] = "科目";
            arrReport[r, c++] = "受験者数";
            arrReport[r, c++] = "平均点";
            arrReport[r, c++] = "最高点";
            arrReport[r, c++] = "最低点";

            SubjectUnit su;
            foreach (string subject in Common.SubjectList)
            {
                r++;
                c = 0;
                arrReport[r, c++] = subject;
                if (overallResult.Subjects.TryGetValue(subject, out su))
                {
                    arrReport[r, c++] = su.NumberOfEexaminees;
                    arrReport[r, c++] = su.Average;
                    arrReport[r, c++] = su.MaxScore;
                    arrReport[r, c++] = su.MinScore;
                }
                else
                {
                    // A subject with no aggregate gets blank cells rather than zeros.
                    arrReport[r, c++] = "";
                    arrReport[r, c++] = "";
                    arrReport[r, c++] = "";
                    arrReport[r, c++] = "";
                }
            }

            r++;    // -----合計
            c = 0;
            arrReport[r, c++] = "合計";
            arrReport[r, c++] = overallResult.Personals.Count;
            arrReport[r, c++] = overallResult.Average;
            arrReport[r, c++] = overallResult.MaxScore;
            arrReport[r, c++] = overallResult.MinScore;
            r++;
            r++;

            // -----得点分布
            c = 0;
            arrReport[r, c++] = "得点分布";
            arrReport[r, c++] = "得点";
            r++;
            c = 0;
            arrReport[r, c++] = "科目";
            for (int i = 0; i < 10; i++) arrReport[r, c++] = $"{i * 10}～{i * 10 + 9}";
            arrReport[r, c++] = "100～";

            foreach (string subject in Common.SubjectList)
            {
                r++;
                c = 0;
                arrReport[r, c++] = subject;

                var target = dataRows.Where(w => w["教科"].ToString() == subject);

                // A subject with no rows gets eleven blank cells (i runs 0 to 10), matching the
                // eleven bins filled otherwise.
                if (target.Count() > 0)
                {
                    for (int i = 0; i < 10; i++)
                    {
                        int low = i * 10;
                        int high = low + 9;
                        // Bin i covers i*10 to i*10+9; a score of 45 lands in bin 4 (40–49). The
                        // low==0 test lets the first bin also take negative scores. Any
                        // non-integer score makes int.Parse throw here, before the workbook is
                        // opened.
                        arrReport[r, c++] = target.Count(w => (low == 0 || low <= int.Parse(w["点数"].ToString())) && int.Parse(w["点数"].ToString()) <= high);
                    }
                    // Every score of 100 or more falls into the final bin.
                    arrReport[r, c++] = target.Count(w => 100 <= int.Parse(w["点数"].ToString()));
                }
                else
                {
                    for (int i = 0; i <= 10; i++)
                    {
                        arrReport[r, c++] = "";
                    }
                }
            }

            // 合計行
            r++;
            c = 0;
            arrReport[r, c++] = "合計";
            for (int i = 0; i < 10; i++)
            {
                int low = i * 10;
                int high = low + 9;
                // The total row counts every row in dataRows, including rows whose subject is not
                // in SubjectList.
                arrReport[r, c++] = dataRows.Count(w => (low == 0 || low <= int.Parse(w["点数"].ToString())) && int.Parse(w["点数"].ToString()) <= high);
            }
            arrReport[r, c++] = dataRows.Count(w => 100 <= int.Parse(w["点数"].ToString()));

            // -----ここから
            if (!ExcelOpen(Application.StartupPath + "\\" + Common.得点分布表))
            {
                return false;
            }
            if (SetActiveSheetNum(1) == null)
            {
                return false;
            }

            Microsoft.Office.Interop.Excel.Range range = null;
            try
            {
                // Cells are 1-based, so the range runs from A1 to row 22, column 12, matching the
                // array's dimensions.
                range = _xlSheet.Range[_xlRange[1, 1], _xlRange[arrReport.GetLength(0), arrReport.GetLength(1)]];
                range.Value = arrReport;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "\n" + ex.StackTrace, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ExcelClose();
                return false;
            }
            finally
            {
                // The range COM reference is released whether or not the write succeeded.
                ReleaseComObject(range);
            }

            // Selects C1, the cell holding the date, so it is the active cell in the saved file.
            _xlRange[1, 3].Select();

            if (!ExcelSaveAs(fileName))
            {
                return false;
            }
            ExcelClose();

            return true;
        }
    }
}
