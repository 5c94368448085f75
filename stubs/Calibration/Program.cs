// Stand-in for Calibration.exe, the external calibration program that Checkmates starts from its
// menu キャリブレーションシート読み込み. It is not part of this project; this small replacement does
// the same job with the project's own sheet geometry (SkewMarks/Cells).
//
// Calibration.exe <deskewed calibration sheet jpg>
//   The sheet has the usual skew marks, timing marks on the left side and red logo, and has already
//   been deskewed in place by CalibrationDeskew. In every column StartX..EndX, the cells of rows
//   FirstRow..FirstRow+15 carry the grey steps of rank 0 (blank paper) to rank 15 (solid).
//   The mean grey of each step cell is written to calibration.inf beside this exe, one line per
//   column: "column,level0,...,level15" (integers 0-255), the format CellsRankHolder reads.
//   Columns whose rank-15 cell is not at least 16 grey levels darker than their rank-0 cell hold
//   no steps and are left out. With no usable column the old calibration.inf is kept (exit 1).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ImageAnalysis;
using OpenCvSharp;

namespace Calibration
{
    static class Program
    {
        const int FirstRow = 2;

        static int Main(string[] args)
        {
            // The caller passes the path quoted, as one argument; one that arrives in pieces is joined again.
            var file = string.Join(" ", args);
            var sk = new SkewMarks(DocSize.W850H1200, Spacings.InLine6H6V);
            var lines = new List<string>();
            using (var img = Cv2.ImRead(file, ImreadModes.Color))
            {
                if (img.Empty())
                {
                    Console.Error.WriteLine("Calibration: cannot read " + file);
                    return 1;
                }
                using (var gray = img.CvtColor(ColorConversionCodes.RGB2GRAY))
                {
                    // The deskewed page is 8.5 inch wide at the resolution it was scanned with.
                    var cells = new Cells((int)Math.Round(gray.Width / 8.5));
                    for (var x = sk.StartX; x <= sk.EndX; x++)
                    {
                        var levels = Enumerable.Range(FirstRow, CellsRankHolder.RankCount).Select(y =>
                        {
                            var r = cells[y, x];
                            using (var cell = new Mat(gray, new Rect((int)r.X, (int)r.Y, (int)r.Width, (int)r.Height)))
                                return (int)Math.Round(cell.Mean().Val0);
                        }).ToArray();
                        if (levels[0] - levels[CellsRankHolder.RankCount - 1] >= CellsRankHolder.RankCount)
                            lines.Add(x + "," + string.Join(",", levels));
                    }
                }
            }
            if (lines.Count == 0)
            {
                Console.Error.WriteLine("Calibration: no grey steps found in " + file);
                return 1;
            }
            File.WriteAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "calibration.inf"), lines);
            return 0;
        }
    }
}
