/*
 * Loads an answer-scoring file into Uans records, one per line after the first, which is skipped
 * as a header. Each line needs exactly five comma-separated fields with an integer first field;
 * otherwise a warning is shown and null is returned.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Checkmates.Entity;

namespace Checkmates.Reader.File
{
    public class UansFile : FileReader
    {
        
        /// <summary>
        /// 解答データのファイルを採点データに読み込む
        /// </summary>
        /// <param name="fileName">解答データファイル名</param>
        /// <returns>成功：採点データリスト、失敗：null</returns>
        public List<Uans> ReadUans(string fileName)
        {
            var datas = Read(fileName);
            if (datas == null)
                return null;

            var uansList = new List<Uans>();
            // A file holding only the header line yields an empty list, not null.
            for (int i = 1; i < datas.Length; i++)
            {
                var cs = datas[i].Split(',');
                if(cs.Length!=5)
                {
                    MessageBox.Show($"{fileName}：{i+1}行目のデータ数が合っていません。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return null;
                }
                if(!int.TryParse(cs[0], out int number))
                {
                    MessageBox.Show($"{fileName}：{i + 1}行目のデータが規定と違います。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return null;
                }
                uansList.Add(new Uans
                {
                    Number = number,
                    UserAnswer = cs[1],
                    CollectAnswer = cs[2],
                    Scoring = cs[3],
                    CollectScoring = cs[4]
                });
            }

            return uansList;
        }
    }
}
