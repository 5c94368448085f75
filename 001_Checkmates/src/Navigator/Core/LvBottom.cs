/*
 * Turns each subfolder of the root into a row of 0/1 stage flags. The flags show whether the
 * subfolder holds .jpg, .mak or .dat files, and Output is fixed at 0. Rows follow the inherited
 * creation-time order of the folder list.
 */
using System.Data;
using System.IO;
using System.Windows.Forms;
using Checkmates.Navigator.Base;

namespace Checkmates.Navigator.Core;

internal class LvBottom : Layer
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="root">起点</param>
    /// <param name="frm">Windowsフォーム</param>
    protected internal LvBottom(string root, Form frm) : base(root, frm)
    {
    }

    /// <summary>
    /// リスト類取得
    /// </summary>
    /// <returns></returns>
    protected internal (bool, DataTable) Get()
    {
        // The table exists only when at least one subfolder was found, and otherwise the result is
        // (false, null).
        var isPosSet = layerList.Count > 0;
        DataTable dt = null;
        if (isPosSet)
        {
            dt = new DataTable("BottomTable");
            dt.Columns.Add("教科");
            dt.Columns.Add("ReadSheet");
            dt.Columns.Add("AnalyzeMark");
            dt.Columns.Add("Scrutiny");
            dt.Columns.Add("Output");

            foreach (var pair in layerList)
            {
                var subject1 = pair.Key;
                var dr1 = dt.NewRow();
                dr1["教科"] = subject1;
                // Columns are added without a type, so they are string columns and the integer
                // flags are stored as "0" or "1".
                dr1["ReadSheet"] = IsDoneFmEtension(subject1, "*.jpg");
                dr1["AnalyzeMark"] = IsDoneFmEtension(subject1, "*.mak");
                dr1["Scrutiny"] = IsDoneFmEtension(subject1, "*.dat");
                dr1["Output"] = 0;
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
        // Only files directly in the subfolder count, so a .jpg inside a nested folder still
        // yields 0.
        var target = LayerPosition + "\\" + subject;
        var list = Directory.GetFiles(target, ext);
        if (list.Length != 0) res = 1;
        return res;
    }
}
