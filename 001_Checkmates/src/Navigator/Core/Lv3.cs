/*
 * Lists each subfolder of the root as a table row for display. Scan and evaluate status in each
 * row depend on whether .mak or .dat files exist inside the subfolder. Rows follow the inherited
 * folder list, which is ordered by creation time, and the sheet, key file, name list, count and
 * output columns are fixed placeholder values.
 */
using System.Data;
using System.IO;
using System.Windows.Forms;
using Checkmates.Navigator.Base;

namespace Checkmates.Navigator.Core;

/// <summary>
/// レイヤ３：メイン部
/// </summary>
internal class Lv3 : Layer
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="root">起点</param>
    /// <param name="frm">Windowsフォーム</param>
    protected internal Lv3(string root, Form frm) : base(root, frm)
    {
    }

    /// <summary>
    /// リスト類取得
    /// </summary>
    /// <returns></returns>
    protected internal (bool, DataTable) Get()
    {
        // With no subfolders the result is (false, null), so callers must check the flag before
        // touching the table.
        var isPosSet = layerList.Count > 0;
        DataTable dt = null;
        if (isPosSet)
        {
            dt = new DataTable("BottomTable");
            dt.Columns.Add("Subject");
            dt.Columns.Add("Sheet");
            dt.Columns.Add("KeyFile");
            dt.Columns.Add("NameList");
            dt.Columns.Add("Count");
            dt.Columns.Add("Scan");
            dt.Columns.Add("Evaluate");
            dt.Columns.Add("Output");

            foreach (var pair in layerList)
            {
                var subject1 = pair.Key;
                var dr1 = dt.NewRow();
                dr1["Subject"] = subject1;
                dr1["Sheet"] = "";
                dr1["KeyFile"] = "";
                dr1["NameList"] = "";
                dr1["Count"] = "0";
                // A column reads "済" when the subfolder holds any matching file and "未" otherwise,
                // while Output is always "未".
                dr1["Scan"] = IsDoneFmEtension(subject1, "*.mak") > 0 ? "済" : "未";
                dr1["Evaluate"] = IsDoneFmEtension(subject1, "*.dat") > 0 ? "済" : "未";
                dr1["Output"] = "未";
                dt.Rows.Add(dr1);
            }
        }

        return (isPosSet, dt);
    }

    /// <summary>
    /// 指定教科配下のファイル有無
    /// </summary>
    /// <param name="subject"></param>
    /// <param name="ext"></param>
    /// <returns></returns>
    private int IsDoneFmEtension(string subject, string ext)
    {
        var res = 0;
        // Returns 1 when the pattern matches at least one file directly in the subfolder, since
        // nested folders are not searched, and returns 0 otherwise.
        var target = LayerPosition + "\\" + subject;
        var list = Directory.GetFiles(target, ext);
        if (list.Length != 0) res = 1;
        return res;
    }
}
