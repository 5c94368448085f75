/*
 * Builds one sheet of values per examinee and saves it as its own workbook. Each sheet holds the
 * examinee's details, their scores next to the group statistics, and a table of answers for each
 * subject. Output opens the template once. For each entry in overallResult.Personals it calls
 * SetPersonalResult to rewrite the shared _values grid, then PasteData to copy that grid onto the
 * first sheet, then saves the workbook under the examinee's ID. Each file is saved before the next
 * examinee's values overwrite the grid. The answer tables come from files under Common.RootPath,
 * read through UansFile, OmrFile and CsvParser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Checkmates.Entity;
using GeneralClass;
using Checkmates.Reader.File;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using Checkmates.Entity.Option;

namespace Checkmates.Output.Excel
{
    /// <summary>
    /// 個別結果帳票の出力
    /// </summary>
    public class PersonalResultExcel : ExcelControl
    {
        /// <summary>
        /// 値
        /// </summary>
        object[,] _values = new object[57, 201];

        /// <summary>
        /// answer読込クラス
        /// </summary>
        UansFile _uansFile = new UansFile();

        /// <summary>
        /// 帳票出力
        /// </summary>
        /// <param name="folderName"></param>
        /// <param name="overallResult"></param>
        /// <returns></returns>
        public bool Output(String folderName, OverallResult overallResult)
        {
            // Opens the template named by Common.個人結果表 in the program's startup folder; every
            // examinee's workbook is produced from this one open instance.
            if (!ExcelOpen(System.Windows.Forms.Application.StartupPath + "\\" + Common.個人結果表)) return false;
            var sheet = SetActiveSheetNum(1);
            if (sheet == null) return false;

            // For each examinee the grid is rebuilt, pasted and saved under a new name; a failed
            // save returns false at once, before later examinees and ExcelClose are reached.
            foreach (var personalResult in overallResult.Personals)
            {
                SetPersonalResult(overallResult, personalResult);

                // Lets the Windows Forms message queue run between the long Excel calls.
                System.Windows.Forms.Application.DoEvents();

                PasteData();

                // The file name is the examinee's ID, so ID 1024 gives folderName\1024.xlsx.
                if (!ExcelSaveAs(folderName + "\\" + personalResult.ID + ".xlsx")) return false;
            }

            System.Windows.Forms.Application.DoEvents();
            // Closes Excel only after the last examinee's file has been saved.
            ExcelClose();

            // 成功
            return true;
        }

        /// <summary>
        /// Writes the whole 57-row, 201-column buffer in one assignment from the sheet's top-left
        /// cell, so each sheet costs one COM write instead of one per cell.
        /// </summary>
        bool PasteData()
        {
            Microsoft.Office.Interop.Excel.Range rangeValue = null;

            try
            {
                // 値
                rangeValue = _xlSheet.Range[_xlRange[1, 1], _xlRange[_values.GetLength(0), _values.GetLength(1)]];
                // The range spans _xlRange[1,1] to _xlRange[57,201], matching the array's size, so
                // element [r,c] lands in Excel row r+1, column c+1.
                rangeValue.Value = _values;
            }
            catch (Exception ex)
            {
                // On failure the error is shown and false is returned; the finally block still
                // runs.
                Common.MessageBoxEx(ex, "");
                return false;
            }
            finally
            {
                // Releases the COM reference to the range whether or not the write succeeded.
                ReleaseComObject(rangeValue);
            }


            _xlRange[1, 3].Select();

            // 成功
            return true;
        }

        /// <summary>
        /// 1人ぶんの 帳票シート 個別
        /// </summary>
        /// <param name="overallResult"></param>
        /// <param name="personalResult"></param>
        /// <returns></returns>
        bool SetPersonalResult(OverallResult overallResult, PersonalResult personalResult)
        {
            // iRow and iCol are zero-based positions in the buffer; each section of the sheet
            // advances iRow as it writes.
            Int32 iRow = 0;
            Int32 iCol = 0;
            String szName = "";
            SubjectUnit subjectUnit;
            SubjectResult subjectResult;


            // 基本データ

            // 試験日
            _values[iRow, 0] = "試験日";
            // The test date is the date the report is generated, not a value taken from the
            // results.
            _values[iRow, 2] = DateTime.Now.ToString("yyyy/MM/dd");
            iRow++;

            // 試験名
            _values[iRow, 0] = "試験名";
            // Only the label is written for the exam name; no value is set in column 2 of this
            // row.
            iRow++;

            // 学年
            _values[iRow, 0] = "学年";
            _values[iRow, 2] = personalResult.Grade;
            iRow++;

            // クラス・所属
            _values[iRow, 0] = "クラス・所属";
            _values[iRow, 2] = personalResult.Clazz;
            iRow++;

            // 番号
            _values[iRow, 0] = "番号";
            _values[iRow, 2] = personalResult.ID;
            iRow++;

            // コード・種別
            _values[iRow, 0] = "コード・種別";
            _values[iRow, 2] = personalResult.Code;
            iRow++;

            // 氏名
            _values[iRow, 0] = "氏名";
            _values[iRow, 2] = personalResult.MainName;
            iRow++;

            // しめい
            _values[iRow, 0] = "しめい";
            _values[iRow, 2] = personalResult.SubName;
            iRow++;

            // These two steps leave row 8 empty and place the score header at row 10, which is
            // Excel row 11.
            iRow++;

            iRow++;

            // ヘッダ

            iCol = 0;

            // 科目
            _values[iRow, iCol++] = "科目";

            // 得点
            _values[iRow, iCol++] = "得点";

            // 順位
            _values[iRow, iCol++] = "順位";

            // 受験者数
            _values[iRow, iCol++] = "受験者数";

            // 平均点
            _values[iRow, iCol++] = "平均点";

            // 最高点
            _values[iRow, iCol++] = "最高点";

            // 最低点
            _values[iRow, iCol++] = "最低点";

            // 標準偏差
            _values[iRow, iCol++] = "標準偏差";

            // Writes one row per subject in Common.SubjectList order; with N subjects these are
            // rows 11 to 10+N.
            foreach (var subject in Common.SubjectList)
            {
                iRow++;
                iCol = 0;

                // 科目
                _values[iRow, iCol++] = subject;

                // 得点
                overallResult.Subjects.TryGetValue(subject, out subjectUnit);
                // Score and rank come from the examinee's result; the other five columns come from
                // the subject's group statistics in overallResult.Subjects.
                if (personalResult.Subjects.TryGetValue(subject, out subjectResult))
                {
                    {
                        _values[iRow, iCol++] = subjectResult.Score;
                        _values[iRow, iCol++] = subjectResult.Rank;
                        _values[iRow, iCol++] = subjectUnit.NumberOfEexaminees;
                        _values[iRow, iCol++] = subjectUnit.Average;
                        _values[iRow, iCol++] = subjectUnit.MaxScore;
                        _values[iRow, iCol++] = subjectUnit.MinScore;
                        _values[iRow, iCol++] = subjectUnit.StandardDeviation;
                    }
                }
                else
                {
                    // C# evaluates the seven left-hand indexers left to right before assigning, so
                    // iCol runs from 1 to 7 and each of those cells gets the empty string.
                    _values[iRow, iCol++] = _values[iRow, iCol++] = _values[iRow, iCol++] = _values[iRow, iCol++] = _values[iRow, iCol++] = _values[iRow, iCol++] = _values[iRow, iCol++] = szName = "";
                }
            }

            // 合計
            iRow++;
            // On the total row, the number of examinees is the count of overallResult.Personals.
            iCol = 0;
            // 科目
            _values[iRow, iCol++] = "合計";

            // 得点
            {
                _values[iRow, iCol++] = personalResult.Total;
                _values[iRow, iCol++] = personalResult.Rank;
                _values[iRow, iCol++] = overallResult.Personals.Count;
                _values[iRow, iCol++] = overallResult.Average;
                _values[iRow, iCol++] = overallResult.MaxScore;
                _values[iRow, iCol++] = overallResult.MinScore;
                _values[iRow, iCol++] = overallResult.StandardDeviation;
            }

            // 回答記録

            iRow++;
            // Leaves one empty row; with 5 subjects the total is at row 16 and the first answer
            // block starts at row 18.
            iRow++;

            List<Uans> list;
            // 科目毎
            foreach (var subject in Common.SubjectList)
            {
                // Each subject block is a 科目 row, six table rows and an empty row, 8 rows in all;
                // with 5 subjects the last table row is index 56, the final row of the buffer.
                iCol = 0;

                // 科目
                _values[iRow, iCol++] = "科目";

                // ファイル
                list = null;
                // 人ごとの採点結果格納
                var data = new List<string[]>();
                // Without a result for this subject, list stays null and data stays empty, so only
                // labels and column numbers are written below.
                if (personalResult.Subjects.TryGetValue(subject, out subjectResult))
                {
                    list = _uansFile.ReadUans(System.IO.Path.Combine(Common.RootPath, Common.FourDigitYear + "\\WorkOMR", subjectResult.UansFile));
                    if (list != null)
                    {
                        // The subject name is written only when the answer list was read.
                        _values[iRow, iCol++] = subject;
                    }

                    // OMRファイルを読み込む
                    var path = subjectResult.UansFile.Substring(0, subjectResult.UansFile.IndexOf("Result"));
                    // UansFile must contain "Result", or IndexOf returns -1 and Substring throws.
                    // The text before it is the folder that holds Read.omr: "Sub1\Result.txt"
                    // gives "Sub1\".
                    var omrPath = System.IO.Path.Combine(Common.RootPath, Common.FourDigitYear + "\\WorkOMR", path, "Read.omr");
                    if (System.IO.File.Exists(omrPath))
                    {
                        var omr = OmrFile.GetOmr(omrPath);

                        // データを読み込む
                        using (var csv = new CsvParser(System.IO.Path.Combine(Common.RootPath, omr.AnsFileName)))
                        {
                            // Each CSV line becomes a string array; fields 5 and 6 are used below.
                            data = csv.ReadLines();
                        }
                    }
                }
                // setNo → 優先順位
                var dicOrder = new Dictionary<int, int>();
                // Maps set number (field 5) to order (field 6), skipping lines where either field
                // is not an integer; each line needs at least seven fields, and a repeated set
                // number makes Add throw.
                foreach (var lst in data)
                {
                    if (int.TryParse(lst[5], out int setNo))
                    {
                        if (int.TryParse(lst[6], out int order))
                        {
                            dicOrder.Add(setNo, order);
                        }
                    }
                }

                // 表
                // 大問
                iRow++;
                iCol = 0;
                _values[iRow, iCol] = "大問";
                _values[iRow + 1, iCol] = "設問";
                _values[iRow + 2, iCol] = "正答";
                _values[iRow + 3, iCol] = "配点";
                _values[iRow + 4, iCol] = "解答";
                _values[iRow + 5, iCol] = "得点";
                // Resets columns 1 to 100 for each subject. The 大問 row gets the order whose set
                // number equals the column, 設問 gets the column number, and the four answer rows
                // are emptied.
                for (iCol = 1; iCol < 101; iCol++)
                {
                    szName = dicOrder.ContainsKey(iCol) ? dicOrder[iCol].ToString() : "";
                    _values[iRow, iCol] = szName;
                    _values[iRow + 1, iCol] = iCol;
                    // The chain clears the same way as the subject rows; the first cell is
                    // assigned twice and szName ends up empty.
                    _values[iRow + 2, iCol] = _values[iRow + 2, iCol] = _values[iRow + 3, iCol] = _values[iRow + 4, iCol] = _values[iRow + 5, iCol] = szName = "";
                }

                // データ
                if (list != null)
                {
                    iCol = 0;
                    // Answers fill columns from 1 upward in list order; the buffer has room for at
                    // most 200 answer columns.
                    foreach (var item in list)
                    {
                        iCol++;

                        // 正答
                        _values[iRow + 2, iCol] = item.CollectAnswer;

                        // 配点
                        _values[iRow + 3, iCol] = item.Scoring;

                        // 解答
                        _values[iRow + 4, iCol] = item.UserAnswer;

                        // 得点
                        _values[iRow + 5, iCol] = item.CollectScoring;
                    }
                }

                // Skips the six table rows and one empty row to reach the next block's 科目 row.
                iRow += 7;
            }

            // 成功
            return true;
        }
    }
}
