/*
 * Builds result data in memory, runs each Excel report writer, and reads the saved workbook back
 * with ClosedXML to check values and borders. Each test then repeats its run against a path taken
 * by a folder, expecting false and a single message. The constructor points Common at a fresh temp
 * root and at the templates beside the test assembly. It also starts a timer that records and
 * answers every modal window. Dispose restores the shared subject list and deletes the root.
 * Person, Rows and Uans build students, data rows and answer files in the shapes the writers take.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Checkmates;
using Checkmates.Entity;
using Checkmates.Output.Excel;
using Checkmates.Reader.Excel;
using ClosedXML.Excel;
using Xunit;

namespace Checkmates.Tests
{
    // The Excel reports (Output/Excel) on the templates shipped beside the exe, and the roster reader
    // StudentNumberExcel, through the Excel stand-in. Each saved workbook is read back with ClosedXML.
    public class ExcelOutputTests : IDisposable
    {
        /// <summary>
        /// Reaches the private fields of the framework's message box form as well as public
        /// members.
        /// </summary>
        private const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
        private readonly string root;
        /// <summary>
        /// Read only after RootPath is set; the uans files are written under this year folder.
        /// </summary>
        private readonly string year;
        private readonly List<string> messages = new List<string>();
        private readonly Timer pump = new Timer { Interval = 50 };
        /// <summary>
        /// Snapshot of the global subject list, since one test replaces its contents.
        /// </summary>
        private readonly List<string> subjects = new List<string>(Common.SubjectList);
        /// <summary>
        /// Written in the same yyyy/MM/dd form the reports stamp into their date cell.
        /// </summary>
        private readonly string today = DateTime.Now.ToString("yyyy/MM/dd");

        public ExcelOutputTests()
        {
            root = Path.Combine(Path.GetTempPath(), "xlt_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            Common.RootPath = root;
            year = Common.FourDigitYear;
            // The templates the build puts beside the exe, under the names of the default system.ini. The
            // code opens StartupPath\<name>, and StartupPath is the test runner's folder here.
            var startup = Application.StartupPath.TrimEnd('/');
            var exeDir = Path.GetDirectoryName(typeof(Common).Assembly.Location);
            // Each '/' in StartupPath adds one "../" to reach the file system root, then the
            // assembly folder without its leading slash follows. StartupPath plus this prefix
            // names the assembly folder.
            var up = string.Concat(Enumerable.Repeat("../", startup.Count(c => c == '/'))) + exeDir.TrimStart('/') + "/";
            Common.精査結果 = up + "精査結果.xlsx";
            Common.識別指数表 = up + "識別指数表.xlsx";
            Common.総合成績表 = up + "総合成績表.xlsx";
            Common.個人結果表 = up + "個人結果表.xlsx";
            Common.得点分布表 = up + "得点分布表.xlsx";
            Common.設問別選択率表 = up + "設問別選択率表.xlsx";
            // Records and answers any MessageBox, so a failing path cannot hang the run.
            pump.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                {
                    // The box's message comes from its msgbox_text field when it has one,
                    // otherwise from the title.
                    messages.Add((string)f.GetType().GetField("msgbox_text", Any)?.GetValue(f) ?? f.Text);
                    var buttons = f.GetType().GetField("buttons", Any)?.GetValue(f) as Button[];
                    // Mono gives its Abort button the DialogResult Cancel, so that one is found by its text.
                    var button = buttons?.FirstOrDefault(b => b != null && (b.DialogResult == DialogResult.OK || b.Text == "Abort"));
                    // Pressing OK or Abort ends the box through its own result; a window with
                    // neither button is simply closed.
                    if (button != null) button.PerformClick(); else f.Close();
                }
            };
            pump.Start();
        }

        /// <summary>
        /// The timer is disposed first, so no tick runs during cleanup. The subject list is
        /// refilled in place, keeping the list object Common holds.
        /// </summary>
        public void Dispose()
        {
            pump.Dispose();
            Common.SubjectList.Clear();
            Common.SubjectList.AddRange(subjects);
            Directory.Delete(root, true);
        }

        /// <summary>
        /// Every output path lies under the per-test root, so Dispose removes them all.
        /// </summary>
        private string Out(string name) => Path.Combine(root, name);

        // A path that no workbook can be saved to: a folder of that name is there.
        private string Taken(string name) => Directory.CreateDirectory(Out(name)).FullName;

        // A uans result file under <root>/<year>/WorkOMR: header, then No,UserAnswer,CorrectAnswer,Points,EarnedPoints.
        private string Uans(string relative, params string[] lines)
        {
            // The relative path returned goes into UansFile and the UansFile column, and the
            // writers find the file by it.
            var path = Path.Combine(root, year, "WorkOMR", relative);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // A UserAnswer such as 1:3 holds two marks for the same question.
            File.WriteAllLines(path, new[] { "No,UserAnswer,CorrectAnswer,Points,EarnedPoints" }.Concat(lines));
            return relative;
        }

        /// <summary>
        /// Reduces a cell to null, a double or a string so whole rows compare as object arrays.
        /// This is why whole numbers appear as 2d or 0d in the expected values.
        /// </summary>
        private static object V(IXLWorksheet ws, string address)
        {
            var v = ws.Cell(address).Value;
            if (v.IsBlank) return null;
            if (v.IsNumber) return v.GetNumber();
            return v.ToString();
        }

        /// <summary>
        /// Every student is grade 1, class A組, code "C"+id and reading "かな"+id. Each subject result
        /// carries the student's overall rank, and no results means an empty Subjects map.
        /// </summary>
        private static PersonalResult Person(string id, string name, int total, int rank, double deviation, params (string subject, int score, string group, string uans)[] results) =>
            new PersonalResult
            {
                Grade = "1", Clazz = "A組", ID = id, Code = "C" + id, MainName = name, SubName = "かな" + id,
                Total = total, Rank = rank, Deviation = deviation,
                Subjects = results.ToDictionary(r => r.subject, r => new SubjectResult { Score = r.score, Rank = rank, Group = r.group, UansFile = r.uans }),
            };

        /// <summary>
        /// Columns added by name alone are string columns, so every value, numbers included,
        /// reaches the writers as text.
        /// </summary>
        private static EnumerableRowCollection<DataRow> Rows(string columns, params object[][] rows)
        {
            var table = new DataTable();
            foreach (var c in columns.Split(',')) table.Columns.Add(c);
            foreach (var r in rows) table.Rows.Add(r);
            return table.AsEnumerable();
        }

        [Fact]
        public void DataReviewOutput_WritesReviewRowsWithGridBorders()
        {
            // With AllowUserToAddRows off, the grid holds only the two data rows and no new-entry
            // row.
            var grid = new DataGridView { AllowUserToAddRows = false };
            var names = new[] { "ImageFile", "ImportDate", "RecognizeDate", "Status", "Grade", "Class", "ID", "Code", "StudentMainName", "StudentSubName" };
            foreach (var n in names) grid.Columns.Add(n, n);
            grid.Rows.Add("a.jpg", "2026/01/01", "2026/01/02", "済", "1", "A組", "001", "9", "山田", "やまだ");
            grid.Rows.Add("b.jpg", "2026/01/01", "2026/01/02", "未", "1", "B組", "002", "9", "佐藤", "さとう");

            // Joining the recorded messages as the failure text shows any box the writer raised.
            Assert.True(new DataReviewOutput().Output(Out("review.xlsx"), grid.Rows.Cast<DataGridViewRow>()), string.Join("\n", messages));

            using (var wb = new XLWorkbook(Out("review.xlsx")))
            {
                var ws = wb.Worksheet(1);
                Assert.Equal(today, V(ws, "B1"));
                Assert.Equal("番号", V(ws, "A4"));
                // Column A numbers the rows from 1 and the grid's columns follow from B; row 7
                // stays empty after two data rows.
                Assert.Equal(new object[] { "1", "a.jpg", "済", "001", "やまだ" }, new[] { "A5", "B5", "E5", "H5", "K5" }.Select(a => V(ws, a)));
                Assert.Equal(new object[] { "2", "b.jpg", "佐藤" }, new[] { "A6", "B6", "J6" }.Select(a => V(ws, a)));
                Assert.Null(V(ws, "A7"));
                // Grid lines A4:K6, nothing outside it.
                Assert.Equal(XLBorderStyleValues.Thin, ws.Cell("A4").Style.Border.LeftBorder);
                Assert.Equal(XLBorderStyleValues.Thin, ws.Cell("F5").Style.Border.BottomBorder);
                Assert.Equal(XLBorderStyleValues.Thin, ws.Cell("K6").Style.Border.RightBorder);
                Assert.Equal(XLBorderStyleValues.None, ws.Cell("A3").Style.Border.LeftBorder);
            }
            Assert.Empty(messages);

            // A save that fails (a folder holds the name) and is aborted is no success.
            Assert.False(new DataReviewOutput().Output(Taken("review2.xlsx"), grid.Rows.Cast<DataGridViewRow>()));
            Assert.Contains("保存する際に", Assert.Single(messages));
        }

        [Fact]
        public void IdentifyIndexExcel_ComputesRatesAndPhiIndex_AndDropsSheetOfEmptySubject()
        {
            // The empty entry gets no sheet, while the other four get one each in list order.
            Common.SubjectList.Clear();
            Common.SubjectList.AddRange(new[] { "国語", "", "数学", "英語", "理科" });
            // Five candidates in groups A, A, B, C, D; question 1 (2 points) right for the first four, question 2 for nobody.
            var groups = new[] { "A", "A", "B", "C", "D" };
            var overall = new OverallResult();
            var rows = new List<object[]>();
            for (int i = 0; i < 5; i++)
            {
                // Question 1 is answered 1 against correct 1, worth 2, earning 2 for s0 to s3 and
                // 0 for s4. Question 2 is answered 2 against 1 and earns 0 for everyone.
                var uans = Uans($"exam/国語/Result/s{i}.csv", $"1,1,1,2,{(i < 4 ? 2 : 0)}", "2,2,1,1,0");
                overall.Personals.Add(Person("s" + i, "n" + i, 1, 1, 50, ("国語", 1, groups[i], uans)));
                rows.Add(new object[] { "国語", "s" + i, uans });
            }

            Assert.True(new IdentifyIndexExcel().Output(Out("identify.xlsx"), overall, Rows("教科,受験番号,UansFile", rows.ToArray())), string.Join("\n", messages));

            using (var wb = new XLWorkbook(Out("identify.xlsx")))
            {
                Assert.Equal(new[] { "国語", "数学", "英語", "理科" }, wb.Worksheets.Select(w => w.Name));
                var ws = wb.Worksheet("国語");
                Assert.Equal("国語", V(ws, "C3"));
                // Question 1: 4 of 5 right; A=2 B=1 C=1 D=0; phi = (0-1)/sqrt(3*1*3*1).
                Assert.Equal(new object[] { 1d, 0.8, 2d, 1d, 1d, 0d, 0.4, 0.2 }, new[] { "A7", "B7", "C7", "D7", "E7", "F7", "G7", "H7" }.Select(a => V(ws, a)));
                // The precision of 10 compares to ten decimal places, since -1/3 has no exact
                // binary form.
                Assert.Equal(-1 / 3d, (double)V(ws, "K7"), 10);
                // Question 2: nobody right, a zero denominator gives 0.
                Assert.Equal(new object[] { 2d, 0d, 0d }, new[] { "A8", "B8", "K8" }.Select(a => V(ws, a)));
                Assert.Null(V(ws, "A9"));
                // A subject with no rows still gets its sheet with labels and no question rows.
                Assert.Equal("上位A", V(wb.Worksheet("数学"), "C6"));
                Assert.Null(V(wb.Worksheet("数学"), "A7"));
            }
            Assert.Empty(messages);

            Assert.False(new IdentifyIndexExcel().Output(Taken("identify2.xlsx"), overall, Rows("教科,受験番号,UansFile", rows.ToArray())));
            Assert.Contains("保存する際に", Assert.Single(messages));
        }

        [Fact]
        public void OverallResultExcel_WritesSummaryAndRankTable()
        {
            // The summary figures are copied from here into E2 to E5, while E1 counts the two
            // students.
            var overall = new OverallResult { Average = 65, MaxScore = 80, MinScore = 50, StandardDeviation = 15 };
            overall.Personals.Add(Person("001", "山田", 80, 1, 60, ("国語", 50, "A", null), ("英語", 30, "A", null)));
            overall.Personals.Add(Person("002", "佐藤", 50, 2, 40, ("国語", 50, "B", null)));

            Assert.True(new OverallResultExcel().Output(Out("overall.xlsx"), overall), string.Join("\n", messages));

            using (var wb = new XLWorkbook(Out("overall.xlsx")))
            {
                var ws = wb.Worksheet(1);
                Assert.Equal(new object[] { today, 2d, 65d, 80d, 50d, 15d }, new[] { "C1", "E1", "E2", "E3", "E4", "E5" }.Select(a => V(ws, a)));
                Assert.Equal(new object[] { "国語", "数学", "英語", "理科", "社会", "合計", "偏差値", "順位" }, new[] { "H8", "I8", "J8", "K8", "L8", "M8", "N8", "O8" }.Select(a => V(ws, a)));
                // A subject without a result is written as 0.
                Assert.Equal(new object[] { 1d, "001", "山田", 50d, 0d, 30d, 0d, 80d, 60d, 1d }, new[] { "A9", "D9", "F9", "H9", "I9", "J9", "K9", "M9", "N9", "O9" }.Select(a => V(ws, a)));
                Assert.Equal(new object[] { 2d, "佐藤", 50d, 0d, 50d, 40d, 2d }, new[] { "A10", "F10", "H10", "J10", "M10", "N10", "O10" }.Select(a => V(ws, a)));
                // The thin bottom border reaches the last student's row, so the table's lines
                // follow the number of students.
                Assert.Equal(XLBorderStyleValues.Thin, ws.Cell("O10").Style.Border.BottomBorder);
            }
            Assert.Empty(messages);

            Assert.False(new OverallResultExcel().Output(Taken("overall2.xlsx"), overall));
            Assert.Contains("保存する際に", Assert.Single(messages));
        }

        [Fact]
        public void PersonalResultExcel_WritesOneBookPerStudent_WithoutStaleValues()
        {
            // Question 1 is answer 3 against correct 3, 5 of 5 points; question 2 is answer 1
            // against correct 2, 0 of 5.
            var uans = Uans("exam/国語/Result/001.csv", "1,3,3,5,5", "2,1,2,5,0");
            var overall = new OverallResult { Average = 7.5, MaxScore = 10, MinScore = 5, StandardDeviation = 2.5 };
            overall.Subjects["国語"] = new SubjectUnit { NumberOfEexaminees = 1, Average = 5, MaxScore = 5, MinScore = 5, StandardDeviation = 0 };
            overall.Personals.Add(Person("001", "山田", 5, 1, 50, ("国語", 5, "A", uans)));
            // The second student has no subject results at all.
            overall.Personals.Add(Person("002", "佐藤", 10, 1, 50));
            var folder = Out("personal");
            Directory.CreateDirectory(folder);

            // Output takes a folder and saves one book per student, named by ID.
            Assert.True(new PersonalResultExcel().Output(folder, overall), string.Join("\n", messages));

            using (var wb = new XLWorkbook(Path.Combine(folder, "001.xlsx")))
            {
                var ws = wb.Worksheet(1);
                Assert.Equal(new object[] { today, "A組", "001", "山田", "かな001" }, new[] { "C1", "C4", "C5", "C7", "C8" }.Select(a => V(ws, a)));
                Assert.Equal(new object[] { "国語", 5d, 1d, 1d, 5d }, new[] { "A12", "B12", "C12", "D12", "E12" }.Select(a => V(ws, a)));
                Assert.Equal(new object[] { "合計", 5d, 1d, 2d, 7.5, 10d, 5d, 2.5 }, new[] { "A17", "B17", "C17", "D17", "E17", "F17", "G17", "H17" }.Select(a => V(ws, a)));
                // The 国語 block: label row 19, 設問 numbers row 21, then 正答, 配点, 解答, 得点.
                Assert.Equal(new object[] { "科目", "国語", 1d, 100d, "3", "5", "3", "5", "2", "0" },
                    new[] { "A19", "B19", "B21", "CW21", "B22", "B23", "B24", "B25", "C22", "C25" }.Select(a => V(ws, a)));
                Assert.Null(V(ws, "D22"));
            }
            using (var wb = new XLWorkbook(Path.Combine(folder, "002.xlsx")))
            {
                var ws = wb.Worksheet(1);
                Assert.Equal("佐藤", V(ws, "C7"));
                // The second student has no 国語: the first student's values are gone.
                Assert.Equal(new object[] { "国語", null, null, null, null }, new[] { "A12", "B12", "H12", "B22", "B25" }.Select(a => V(ws, a)));
                // The 合計 row is filled per student, so B17 holds the second student's total of 10.
                Assert.Equal(new object[] { 10d, 2d }, new[] { "B17", "D17" }.Select(a => V(ws, a)));
            }
            Assert.Empty(messages);

            // An aborted save stops the run: nothing more for the next student, and no success.
            Taken(Path.Combine("personal2", "001.xlsx"));
            Assert.False(new PersonalResultExcel().Output(Out("personal2"), overall));
            Assert.Contains("保存する際に", Assert.Single(messages));
        }

        [Fact]
        public void ScoreDistributionExcel_CountsScoresInTenPointBands()
        {
            var overall = new OverallResult { Average = 50, MaxScore = 100, MinScore = 5 };
            overall.Subjects["国語"] = new SubjectUnit { NumberOfEexaminees = 3, Average = 50, MaxScore = 100, MinScore = 5 };
            overall.Personals.Add(Person("1", "a", 5, 3, 0));
            overall.Personals.Add(Person("2", "b", 45, 2, 0));
            overall.Personals.Add(Person("3", "c", 100, 1, 0));
            // 数学 has no SubjectUnit, yet its score still counts in the band table; all scores are
            // text, as Rows makes them.
            var rows = Rows("教科,点数", new object[] { "国語", "5" }, new object[] { "国語", "49" }, new object[] { "国語", "100" }, new object[] { "数学", "40" });

            Assert.True(new ScoreDistributionExcel().Output(Out("dist.xlsx"), overall, rows), string.Join("\n", messages));

            using (var wb = new XLWorkbook(Out("dist.xlsx")))
            {
                var ws = wb.Worksheet(1);
                // Row 5 is filled from 国語's SubjectUnit: examinees, average, highest and lowest.
                Assert.Equal(new object[] { "国語", 3d, 50d, 100d, 5d }, new[] { "A5", "B5", "C5", "D5", "E5" }.Select(a => V(ws, a)));
                // A subject without a SubjectUnit keeps its row with blanks.
                Assert.Equal(new object[] { "数学", null }, new[] { "A6", "B6" }.Select(a => V(ws, a)));
                Assert.Equal(new object[] { "合計", 3d }, new[] { "A10", "B10" }.Select(a => V(ws, a)));
                // Ten-point bands run from B (0～9) to K (90～99), and L takes 100 and above.
                Assert.Equal(new object[] { "0～9", "40～49", "90～99", "100～" }, new[] { "B13", "F13", "K13", "L13" }.Select(a => V(ws, a)));
                // 国語: 5 → 0～9, 49 → 40～49, 100 → 100～.
                Assert.Equal(new object[] { 1d, 0d, 1d, 0d, 1d }, new[] { "B14", "E14", "F14", "K14", "L14" }.Select(a => V(ws, a)));
                Assert.Equal(new object[] { 0d, 1d }, new[] { "B15", "F15" }.Select(a => V(ws, a)));
                Assert.Null(V(ws, "B16"));
                // Row 19 sums each band over all subjects. 0～9 has 1, 40～49 has 2 (国語 49 and 数学
                // 40), and 100～ has 1.
                Assert.Equal(new object[] { 1d, 2d, 1d }, new[] { "B19", "F19", "L19" }.Select(a => V(ws, a)));
            }
            Assert.Empty(messages);

            Assert.False(new ScoreDistributionExcel().Output(Taken("dist2.xlsx"), overall, rows));
            Assert.Contains("保存する際に", Assert.Single(messages));
        }

        [Fact]
        public void SelectionRateByQuestionExcel_CountsEachChoiceAndItsRate()
        {
            // Student 1 marks 1:3 on question 2, which counts once for choice 1 and once for
            // choice 3.
            var u1 = Uans("exam/数学/Result/1.csv", "1,2,2,1,1", "2,1:3,3,1,0");
            var u2 = Uans("exam/数学/Result/2.csv", "1,2,2,1,1", "2,3,3,1,1");
            var rows = Rows("教科,受験番号,UansFile", new object[] { "数学", "1", u1 }, new object[] { "数学", "2", u2 });

            Assert.True(new SelectionRateByQuestionExcel().Output(Out("rate.xlsx"), new OverallResult(), rows), string.Join("\n", messages));

            using (var wb = new XLWorkbook(Out("rate.xlsx")))
            {
                // Every subject of the default list gets a sheet, with or without rows.
                Assert.Equal(new[] { "国語", "数学", "英語", "理科", "社会" }, wb.Worksheets.Select(w => w.Name));
                var ws = wb.Worksheet("数学");
                // C4 is 2 here, with two 数学 rows, and 0 on the 国語 sheet, which has none. B7 and
                // CW7 head questions 1 and 100, and row 8 holds the correct answers.
                Assert.Equal(new object[] { "数学", 2d, 1d, 100d, "2", "3" }, new[] { "C3", "C4", "B7", "CW7", "B8", "C8" }.Select(a => V(ws, a)));
                // Question 1: choice 2 twice. Question 2: choice 1 once, choice 3 twice (3 marks in all).
                Assert.Equal(new object[] { null, 2d, null, 1d, null, 2d }, new[] { "B9", "B10", "B11", "C9", "C10", "C11" }.Select(a => V(ws, a)));
                Assert.Equal(new object[] { "選択肢1", 1d, 100d }, new[] { "A32", "B33", "CW31" }.Select(a => V(ws, a)));
                // Rates divide by the marks on that question, not by students. Choice 1 of
                // question 2 is 1 of 3 marks, choice 3 is 2 of 3, and choice 2 of question 1 is 2
                // of 2, giving B33 = 1.
                Assert.Equal(1 / 3d, (double)V(ws, "C32"), 10);
                Assert.Equal(2 / 3d, (double)V(ws, "C34"), 10);
                Assert.Null(V(ws, "C33"));
                Assert.Equal(0d, V(wb.Worksheet("国語"), "C4"));
            }
            Assert.Empty(messages);

            Assert.False(new SelectionRateByQuestionExcel().Output(Taken("rate2.xlsx"), new OverallResult(), rows));
            Assert.Contains("保存する際に", Assert.Single(messages));
        }

        [Fact]
        public void StudentNumberExcel_MapsIdsToNames_AndRejectsAFileWithAGap()
        {
            var folder = Out("roster");
            Directory.CreateDirectory(folder);
            using (var wb = new XLWorkbook())
            {
                var ws = wb.AddWorksheet("名簿");
                ws.Cell("A1").Value = "番号"; ws.Cell("B1").Value = "氏名"; ws.Cell("C1").Value = "しめい";
                ws.Cell("A2").Value = "001"; ws.Cell("B2").Value = "山田"; ws.Cell("C2").Value = "やまだ";
                // A numeric cell is read back as the key text "2".
                ws.Cell("A3").Value = 2; ws.Cell("B3").Value = "佐藤"; ws.Cell("C3").Value = "さとう";
                wb.SaveAs(Path.Combine(folder, "roster.xlsx"));
            }

            var map = new StudentNumberExcel().GetIdNameByFolder(folder);

            // Keys keep sheet order, and the first row is read as data, so its 番号 becomes a key
            // like any other.
            Assert.Equal(new[] { "番号", "001", "2" }, map.Keys);
            Assert.Equal("山田", map["001"].MainName);
            Assert.Equal("さとう", map["2"].SubName);
            Assert.Empty(messages);

            // A missing しめい in row 3: the whole map is dropped, with the row in the message.
            var gap = Out("gap.xlsx");
            using (var wb = new XLWorkbook())
            {
                var ws = wb.AddWorksheet("名簿");
                ws.Cell("A1").Value = "1"; ws.Cell("B1").Value = "a"; ws.Cell("C1").Value = "あ";
                ws.Cell("A2").Value = "2"; ws.Cell("B2").Value = "b"; ws.Cell("C2").Value = "い";
                ws.Cell("A3").Value = "3"; ws.Cell("B3").Value = "c";
                wb.SaveAs(gap);
            }

            // One short row makes the reader return an empty map rather than the two complete
            // rows.
            Assert.Empty(new StudentNumberExcel().GetIdNameByFile(gap));
            Assert.Contains("3行目のデータ数が合っていません", Assert.Single(messages));
        }
    }
}
