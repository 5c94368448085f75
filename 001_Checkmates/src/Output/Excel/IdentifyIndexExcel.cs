/*
 * Builds an item-analysis workbook, one sheet per subject, from each examinee's answer file and
 * the group that examinee has in the scoring results. Output runs three steps in a fixed order and
 * stops at the first that returns false: AnalyzeGroup counts correct answers per question in
 * groups A to D and allocates an empty grid per subject, SetExcelMap fills each grid with a header
 * block and one row of counts, rates and a discrimination index per question, and OutputExcel
 * writes each grid into a template sheet and saves the result. The two fields carry data between
 * the steps, and the grids follow Common.SubjectList order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Checkmates.Output.Excel
{
    public class IdentifyIndexExcel : ExcelControl
    {
        /// <summary>
        /// One grid per entry of Common.SubjectList, in the same order; SetExcelMap and OutputExcel
        /// find a subject's grid by its position.
        /// </summary>
        List<object[,]> _values = new List<object[,]>();
        /// <summary>
        /// Question counters per subject name; the array is null when no answer file was read for
        /// that subject.
        /// </summary>
        Dictionary<string, Entity.IdentifyIndexGroup[]> _groupMap = new Dictionary<string, Entity.IdentifyIndexGroup[]>();

        /// <summary>
        /// 識別指数表を出力する
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="overallResult"></param>
        /// <param name="dataRows"></param>
        /// <returns></returns>
        public bool Output(string fileName, Entity.OverallResult overallResult, EnumerableRowCollection<DataRow> dataRows)
        {
            // 回答グループ別にまとめて集計
            if (!AnalyzeGroup(overallResult, dataRows))
            {
                return false;
            }
            // エクセルマップ作成
            if (!SetExcelMap(dataRows))
            {
                return false;
            }
            // エクセル出力
            if (!OutputExcel(fileName))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 集計データをExcelデータに出力する
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        bool OutputExcel(string fileName)
        {
            // The template is opened from the program folder, and its sheets are matched to
            // subjects by position.
            if (!ExcelOpen(Application.StartupPath + "\\" + Checkmates.Common.識別指数表))
            {
                return false;
            }
            var c = 0;
            // Deleting a sheet shifts the later ones down, so deleteCount keeps the numbers
            // aligned: with subjects X, empty, Y, sheet 1 becomes X, sheet 2 is deleted, and Y
            // goes to sheet 3 − 1 = 2, the template's original third sheet.
            var deleteCount = 0;
            foreach (var values in _values)
            {
                c++;
                if (SetActiveSheetNum(c - deleteCount) == null)
                {
                    return false;
                }
                // An empty subject name marks an unused slot, whose sheet is removed rather than
                // filled.
                if (string.IsNullOrEmpty(Checkmates.Common.SubjectList[c - 1]))
                {
                    _xlSheet.Delete();
                    deleteCount++;
                }
                else
                {
                    // 教科名
                    _xlSheet.Name = Common.SubjectList[c - 1];
                    Microsoft.Office.Interop.Excel.Range _range = null;
                    try
                    {
                        // The whole grid is written in one call to a range of exactly its size
                        // from A1, so a 26 × 11 grid fills A1:K26.
                        _range = _xlSheet.Range[_xlRange[1, 1], _xlRange[values.GetLength(0), values.GetLength(1)]];
                        // 配列データを書き込む
                        _range.Value = values;

                        // 明細に格子罫線を引く
                        ReleaseComObject(_range);
                        // Excel row 6 is grid row 5, the second header line, so the frame covers
                        // that header and every question row.
                        _range = _xlSheet.Range[_xlRange[6, 1], _xlRange[values.GetLength(0), values.GetLength(1)]];
                        // 明細の格子線
                        _range.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeLeft].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                        _range.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeRight].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                        _range.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeTop].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                        _range.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                        _range.Borders.Color = Color.Black;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message + "\n" + ex.StackTrace, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        ExcelClose();
                        return false;
                    }
                    finally
                    {
                        // The last Range taken from _xlSheet.Range is released here, the one it
                        // replaced before it. The Borders objects are left for GC.Collect in
                        // ExcelClose.
                        ReleaseComObject(_range);
                    }
                }
            }
            // Goes back to the first sheet and selects C1, the cell holding the date, so it is the
            // selected cell when the file is saved.
            if (SetActiveSheetNum(1) == null)
            {
                return false;
            }
            _xlRange[1, 3].Select();

            // ファイル保存
            if (!ExcelSaveAs(fileName))
            {
                return false;
            }

            // エクセルを閉じる
            ExcelClose();
            return true;
        }

        /// <summary>
        /// エクセルマップを作成する
        /// </summary>
        /// <param name="dataRows"></param>
        /// <returns></returns>
        bool SetExcelMap(EnumerableRowCollection<DataRow> dataRows)
        {
            // g walks the grids in SubjectList order, i is the grid row and k the column within
            // the row.
            int g = 0;
            int i = 0;
            int k = 0;
            foreach (var subject in Checkmates.Common.SubjectList)
            {
                var groups = _groupMap[subject];
                // The number of distinct examinee numbers for the subject is the denominator of
                // every rate below; an examinee with several rows counts once.
                var data = dataRows.Where(w => w["教科"].ToString() == subject).Select(s => s["受験番号"].ToString()).Distinct().Count();
                var values = _values[g];
                g++;
                i = 0;
                // 試験日
                values[i, 0] = "試験日";
                // In this custom format '/' is replaced by the current culture's date separator.
                values[i, 2] = System.DateTime.Now.ToString("yyyy/MM/dd");
                i++;
                // 試験名
                values[i, 0] = "試験名";
                i++;
                // 科目名
                values[i, 0] = "科目名";
                values[i, 2] = subject;
                i++;
                // 空行
                i++;
                // ヘッダ１
                k = 0;
                // The first header row fills columns 0 to 2, then puts 正答率 in column 6 and 識別指数 in
                // column 10 above the blocks labelled in the next row.
                values[i, k++] = "設問";
                values[i, k++] = "全受験者の正答率";
                values[i, k++] = "人数";
                values[i, 6] = "正答率";
                values[i, 10] = "識別指数";
                i++;
                // ヘッダ２
                k = 2;
                values[i, k++] = "上位A";
                values[i, k++] = "上位B";
                values[i, k++] = "下位A";
                values[i, k++] = "下位B";
                values[i, k++] = "上位A";
                values[i, k++] = "上位B";
                values[i, k++] = "下位A";
                values[i, k++] = "下位B";
                // Without counters the grid keeps only its six header rows, which is the size
                // AnalyzeGroup gave it.
                if (groups != null)
                {
                    for (int j = 0; j < groups.Length; j++)
                    {
                        i++;
                        k = 0;
                        // Question numbers start at 1; counts go in columns 2 to 5, and each count
                        // over all examinees of the subject in columns 6 to 9, so 8 of 40 gives
                        // 0.2.
                        values[i, k++] = j + 1;
                        values[i, k++] = (double)groups[j].GetTotal() / data;
                        values[i, k++] = groups[j].GroupA;
                        values[i, k++] = groups[j].GroupB;
                        values[i, k++] = groups[j].GroupC;
                        values[i, k++] = groups[j].GroupD;
                        values[i, k++] = (double)groups[j].GroupA / data;
                        values[i, k++] = (double)groups[j].GroupB / data;
                        values[i, k++] = (double)groups[j].GroupC / data;
                        values[i, k++] = (double)groups[j].GroupD / data;
                        // The index is (A·D − B·C) / √((A+B)(C+D)(A+C)(B+D)), the phi coefficient
                        // of a 2 × 2 table; with A=3, B=1, C=1, D=3 the product is 4·4·4·4 = 256,
                        // its root 16, the numerator 9 − 1 = 8, giving 0.5.
                        double bunbo = (double)(groups[j].GroupA + groups[j].GroupB) * (groups[j].GroupC + groups[j].GroupD)
                            * (groups[j].GroupA + groups[j].GroupC) * (groups[j].GroupB + groups[j].GroupD);
                        // The product is zero when any of the four sums is zero, and 0 is written
                        // instead of dividing by it.
                        if (bunbo == 0)
                        {
                            values[i, k++] = 0;
                        }
                        else
                        {
                            bunbo = Math.Sqrt(bunbo);
                            var bunshi = groups[j].GroupA * groups[j].GroupD - groups[j].GroupB * groups[j].GroupC;
                            if (bunshi == 0)
                            {
                                values[i, k++] = 0;
                            }
                            else
                            {
                                // bunbo is a double, so this is floating-point division even
                                // though the numerator is built from counts.
                                values[i, k++] = bunshi / bunbo;
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// まとめて回答グループ別で集計する
        /// </summary>
        /// <param name="overallResult"></param>
        /// <param name="dataRows"></param>
        /// <returns></returns>
        bool AnalyzeGroup(Entity.OverallResult overallResult, EnumerableRowCollection<DataRow> dataRows)
        {
            // For each subject, the answer files of its rows are read one after another, and each
            // correct answer adds one to that question's counter for the examinee's group.
            Entity.IdentifyIndexGroup[] groupValues = null;
            foreach (var subject in Checkmates.Common.SubjectList)
            {
                var first = true;
                groupValues = null;
                // The filtered rows are materialised once per subject before the files are read.
                foreach (DataRow row in dataRows.Where(w => w["教科"].ToString() == subject).ToList())
                {
                    try
                    {
                        // 回答ファイル読み込み
                        var transFileStrs = Reader.FileReader.Read(Path.Combine(Common.RootPath, Common.FourDigitYear + "\\WorkOMR", row["UansFile"].ToString()), null);
                        // The answer file is found under RootPath, the year folder and WorkOMR by
                        // the name in the row's UansFile column; a null read ends the whole
                        // analysis.
                        if (transFileStrs == null)
                        {
                            return false;
                        }
                        if (first)
                        {
                            first = false;
                            groupValues = new Entity.IdentifyIndexGroup[transFileStrs.Length - 1];
                            for (var id = 0; id < transFileStrs.Length - 1; id++)
                            {
                                groupValues[id] = new Entity.IdentifyIndexGroup();
                            }
                        }
                        // Line 0 is skipped. Each remaining line must have exactly five
                        // comma-separated fields, and earning the item's full points (fifth field
                        // equal to the fourth, not 0) counts as a correct answer.
                        for (int id = 1; id < transFileStrs.Length; id++)
                        {
                            var transs = transFileStrs[id].Split(',');
                            if (transs.Length != 5)
                            {
                                MessageBox.Show(string.Format("{0}の{1}行目のデータに異常があります。", row["UansFile"].ToString(), id + 1), "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return false;
                            }
                            if (transs[4] == transs[3] && transs[4] != "0")
                            {
                                // The examinee is matched by 受験番号 in the scoring results, and that
                                // subject's group there picks the counter; a missing examinee, a
                                // missing subject or a group other than A to D stops with a
                                // warning.
                                var pResult = overallResult.Personals.Where(w => w.ID == row["受験番号"].ToString()).FirstOrDefault();
                                if (pResult == null)
                                {
                                    MessageBox.Show("採点データに受験番号：" + row["受験番号"].ToString() + "のデータが見つかりませんでした", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return false;
                                }
                                Entity.SubjectResult sResult;
                                if (!pResult.Subjects.TryGetValue(subject, out sResult))
                                {
                                    MessageBox.Show("採点データに受験番号：" + row["受験番号"].ToString() + "：" + subject + "のデータが見つかりませんでした", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return false;
                                }
                                switch (sResult.Group)
                                {
                                    case "A":
                                        groupValues[id - 1].GroupA++;
                                        break;
                                    case "B":
                                        groupValues[id - 1].GroupB++;
                                        break;
                                    case "C":
                                        groupValues[id - 1].GroupC++;
                                        break;
                                    case "D":
                                        groupValues[id - 1].GroupD++;
                                        break;
                                    default:
                                        MessageBox.Show("採点データに受験番号：" + row["受験番号"].ToString() + "：" + subject + "のグループデータが見つかりませんでした", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        return false;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception while reading or counting is shown and ends the analysis
                        // with false.
                        Checkmates.Common.MessageBoxEx(ex, "");
                        return false;
                    }
                }
                // The entry is stored even when null, so SetExcelMap finds a key for every
                // subject.
                _groupMap[subject] = groupValues;
                Object[,] vv;
                if (groupValues == null)
                {
                    // Six rows hold the date, exam name, subject, a blank line and two header
                    // lines; the eleven columns are question, overall rate, four counts, four
                    // rates and the index.
                    vv = new object[6, 11];
                }
                else
                {
                    vv = new object[groupValues.Length + 6, 11];
                }
                _values.Add(vv);
            }
            return true;
        }
    }
}
