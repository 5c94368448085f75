/*
 * Holds status, grade, class, ID, code and names for matching sheets to a roster. Clear sets every
 * field to an empty string, not null.
 */
namespace Checkmates.Entity;

/// <summary>
/// 試験版用
/// </summary>
/// <remarks>マークシートと名簿情報の付き合わせ用クラス</remarks>
public class Judge
{
    public string Status;
    public string Grade;
    public string Class;
    public string Id;
    public string Code;
    public string MainName;
    public string SubName;

    public void Clear()
    {
        Status = "";
        Grade = "";
        Class = "";
        Id = "";
        Code = "";
        MainName = "";
        SubName = "";
    }
}
