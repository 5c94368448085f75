/*
 * Pairs a map string with an integer mark, as filled by ModifyOmr.
 */
namespace Checkmates.Entity;

public class MarkInfo
{
    public string Map;
    public int Mark;
}
