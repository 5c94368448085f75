/*
 * Reads an answer file into Ans entries. GetItems splits each line on Common.CSVSeparator and
 * demands exactly seven fields, and GetAns maps those fields by position. A missing or unreadable
 * file gives null with no message, while one malformed line shows a warning naming the file and
 * line and rejects the whole file.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Checkmates.Entity;

namespace Checkmates.Reader.File
{
    /// <summary>
    /// 正答配点登録で保存した解答ファイル(.ans)を読み込む。
    /// 一行は「項目=正答,配点,前提設問No,採点方式,画像ファイル,」。
    /// </summary>
    public class AnsFile : FileReader
    {
        /// <summary>
        /// 解答ファイルを読み込む
        /// </summary>
        /// <param name="fileName">解答ファイル名</param>
        /// <returns>成功：解答情報リスト、失敗：null</returns>
        public static List<Ans> GetAns(string fileName)
        {
            // Fields 3 (prerequisite question number) and 5 (image file) are not copied into Ans.
            return GetItems(fileName)?.Select(items => new Ans
            {
                Title = items[0],
                CollectAnswer = items[1],
                Score = items[2],
                ScoringSystem = items[4]
            }).ToList();
        }

        /// <summary>
        /// 解答ファイルの各行を項目（項目,正答,配点,前提設問No,採点方式,画像ファイル,）に分けて読み込む
        /// </summary>
        /// <param name="fileName">解答ファイル名</param>
        /// <returns>成功：行ごとの項目、失敗：null</returns>
        public static List<string[]> GetItems(string fileName)
        {
            var datas = Read(fileName);
            if (datas == null)
                return null;

            var itemsList = new List<string[]>();
            foreach (var data in datas)
            {
                var items = data.Split(Common.CSVSeparator);
                // Six values followed by the trailing separator split into seven fields, the last
                // one empty.
                if (items.Length != 7)
                {
                    MessageBox.Show(fileName + "\n" + data + "\nフォーマットが合っていません", "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return null;
                }
                itemsList.Add(items);
            }
            return itemsList;
        }
    }
}
