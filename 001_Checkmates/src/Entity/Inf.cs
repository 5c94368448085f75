/*
 * Pairs an integer timing with a point list that starts empty.
 */
using System.Collections.Generic;
using System.Windows;

namespace Checkmates.Entity;

public class Inf
{
    public int Timing;
    public List<Point> PosList = new();
}
