/*
 * Runs the OMR data-check form end to end on a throwaway job folder. MakeJob writes the sheet,
 * field, conversion, answer-key and roster files under a temp root, plus two mark files. The tests
 * then run the job either through the form's tree and run button or through RunJob directly. They
 * check the resulting .dat files, the grid values and error texts, and the exported workbook.
 * Private controls are reached by reflection through Field, and CloseMessageBoxes records and
 * closes modal boxes so a run cannot block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using ClosedXML.Excel;
using Xunit;

namespace Checkmates.Tests
{
    public class DataCheckTests
    {
        /// <summary>
        /// Code page 932 is Shift_JIS; every fixture text file except Read.omr is written in it,
        /// and the .dat files are read back in it.
        /// </summary>
        private static readonly Encoding Sjis = Encoding.GetEncoding(932);

        // 帳票S1：番号1・番号2（各3セル）、問1・問2（各4セル、英字）、問3（3セル、.cnv変換・最大最小）
        private static string MakeJob(string root)
        {
            // The root is set first because the ini, ans, cnv and roster files go directly under
            // it and the job folder path is built from Common values.
            Common.RootPath = root;
            // Five blocks split 17 mark positions in order: 3, 3, 4, 4 and 3. DISPk places item k
            // at x = k*10, y = 20, which is why each .dat line below ends in that pair.
            File.WriteAllText(Path.Combine(root, "OMR_S1.ini"), "[S1]\r\nOMRCFG=S1.cfg\r\n" +
                "BLOCK1=0,1,2\r\nBLOCK2=3,4,5\r\nBLOCK3=6,7,8,9\r\nBLOCK4=10,11,12,13\r\nBLOCK5=14,15,16\r\n" +
                string.Concat(Enumerable.Range(1, 5).Select(k => $"DISP{k}={k * 10},20,5,5\r\n")) +
                "TITLE1=番号1,番号\r\nTITLE2=番号2,番号\r\nTITLE3=問1,解答\r\nTITLE4=問2,解答\r\nTITLE5=問3,評価\r\n", Sjis);
            File.WriteAllText(Path.Combine(root, "FIELD_S1.ini"),
                "フィールド1=番号,1桁数字1-9:ノーマーク:ダブルマーク,OCR:1:0:0\r\n" +
                "フィールド2=解答,英字(A-Z):ノーマーク:ダブルマーク,OCR:1:0:0\r\n" +
                "フィールド3=評価,文字変換テーブル@評価:最大最小:10:20,OCR:1:0:0\r\n", Sjis);
            // The table's lines are picked by mark position: "001" gives 30 and "100" gives 10, so
            // sheet a's 30 falls outside the 10 to 20 range of the 評価 field and is flagged 範囲外.
            File.WriteAllText(Path.Combine(root, "評価.cnv"), "10\r\n20\r\n30\r\n", Sjis);
            File.WriteAllText(Path.Combine(root, "S1_a.ans"), "番号1=*,,,対象外(番号),,\r\n番号2=*,,,対象外(番号),,\r\n" +
                "問1=B,2,,単答・単正答,,\r\n問2=C,3,,単答・単正答,,\r\n問3=,,,正答判別無視,,\r\n", Sjis);
            // The roster is keyed by the two number digits joined, so marks reading 1 and 2 look
            // up ID 12.
            File.WriteAllText(Path.Combine(root, "名簿.csv"), "12,山田太郎,やまだたろう\r\n23,佐藤花子,さとうはなこ\r\n", Sjis);
            // The job folder nests year/WorkOMR/期末/1組/国語, the same levels the first test walks in
            // the form's tree.
            var job = Path.Combine(root, Common.FourDigitYear, "WorkOMR", "期末", "1組", "国語");
            Directory.CreateDirectory(job);
            // Read.omr ties the job to its sheet, answer key and roster; it alone is written as
            // UTF-8 with a byte order mark.
            File.WriteAllText(Path.Combine(job, "Read.omr"),
                "S1,国語,期末,S1.cfg,担当,2024年1月1日,0,S1_a.ans,名簿.csv,01", new UTF8Encoding(true));
            // a：番号12、問1 B、問2 マークなし、問3 30（範囲外）／b：番号23、問1 AとC、問2 C、問3 10
            WriteMak(job, "a", "100", "010", "0100", "0000", "001");
            WriteMak(job, "b", "010", "001", "1010", "0010", "100");
            return job;
        }

        /// <summary>
        /// Writes a two-byte image stub and a .mak with one line per mark position. The items are
        /// joined, and character i becomes "{i+1}行2列:{c}", so sheet a yields 17 lines from "1行2列:1"
        /// to "17行2列:1".
        /// </summary>
        private static void WriteMak(string job, string name, params string[] items)
        {
            File.WriteAllBytes(Path.Combine(job, name + ".jpg"), new byte[] { 0xFF, 0xD8 });
            File.WriteAllLines(Path.Combine(job, name + ".mak"),
                string.Concat(items).Select((c, i) => $"{i + 1}行2列:{c}"), Sjis);
        }

        /// <summary>
        /// Skips the first line, which holds the status and roster fields checked separately below,
        /// and returns one line per item.
        /// </summary>
        private static string[] DatItems(string job, string name) =>
            File.ReadAllLines(Path.Combine(job, name + ".dat"), Sjis).Skip(1).ToArray();

        /// <summary>
        /// Reads a private instance field by name; a wrong name leaves GetField null and the call
        /// throws.
        /// </summary>
        private static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        // モーダルのMessageBoxを閉じ、その数を数える
        private static Timer CloseMessageBoxes(List<string> messages)
        {
            // A WinForms timer ticks on the UI thread, so it keeps firing while a modal MessageBox
            // runs its own message loop. Boxes are found by type name, and their titles are
            // recorded before closing.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (var f in Application.OpenForms.Cast<Form>().Where(w => w.GetType().Name == "MessageBoxForm").ToList())
                {
                    messages.Add(f.Text);
                    f.Close();
                }
            };
            timer.Start();
            return timer;
        }

        [Fact]
        public void ReviewButton_WritesDats_ShowsRosterNames_FlagsMarks_SavesCorrection_Exports()
        {
            var root = Path.Combine(Path.GetTempPath(), "dct_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            var job = MakeJob(root);
            // The output folder and template path are global, so they are saved here and restored
            // in finally.
            var (oldFolder, oldTemplate) = (Common.帳票保存先フォルダ, Common.精査結果);
            Common.帳票保存先フォルダ = Path.Combine(root, "out");
            Directory.CreateDirectory(Common.帳票保存先フォルダ);
            // 雛形は実行ファイルのフォルダ基準で開かれるので、テストの出力フォルダの雛形を相対パスで指す
            Common.精査結果 = string.Concat(Enumerable.Repeat("..\\", Application.StartupPath.Trim('/').Split('/').Length))
                + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "精査結果.xlsx").TrimStart('/');
            var frm = new DataCheck();
            var messages = new List<string>();
            var timer = CloseMessageBoxes(messages);
            try
            {
                frm.DisplayDataGridView(true);
                frm.Show();
                // Showing the form and pumping events once lets the tree fill before a node is
                // chosen.
                Application.DoEvents();
                var tree = Field<TreeView>(frm, "treeViewEx1");
                // Picks 期末, then its first class, then that class's first subject, which is the
                // job folder MakeJob built.
                tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "期末").Nodes[0].Nodes[0];
                Field<Button>(frm, "btnRun").PerformClick();

                // Each item reads name=value,x,y with x and y taken from DISPk. Sheet a has no
                // mark in 問2, so its value is empty.
                Assert.Equal(new[] { "番号1=1,10,20", "番号2=2,20,20", "問1=B,30,20", "問2=,40,20", "問3=30,50,20" }, DatItems(job, "a"));
                // A double mark keeps both letters joined by a colon, as in A:C.
                Assert.Equal(new[] { "番号1=2,10,20", "番号2=3,20,20", "問1=A:C,30,20", "問2=C,40,20", "問3=10,50,20" }, DatItems(job, "b"));

                var grid = Field<DataGridView>(frm, "dataGridView1");
                Assert.True(grid.Visible);
                var a = grid.Rows[0];
                var b = grid.Rows[1];
                // Status joins all of the row's errors with ・, while each cell's ErrorText names
                // the one item behind it.
                Assert.Equal(new object[] { "a.jpg", "12", "山田太郎", "やまだたろう", "ノーマーク・範囲外" },
                    new[] { "ImageFile", "ID", "StudentMainName", "StudentSubName", "Status" }.Select(c => a.Cells[c].Value));
                Assert.Equal(new object[] { "b.jpg", "23", "佐藤花子", "ダブルマーク" },
                    new[] { "ImageFile", "ID", "StudentMainName", "Status" }.Select(c => b.Cells[c].Value));
                Assert.Equal("ノーマーク", a.Cells["Item4"].ErrorText);
                Assert.Equal("範囲外", a.Cells["Item5"].ErrorText);
                Assert.Equal("ダブルマーク", b.Cells["Item3"].ErrorText);
                Assert.Equal("", b.Cells["Item4"].ErrorText);

                // 修正した値は.datに保存され、チェックと状態も更新される
                a.Cells["Item4"].Value = "C";
                a.Cells["Item5"].Value = "20";
                // Only Value is set here, with no save action, yet the .dat line is expected to
                // change and the row to be checked again.
                Assert.Equal("問2=C,40,20", DatItems(job, "a")[3]);
                Assert.Equal("", a.Cells["Item4"].ErrorText);
                Assert.Equal("正常", a.Cells["Status"].Value);
                // The .dat's first line carries the status, ID and roster name as comma-separated
                // fields.
                Assert.Contains(",正常,,,12,,山田太郎,", File.ReadAllLines(Path.Combine(job, "a.dat"), Sjis)[0]);
                // 番号の修正は名簿の氏名に反映される
                b.Cells["Item1"].Value = "1";
                b.Cells["Item2"].Value = "2";
                // The new digits give ID 12, so the name is looked up again in the roster.
                Assert.Equal("山田太郎", b.Cells["StudentMainName"].Value);

                Field<Button>(frm, "btnExport").PerformClick();
                // Single also asserts that the export made exactly one workbook.
                var book = Directory.GetFiles(Common.帳票保存先フォルダ, "精査結果_*.xlsx").Single();
                using (var wb = new XLWorkbook(book))
                {
                    var ws = wb.Worksheet(1);
                    // Sheet row 5 holds grid row a and row 6 holds b. By now b's ID is 12 and its
                    // name is 山田太郎, but its 問1 double mark is unchanged.
                    Assert.Equal("a.jpg", ws.Cell(5, 2).GetString());
                    Assert.Equal("12", ws.Cell(6, 8).GetString());
                    Assert.Equal("山田太郎", ws.Cell(6, 10).GetString());
                    Assert.Equal("ダブルマーク", ws.Cell(6, 5).GetString());
                }
                // 出力完了の確認メッセージだけが出る
                Assert.Equal(new[] { "確認" }, messages);
            }
            finally
            {
                timer.Stop();
                (Common.帳票保存先フォルダ, Common.精査結果) = (oldFolder, oldTemplate);
                frm.Close();
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void RunJob_KeepsCorrectedDat_RemakesItFromNewerMak_AndFailsWithoutFieldIni()
        {
            var root = Path.Combine(Path.GetTempPath(), "dct_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            var job = MakeJob(root);
            var frm = new DataCheck();
            try
            {
                // 自動処理（表は非表示）と同じ呼び出し
                frm.DisplayDataGridView(false);
                // RunJob reports success with true; even with the grid hidden it fills the rows
                // edited below.
                Assert.True(frm.RunJob(job));
                var grid = Field<DataGridView>(frm, "dataGridView1");
                grid.Rows[0].Cells["Item4"].Value = "D";

                // a.dat is now newer than a.mak, so this run keeps it and the correction survives
                // in both file and grid.
                Assert.True(frm.RunJob(job));
                Assert.Equal("問2=D,40,20", DatItems(job, "a")[3]);
                Assert.Equal("D", grid.Rows[0].Cells["Item4"].Value);

                // Making a.mak newer than a.dat makes the next run rebuild a.dat from the marks,
                // which drops the correction.
                File.SetLastWriteTime(Path.Combine(job, "a.mak"), DateTime.Now.AddMinutes(1));
                Assert.True(frm.RunJob(job));
                Assert.Equal("問2=,40,20", DatItems(job, "a")[3]);

                // 「=」の後が空の.ans行はフォーマットエラーとして知らせる
                var messages = new List<string>();
                File.WriteAllText(Path.Combine(root, "S1_a.ans"), "番号1=\r\n", Sjis);
                File.Delete(Path.Combine(job, "b.dat"));
                // The using disposes the timer once the failed run returns.
                using (CloseMessageBoxes(messages))
                    Assert.False(frm.RunJob(job));
                Assert.Equal(new[] { "エラー" }, messages);

                // No box-closing timer runs here, so this failure must come without a message box,
                // and b.dat must not be recreated.
                File.Delete(Path.Combine(root, "FIELD_S1.ini"));
                File.Delete(Path.Combine(job, "b.dat"));
                Assert.False(frm.RunJob(job));
                Assert.False(File.Exists(Path.Combine(job, "b.dat")));
            }
            finally
            {
                frm.Close();
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void ConfigIni_ReadsNumberedEntriesInNumericOrder()
        {
            var file = Path.GetTempFileName();
            // The keys 1 to 11 include two-digit numbers, which a text sort would place right
            // after BLOCK1; Blocks must still come back as 1..11.
            File.WriteAllLines(file, new[] { "[S1]" }.Concat(Enumerable.Range(1, 11).Select(k => $"BLOCK{k}={k}")), Sjis);
            try
            {
                Assert.Equal(Enumerable.Range(1, 11), new Checkmates.Reader.File.OcrConfigIniFile().GetOcrConfigIni(file).Blocks);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
