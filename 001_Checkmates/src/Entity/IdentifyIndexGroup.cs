/*
 * Holds four integer groups, A to D, and GetTotal returns their sum.
 */
namespace Checkmates.Entity;

public class IdentifyIndexGroup
{
    public int GroupA;
    public int GroupB;
    public int GroupC;
    public int GroupD;

    public int GetTotal()
    {
        return GroupA + GroupB + GroupC + GroupD;
    }
}
