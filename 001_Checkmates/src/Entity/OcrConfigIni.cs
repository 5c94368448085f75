/*
 * Holds a block number list and nested display and title lists.
 */
using System.Collections.Generic;

namespace Checkmates.Entity;

public class OcrConfigIni
{
    public List<int> Blocks = new();
    public List<List<int>> Disps = new();
    public List<List<string>> Titles = new();
}
