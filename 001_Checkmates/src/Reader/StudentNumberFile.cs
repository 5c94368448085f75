using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Checkmates.Entity;

namespace Checkmates.Reader
{
    /// <summary>
    /// Maps student numbers in column 1 of a CSV file to the names in columns 2 and 3, like
    /// StudentNumberExcel does for workbooks.
    /// </summary>
    public class StudentNumberFile : FileReader
    {
        /// <summary>
        /// 指定したフォルダのCSVファイルをID、名前に変換する
        /// </summary>
        /// <param name="path">CSVファイルが入っているフォルダ名</param>
        /// <returns>変換結果格納場所</returns>
        public Dictionary<string, IdName> GetIdNameByFolder(string path)
        {
            var idNameMap = new Dictionary<string, IdName>();
            if (!Directory.Exists(path))
                return idNameMap;

            foreach (var item in Directory.GetFiles(path, "*.csv"))
            {
                // The first bad file stops the scan with an empty map, as for the workbooks.
                if (!GetIdNameByFile(item, idNameMap))
                    return idNameMap;
            }
            return idNameMap;
        }

        /// <summary>
        /// 指定したCSVファイルをID、名前に変換する
        /// </summary>
        /// <param name="fileName">CSVファイル名</param>
        /// <returns>変換結果格納場所</returns>
        public Dictionary<string, IdName> GetIdNameByFile(string fileName)
        {
            var idNameMap = new Dictionary<string, IdName>();
            GetIdNameByFile(fileName, idNameMap);
            return idNameMap;
        }

        private bool GetIdNameByFile(string fileName, Dictionary<string, IdName> idNameMap)
        {
            var datas = Read(fileName);
            if (datas == null)
                return true;

            for (int i = 0; i < datas.Length; i++)
            {
                var cs = datas[i].Split(',');
                if (cs.Length < 3)
                {
                    MessageBox.Show($"エラーが発生しました 。\n{fileName}:{i + 1}行目のデータ数が合っていません。",
                        "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    idNameMap.Clear();
                    return false;
                }
                // Every row is read, a header row included; a repeated number overwrites.
                idNameMap[cs[0]] = new IdName() { MainName = cs[1], SubName = cs[2] };
            }
            return true;
        }
    }
}
