using System.IO;

namespace Checkmates.Entity;

/// <summary>
/// OMR情報クラス
/// </summary>

public class Omr
{

    /// <summary>
    /// シート名
    /// </summary>
    public string SheetName;

    /// <summary>
    /// 教科
    /// </summary>
    public string Subject;

    /// <summary>
    /// 業務名
    /// </summary>
    public string Jobs;

    /// <summary>
    /// 設定ファイル名
    /// </summary>
    public string ConfigName;

    /// <summary>
    /// 出力先
    /// </summary>
    public string Charge;

    /// <summary>
    /// 更新日
    /// </summary>
    public string Date;

    /// <summary>
    /// 裏表種類
    /// </summary>
    public string Sides;

    /// <summary>
    /// シート解答データファイル名
    /// </summary>
    public string AnsFileName;

    /// <summary>
    /// 判定データファイル名
    /// </summary>
    public string NameMasterFile;

    /// <summary>
    /// 科目コード
    /// </summary>
    public string SubjectCode;

    /// <summary>
    /// 解答データのショートネームを取得する
    /// </summary>
    /// <returns>ショートネーム</returns>
    public string GetAnsFileShortName()
    {
        // Returns null when either name is missing.
        if (string.IsNullOrEmpty(SheetName) || string.IsNullOrEmpty(AnsFileName)) return null;
        // Assumes AnsFileName starts with SheetName plus one separator character. For example,
        // "S1_ans01.txt" with sheet "S1" gives "ans01". A shorter AnsFileName throws.
        return Path.GetFileNameWithoutExtension(AnsFileName.Substring(SheetName.Length + 1));
    }
}
