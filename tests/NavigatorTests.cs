/*
 * Tests the start-up windows and the navigators over a temporary root. Start builds them as
 * Program.CmApplicationContext does, and private controls are reached by reflection. A WinForms
 * timer, started in Start, closes each message box it finds and records its text in messages, so
 * tests can check warnings without hanging. WaitFor pumps messages until a condition holds or time
 * runs out, while folder changes reach the grids. The last test runs a whole scan chain under an
 * app setting added to the loaded configuration.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Checkmates.Reader.File;
using ImageAnalysis;
using Xunit;

namespace Checkmates.Tests
{
    // The start's three windows (Program.CmApplicationContext), the navigators and Starter's 取込.
    public class NavigatorTests : IDisposable
    {
        private const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
        private static readonly Encoding Sjis = Encoding.GetEncoding(932);
        private readonly string root = Path.Combine(Path.GetTempPath(), "nav_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Start and Dispose both set Console.Out back to this writer.
        /// </summary>
        private readonly TextWriter consoleOut = Console.Out;
        private readonly List<string> messages = new List<string>();
        /// <summary>
        /// Ticks only while messages are pumped, which includes a message box's own loop.
        /// </summary>
        private readonly Timer timer = new Timer { Interval = 100 };
        /// <summary>
        /// Start fills this array, so in tests that never start, Dispose has nothing to dispose.
        /// </summary>
        private Form[] forms = new Form[0];
        private bool exited;

        public NavigatorTests()
        {
            Directory.CreateDirectory(root);
            Common.RootPath = root;
            // Message boxes are noted and closed, so no test can hang on one.
            timer.Tick += (s, e) =>
            {
                // Matches the exact type name MessageBoxForm and stores its private msgbox_text,
                // the text that later asserts search.
                foreach (var f in Application.OpenForms.Cast<Form>().Where(w => w.GetType().Name == "MessageBoxForm").ToList())
                {
                    messages.Add((string)f.GetType().GetField("msgbox_text", Any).GetValue(f));
                    f.Close();
                }
            };
        }

        public void Dispose()
        {
            timer.Dispose();
            foreach (var f in forms) f.Dispose();
            Console.SetOut(consoleOut);
            Directory.Delete(root, true);
        }

        private static T Get<T>(object o, string name) => (T)o.GetType().GetField(name, Any).GetValue(o);

        /// <summary>
        /// Job folders are built the way the navigators list them:
        /// root/FourDigitYear/WorkOMR/exam/class/subject.
        /// </summary>
        private static string Job(string exam, string cls, string subject) =>
            Path.Combine(Common.RootPath, Common.FourDigitYear, "WorkOMR", exam, cls, subject);

        /// <summary>
        /// The same Read.omr line as in the other test classes: sheet S1 with answer file S1_a.ans.
        /// </summary>
        private static void WriteReadOmr(string job) =>
            File.WriteAllText(Path.Combine(job, "Read.omr"), "S1,国語,期末,S1.cfg,担当,2024年1月1日,片面,S1_a.ans,,01", new UTF8Encoding(true));

        // The start as Program.Main does it: MainMenu, Navigator and Starter.
        private void Start()
        {
            // The timer starts before the context is built, so boxes raised during start-up are
            // closed too.
            timer.Start();
            var ctx = new Program.CmApplicationContext();
            ctx.ThreadExit += (s, e) => exited = true;
            // Private fields supply forms[0] MainMenu, forms[1] Navigator and forms[2] Starter,
            // and tests index them in that order.
            forms = new Form[] { Get<MainMenu>(ctx, "_MdiMain"), Get<Checkmates.Navigator.Navigator>(ctx, "_navi"), Get<Checkmates.Navigator.Starter>(ctx, "_frm") };
            Application.DoEvents();
            Console.SetOut(consoleOut);
        }

        private static string[] Column(DataGridView dgv, string column) =>
            dgv.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[column].Value)).ToArray();

        /// <summary>
        /// Polls every 20 ms while pumping messages. On timeout it returns quietly and leaves the
        /// failure to the assert that follows.
        /// </summary>
        private static void WaitFor(Func<bool> done, int seconds)
        {
            var sw = Stopwatch.StartNew();
            while (!done() && sw.Elapsed.TotalSeconds < seconds)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        public void Start_OnNewRoot_ShowsThreeWindows_ClosingAnyOneEndsTheProgram(int closed)
        {
            Start();
            Assert.All(forms, f => Assert.True(f.Visible));
            Assert.True(Directory.Exists(Path.Combine(root, Common.FourDigitYear, "WorkOMR")));
            // The year box on Starter shows the same year the folder tree uses.
            Assert.Equal(Common.FourDigitYear, Get<TextBox>(forms[2], "examYear").Text);

            // Closing any one of the three windows must end the context (ThreadExit) and hide the
            // others, with no message box shown.
            forms[closed].Close();
            Application.DoEvents();

            Assert.True(exited);
            Assert.All(forms, f => Assert.False(f.Visible));
            Assert.Empty(messages);
        }

        [Fact]
        public void Navigators_ListTheWorkOmrTree_AndShowANewSubjectFolder()
        {
            var job = Job("期末", "1組", "国語");
            Directory.CreateDirectory(job);
            WriteReadOmr(job);
            // A two-byte jpg stub counts as one image in the subject row.
            File.WriteAllBytes(Path.Combine(job, "a.jpg"), new byte[] { 0xFF, 0xD8 });
            Start();
            var (navi, starter) = (forms[1], forms[2]);

            var top = Get<DataGridView>(navi, "dgvTop");
            Assert.Equal(new[] { "期末" }, Column(top, "ExamName"));
            Assert.Equal(new[] { "1組" }, Column(Get<DataGridView>(navi, "dgvMiddle"), "ClassName"));
            var bottom = Get<DataGridView>(navi, "dgvBottom");
            // The bottom row shows subject 国語, 1 image, then three zero columns.
            Assert.Equal(new[] { "国語|1|0|0|0" }, bottom.Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))));
            var lv3 = Get<DataGridView>(starter, "dgvLv3");
            // Starter splits S1_a.ans into S1 and _a.ans, followed by an empty column, the image
            // count and three 未 states.
            Assert.Equal(new[] { "国語|S1|_a.ans||1|未|未|未" }, lv3.Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))));

            // A subject folder made elsewhere with its Read.omr, then moved in
            var made = Path.Combine(root, "数学");
            // Made outside the WorkOMR tree so the folder arrives in a single move with its
            // Read.omr already present.
            Directory.CreateDirectory(made);
            WriteReadOmr(made);
            Directory.Move(made, Job("期末", "1組", "数学"));
            // Both grids must pick up the moved folder within 10 seconds.
            WaitFor(() => bottom.Rows.Count == 2 && lv3.Rows.Count == 2, 10);

            Assert.Equal(new[] { "国語", "数学" }, Column(bottom, "教科").OrderBy(n => n));
            Assert.Equal(new[] { "国語", "数学" }, Column(lv3, "Subject").OrderBy(n => n));

            // A new exam appears too; selected in the navigator, it lists its classes and subjects
            Directory.CreateDirectory(Job("中間", "2組", "英語"));
            WaitFor(() => top.Rows.Count == 2, 10);
            Assert.Equal(new[] { "中間", "期末" }, Column(top, "ExamName").OrderBy(n => n));
            // Setting CurrentCell on the exam row makes the middle and bottom grids follow that
            // exam.
            top.CurrentCell = top.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "中間").Cells[0];
            Assert.Equal(new[] { "2組" }, Column(Get<DataGridView>(navi, "dgvMiddle"), "ClassName"));
            Assert.Equal(new[] { "英語" }, Column(bottom, "教科"));
            Assert.Empty(messages);
        }

        [Fact]
        public void Layer_RefreshesOnTheControlsThread_OnlyForTheFolderItShows()
        {
            var (a, b) = (Path.Combine(root, "a"), Path.Combine(root, "b"));
            Directory.CreateDirectory(a);
            Directory.CreateDirectory(b);
            var threads = new List<int>();
            using (var control = new Control())
            {
                control.CreateControl();
                // LvTop is internal, so it is created by reflection with the folder it watches and
                // the control whose thread must receive EvChanged.
                var layer = Activator.CreateInstance(typeof(MainMenu).Assembly.GetType("Checkmates.Navigator.Core.LvTop"), Any, null, new object[] { a, control }, null);
                layer.GetType().GetEvent("EvChanged", Any).GetAddMethod(true).Invoke(layer, new object[] { new EventHandler<GeneralClass.GenericEventArgs<string>>((s, e) => { lock (threads) threads.Add(System.Threading.Thread.CurrentThread.ManagedThreadId); }) });

                Directory.CreateDirectory(Path.Combine(a, "x"));
                // The condition is never true, so this pumps for the full 3 seconds and gives
                // change events time to arrive.
                WaitFor(() => false, 3);
                lock (threads) Assert.NotEmpty(threads);
                // Every EvChanged call ran on the test thread, which created the control.
                lock (threads) Assert.All(threads, t => Assert.Equal(System.Threading.Thread.CurrentThread.ManagedThreadId, t));

                // Moved to another folder, it no longer refreshes for the first one
                layer.GetType().GetProperty("LayerPosition").SetValue(layer, b);
                lock (threads) threads.Clear();
                Directory.CreateDirectory(Path.Combine(a, "y"));
                WaitFor(() => false, 3);
                lock (threads) Assert.Empty(threads);
            }
        }

        // A white sheet with skew marks, timing marks, the red logo and the given dark cells (as in
        // ImageReadTests), drawn with System.Drawing.
        private static void Sheet(string file, params (int row, int col)[] filled)
        {
            var sk = new SkewMarks(DocSize.W850H1200, Spacings.InLine6H6V);
            var dpi = sk.ScanResolution;
            using (var img = new System.Drawing.Bitmap(sk.FormPixX, sk.FormPixY))
            using (var g = System.Drawing.Graphics.FromImage(img))
            using (var dark = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(40, 40, 40)))
            {
                g.Clear(System.Drawing.Color.White);
                Action<double, double, double, double> box = (cx, cy, w, h) => g.FillRectangle(dark, (int)(cx - w / 2), (int)(cy - h / 2), (int)w, (int)h);
                foreach (var p in sk.FourCorners) box(p.X, p.Y, sk.Width, sk.Height);
                for (var row = 1; row <= 66; row++) box(sk.SkewLeft, sk.SkewTop + dpi * row / 6.0, sk.TmWidth, sk.TmHeight);
                // Colours here are RGB, so this is the same red as OpenCV's BGR
                // Scalar(120,120,255) in ImageReadTests.
                using (var red = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(255, 120, 120)))
                    g.FillRectangle(red, sk.LogoRoi.X, sk.LogoRoi.Y, sk.LogoRoi.Width, sk.LogoRoi.Height);
                var cells = new Cells(dpi);
                foreach (var (row, col) in filled) box(cells.Center(row, col).X, cells.Center(row, col).Y, cells[row, col].Width, dpi * 0.093);
                img.Save(file, System.Drawing.Imaging.ImageFormat.Jpeg);
            }
        }

        [Fact]
        public void Scan_OnSubjectWithTwoSheets_ReadsProcessesReviewsScores_AndTheRowTurnsDone()
        {
            // 帳票 S1: 番号 (10行5-6列) and 問1 (20行12-11列), 1-9 digits; 問1 is 2 for 5 points
            File.WriteAllLines(Path.Combine(root, "S1.cfg"), new[] { "10,5,41,28,B,0001", "10,6,41,28,B,0001", "20,12,41,28,B,0002", "20,11,41,28,B,0002" }, Sjis);
            // 識別行/識別列 give the four ID cells in row 1, columns 2 to 5. TITLE names the fields 番号
            // and 解答 that FIELD_S1.ini defines.
            File.WriteAllText(Path.Combine(root, "OMR_S1.ini"),
                "[S1]\r\nOMRCFG=S1.cfg\r\n識別行1=1\r\n識別行2=1\r\n識別行3=1\r\n識別行4=1\r\n識別列1=2\r\n識別列2=3\r\n識別列3=4\r\n識別列4=5\r\n" +
                "BLOCK1=0,1\r\nBLOCK2=2,3\r\nTITLE1=番号,番号\r\nTITLE2=問1,解答\r\n", Sjis);
            File.WriteAllText(Path.Combine(root, "FIELD_S1.ini"), "フィールド1=番号,1桁数字1-9:ノーマーク:ダブルマーク,OCR:1:0:0\r\n" +
                "フィールド2=解答,1桁数字1-9:ノーマーク:ダブルマーク,OCR:1:0:0\r\n", Sjis);
            // 番号 is marked * and 対象外, so only 問1 adds to the score.
            File.WriteAllText(Path.Combine(root, "S1_a.ans"), "番号=*,,,対象外(番号),,\r\n問1=2,5,,単答・単正答,,\r\n", Sjis);
            // ASCII folder names, as in ImageReadTests
            var job = Job("exam1", "class1", "kokugo");
            Directory.CreateDirectory(job);
            WriteReadOmr(job);
            // Since the cfg lists 問1 as column 12 then 11, a's mark at column 11 reads 2 and b's
            // mark at column 12 reads 1.
            Sheet(Path.Combine(job, "a.jpg"), (10, 5), (20, 11));
            Sheet(Path.Combine(job, "b.jpg"), (10, 6), (20, 12));
            var sk = new SkewMarks(DocSize.W850H1200, Spacings.InLine6H6V);
            CellsRankHolder.InitializeBrightnessRankWithAverageValue(Path.Combine(root, "calibration.inf"), sk.StartX, sk.EndX, true);
            (CellsRankHolder.MarkRatio, CellsRankHolder.MarkRank, CellsRankHolder.MarkRankHigher) = (5, 1, 4);
            // The app setting Program.Main writes by default, put into Mono's loaded configuration
            var system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var settings = ((System.Configuration.Configuration)system.GetType().GetField("cfg", Any).GetValue(system)).AppSettings.Settings;
            // Added in memory only, and removed in finally so later tests see no such key.
            settings.Add("ExcuteOneShot", "false");
            try
            {
                Start();
                var lv3 = Get<DataGridView>(forms[2], "dgvLv3");
                // Raises the grid's cell-content click on the Scan column of row 0, as a user
                // click would.
                Action scan = () => typeof(DataGridView).GetMethod("OnCellContentClick", Any).Invoke(lv3, new object[] { new DataGridViewCellEventArgs(lv3.Columns["Scan"].Index, 0) });
                var read = ((MainMenu)forms[0]).GetImageRead();
                // True while either import event still has a subscriber.
                Func<bool> hooked = () => new[] { "EvOneReadDone", "EvOneAnalizeDone" }.Any(n => typeof(ImageRead).GetField(n, Any).GetValue(read) != null);
                var progress = 0;
                ((Checkmates.Navigator.Core.LegacyProvider)forms[2].GetType().GetProperty("Legacy", Any).GetValue(forms[2])).EvProgress += (s, e) => progress++;

                // A chain that stops after reading (ExcuteOneShot=false) takes the handlers of 取込 off; a read that
                // cannot start (no sheet definition) leaves them, and the next 取込 must not hook them twice.
                scan();
                // With ExcuteOneShot false the chain ends after reading, so no .mak appears and no
                // handler remains.
                WaitFor(() => Get<Label>(read, "lblStatus").Text.StartsWith("読み取り終了"), 60);
                Assert.False(hooked());
                Assert.Empty(Directory.GetFiles(job, "*.mak"));
                // With OMR_S1.ini hidden, the next scan stops at once with the 帳票定義 message, which
                // the timer records.
                File.Move(Path.Combine(root, "OMR_S1.ini"), Path.Combine(root, "OMR_S1.bak"));
                scan();
                Assert.Contains(messages, m => m.Contains("帳票定義が読み込めません"));
                File.Move(Path.Combine(root, "OMR_S1.bak"), Path.Combine(root, "OMR_S1.ini"));

                // Now the chain continues past reading through processing and scoring.
                settings["ExcuteOneShot"].Value = "true";
                progress = 0;
                scan();
                // Waits up to 120 s for the Result folder and for the Evaluate column to read 済.
                WaitFor(() => Directory.Exists(Path.Combine(job, "Result")) && Convert.ToString(lv3.Rows[0].Cells["Evaluate"].Value) == "済", 120);
                // Progress once per sheet, after 精査 and after 出力
                Assert.Equal(4, progress);
                Assert.False(hooked());

                // The row now shows kokugo, 2 images, two 済 states and a final 未.
                Assert.Equal(new[] { "kokugo|S1|_a.ans||2|済|済|未" }, lv3.Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))));
                // Each sheet gets both a .dat and a .mak.
                Assert.Equal(new[] { "a.dat", "a.mak", "b.dat", "b.mak" }, Directory.GetFiles(job).Select(Path.GetFileName).Where(f => f.EndsWith(".mak") || f.EndsWith(".dat")).OrderBy(f => f));
                // 問1 scored: a marked 2 (5 points), b marked 1. (The Excel templates are looked for
                // beside the test runner, so their message is closed here.)
                Assert.Equal(new[] { "5", "0" }, new[] { "a", "b" }.Select(n => new UansFile().ReadUans(Path.Combine(job, "Result", n + ".uans")).Single().CollectScoring));
            }
            finally
            {
                settings.Remove("ExcuteOneShot");
            }
        }
    }
}
