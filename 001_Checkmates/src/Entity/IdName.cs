/*
 * Holds a main and a sub name, both defaulting to empty strings.
 */
namespace Checkmates.Entity;

/// <summary>
/// コード、氏名（漢字）、氏名（口座名義カナ）
/// </summary>
public class IdName
{
    public string MainName = "";
    public string SubName = "";
}
