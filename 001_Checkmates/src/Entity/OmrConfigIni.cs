/*
 * Holds OMR configuration strings for file names, spacing and mode. It also holds identify row and
 * column lists and nested block, display, title and box lists, each list starting empty.
 */
using System.Collections.Generic;

namespace Checkmates.Entity;

public class OmrConfigIni
{
    public string OmrCfg;
    public string OmrJpg;
    public string SheetConfig;
    public string SheetSurface;
    public string TableCfg;
    public string BackCfg;
    public string HorizontalSpacing;
    public string VerticalSpacing;
    public string Mode;
    public List<int> IdentifyRows = new();
    public List<int> IdentifyColumns = new();
    public List<List<int>> Blocks = new();
    public List<List<int>> Disps = new();
    public List<List<string>> Titles = new();
    public List<List<int>> Boxes = new();

}
