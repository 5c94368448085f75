/*
 * Tests the import window reached through MainMenu.GetImageRead on a temporary root that holds a
 * sheet definition and a cell config. Sheet draws synthetic scans with OpenCV, and CallJpgImport
 * reads them from the job folder. The good-path test counts EvOneAnalizeDone, one per image here,
 * and pumps messages until EvOneReadDone arrives. The constructor and Dispose give each test its
 * own MainMenu and root. WhileClosingMessageBoxes lets a test that expects a warning box run
 * without blocking.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Checkmates;
using ImageAnalysis;
using OpenCvSharp;
using Xunit;

namespace Checkmates.Tests
{
    // ツールバー 取込み (ImageRead), reached as the navigator does: MainMenu.GetImageRead().CallJpgImport(...)
    public class ImageReadTests : IDisposable
    {
        /// <summary>
        /// Covers both private and public instance fields, so Get can reach controls on MainMenu as
        /// well as on ImageRead.
        /// </summary>
        private const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
        private static readonly Encoding Sjis = Encoding.GetEncoding(932);
        private readonly string root = Path.Combine(Path.GetTempPath(), "irt_" + Guid.NewGuid().ToString("N"));
        private readonly string job;
        private readonly MainMenu menu;

        public ImageReadTests()
        {
            Directory.CreateDirectory(root);
            Common.RootPath = root;
            // ASCII folder names are used here, and CallJpgImport is given only the
            // exam\class\subject part of this path.
            job = Path.Combine(root, Common.FourDigitYear, "WorkOMR", "exam1", "class1", "kokugo");
            Directory.CreateDirectory(job);
            // 帳票 S1: 4セル(2項目)、識別マーク 1行2-5列
            File.WriteAllLines(Path.Combine(root, "S1.cfg"), new[] { "10,5,41,28,B,0001", "10,6,41,28,B,0001", "20,12,41,28,B,0002", "20,11,41,28,B,0002" }, Sjis);
            // The 識別行/識別列 keys name four ID cells in row 1, columns 2 to 5, and these are appended
            // after the cfg cells in the rank file.
            File.WriteAllText(Path.Combine(root, "OMR_S1.ini"),
                "[S1]\r\nOMRCFG=S1.cfg\r\n識別行1=1\r\n識別行2=1\r\n識別行3=1\r\n識別行4=1\r\n識別列1=2\r\n識別列2=3\r\n識別列3=4\r\n識別列4=5\r\n" +
                "BLOCK1=0,1\r\nBLOCK2=2,3\r\nTITLE1=問1,F1\r\nTITLE2=問2,F2\r\n", Sjis);
            var sk = new SkewMarks(DocSize.W850H1200, Spacings.InLine6H6V);
            // Called before MainMenu is made, with a calibration.inf path that does not exist
            // under the fresh root.
            CellsRankHolder.InitializeBrightnessRankWithAverageValue(Path.Combine(root, "calibration.inf"), sk.StartX, sk.EndX, true);
            menu = new MainMenu();
            menu.Show();
        }

        public void Dispose()
        {
            foreach (var f in menu.MdiChildren) f.Close();   // else closing asks 終了しますか
            menu.Dispose();
            // The root is deleted only after every form is closed and the menu is disposed.
            Directory.Delete(root, true);
        }

        private static T Get<T>(object o, string name) => (T)o.GetType().GetField(name, Any).GetValue(o);

        // A white sheet with skew marks, timing marks, the red logo (optional) and dark cells.
        private static void Sheet(string file, bool logo, params (int row, int col)[] filled)
        {
            var sk = new SkewMarks(DocSize.W850H1200, Spacings.InLine6H6V);
            var dpi = sk.ScanResolution;
            using (var img = new Mat(sk.FormPixY, sk.FormPixX, MatType.CV_8UC3, Scalar.White))
            {
                // Draws a filled rectangle centred on (cx, cy) in dark grey 40.
                Action<double, double, double, double> box = (cx, cy, w, h) =>
                    img.Rectangle(new Rect((int)(cx - w / 2), (int)(cy - h / 2), (int)w, (int)h), new Scalar(40, 40, 40), -1);
                foreach (var p in sk.FourCorners) box(p.X, p.Y, sk.Width, sk.Height);
                for (var row = 1; row <= 66; row++) box(sk.SkewLeft, sk.SkewTop + dpi * row / 6.0, sk.TmWidth, sk.TmHeight);
                // The logo is optional so that bad.jpg can be drawn without it, and that sheet is
                // expected to fail.
                if (logo) img.Rectangle(sk.LogoRoi, new Scalar(120, 120, 255), -1);
                var cells = new Cells(dpi);
                foreach (var (row, col) in filled) box(cells.Center(row, col).X, cells.Center(row, col).Y, cells[row, col].Width, dpi * 0.093);
                img.ImWrite(file);
            }
        }

        // Closes any message box from a timer (so the test never hangs) and returns the captions seen.
        private static List<string> WhileClosingMessageBoxes(Action act)
        {
            var seen = new List<string>();
            // A WinForms timer ticks on this thread only while messages are pumped, which includes
            // a message box's modal loop started inside act.
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // Matches forms by a type name containing MessageBox, and records their Text,
                    // the caption, before closing them.
                    foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList())
                    {
                        seen.Add(f.Text);
                        f.Close();
                    }
                };
                timer.Start();
                act();
            }
            return seen;
        }

        [Fact]
        public void CallJpgImport_ReadsGoodSheet_ReportsBadOne_AndRaisesBothEvents()
        {
            // Read.omr names sheet S1, and the refusal test below shows that import does not start
            // without this file.
            File.WriteAllText(Path.Combine(job, "Read.omr"), "S1,国語,期末,S1.cfg,担当,2024年1月1日,片面,S1_a.ans,,01", new UTF8Encoding(true));
            var frm = menu.GetImageRead();
            Assert.True(frm.IsHandleCreated);
            Sheet(Path.Combine(job, "good.jpg"), true, (10, 5), (20, 11));
            Sheet(Path.Combine(job, "bad.jpg"), false, (10, 5));
            var analyzed = new List<long>();
            var locked = new List<bool>();
            UiOneShot one = null;

            // Also records whether toolbar button 1 was enabled at each event. The asserts require
            // it to be disabled during reading and enabled again afterwards.
            frm.EvOneAnalizeDone += (s, e) => { analyzed.Add(e.Value); locked.Add(Get<ToolStripButton>(menu, "toolStripButton1").Enabled); };
            frm.EvOneReadDone += (s, e) => one = e.Value;
            frm.CallJpgImport(@"exam1\class1\kokugo");
            var sw = Stopwatch.StartNew();
            while (one == null && sw.Elapsed.TotalSeconds < 120) Application.DoEvents();

            Assert.NotNull(one);
            Assert.Equal(2, analyzed.Count);
            Assert.DoesNotContain(true, locked);
            Assert.True(Get<ToolStripButton>(menu, "toolStripButton1").Enabled);
            var ranks = File.ReadAllLines(Path.Combine(job, "good.txt"), Sjis);
            // Cfg cells come first in cfg order, followed by the four 識別 cells from the ini.
            Assert.Equal(new[] { "10行5列", "10行6列", "20行12列", "20行11列", "1行2列", "1行3列", "1行4列", "1行5列" }, ranks.Select(l => l.Split(':')[0]));
            // The filled cells (10,5) and (20,11) rank 12 or more, and the empty (10,6) ranks 0.
            Assert.True(int.Parse(ranks[0].Split(':')[1]) >= 12 && int.Parse(ranks[3].Split(':')[1]) >= 12);
            Assert.Equal(0, int.Parse(ranks[1].Split(':')[1]));
            Assert.False(File.Exists(Path.Combine(job, "bad.txt")));
            // Exactly one value is at or above ErroeFlagNumber, the one for bad.jpg, which gets no
            // .txt.
            Assert.Single(analyzed, v => v >= ImageAnalysis.ImageAnalysis.ErroeFlagNumber);
            // The items are sorted because their order is not checked. ○ marks a read sheet and ×
            // a failed one with its message.
            Assert.Equal(new[] { "× bad.jpg：読み取りできませんでした", "○ good.jpg" },
                Get<ListBox>(frm, "listBox1").Items.Cast<string>().OrderBy(s => s));
        }

        [Fact]
        public void CallJpgImport_RefusesJobWithoutReadOmr()
        {
            var frm = menu.GetImageRead();
            Sheet(Path.Combine(job, "good.jpg"), true, (10, 5));
            var events = 0;
            frm.EvOneAnalizeDone += (s, e) => events++;
            frm.EvOneReadDone += (s, e) => events++;

            // Without Read.omr the import shows a single 警告 box, raises no event, writes no ranks,
            // and leaves btnRead enabled.
            var captions = WhileClosingMessageBoxes(() => frm.CallJpgImport(@"exam1\class1\kokugo"));
            // Pumps for about a second so that any late event or file would show up before the
            // asserts.
            for (var i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }

            Assert.Equal(new[] { "警告" }, captions);
            Assert.Equal(0, events);
            Assert.False(File.Exists(Path.Combine(job, "good.txt")));
            Assert.True(Get<Button>(frm, "btnRead").Enabled);
        }
    }
}
