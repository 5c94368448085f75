/*
 * Exercises the program's start and its root-folder change commands against a throwaway temp
 * folder, together with the ini and text readers those commands rely on. Each test gets its own
 * temp directory, and that directory's root subfolder becomes Common.RootPath. Start builds a
 * fresh MainMenu over a given root, and Click fires a menu item with the folder dialog already
 * answered; both run under BoxesAnswered so that modal message boxes close by themselves. One test
 * instead launches the built executable twice as real processes and inspects its log, its config,
 * the system folder and its traced output. Dispose puts back the static state the tests change and
 * removes the temp tree.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Checkmates;
using Checkmates.Reader;
using Xunit;

namespace Checkmates.Tests
{
    // The start (Program.Main, MainMenu_Load) and メンテナンス > ルートフォルダ変更.
    public class StartTests : IDisposable
    {
        /// <summary>
        /// Private as well as public instance fields, so Get can reach designer-made controls and
        /// forms that the classes do not expose.
        /// </summary>
        private const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
        /// <summary>
        /// The ini files and the log are written and read as Shift_JIS throughout these tests.
        /// </summary>
        private static readonly Encoding Sjis = Encoding.GetEncoding("Shift_JIS");
        private readonly string tmp;
        private readonly string root;
        private readonly TextWriter consoleOut = Console.Out;
        /// <summary>
        /// The last window made by Start, kept so that the next Start and Dispose can dispose it.
        /// </summary>
        private MainMenu menu;

        public StartTests()
        {
            // A GUID in the name keeps each test's files apart from every other run, and
            // everything under tmp goes in Dispose.
            tmp = Path.Combine(Path.GetTempPath(), "start_" + Guid.NewGuid().ToString("N"));
            root = Path.Combine(tmp, "root");
            Directory.CreateDirectory(root);
            // RootPath is static, so each test sets it again rather than inheriting the previous
            // test's value.
            Common.RootPath = root;
        }

        public void Dispose()
        {
            // The dialog answer is static too; clearing it stops a later test from getting this
            // test's folder.
            FolderSelectDialog.Answer = null;
            menu?.Dispose();
            // Common.OutputErrLog (System Start) leaves Console.Out on a closed log file.
            Console.SetOut(consoleOut);
            Directory.Delete(tmp, true);
        }

        /// <summary>
        /// GetField returns null for an unknown name, so a misspelt field fails here with a
        /// NullReferenceException and not with an assertion.
        /// </summary>
        private static T Get<T>(object o, string name) => (T)o.GetType().GetField(name, Any).GetValue(o);

        // A new main window over the root the start reads system.ini from, as at a start.
        private MainMenu Start(string startRoot)
        {
            // Disposing the old window first makes each call behave like a fresh start of the
            // program.
            menu?.Dispose();
            // Set before the constructor so that Load reads system.ini from startRoot; Load may
            // then move RootPath to a root recorded there, as SwitchToExistingFolder shows.
            Common.RootPath = startRoot;
            menu = new MainMenu();
            // Show raises Load, and DoEvents runs the queued messages while the timer can still
            // close any box that Load opens.
            BoxesAnswered(() => { menu.Show(); Application.DoEvents(); });
            // Put back straight after every start, not only in Dispose, so that console writes
            // later in the same test go to the test's writer.
            Console.SetOut(consoleOut);
            return menu;
        }

        // Clicks a root-folder menu item, the folder dialog answering with folder.
        private void Click(string item, string folder)
        {
            // The hook returns folder whatever it is asked; a null answer leaves RootPath
            // unchanged, as the first Click in SwitchToExistingFolder checks.
            FolderSelectDialog.Answer = p => folder;
            // PerformClick runs the handler synchronously, so the assertions after Click already
            // see its result.
            BoxesAnswered(() => Get<ToolStripMenuItem>(menu, item).PerformClick());
        }

        // Runs act with every message box it shows answered OK, so that nothing blocks.
        private static void BoxesAnswered(Action act)
        {
            // A Forms timer ticks through the message loop, and a modal message box keeps that
            // loop running, so every 100 ms the tick can answer whatever box is blocking act.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Matched by the type's name rather than the type itself; ToList takes a snapshot
                // before any form is changed, and setting DialogResult on a modal form ends its
                // ShowDialog.
                foreach (var f in Application.OpenForms.Cast<Form>().Where(w => w.GetType().Name == "MessageBoxForm").ToList())
                    f.DialogResult = DialogResult.OK;
            };
            timer.Start();
            try
            {
                act();
            }
            finally
            {
                // Disposed even when act throws, so the timer cannot go on to answer boxes in a
                // later step.
                timer.Dispose();
            }
        }

        /// <summary>
        /// Single throws when the key is missing or written twice, so every check also proves the
        /// key occurs exactly once; for example, with the line SHIKII=3 and key SHIKII,
        /// Substring(7) gives "3".
        /// </summary>
        private static string Ini(string dir, string key) =>
            FileReader.Read(Path.Combine(dir, "system.ini")).Single(l => l.StartsWith(key + "=")).Substring(key.Length + 1);

        [Fact]
        public void Program_WritesConfigDefaults_OpensMainMenu_SecondStartRefused()
        {
            // A copy of the program folder (links to its files), with the .config as built (no settings).
            var bin = Path.GetDirectoryName(typeof(MainMenu).Assembly.Location);
            var app = Path.Combine(tmp, "app");
            Directory.CreateDirectory(app);
            // Every file except the .config and the .exe is linked with ln -s, and WaitForExit
            // makes sure each link exists before the program starts.
            foreach (var f in Directory.GetFiles(bin).Where(f => !f.EndsWith(".config") && !f.EndsWith(".exe")))
                Run("ln", $"-s \"{f}\" \"{Path.Combine(app, Path.GetFileName(f))}\"").WaitForExit();
            // The exe and its config are copied, so the program rewrites its own config copy and
            // never the one in the build output.
            File.Copy(Path.Combine(bin, "Checkmates.exe"), Path.Combine(app, "Checkmates.exe"));
            File.Copy(Path.Combine(bin, "Checkmates.exe.config"), Path.Combine(app, "Checkmates.exe.config"));
            var sysRoot = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Checkmates");
            // Remembered so that finally deletes the system folder only when this test created it.
            var hadSysRoot = Directory.Exists(sysRoot);

            Process first = null, second = null;
            try
            {
                first = Run("mono", "Checkmates.exe", app);
                // The log is looked for under app/Log, named by today's date in yyyyMMdd form.
                var log = Path.Combine(app, "Log", "log_" + DateTime.Now.ToString("yyyyMMdd") + ".log");
                // Polls for up to 60 s until the log holds the "System Start" marker.
                Assert.True(Wait(() => File.Exists(log) && File.ReadAllText(log, Sjis).Contains("System Start"), 60), "MainMenu_Load did not run");
                // Still running means the start left its main window open.
                Assert.False(first.HasExited);

                var config = File.ReadAllText(Path.Combine(app, "Checkmates.exe.config"));
                Assert.Contains("System.Resources.Extensions", config);
                Assert.Contains("<add key=\"SpecifiesTheImageAnalysisVersion\" value=\"6\" />", config);
                Assert.Contains("<add key=\"ExcuteOneShot\" value=\"true\" />", config);
                Assert.Contains("<add key=\"AllowableWidthTM(Minimum:0.5)\" value=\"0.5\" />", config);
                // The first start writes the current year into the system.ini under
                // CommonApplicationData and also creates that year's WorkExcel folder there.
                Assert.Equal(DateTime.Now.Year.ToString(), Ini(sysRoot, "FOUR_DIGIT_YEAR"));
                Assert.True(Directory.Exists(Path.Combine(sysRoot, DateTime.Now.Year.ToString(), "WorkExcel")));

                // The second start only shows its message box; the trace of that call is its output.
                var output = new StringBuilder();
                // Started while the first process is still running.
                second = Run("mono", "--trace=M:System.Windows.Forms.MessageBox:Show Checkmates.exe", app);
                // Hooked before BeginOutputReadLine so no line is lost; the lock is needed because
                // lines arrive on another thread.
                second.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
                second.BeginOutputReadLine();
                Assert.True(Wait(() => { lock (output) return output.ToString().Contains("多重起動はできません"); }, 30), "no duplicate-start message" + (first.HasExited ? "; the first start has ended" : ""));
                // Still running, because it is held in its message box.
                Assert.False(second.HasExited);
            }
            finally
            {
                // The second process is stopped before the first, and each is waited for before
                // the folders are deleted.
                foreach (var p in new[] { second, first })
                    if (p != null && !p.HasExited) { p.Kill(); p.WaitForExit(); }
                if (!hadSysRoot && Directory.Exists(sysRoot)) Directory.Delete(sysRoot, true);
            }
        }

        private static Process Run(string file, string args, string dir = null)
        {
            // Output is redirected as UTF-8 so that the traced message text can be read back.
            var psi = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true, StandardOutputEncoding = Encoding.UTF8 };
            if (dir != null) psi.WorkingDirectory = dir;
            // MONO_IOMAP=all makes Mono ignore differences in path case and separators.
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            return Process.Start(psi);
        }

        private static bool Wait(Func<bool> done, int seconds)
        {
            // Polls every 200 ms until the deadline.
            for (var end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(200))
                if (done()) return true;
            // A last check after the deadline counts a condition that became true during the final
            // sleep.
            return done();
        }

        [Fact]
        public void Load_CreatesSystemIni_ShowsBackgroundRootAndVersion()
        {
            Start(root);

            Assert.Equal(root, Ini(root, "ROOTPATH"));
            Assert.True(File.Exists(Path.Combine(root, "OMR.ini")));
            Assert.Equal(root, Get<Label>(menu, "labelRoot").Text);
            // The menu item shows the current root in brackets after its caption.
            Assert.Equal("ルートフォルダ変更(&R) 【" + root + "】", Get<ToolStripMenuItem>(menu, "ルートフォルダ変更CToolStripMenuItem").Text);
            Assert.StartsWith("Ver 1.5", Get<ToolStripStatusLabel>(menu, "tsslVersion").Text);
            Assert.Equal("取込み", Get<ToolStripButton>(menu, "toolStripButton1").Text);
            // A non-null MDI client means the main window is set up as an MDI container.
            Assert.NotNull(MainMenu.GetMdiClient(menu));
            Assert.Equal(1150, Get<System.Drawing.Bitmap>(menu, "back").Width);
        }

        [Fact]
        public void Load_KeepsValidSystemIni_ReplacesUnreadableOne()
        {
            var ini = Path.Combine(root, "system.ini");
            File.WriteAllText(ini, "ROOTPATH=" + root + "\r\nFOUR_DIGIT_YEAR=2020\r\nSHIKII=7\r\n", Sjis);
            Start(root);
            Assert.Equal(7, Common.閾値);
            Assert.Equal("2020", Common.FourDigitYear);

            // A year that is no number means the file is not a system.ini: it is made anew.
            File.WriteAllText(ini, "ROOTPATH=" + root + "\r\nFOUR_DIGIT_YEAR=abc\r\nSHIKII=9\r\n", Sjis);
            Start(root);
            Assert.Equal("3", Ini(root, "SHIKII"));
            Assert.Equal(3, Common.閾値);
            // Puts the static back for the tests that follow.
            Common.閾値 = 3;
        }

        [Fact]
        public void Load_WithRootPathThatCannotBeMade_StillOpens()
        {
            // Because a file named "file" exists, no directory can ever be created at bad.
            File.WriteAllText(Path.Combine(tmp, "file"), "");
            var bad = Path.Combine(tmp, "file", "root");
            File.WriteAllText(Path.Combine(root, "system.ini"), "ROOTPATH=" + bad + "\r\nFOUR_DIGIT_YEAR=2020\r\n", Sjis);
            Start(root);
            Assert.Equal(bad, Get<Label>(menu, "labelRoot").Text);
            Assert.StartsWith("Ver 1.5", Get<ToolStripStatusLabel>(menu, "tsslVersion").Text);
        }

        [Fact]
        public void SwitchToExistingFolder_ReadsNewRoot_AlsoAfterRestart()
        {
            var a = Directory.CreateDirectory(Path.Combine(tmp, "a")).FullName;
            var b = Directory.CreateDirectory(Path.Combine(tmp, "b")).FullName;
            Start(root);

            // A null answer, as from a cancelled dialog.
            Click("既存のルートフォルダに変更ToolStripMenuItem", null);
            Assert.Equal(root, Common.RootPath);

            Click("既存のルートフォルダに変更ToolStripMenuItem", a);
            Assert.Equal(a, Common.RootPath);
            Assert.Equal(a, Get<Label>(menu, "labelRoot").Text);
            // A restart from the old root still arrives at a.
            Start(root);
            Assert.Equal(a, Common.RootPath);
            Assert.True(File.Exists(Path.Combine(a, "OMR.ini")));

            // A second change is kept where the start reads it, not in the root left behind.
            Click("既存のルートフォルダに変更ToolStripMenuItem", b);
            // After the second change the start goes straight to b.
            Start(root);
            Assert.Equal(b, Common.RootPath);
        }

        [Fact]
        public void CreateInitialRoot_CopiesRootFolderInfFiles_ReadsNewRoot_AlsoAfterRestart()
        {
            var bin = Path.GetDirectoryName(typeof(MainMenu).Assembly.Location);
            // Creating an initial root copies the .inf files from the current root, so one is
            // placed there first.
            File.Copy(Path.Combine(bin, "RootFolder.inf"), Path.Combine(root, "RootFolder.inf"));
            var year = DateTime.Now.Year.ToString();
            var n = Path.Combine(tmp, "new");
            Start(root);

            Click("初期状態のルートフォルダ作成ToolStripMenuItem", n);
            Assert.Equal(n, Common.RootPath);
            Assert.True(File.Exists(Path.Combine(n, "system.ini")));
            Assert.True(File.Exists(Path.Combine(n, "RootFolder.inf")));
            foreach (var w in new[] { "WorkExcel", "WorkOCR", "WorkOMR" })
                Assert.True(Directory.Exists(Path.Combine(n, year, w)), w);

            Start(root);
            Assert.Equal(n, Common.RootPath);
            Assert.Equal(n, Get<Label>(menu, "labelRoot").Text);
        }

        [Fact]
        public void CopyAll_CopiesData_ReadsNewRoot_AlsoAfterRestart()
        {
            var job = Path.Combine(root, "2026", "WorkOMR", "exam", "class", "subject");
            Directory.CreateDirectory(job);
            File.WriteAllText(Path.Combine(job, "Read.omr"), "x");
            var n = Path.Combine(tmp, "copy");
            Start(root);

            Click("全てをコピーしてルートフォルダ作成ToolStripMenuItem", n);
            Assert.Equal(n, Common.RootPath);
            Assert.Equal("x", File.ReadAllText(Path.Combine(n, "2026", "WorkOMR", "exam", "class", "subject", "Read.omr")));
            Assert.True(File.Exists(Path.Combine(n, "system.ini")));
            // RootPath is now n, so this writes into n's system.ini.
            Assert.True(Common.WriteIni("SHIKII", "8"));

            // After a restart the settings too come from the new root.
            Start(root);
            Assert.Equal(n, Common.RootPath);
            Assert.Equal(8, Common.閾値);
            // The old root still holds 3, which shows that the 8 was read from n.
            Assert.Equal("3", Ini(root, "SHIKII"));
            Common.閾値 = 3;
        }

        [Fact]
        public void FileReader_ReadsSjisAndUtf8Bom_NullWhenMissing_EmptyWhenEmpty()
        {
            var f = Path.Combine(root, "f.txt");
            // A missing file gives null from both readers.
            Assert.Null(FileReader.Read(f));
            Assert.Null(FileReader.OneStepRead(f));

            File.WriteAllBytes(f, new byte[0]);
            // An empty file gives an empty array, not null.
            Assert.Empty(FileReader.Read(f));

            File.WriteAllText(f, "科目1=国語\r\nA\nB\r", Sjis);
            // CRLF, a bare LF and a lone trailing CR all end lines, and the trailing CR leaves no
            // empty last line.
            Assert.Equal(new[] { "科目1=国語", "A", "B" }, FileReader.Read(f));

            File.WriteAllText(f, "帳票,数学,1,2,3,4,5,6,7,8\r\n", new UTF8Encoding(true));
            // With a null second argument the UTF-8 BOM is still recognised, and the text comes
            // back without the trailing newline.
            Assert.Equal("帳票,数学,1,2,3,4,5,6,7,8", FileReader.OneStepRead(f, null));
        }

        [Fact]
        public void SubjectTable_ReadsCodesAndNamesOfCrLfIni()
        {
            File.WriteAllText(Path.Combine(root, "system.ini"), "FOUR_DIGIT_YEAR=2025\r\n[科目]\r\n科目数=2\r\n1=7,国語\r\n2=8,数学\r\n", Sjis);
            // "007" finds code 7, so the codes are compared as numbers and leading zeros do not
            // matter.
            Assert.Equal("国語", Common.Sub46.GetName("007"));
            Assert.Equal(8, Common.Sub46.GetCode("数学"));
        }

        [Fact]
        public void WriteIni_AppendsNewKey_ReplacesExisting_SystemGetReadsRoot()
        {
            File.WriteAllText(Path.Combine(root, "system.ini"), "FOUR_DIGIT_YEAR=2025\r\nSHIKII=3\r\n", Sjis);

            // The new key is appended, and then SHIKII is replaced in place, so three lines
            // remain.
            Assert.True(Common.WriteIni("ImageCaptureThreshold", "10,20"));
            Assert.True(Common.WriteIni("SHIKII", "6"));
            Assert.Equal("10,20", Common.SystemGet("ImageCaptureThreshold"));
            Assert.Equal("6", Ini(root, "SHIKII"));
            Assert.Equal("2025", Common.FourDigitYear);
            Assert.Equal(3, FileReader.Read(Path.Combine(root, "system.ini")).Length);
        }
    }
}
