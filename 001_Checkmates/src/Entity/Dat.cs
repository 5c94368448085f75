/*
 * Pairs a WPF Point position with a string value, with no behavior.
 */
using System.Windows;

namespace Checkmates.Entity;

public class Dat
{
    public Point Pos;
    public string Value;
}
