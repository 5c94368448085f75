/*
 * Unit tests for library parts that sit outside the forms: the trace log writer, the WorkerBee
 * queue, form-ID bits, square and finder-pattern detection, and skew-mark location in DeSkew. The
 * constructor loads native libraries in the program's order before every test, and
 * MarkReadingTests calls the same helper. The image tests draw synthetic pictures with OpenCV,
 * either into temporary files that are deleted afterwards or in memory.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GeneralClass;
using ImageAnalysis;
using ImageApi.Mark;
using OpenCvSharp;
using Xunit;

namespace Checkmates.Tests
{
    public class LibraryTests
    {
        // Under Mono the program's screens come first (libgdiplus, and the X11 driver with its GTK 2) and
        // MainMenu then loads OpenCV with its own libjpeg preferred (ImageRead.PreloadOpenCv); in any
        // other order jpg reading or the GTK versions clash.
        internal static void LoadNativeLibrariesAsTheProgramDoes()
        {
            // Creating one control's handle brings up the windowing libraries before OpenCV is
            // preloaded.
            using (var form = new System.Windows.Forms.Form()) form.CreateControl();
            ImageRead.PreloadOpenCv();
        }

        public LibraryTests() => LoadNativeLibrariesAsTheProgramDoes();

        [Fact]
        public void TraceTextWriter_WritesTimeStampedAndExceptionRecordsToLog()
        {
            // Constructed only for its side effect of joining Trace.Listeners, which must then
            // hold exactly one TraceTextWriter.
            new TraceTextWriter("LibraryTests");
            var writer = Trace.Listeners.OfType<TraceTextWriter>().Single();
            // The log path is taken from the FileStream under the writer.
            var log = ((FileStream)((StreamWriter)writer.Writer).BaseStream).Name;

            // Twenty parallel writes must each appear as a whole line ending in a newline, not
            // interleaved.
            Parallel.For(0, 20, i => TraceTextWriter.TraceWithTimeStamp("並列 " + i));
            // A nested exception is logged so that the output must show both exception lines and,
            // from the stack trace, this test method's name.
            try { throw new InvalidOperationException("outer", new ArgumentException("inner")); }
            catch (Exception ex) { TraceTextWriter.TraceWithExStack(ex, "Abnormal END"); }

            var text = File.ReadAllText(log);
            Assert.All(Enumerable.Range(0, 20), i => Assert.Contains("並列 " + i + Environment.NewLine, text));
            // Each record starts with a bracketed timestamp down to milliseconds, followed by the
            // message.
            Assert.Matches(@"\[\d{4}/\d\d/\d\d \d\d:\d\d:\d\d\.\d{3}\] Abnormal END", text);
            Assert.Contains("System.InvalidOperationException: outer", text);
            Assert.Contains("System.ArgumentException: inner", text);
            Assert.Contains(nameof(TraceTextWriter_WritesTimeStampedAndExceptionRecordsToLog), text);
        }

        [Fact]
        public void WorkerBee_RunsJobsInOrder()
        {
            var bee = new WorkerBee();
            var order = new List<int>();
            using (var done = new ManualResetEventSlim())
            {
                // n copies i, so each job adds its own number rather than the loop's final value.
                for (var i = 0; i < 50; i++) { var n = i; bee.Add(() => order.Add(n)); }
                // The last job sets the event, so once the wait succeeds and jobs run in order,
                // all 50 earlier jobs are done.
                bee.Add(done.Set);
                // The five-second limit keeps the test from hanging if the queue stalls.
                Assert.True(done.Wait(5000));
            }
            Assert.Equal(Enumerable.Range(0, 50), order);
        }

        [Fact]
        public void FormIdAndCod_SetsBitsOnlyForStrongMarks()
        {
            var f = new FormIdAndCod { SheetName = "CM-101F" };   // 320 = digits 0 and 2
            // Rank 9 is strong enough to set a bit, and per the later asserts FormIdBits is then
            // 256.
            f.SetFormIdBit(3, 1, 9);
            f.SetFormIdBit(4, 1, 8);      // below rank 9: ignored
            Assert.False(f.IsMatchFormId());
            Assert.False(f.IsDoubleSidedFormFront() || f.IsDoubleSidedFormBack());   // 256 is no sheet's ID
            // The R variant adds the bit worth 64, taking FormIdBits from 256 to 320, which
            // matches CM-101F and counts as a double-sided front.
            f.SetFormIdBitR(5, 68, 15);
            Assert.Equal(320u, f.FormIdBits);
            Assert.True(f.IsMatchFormId());
            Assert.True(f.IsDoubleSidedFormFront());
            Assert.False(f.IsDoubleSidedFormBack());
        }

        [Fact]
        public void Squares_FindReturnsThePointsOfTheSquares()
        {
            var dir = Path.Combine(Path.GetTempPath(), "sq-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                var file = Path.Combine(dir, "squares.png");
                using (var img = new Mat(300, 300, MatType.CV_8UC3, Scalar.White))
                {
                    // Two 35-pixel squares outlined 3 px thick. Every point found must fall inside
                    // a 45-pixel box around one of them, and at least one must be in the
                    // right-hand square.
                    img.Rectangle(new Rect(50, 50, 35, 35), Scalar.Black, 3);
                    img.Rectangle(new Rect(200, 150, 35, 35), Scalar.Black, 3);
                    img.ImWrite(file);
                }
                var points = new Squares().Find(file);
                Assert.NotEmpty(points);
                Assert.All(points, p => Assert.True(new Rect(45, 45, 45, 45).Contains(p) || new Rect(195, 145, 45, 45).Contains(p), p.ToString()));
                Assert.Contains(points, p => p.X > 150);
            }
            finally { Directory.Delete(dir, true); }
        }

        [Fact]
        public void Finder_FindsTheThreeLocalizationPatterns()
        {
            var file = Path.Combine(Path.GetTempPath(), "finder-" + Guid.NewGuid().ToString("N") + ".png");
            try
            {
                using (var img = new Mat(300, 300, MatType.CV_8UC3, Scalar.White))
                {
                    // Three nested-square patterns at the top left, top right and bottom left, and
                    // TransformationPoints must report success for them.
                    foreach (var at in new[] { new Point(30, 30), new Point(200, 30), new Point(30, 200) })
                    {
                        img.Rectangle(new Rect(at.X, at.Y, 21, 21), Scalar.Black, -1);   // 1:1:3:1:1 of 3 px modules
                        img.Rectangle(new Rect(at.X + 3, at.Y + 3, 15, 15), Scalar.White, -1);
                        img.Rectangle(new Rect(at.X + 6, at.Y + 6, 9, 9), Scalar.Black, -1);
                    }
                    img.ImWrite(file);
                }
                Assert.True(new Finder.Detect(file).TransformationPoints());
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void DeSkew_FindsSkewMarkCentresAndFlagsTurnedSheet()
        {
            // Uses the default SkewMarks geometry and draws straight into a grey Mat, with no file
            // involved.
            var sk = new SkewMarks();
            using (var gray = new Mat(sk.FormPixY, sk.FormPixX, MatType.CV_8UC1, Scalar.White))
            {
                foreach (var p in sk.FourCorners)
                    gray.Rectangle(new Rect((int)(p.X - sk.Width / 2), (int)(p.Y - sk.Height / 2), (int)sk.Width, (int)sk.Height), Scalar.Black, -1);
                for (var row = 1; row <= 66; row++)
                    gray.Rectangle(new Rect((int)(sk.SkewLeft - sk.TmWidth / 2), (int)(sk.SkewTop + sk.ScanResolution * row / 6.0 - sk.TmHeight / 2), (int)sk.TmWidth, (int)sk.TmHeight), Scalar.Black, -1);
                var cells = new Cells(sk.ScanResolution);
                foreach (var col in new[] { 3, 5 })   // form-ID squares in row 1 tell the top left
                {
                    var c = cells.Center(1, col);
                    gray.Rectangle(new Rect((int)(c.X - sk.Width / 2), (int)(c.Y - sk.Height / 2), (int)sk.Width, (int)sk.Height), Scalar.Black, -1);
                }
                var deSkew = new DeSkew(sk);

                // On the upright sheet each found vertex is within 2 pixels of its designed
                // corner, and the sheet is not reported as turned.
                var (p0, turned0) = deSkew.GetQuadrangleVertices3(sk, gray);
                Assert.False(turned0);
                Assert.All(p0.Zip(sk.FourCorners, (a, b) => a.DistanceTo(b)), d => Assert.InRange(d, 0, 2));

                using (var rotated = gray.Flip(FlipMode.XY))   // scanned upside down
                {
                    Assert.True(deSkew.GetQuadrangleVertices3(sk, rotated).Item2);
                }

                // the lower right mark torn off, a blot below the lower left one: no four corners
                var lr = sk.FourCorners[2];
                // Whites out a region twice the mark size around the lower right corner mark.
                gray.Rectangle(new Rect((int)(lr.X - sk.Width), (int)(lr.Y - sk.Height), (int)sk.Width * 2, (int)sk.Height * 2), Scalar.White, -1);
                var ll = sk.FourCorners[1];
                // Puts a mark-sized blot just below the lower left mark, shifted 12 px to the
                // left.
                gray.Rectangle(new Rect((int)(ll.X - sk.Width / 2 - 12), (int)(ll.Y + sk.Height * 0.8), (int)sk.Width, (int)sk.Height), Scalar.Black, -1);
                // Both the grey-input method and TmInside, which takes a BGR copy, return null
                // vertices for this sheet.
                Assert.Null(deSkew.GetQuadrangleVertices3(sk, gray).Item1);
                using (var bgr = gray.CvtColor(ColorConversionCodes.GRAY2BGR))
                    Assert.Null(deSkew.GetQuadrangleVerticesTmInside(sk, bgr).Item1);
            }
        }
    }
}
