/*
 * Parses a field-definition file into an Entity.Field whose FieldMap is keyed by each line's
 * second column. Each line splits into exactly four columns: the third holds colon-separated OMR
 * options and the fourth holds OCR options. An OMR output method written as "method@name" loads a
 * conversion list from name.cnv under Common.RootPath through GetConvertList. Any bad line shows a
 * warning or fails silently in GetConvertList, and the whole result becomes null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Checkmates.Reader.File
{
    public class FieldFile : FileReader
    {
        /// <summary>
        /// 印刷文字列情報から印刷文字列情報を取得する
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        /// <returns>失敗：null、印刷文字列情報</returns>
        public static Entity.Field GetField(string fileName)
        {
            var datas = Read(fileName);
            if (datas == null)
                return null;

            var field = new Entity.Field();
            int rowCount = 0;
            foreach (var data in datas)
            {
                rowCount++;
                var cs = data.Split(Common.CSVSeparator);
                // rowCount is 1-based so the message points at the file's own line.
                if (cs.Length != 4)
                {
                    MessageBox.Show($"エラーが発生しました 。\n{fileName}:{rowCount}行目のデータ数が合っていません。",
                        "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return null;
                }

                // At least three parts are required; with 最大最小 set, the last two are read as the
                // minimum and maximum.
                string[] omrs = cs[2].Split(':');
                if (omrs.Length < 3)
                {
                    MessageBox.Show($"エラーが発生しました 。\n{fileName}:{rowCount}行目のOMRフィールドのデータ数が合っていません。",
                        "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return null;
                }
                // "x@y" gives output method "x" and the list from y.cnv. Without '@', or with more
                // than one, the method is the part before the first '@' and the list is empty.
                var omrOutput = omrs[0].Split('@');
                System.Collections.ArrayList omrConvertList = null;
                if (omrOutput.Length == 2)
                {
                    omrConvertList = GetConvertList(omrOutput[1]);
                    if (omrConvertList == null)
                        return null;
                }
                else
                {
                    omrConvertList = new System.Collections.ArrayList();
                }

                string[] ocrs = cs[3].Split(':');
                if (ocrs.Length < 3)
                {
                    MessageBox.Show($"エラーが発生しました 。\n{fileName}:{rowCount}行目のOCRフィールドのデータ数が合っていません。",
                        "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return null;
                }

                // The digit count comes from the third-from-last OCR part, so "a:5:b:c" gives 5. A
                // non-numeric value falls back to 1.
                if (!int.TryParse(ocrs[ocrs.Length - 3], out int ocrDigit))
                    ocrDigit = 1;

                // A repeated key replaces the earlier line's entry. Each flag is true if its token
                // appears anywhere among the OMR parts, so flag order is free.
                field.FieldMap[cs[1]] = new Entity.FieldData
                {
                    OmrOutputMethod = omrOutput[0],
                    OmrNoMarkChcek = ((IEnumerable<string>)omrs).Any(a => a == "ノーマーク"),
                    OmrDoubleMarkChcek = ((IEnumerable<string>)omrs).Any(a => a == "ダブルマーク"),
                    OmrConvertList = omrConvertList,
                    OcrOutputMethod = ocrs[0],
                    OcrDigits = ocrDigit,
                    MozikanCheck = ((IEnumerable<string>)omrs).Any(a => a == "文字間"),
                    LeftCheck = ((IEnumerable<string>)omrs).Any(a => a == "左詰め"),
                    RightCheck = ((IEnumerable<string>)omrs).Any(a => a == "右詰め"),
                    BrankCheck = ((IEnumerable<string>)omrs).Any(a => a == "ブランク"),
                    MinMaxCheck = ((IEnumerable<string>)omrs).Any(a => a == "最大最小")
                };

                Entity.FieldData fieldData = field.FieldMap[cs[1]];
                if(fieldData.MinMaxCheck)
                {
                    // For "x:最大最小:0:100" this reads 0 as the minimum and 100 as the maximum. A
                    // non-numeric value aborts the whole load.
                    if (!double.TryParse(omrs[omrs.Length-2], out fieldData.MinValue))
                    {
                        MessageBox.Show("エラーが発生しました 。\n最小値の取得に失敗しました。",
                        "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return null;
                    }
                    if (!double.TryParse(omrs[omrs.Length - 1], out fieldData.MaxValue))
                    {
                        MessageBox.Show("エラーが発生しました 。\n最大値の取得に失敗しました。",
                        "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return null;
                    }
                }
            }

            return field;
        }

        /// <summary>
        /// ファイルから変換文字列を取得する
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        /// <returns>失敗：null、印刷文字列</returns>
        private static System.Collections.ArrayList GetConvertList(string fileName)
        {
            var convertList = new System.Collections.ArrayList();
            // Each line of the .cnv file becomes one list entry, in file order. A failed read
            // makes GetField return null without its own message.
            var datas = Read(Path.Combine(Common.RootPath, fileName + ".cnv"));
            if (datas == null)
                return null;
            convertList.AddRange(datas);
            return convertList;
        }
    }
}
