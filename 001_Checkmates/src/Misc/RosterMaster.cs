/*
 * Builds roster dictionaries keyed by ID from spreadsheet and CSV sources. GetRosterMasterByFolder
 * reads both formats from one folder and merges them. GetRosterMasterByFile picks a reader by
 * extension and shows a message for unsupported types or exceptions, returning an empty dictionary
 * in those cases.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Checkmates.Entity;
using Checkmates.Reader;
using Checkmates.Reader.Excel;

namespace Checkmates.Misc;

public class RosterMaster
{
    /// <summary>
    /// フォルダ直下のファイルから、IDと氏名を回収する
    /// </summary>
    /// <param name="path">対象パス</param>
    /// <returns>生成結果</returns>
    public static Dictionary<string, IdName> GetRosterMasterByFolder(string path)
    {
        var excel = new StudentNumberExcel();
        var rmExcel = excel.GetIdNameByFolder(path);

        var csv = new StudentNumberFile();
        var rmCsv = csv.GetIdNameByFolder(path);

        // CSV entries win: for a key found in both sources, the spreadsheet entry is dropped, so
        // ToDictionary sees no duplicate keys.
        return rmCsv
            .Concat(rmExcel.Where(pair => !rmCsv.ContainsKey(pair.Key)))
            .ToDictionary(pair => pair.Key, pair => pair.Value);
    }

    /// <summary>
    /// 指定ファイルから、IDと氏名を回収する
    /// </summary>
    /// <param name="fileName">対象ファイル</param>
    /// <returns>生成結果</returns>
    public static Dictionary<string, IdName> GetRosterMasterByFile(string fileName)
    {
        var rtn = new Dictionary<string, IdName>();
        // A missing file returns an empty dictionary with no message.
        if (!File.Exists(fileName)) return rtn;

        // ファイル拡張子判定
        try
        {
            var ext = Path.GetExtension(fileName);
            // Matching ignores case, so "Roster.XLSX" goes to the spreadsheet reader.
            switch (ext.ToLower())
            {
                case ".xls":
                case ".xlsx":
                    var excel = new StudentNumberExcel();
                    rtn = excel.GetIdNameByFile(fileName);
                    break;
                case ".csv":
                    var csv = new StudentNumberFile();
                    rtn = csv.GetIdNameByFile(fileName);
                    break;
                default:
                    MessageBox.Show(fileName + "\n\n対応していないファイル形式です。\n読み込めませんでした。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    break;
            }
        }
        catch (Exception ex)
        {
            Common.MessageBoxEx(ex, "");
        }

        return rtn;
    }
}
