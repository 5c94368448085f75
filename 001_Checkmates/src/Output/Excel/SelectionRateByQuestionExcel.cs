/*
 * Builds a per-subject Excel workbook of how often each answer choice was marked for each
 * question, from a template. Output runs three steps in a fixed order, stopping at the first
 * failure. SetAnswerMap reads each answer file for a subject and fills the shared count and
 * correct-answer maps, adding one blank output array per subject. SetExcelMap fills those arrays
 * in the same subject order. OutputExcel writes each array onto its own sheet and saves.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Checkmates;
using Checkmates.Entity;
using Checkmates.Reader;

namespace Checkmates.Output.Excel
{
    /// <summary>
    /// The three collections are filled during Output and never cleared. Index i of _values belongs
    /// to Common.SubjectList[i], because both are built by walking that list in the same order.
    /// </summary>
    public class SelectionRateByQuestionExcel : ExcelControl
    {
        private List<object[,]> _values = new List<object[,]>(); //条件単位の出力用Ｘ軸とＹ軸のデータ
        /// <summary>
        /// Per subject, a [question, choice] count array; column 20 holds the total number of marks
        /// for that question across all choices.
        /// </summary>
        private Dictionary<string, int[,]> _uansMap = new Dictionary<string, int[,]>(); //集計用配列
        private Dictionary<string, string[]> _ansMap = new Dictionary<string, string[]>(); //正答用配列

        /// <summary>
        /// Returns false as soon as any step fails. overallResult is not read here.
        /// </summary>
        public bool Output(string fileName, OverallResult overallResult, EnumerableRowCollection<DataRow> dataRows)
        {
            //正答の配列を作成
            if (!SetAnswerMap(dataRows))
            {
                return false;
            }

            //出力用の配列を作成
            if (!SetExcelMap(dataRows))
            {
                return false;
            }

            //ファイルに出力
            if (!OutputExcel(fileName))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Excelにまとめて出力
        /// </summary>
        /// <returns></returns>
        private bool OutputExcel(string fileName)
        {
            //Excel起動
            if (!ExcelOpen(Application.StartupPath + @"\" + Common.設問別選択率表))
            {
                return false;
            }

            // tabCount follows the position in _values and SubjectList, while deleteSheet counts
            // removed sheets. For example, after deleting sheet 2, subject 3 is written to sheet 3
            // - 1 = 2, since later sheets shift down one place.
            int tabCount = 0;
            int deleteSheet = 0;
            foreach (object[,] arr in _values)
            {
                //アクティブシートを設定する
                tabCount++;
                if (this.SetActiveSheetNum(tabCount - deleteSheet) == null)
                {
                    return false;
                }

                if (!string.IsNullOrEmpty(Common.SubjectList[tabCount - 1]))
                {
                    _xlSheet.Name = Common.SubjectList[tabCount - 1];
                    Microsoft.Office.Interop.Excel.Range range = null;
                    try
                    {
                        // Writes the whole 52 x 201 array in one assignment, starting at the
                        // top-left cell.
                        range = _xlSheet.Range[_xlRange[1, 1], _xlRange[arr.GetLength(0), arr.GetLength(1)]];
                        range.Value = arr;
                    }
                    catch (System.Exception ex)
                    {
                        MessageBox.Show(ex.Message + "\n" + ex.StackTrace, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        ExcelClose();
                        return false;
                    }
                    finally
                    {
                        // The COM range is released whether or not the write succeeded.
                        ReleaseComObject(range);
                    }
                }
                else
                {
                    // A subject with an empty name gets no sheet: its template sheet is removed
                    // and the loop moves on.
                    _xlSheet.Delete();
                    deleteSheet++;
                    continue;
                }
            }

            //最初に出ているシートを選択する
            if (this.SetActiveSheetNum(1) == null)
            {
                return false;
            }
            // Selects row 1, column 3 of the first remaining sheet, so the saved file opens there.
            _xlRange[1, 3].Select();

            //指定されたファイル名で保存する
            if (!ExcelSaveAs(fileName))
            {
                return false;
            }

            //Excel終了処理
            ExcelClose();

            return true;
        }

        /// <summary>
        /// Excelの出力用の配列をセットする
        /// </summary>
        /// <returns></returns>
        private bool SetExcelMap(EnumerableRowCollection<DataRow> dataRows)
        {
            int tabCount = 0;
            int rowCount = 0;

            foreach (string subject in Common.SubjectList)
            {
                // Throws if a subject has no entry, so SetAnswerMap must have run first.
                int[,] uansMap = _uansMap[subject];
                string[] ansMap = _ansMap[subject];

                //out用配列
                object[,] arr = _values[tabCount++];

                rowCount = 0;
                // Rows 0 to 3 are header rows: the label is in column 0 and the value in column 2.
                // The exam date is today's date, and the exam-name value is left empty.
                arr[rowCount, 0] = "試験日"; arr[rowCount, 2] = DateTime.Now.ToString("yyyy/MM/dd");
                rowCount++;
                arr[rowCount, 0] = "試験名";
                rowCount++;
                arr[rowCount, 0] = "科目名"; arr[rowCount, 2] = subject;
                rowCount++;
                arr[rowCount, 0] = "受験者数";
                // Counts examinees as distinct exam numbers among this subject's rows.
                arr[rowCount, 2] = dataRows.Where(w => w["教科"].ToString() == subject).Select(s => s["受験番号"].ToString()).Distinct().Count();

                rowCount++;

                rowCount++;
                // Counts start at row 8 and rates at row 31, each with 20 choice rows. Each block
                // has a question-number row above it, rows 6 and 30.
                int rowCountUans = 29;
                arr[rowCount, 0] = "選択数";
                arr[rowCountUans, 0] = "選択率";

                rowCount = 8;
                rowCountUans = 31;

                for (int i = 0; i < 20; i++)
                {
                    arr[rowCount + i, 0] = arr[rowCountUans + i, 0] = $"選択肢{i + 1}";
                }
                rowCount = 8;
                rowCountUans = 31;
                arr[rowCount - 2, 0] = arr[rowCountUans - 1, 0] = "選択肢";

                arr[rowCount - 1, 0] = "正答";
                //１問ずつを配列に設定していく
                for (int cn = 0; cn < 100; cn++)
                {
                    //行の見出し部分をセットする
                    arr[rowCount - 2, cn + 1] = arr[rowCountUans - 1, cn + 1] = cn + 1;
                    arr[rowCount - 1, cn + 1] = ansMap[cn];

                    //選択数を設定（１～２０ｏｆ２０）
                    for (int ans = 0; ans < 20; ans++)
                    {
                        // Zero cells are left blank, and skipping them also avoids dividing by a
                        // zero total. The rate is this choice's share of all marks on the
                        // question. For example, 3 marks on choice 1 and 1 mark on choice 2 give a
                        // total of 4, so choice 1 gets 0.75.
                        if (uansMap[cn, ans] != 0)
                        {
                            arr[rowCount + ans, cn + 1] = uansMap[cn, ans];
                            arr[rowCountUans + ans, cn + 1] = (double)uansMap[cn, ans] / uansMap[cn, 20];
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// 正答用の配列をセットする（正答→回答配列分ループ）
        /// </summary>
        /// <returns></returns>
        private bool SetAnswerMap(EnumerableRowCollection<DataRow> dataRows)
        {
            // row is kept outside the loop so the catch block can report the failing line as row +
            // 1.
            int row = -1;
            foreach (string subject in Common.SubjectList)
            {
                //正答を設定するまで動く
                bool flg = true;

                //回答配列の初期化
                _values.Add(new object[52, 201]);
                // Sized 201 by 21 to leave room for column 20, which holds the total.
                int[,] uansMap = new int[201, 21];
                string[] ansMap = new string[201];

                //教科ごとの回答をループして回答配列の作成（最初のレコードから正答をセット
                foreach (DataRow dr in dataRows.Where(w => w["教科"].ToString() == subject))
                {
                    try
                    {
                        //UansFile（修正済み回答配列）を実回答配列にセットしていく
                        string[] strArray;
                        // The answer file is found under the root path, then the four-digit year,
                        // then WorkOMR. A null read aborts the whole output.
                        if ((strArray = Checkmates.Reader.FileReader.Read(Path.Combine(Common.RootPath, Common.FourDigitYear + @"\WorkOMR", dr["UansFile"].ToString()), null)) == null)
                        {
                            return false;
                        }

                        //２行目から読める限り
                        for (row = 1; row < strArray.Length; row++)
                        {
                            //回答データ
                            string[] lindat = strArray[row].Split(',');

                            //カラム数が５個でなければデータエラーでエラー終了
                            if (lindat.Length != 5)
                            {
                                // Any line without exactly five fields aborts the run after
                                // showing the file path and its 1-based line number.
                                MessageBox.Show(string.Format("{0}の{1}行目のデータに異常があります。", Path.Combine(Common.RootPath, Common.FourDigitYear + @"\WorkOMR", dr["UansFile"].ToString()), row + 1), "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return false;
                            }

                            //回答部分をコロン区切りで分割し、回答数に反映する
                            foreach (string s1 in lindat[1].Split(':'))
                            {
                                int intAns;
                                // Entries that are blank, non-numeric or not positive are skipped.
                                // Several marks such as "1:3" each add to their own choice and to
                                // the total.
                                if (int.TryParse(s1, out intAns))
                                    if (intAns > 0)
                                    {
                                        uansMap[int.Parse(lindat[0]) - 1, 20]++;
                                        uansMap[int.Parse(lindat[0]) - 1, intAns - 1]++;
                                    }
                            }

                            if (flg)
                            {
                                // Correct answers are taken only from the first file of the
                                // subject, indexed by line position rather than by the
                                // question-number field.
                                ansMap[row - 1] = lindat[2];
                            }
                        }
                        // Cleared after the first file, so later files only add to the counts.
                        flg = false;
                    }
                    catch
                    {
                        // Any exception in this row's processing shows the file and line, then
                        // returns false. This includes a question number that cannot be parsed or
                        // an index outside the array.
                        MessageBox.Show(string.Format("{0}の{1}行目のデータに異常があります。", Path.Combine(Common.RootPath, Common.FourDigitYear + @"\WorkOMR", dr["UansFile"].ToString()), row + 1), "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                }

                _uansMap[subject] = uansMap;
                _ansMap[subject] = ansMap;
            }
            return true;
        }
    }
}
