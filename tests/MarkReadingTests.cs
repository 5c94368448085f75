/*
 * Tests mark reading on synthetic scans. Sheet draws a page at the SkewMarks geometry, Scan
 * rotates and saves it, and Analyze runs one ImageAnalysis over a folder and collects its
 * EventDone values up to -1. The tests check the rank text written per sheet, the error values for
 * unreadable sheets, a calibration round trip, and per-column rank levels in CellsRankHolder.
 * CellsRankHolder's settings and levels are static and shared, so the constructor sets them again
 * before every test. Each test has its own temp folder, and Dispose deletes both that folder and
 * the cfg written beside the library.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using GeneralClass;
using ImageAnalysis;
using OpenCvSharp;
using Xunit;

namespace Checkmates.Tests
{
    public class MarkReadingTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "mark-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Tests write the cell config under this fixed name beside the library assembly, and
        /// Dispose deletes it.
        /// </summary>
        readonly string cfg = Path.Combine(Path.GetDirectoryName(typeof(CellsRankHolder).Assembly.Location), "ConsoleApplication2.cfg");
        readonly SkewMarks sk = new SkewMarks(DocSize.W850H1200, Spacings.InLine6H6V);

        public MarkReadingTests()
        {
            LibraryTests.LoadNativeLibrariesAsTheProgramDoes();
            Directory.CreateDirectory(dir);
            // These mark settings are static and shared by every CellsRankHolder use, so they are
            // reset here for each test.
            CellsRankHolder.MarkRatio = 5; CellsRankHolder.MarkRank = 1; CellsRankHolder.MarkRankHigher = 4;
            // no calibration.inf: the built-in levels are used
            CellsRankHolder.InitializeBrightnessRankWithAverageValue(Path.Combine(dir, "calibration.inf"), sk.StartX, sk.EndX, true);
        }

        public void Dispose()
        {
            File.Delete(cfg);
            Directory.Delete(dir, true);
        }

        // A white page at the SkewMarks geometry: skew marks, timing marks on rows 1-66 at the left,
        // form-ID squares in row 1, the red logo, and the given cells filled with the given grey.
        Mat Sheet(bool logo, params (int row, int col, int grey)[] filled)
        {
            var dpi = sk.ScanResolution;
            // The caller owns the returned Mat, and Scan disposes the one passed to it.
            var img = new Mat(sk.FormPixY, sk.FormPixX, MatType.CV_8UC3, Scalar.White);
            var dark = new Scalar(40, 40, 40);
            Action<double, double, double, double, Scalar> box = (cx, cy, w, h, c) =>
                img.Rectangle(new Rect((int)(cx - w / 2), (int)(cy - h / 2), (int)w, (int)h), c, -1);
            foreach (var p in sk.FourCorners) box(p.X, p.Y, sk.Width, sk.Height, dark);
            for (var row = 1; row <= 66; row++) box(sk.SkewLeft, sk.SkewTop + dpi * row / 6.0, sk.TmWidth, sk.TmHeight, dark);
            if (logo) img.Rectangle(sk.LogoRoi, new Scalar(120, 120, 255), -1);
            var cells = new Cells(dpi);
            foreach (var col in new[] { 3, 5 }) box(cells.Center(1, col).X, cells.Center(1, col).Y, sk.Width, sk.Height, dark);   // form ID
            foreach (var (row, col, grey) in filled)
            {
                var c = cells.Center(row, col);
                // Each fill is the cell's own width and 0.093 of the resolution tall, and the grey
                // value sets how dark the mark reads.
                box(c.X, c.Y, cells[row, col].Width, dpi * 0.093, new Scalar(grey, grey, grey));
            }
            return img;
        }

        // Saves the sheet as if scanned slightly turned.
        static void Scan(Mat sheet, string path, double angle = 0.4)
        {
            // using(sheet) disposes the Mat passed in, so callers must not use it afterwards. The
            // turn is around the image centre, with white filling the borders.
            using (sheet)
            using (var turn = Cv2.GetRotationMatrix2D(new Point2f(sheet.Width / 2f, sheet.Height / 2f), angle, 1.0))
            using (var scanned = sheet.WarpAffine(turn, sheet.Size(), InterpolationFlags.Linear, BorderTypes.Constant, Scalar.White))
                scanned.ImWrite(path);
        }

        // Runs one Analyze over the folder and returns the EventDone values up to the final -1.
        static int[] Analyze(ImageAnalysis.ImageAnalysis ia, string folder)
        {
            // Values go through a BlockingCollection so that this thread can wait for them as they
            // are raised.
            var done = new BlockingCollection<int>();
            ia.EventDone += (s, e) => done.Add(e.Value);
            ia.Analyze(new[] { folder });
            var got = new System.Collections.Generic.List<int>();
            // Each wait lasts up to 30 s. A timeout ends the loop and returns the values so far
            // without -1.
            while (done.TryTake(out var v, 30000))
            {
                got.Add(v);
                if (v == -1) break;
            }
            return got.ToArray();
        }

        [Fact]
        public void Analyze6_WritesHighRanksExactlyAtFilledCells()
        {
            var jpg = Path.Combine(dir, "sheet.jpg");
            // Three cells are filled at grey 40 and the page is turned 1.5 degrees. The cfg pairs
            // each filled cell with an empty neighbour in the same item.
            Scan(Sheet(true, (10, 5, 40), (20, 12, 40), (40, 30, 40)), jpg, 1.5);
            File.WriteAllLines(cfg, new[] { "10,5,41,15,A,1", "10,6,41,15,A,1", "20,12,41,15,A,2", "20,11,41,15,A,2", "40,30,41,15,A,3", "41,30,41,15,A,3" });

            // Reads the grey at the designed upper right mark centre, loading the file fresh on
            // every call.
            Func<byte> upperRightMark = () => { using (var m = Cv2.ImRead(jpg, ImreadModes.Grayscale)) return m.Get<byte>((int)sk.FourCorners[3].Y, (int)sk.FourCorners[3].X); };
            Assert.InRange(upperRightMark(), 200, 255);   // turned off its place
            Assert.Equal(20, SkewMarks.RankF_Brightness);   // built-in levels, as no calibration.inf was found
            // One sheet gives 0, then -1 marks the end of the run.
            Assert.Equal(new[] { 0, -1 }, Analyze(new ImageAnalysis6(), dir));

            var lines = File.ReadAllLines(Path.Combine(dir, "sheet.txt"), Encoding.GetEncoding(932));
            Assert.Equal(new[] { "10行5列", "10行6列", "20行12列", "20行11列", "40行30列", "41行30列" }, lines.Select(l => l.Split(':')[0]));
            var ranks = lines.Select(l => int.Parse(l.Split(':')[1])).ToArray();
            // Filled cells rank between 12 and 15, and their empty partners rank 0.
            Assert.All(new[] { ranks[0], ranks[2], ranks[4] }, r => Assert.InRange(r, 12, 15));
            Assert.All(new[] { ranks[1], ranks[3], ranks[5] }, r => Assert.Equal(0, r));
            Assert.InRange(upperRightMark(), 0, 100);      // deskewed in place: back where it belongs
        }

        [Fact]
        public void Analyze6_ReportsErrorFlagForSheetWithoutLogoOrNot24Bit()
        {
            // nologo.jpg lacks the red logo and gray.jpg is saved with a single channel, and both
            // must fail.
            Sheet(false, (10, 5, 40)).ImWrite(Path.Combine(dir, "nologo.jpg"));
            using (var sheet = Sheet(true, (10, 5, 40)))
            using (var gray = sheet.CvtColor(ColorConversionCodes.BGR2GRAY))
                gray.ImWrite(Path.Combine(dir, "gray.jpg"));
            File.WriteAllLines(cfg, new[] { "10,5,41,15,A,1" });
            var files = Directory.GetFiles(dir, "*.jpg", SearchOption.AllDirectories);

            var events = Analyze(new ImageAnalysis6(), dir);

            // There is one error value for each sheet, ErroeFlagNumber and ErroeFlagNumber + 1,
            // and the run still ends with -1.
            Assert.Equal(new[] { ImageAnalysis.ImageAnalysis.ErroeFlagNumber, ImageAnalysis.ImageAnalysis.ErroeFlagNumber + 1, -1 }, events);
            Assert.Empty(Directory.GetFiles(dir, "*.txt"));
            // Both jpgs still exist, as listed before the run.
            Assert.Equal(2, files.Length);
        }

        [Fact]
        public void CalibrationSheet_DeskewedMeasuredAndLoaded()
        {
            // as the menu キャリブレーションシート読み込み does: deskew in place, Calibration.exe, reload
            var steps = Enumerable.Range(2, 46).SelectMany(col => Enumerable.Range(1, 15).Select(k => (2 + k, col, 230 - 14 * k))).ToArray();
            var sheet = Path.Combine(dir, "cali.jpg");
            Scan(Sheet(true, steps), sheet);
            var exeDir = Path.GetDirectoryName(typeof(MarkReadingTests).Assembly.Location);
            var inf = Path.Combine(exeDir, "calibration.inf");
            // Calibration.exe overwrites the calibration.inf that ships beside the assemblies, so
            // its bytes are kept and restored in finally.
            var shipped = File.ReadAllBytes(inf);
            try
            {
                // The calibration sheet is deskewed in place before Calibration.exe reads it.
                Assert.True(CalibrationDeskew.DeskewCalibration(sheet));
                using (var p = System.Diagnostics.Process.Start(Path.Combine(exeDir, "Calibration.exe"), sheet))
                    Assert.True(p.WaitForExit(60000));
                var lines = File.ReadAllLines(inf);
                // One line per calibrated column, 2 through 47, with the column number first.
                Assert.Equal(Enumerable.Range(2, 46).Select(c => c.ToString()), lines.Select(l => l.Split(',')[0]));

                CellsRankHolder.InitializeBrightnessRankWithAverageValue(inf, sk.StartX, sk.EndX, false);
                Assert.InRange(SkewMarks.RankF_Brightness, 15, 30);
                var gray = new Mat(sk.FormPixY, sk.FormPixX, MatType.CV_8UC1, Scalar.White);
                var cells = new Cells(sk.ScanResolution);
                var r = cells[30, 20];
                // Grey 230-14*8 = 118 is the level of step 8, so this cell must read rank 8.
                gray.Rectangle(new Rect((int)r.X, (int)r.Y, (int)r.Width, (int)r.Height), new Scalar(230 - 14 * 8), -1);
                var holder = new CellsRankHolder(cells, sk);
                // The arguments are column then row, as the 30行20列 label in the output shows.
                holder.IdentifyRankOfCellAndStore(gray, 20, 30);
                holder.OutputToTextFileAndClearRank(Path.Combine(dir, "c.txt"));
                Assert.Equal("30行20列:8", File.ReadAllText(Path.Combine(dir, "c.txt"), Encoding.GetEncoding(932)).Trim());
            }
            finally { File.WriteAllBytes(inf, shipped); }
        }

        [Fact]
        public void Analyze4_ReportsEachSheetThatFailsAndAlwaysEnds()
        {
            // Two blank white pages with no marks at all, and in another folder an empty file that
            // is not an image.
            var blank = Directory.CreateDirectory(Path.Combine(dir, "blank")).FullName;
            foreach (var name in new[] { "a.jpg", "b.jpg" })
                using (var page = new Mat(sk.FormPixY, sk.FormPixX, MatType.CV_8UC3, Scalar.White)) page.ImWrite(Path.Combine(blank, name));
            var broken = Directory.CreateDirectory(Path.Combine(dir, "broken")).FullName;
            File.WriteAllBytes(Path.Combine(broken, "c.jpg"), new byte[0]);
            var ia = new ImageAnalysis4();

            // no skew marks: each sheet is reported once as an error and the run goes on
            Assert.Equal(new[] { ImageAnalysis.ImageAnalysis.ErroeFlagNumber, ImageAnalysis.ImageAnalysis.ErroeFlagNumber + 1, -1 }, Analyze(ia, blank));
            // A thread that has already finished stands for a run that is over, and cancelling it
            // must not throw or disturb the next run.
            var finished = new Thread(() => { });
            finished.Start();
            finished.Join();
            ia.CancelImageAnalysis(finished);   // after the run: nothing to cancel
            // run again: an unreadable image ends the run, which still reports its end
            Assert.Equal(new[] { -1 }, Analyze(ia, broken));
        }

        [Fact]
        public void Cells_KeepTheirOwnGridAndFollowNoTimingMarks()
        {
            // Indexing is row then column, and reading the same cell twice must give the same
            // rectangle.
            var cells = new Cells(300);
            var cell = cells[1, 3];
            var noMarks = new Cells(200, new RotatedRect[0]);   // a sheet where no timing mark was found
            // With an empty timing-mark array, the grid equals the plain grid at that resolution.
            Assert.Equal(new Cells(200)[10, 5], noMarks[10, 5]);
            Assert.Equal(cell, cells[1, 3]);
        }

        [Fact]
        public void RankFollowsCalibratedLevelsPerColumn()
        {
            // column 5 calibrated darker than the rest: the same grey reads a lower rank there
            var inf = Path.Combine(dir, "calibration.inf");
            // Writes 48 columns, 0 to 47, with 16 levels each: column 5 runs from 200 down by 12,
            // and the others from 240 down by 15.
            File.WriteAllLines(inf, Enumerable.Range(0, 48).Select(x =>
                x + "," + string.Join(",", Enumerable.Range(0, 16).Select(k => x == 5 ? 200 - k * 12 : 240 - k * 15))));
            var gray = new Mat(sk.FormPixY, sk.FormPixX, MatType.CV_8UC1, Scalar.White);
            var cells = new Cells(sk.ScanResolution);
            foreach (var col in new[] { 5, 6 })
            {
                var r = cells[10, col];
                gray.Rectangle(new Rect((int)r.X, (int)r.Y, (int)r.Width, (int)r.Height), new Scalar(150), -1);
            }
            var txt = Path.Combine(dir, "r.txt");

            // Loads the levels from the file written above, unlike the constructor, whose file is
            // missing.
            CellsRankHolder.InitializeBrightnessRank(inf, sk.StartX, sk.EndX);
            var holder = new CellsRankHolder(cells, sk);
            holder.IdentifyRankOfCellAndStore(gray, 5, 10);
            holder.IdentifyRankOfCellAndStore(gray, 6, 10);
            holder.IdentifyRankOfCellAndStore(gray, 7, 10);
            holder.OutputToTextFileAndClearRank(txt);
            // In column 6, grey 150 meets the level 240-15*6, giving rank 6. In column 5 it is
            // darker than 152 (k=4) but lighter than 140 (k=5), giving rank 4. Column 7 is white
            // and ranks 0.
            Assert.Equal(new[] { "10行5列:4", "10行6列:6", "10行7列:0" }, File.ReadAllLines(txt, Encoding.GetEncoding(932)));
            Assert.Equal(15, SkewMarks.RankF_Brightness); // rank-F level averaged over the columns

            // written, then cleared: a second output holds only the new call
            holder.IdentifyRankOfCellAndStore(gray, 7, 10);
            holder.OutputToTextFileAndClearRank(txt);
            Assert.Single(File.ReadAllLines(txt));
        }
    }
}
