/*
 * Holds four string fields of an answer record, with no behavior.
 */
namespace Checkmates.Entity;

/// <summary>
/// 解答情報
/// </summary>
public class Ans
{
    public string Title;
    public string CollectAnswer;
    public string Score;
    public string ScoringSystem;
}
