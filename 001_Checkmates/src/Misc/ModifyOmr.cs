/*
 * Gathers mark values per position and turns them into 0/1 readings against a cutoff taken from
 * the largest mark. Callers construct it with two fixed thresholds, feed lines through Add and
 * then call Calculate, and Clear empties the list for reuse.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Checkmates.Entity;

namespace Checkmates.Misc;

/// <summary>
/// マーク情報修正クラス
/// </summary>
public class ModifyOmr
{
    /// <summary>
    /// マーク情報リストの件数を取得する
    /// </summary>
    /// <returns>件数</returns>
    public int Count()
    {
        return _markInfoList.Count();
    }

    /// <summary>
    /// 改変処理
    /// </summary>
    /// <param name="shikii">基準線</param>
    /// <param name="defShikii">既設定の基準線</param>
    public ModifyOmr(int shikii, int defShikii)
    {
        _shikii = shikii;
        _defShikii = defShikii;
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void Clear()
    {
        _markInfoList.Clear();
    }

    /// <summary>
    /// マーク情報リストに情報を登録する
    /// </summary>
    /// <param name="data">登録情報（〜:d行c列:マーク数）</param>
    /// <returns></returns>
    public bool Add(string data)
    {
        // Only input with exactly two colon-separated parts is accepted. For example, "A1:37"
        // gives map "A1" and mark 37, and anything else returns false without adding.
        var temp1 = data.Split(':');
        if (temp1.Length != 2) return false;

        if (!int.TryParse(temp1[1], out var mark)) return false;

        _markInfoList.Add(new MarkInfo
        {
            Map = temp1[0],
            Mark = mark
        });
        return true;
    }

    /// <summary>
    /// 補正した結果を返す
    /// </summary>
    /// <returns>指定行列の読み取り結果</returns>
    public string Calculate()
    {
        // The cutoff is the highest mark minus _defShikii, raised to _shikii if it is lower. For
        // example, marks 90 and 40 with _defShikii 30 and _shikii 50 give a cutoff of 60, so 90
        // becomes 1 and 40 becomes 0. Max throws on an empty list.
        var finalShikii = _markInfoList.Max(m => m.Mark) - _defShikii;
        if (finalShikii < _shikii) finalShikii = _shikii;

        var sb = new StringBuilder();

        foreach (var item in _markInfoList)
        {
            // Marks are overwritten in place, so a second call would work from 0/1 values.
            item.Mark = item.Mark < finalShikii ? 0 : 1;
            sb.Append(item.Map).Append(":").Append(item.Mark).AppendLine();
        }

        return sb.ToString();
    }

    /// <summary>
    /// マーク情報リスト
    /// </summary>
    private List<MarkInfo> _markInfoList = new();

    /// <summary>
    /// 基準線
    /// </summary>
    private readonly int _shikii;

    /// <summary>
    /// 既設定の基準線
    /// </summary>
    private readonly int _defShikii;
}
