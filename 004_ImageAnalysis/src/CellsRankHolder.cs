/*
 * Gives each grid cell of a deskewed grey image a darkness rank from 0 to 15 and collects the
 * results per image as text lines. The brightness thresholds come from per-column calibration
 * levels held in the static sLevels, which all instances share. Either Initialize method loads
 * these levels and sets SkewMarks.RankF_Brightness to the average rank-15 level; until one is
 * called, every column uses the default levels. An instance stores one line per cell until
 * OutputToTextFileAndClearRank writes them out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using GeneralClass;
using OpenCvSharp;

namespace ImageAnalysis
{
    /// <summary>
    /// セルのランク(0-15)を判定して保持し、画像ごとにテキストへ出力する。
    /// calibration.inf: 1行1列 "列番号,ランク0の明るさ,…,ランク15の明るさ"（0-255の整数16個、ランク0=白紙、ランク15=ベタ塗り）。
    /// </summary>
    public class CellsRankHolder
    {
        public const int RankCount = 16;
        const int MaxColumns = 50;

        public static int MarkRatio = 5;
        public static int MarkRank = 1;
        public static int MarkRankHigher = 4;

        // 列ごとのランク別明るさ。初期値はキャリブレーション無しの標準値。
        static int[][] sLevels = Enumerable.Repeat(DefaultLevels(), MaxColumns).ToArray();

        /// <summary>
        /// The default levels fall linearly from 235 at rank 0 to 20 at rank 15, e.g. rank 1 is 221
        /// and rank 2 is 206.
        /// </summary>
        static int[] DefaultLevels() => Enumerable.Range(0, RankCount).Select(k => (int)Math.Round(235 - k * 215.0 / 15)).ToArray();

        /// <summary>
        /// startX～endX列の値を列ごとに使う。それ以外の列は平均値。
        /// </summary>
        public static void InitializeBrightnessRank(string calibrationInfPath, int startX, int endX)
        {
            var table = ReadCalibration(calibrationInfPath, startX, endX, true);
            var average = Average(table.Values);
            // Columns read from the file keep their own levels, and every other column of the 50
            // gets their average. For example, if only columns 3 and 5 were read, column 4 uses
            // the mean of those two.
            sLevels = Enumerable.Range(0, MaxColumns).Select(x => table.TryGetValue(x, out var l) ? l : average).ToArray();
            SkewMarks.RankF_Brightness = average[RankCount - 1];
        }

        /// <summary>
        /// startX～endX列の平均値を全列に使う。
        /// </summary>
        public static void InitializeBrightnessRankWithAverageValue(string calibrationInfPath, int startX, int endX, bool atStartUp)
        {
            var average = Average(ReadCalibration(calibrationInfPath, startX, endX, atStartUp).Values);
            sLevels = Enumerable.Repeat(average, MaxColumns).ToArray();
            SkewMarks.RankF_Brightness = average[RankCount - 1];
        }

        static Dictionary<int, int[]> ReadCalibration(string path, int startX, int endX, bool atStartUp)
        {
            var table = new Dictionary<int, int[]>();
            try
            {
                foreach (var line in File.ReadAllLines(path))
                {
                    var v = line.Split(',');
                    if (v.Length != RankCount + 1 || !int.TryParse(v[0], out var x)) continue;
                    var levels = v.Skip(1).Select(s => int.TryParse(s, out var b) ? b : -1).ToArray();
                    // A line is kept only when it has a column number and exactly sixteen levels,
                    // its column is within startX..endX, and every level parses and lies in 0-255.
                    // If a column repeats, its last line wins.
                    if (startX <= x && x <= endX && levels.All(b => 0 <= b && b <= 255)) table[x] = levels;
                }
            }
            catch (Exception ex)
            {
                // A read failure is logged and leaves the table empty, so Average falls back to
                // the default levels.
                TraceTextWriter.TraceWithTimeStamp($"CellsRankHolder: calibration.inf を読めません ({(atStartUp ? "起動時" : "キャリブレーション後")}) [ {path} ] {ex.Message}");
            }
            return table;
        }

        static int[] Average(ICollection<int[]> levels)
        {
            if (levels.Count == 0)
            {
                TraceTextWriter.TraceWithTimeStamp("CellsRankHolder: キャリブレーション値が無いため標準値を使います。");
                return DefaultLevels();
            }
            // Each rank's mean is rounded separately, e.g. 230 and 232 give 231.
            return Enumerable.Range(0, RankCount).Select(k => (int)Math.Round(levels.Average(l => l[k]))).ToArray();
        }

        readonly Cells mCells;
        readonly List<string> mRanks = new List<string>();

        public CellsRankHolder(Cells cells, SkewMarks sk)
        {
            mCells = cells;
        }

        /// <summary>
        /// x列y行のセルのランクを判定して保持する（グレー画像、傾き補正済み）。
        /// </summary>
        public void IdentifyRankOfCellAndStore(Mat gray, int x, int y) => mRanks.Add($"{y}行{x}列:{IdentifyRankOfCell(gray, x, y)}");

        /// <summary>
        /// 色を除いた画像(LeaveBlack後)用。判定は同じ。
        /// </summary>
        public void IdentifyRankOfCellAndStore3(Mat gray, int x, int y) => IdentifyRankOfCellAndStore(gray, x, y);

        /// <summary>
        /// セル内の画素を明るさでランク分けし、ランクMarkRankHigher以上の画素がベタ塗りの画素数のMarkRatio%未満なら0。
        /// それ以外は、暗い方からベタ塗りの画素数分の画素の平均ランク（MarkRank未満の画素は0）。
        /// </summary>
        int IdentifyRankOfCell(Mat gray, int x, int y)
        {
            // x indexes the 50-column table directly, so it must lie in 0..49.
            var levels = sLevels[x];
            // ランクkになる明るさの上限（ランクk-1とkの中間）
            var cuts = Enumerable.Range(1, RankCount - 1).Select(k => (levels[k - 1] + levels[k]) / 2).ToArray();
            var r = mCells[y, x];
            // The cell rectangle is truncated to whole pixels and clipped to the image. A cell
            // lying wholly outside the image gets rank 0.
            var roi = new Rect((int)r.X, (int)r.Y, (int)r.Width, (int)r.Height).Intersect(new Rect(0, 0, gray.Width, gray.Height));
            if (roi.Width <= 0 || roi.Height <= 0) return 0;

            int[] pixelRanks;
            using (var cell = new Mat(gray, roi))
            {
                pixelRanks = new int[roi.Width * roi.Height];
                var i = 0;
                for (var py = 0; py < roi.Height; py++)
                    for (var px = 0; px < roi.Width; px++)
                    {
                        var v = cell.At<byte>(py, px);
                        var rank = 0;
                        for (var k = 1; k < RankCount; k++)
                            if (v <= cuts[k - 1]) rank = k;
                        pixelRanks[i++] = rank;
                    }
            }

            // The count is floored at 1 so the divisions below are never by zero.
            var complete = Math.Max(1, (int)mCells.CompleteRankPixels);
            // With 400 complete pixels and a MarkRatio of 5, the cell needs at least 20 pixels at
            // rank MarkRankHigher or darker; with 19 it gets rank 0.
            if (pixelRanks.Count(p => p >= MarkRankHigher) * 100 < MarkRatio * complete) return 0;
            // The sum is divided by the full count even when the cell has fewer pixels than that.
            // For example, 200 rank-15 pixels and 200 rank-0 pixels give 7.5, which rounds to 8.
            var darkest = pixelRanks.OrderByDescending(p => p).Take(complete).Sum(p => p >= MarkRank ? p : 0);
            return Math.Min(RankCount - 1, (int)Math.Round(darkest / (double)complete));
        }

        /// <summary>
        /// 保持したランクを判定順に書き出して（上書き）、保持を空にする。
        /// </summary>
        public void OutputToTextFileAndClearRank(string txtPath)
        {
            // The lines are written in code page 932 (Shift_JIS). The ranks are cleared only after
            // the write succeeds, so a failed write keeps them.
            File.WriteAllLines(txtPath, mRanks, Encoding.GetEncoding(932));
            mRanks.Clear();
        }
    }
}
