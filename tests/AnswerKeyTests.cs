/*
 * Drives the 正答配点登録 answer-key screen entirely through reflection on its private fields and
 * buttons, inside a fresh temporary root folder seeded with system.ini and OMR, OCR and FIELD ini
 * files for three sheets. A WinForms timer polls the open modal windows: message boxes have their
 * text recorded in messages and are accepted, and any other dialog is passed to onDialog or
 * closed. A test that expects a file picker or input dialog sets onDialog before clicking the
 * button that opens it. Results are then read back from the saved .ans files, the grid, the error
 * list's DispMessage table and the recorded messages. Dispose stops the timer, disposes every form
 * and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;
using Checkmates;
using Checkmates.Reader;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Checkmates.Tests
{
    // 正答配点登録 (toolbar 正答配点): answer keys <sheet>_<pattern>.ans, CSV and Excel import.
    public class AnswerKeyTests : IDisposable
    {
        /// <summary>
        /// Reaches private and public instance fields and methods of the screen, its dialogs and
        /// DataGridView; static members are not included.
        /// </summary>
        private const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
        /// <summary>
        /// Every fixture written by Write uses this encoding.
        /// </summary>
        private static readonly Encoding Sjis = Encoding.GetEncoding("Shift_JIS");
        /// <summary>
        /// A GUID-named folder per test instance, so no two tests share ini or ans files.
        /// </summary>
        private readonly string root;
        /// <summary>
        /// Text of each message box the pump answered, in the order they appeared.
        /// </summary>
        private readonly List<string> messages = new List<string>();
        /// <summary>
        /// A System.Windows.Forms.Timer ticks through the message loop, so it still fires while a
        /// modal dialog runs its own loop.
        /// </summary>
        private readonly Timer pump = new Timer { Interval = 50 };
        /// <summary>
        /// Returns true when it handled the dialog; when it is null or returns false, the pump
        /// closes that dialog.
        /// </summary>
        private Func<Form, bool> onDialog;
        private 正答配点登録 form;

        public AnswerKeyTests()
        {
            // A new folder under the temp path, assigned to Common.RootPath before the screen is
            // created.
            root = Path.Combine(Path.GetTempPath(), "akt_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            Common.RootPath = root;
            // The program's own default system.ini ([科目] list, [Excel]).
            var menu = (MainMenu)FormatterServices.GetUninitializedObject(typeof(MainMenu));
            // GetUninitializedObject skips MainMenu's constructor, so only the private
            // CreateDefaultSystemIni runs and writes system.ini into root.
            typeof(MainMenu).GetMethod("CreateDefaultSystemIni", Any).Invoke(menu, new object[] { Path.Combine(root, "system.ini") });
            // Three sheets as the sheet-layout screen writes them: 番号 + 2 OMR items, 1 OCR item.
            Write("OMR.ini", "[OMR]", "DATA1=SHEETA", "DATA2=SHEETB", "DATA3=SHEETC");
            foreach (var s in new[] { "SHEETA", "SHEETB", "SHEETC" })
            {
                // The three OMR titles (番号, 問1, 問2) and the single OCR title 記述1 become the four
                // grid rows after 新規; the FIELD ini gives each field a type such as 1桁数字1-9, which
                // save checks the answers against.
                Write("OMR_" + s + ".ini", "[" + s + "]", "OMRCFG=" + s + ".cfg", "識別行1=10", "識別列1=20", "シート設定=片面", "シート面=表",
                    "MODE=BUBLE", "BLOCK1=1,2", "BLOCK2=3,4", "BLOCK3=5,6", "DISP1=0,0,9,9", "DISP2=0,9,9,9", "DISP3=0,18,9,9",
                    "TITLE1=番号,番号", "TITLE2=問1,解答1", "TITLE3=問2,解答2", "BOX1=0,0,9,9");
                Write("OCR_" + s + ".ini", "[" + s + "]", "BLOCK1=1", "DISP1=0,30,9,9", "TITLE1=記述1,1,記述");
                Write("FIELD_" + s + ".ini", "フィールド1=番号,2桁数字:x:x,0:0:1", "フィールド2=解答1,1桁数字1-9:ノーマーク:x,0:0:1",
                    "フィールド3=解答2,1桁数字1-9:x:x,0:0:1", "フィールド4=記述,1桁数字0-9:x:x,0:0:1");
            }
            // Answers every modal window: dialogs go to onDialog, MessageBoxes are recorded and OK'd.
            pump.Tick += (s, e) =>
            {
                // ToList snapshots the forms first, because clicking or closing one changes
                // OpenForms during the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                {
                    // Message boxes are recognised by their private msgbox_text field, not by
                    // their type.
                    var text = f.GetType().GetField("msgbox_text", Any);
                    if (text != null)
                    {
                        messages.Add((string)text.GetValue(f));
                        // Accepting also answers confirmations, such as 新規 asking whether to drop
                        // unsaved edits.
                        Get<Button[]>(f, "buttons")[0].PerformClick();      // OK / Yes
                    }
                    else if (onDialog == null || !onDialog(f))
                    {
                        // Closing cancels a dialog nobody handles, so a test cannot hang on it.
                        f.Close();
                    }
                }
            };
            pump.Start();
            form = new 正答配点登録();
            form.Show();
            // Lets the screen finish showing and loading before the tests click anything.
            Application.DoEvents();
        }

        public void Dispose()
        {
            pump.Dispose();
            // Reverse disposes the forms opened last first, then the screen itself.
            foreach (Form f in Application.OpenForms.Cast<Form>().Reverse().ToList()) f.Dispose();
            // Recursive, so any WorkOMR job folders created by an import go too.
            Directory.Delete(root, true);
        }

        private void Write(string name, params string[] lines) =>
            File.WriteAllText(Path.Combine(root, name), string.Join("\r\n", lines) + "\r\n", Sjis);

        /// <summary>
        /// Walks up the base types because GetField only returns private fields declared on the
        /// exact type; a name found nowhere ends in an exception once BaseType runs out.
        /// </summary>
        private static T Get<T>(object o, string name)
        {
            for (var t = o.GetType(); ; t = t.BaseType)
            {
                var f = t.GetField(name, Any);
                if (f != null) return (T)f.GetValue(o);
            }
        }

        private DataGridView Grid => Get<DataGridView>(form, "dataGridViewTITLE");

        private void Click(string button) => Get<Button>(form, button).PerformClick();

        // Picks the file in the screen's OpenFileDialog, when f is that dialog.
        private bool PickFile(Form f, string path)
        {
            // The picker is recognised by comparing the modal form with the OpenFileDialog's
            // private form field; the path is then typed into its file-name box and confirmed with
            // its open button.
            var dlg = Get<OpenFileDialog>(form, "openFileDialog1");
            if (f != Get<Form>(dlg, "form")) return false;
            Get<ComboBox>(dlg, "fileNameComboBox").Text = path;
            Get<Button>(dlg, "openSaveButton").PerformClick();
            return true;
        }

        // Sets row r: answer, score, scoring system, related question.
        private void Row(int r, string answer, string score, string system, string related = "")
        {
            // Row 0 is 番号; rows 1 to 3 are 問1, 問2 and 記述1.
            Grid.Rows[r].Cells["CollectAnswer"].Value = answer;
            Grid.Rows[r].Cells["Score"].Value = score;
            Grid.Rows[r].Cells["ScoringSystem"].Value = system;
            Grid.Rows[r].Cells["relatedQ"].Value = related;
        }

        /// <summary>
        /// Columns 1 to 5 are title, answer, score, scoring system and related question; null cells
        /// read as "".
        /// </summary>
        private string[][] GridRows() => Grid.Rows.Cast<DataGridViewRow>()
            .Select(r => new[] { 1, 2, 3, 4, 5 }.Select(c => r.Cells[c].Value?.ToString() ?? "").ToArray()).ToArray();

        private void Save(string pattern)
        {
            // The typed pattern name becomes the file name SHEETA_<pattern>.ans; button6 saves.
            Get<ComboBox>(form, "comboBox採点").Text = pattern;
            Click("button6");
        }

        /// <summary>
        /// One row per problem, with columns 行, 列 and エラーの内容.
        /// </summary>
        private DataTable Errors() => Get<RARegError>(form, "errForm").DispMessage;

        [Fact]
        public void Save_WritesOneLinePerItem_AndLoadsBack()
        {
            // Only two of the seven parts, loaded at the end of this test.
            Write("SHEETA_壊れ.ans", "問1=3,2");
            // Not patterns of SHEETA: the answer file of a workbook named SHEETA.xlsx, and one of another sheet.
            Write("SHEETA.ans", "問1=3,2,,単答・単正答,,");
            Write("SHEETAX_1.ans", "問1=3,2,,単答・単正答,,");
            Click("button4");      // 新規: rows from OMR_SHEETA.ini / OCR_SHEETA.ini
            Assert.Equal(new[] { "番号", "問1", "問2", "記述1" }, Grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value));
            Row(1, "3", "2", "単答・単正答");
            Row(2, "1:4", "2:3", "単答・複正答");
            Row(3, "", "1", "無条件配点");
            // 正答画像 on 問1: the picked image is saved on the line of 問1.
            var jpg = Path.Combine(root, "問1.jpg");
            File.WriteAllBytes(jpg, new byte[0]);
            onDialog = f => PickFile(f, jpg);
            Grid.CurrentCell = Grid[6, 1];
            // Calls the protected OnCellClick directly so CellClick fires for the image column 6
            // of 問1, which opens the picker answered by onDialog.
            typeof(DataGridView).GetMethod("OnCellClick", Any).Invoke(Grid, new object[] { new DataGridViewCellEventArgs(6, 1) });
            Save("期末");

            var file = Path.Combine(root, "SHEETA_期末.ans");
            Assert.Contains(file + "を保存しました。", messages);
            // Line layout: title=answer,score,related,system,image,last; for 問1 that gives answer
            // 3, score 2, no related question and the picked image path; 番号 gets * and 対象外(番号)
            // without being edited.
            Assert.Equal(new[] { "番号=*,,,対象外(番号),,", "問1=3,2,,単答・単正答," + jpg + ",", "問2=1:4,2:3,,単答・複正答,,", "記述1=,1,,無条件配点,," },
                FileReader.Read(file));
            var saved = GridRows();

            var combo = Get<ComboBox>(form, "comboBox採点");
            Click("button4");
            // Only SHEETA_ patterns are listed, plus an empty entry; SHEETA.ans and SHEETAX_1.ans
            // are left out.
            Assert.Equal(new[] { "", "壊れ", "期末" }, combo.Items.Cast<object>().Select(o => o.ToString()).OrderBy(o => o, StringComparer.Ordinal));
            combo.SelectedItem = "期末";
            Assert.Equal(saved, GridRows());
            // 2 for 問1, plus 2+3 for 問2, plus 1 for 記述1, gives 8.
            Assert.Equal("8", Get<Label>(form, "labelFullMarks").Text);

            // A line without all seven parts is refused.
            combo.SelectedItem = "壊れ";
            Assert.Empty(Grid.Rows);
            // The message ends with the rejected line, then a newline.
            Assert.Contains(messages, m => m.EndsWith("問1=3,2\nフォーマットが合っていません"));
        }

        [Fact]
        public void Save_MissingAnswer_IsRefusedWithItsMessage()
        {
            Click("button4");
            Row(1, "", "2", "単答・単正答");
            Save("欠落");

            var err = Errors().Rows.Cast<DataRow>().Single();
            // 行 counts from 1, so grid row 1 (問1) reports 2; 列 2 is the answer column.
            Assert.Equal(2, err["行"]);
            Assert.Equal(2, err["列"]);
            Assert.Equal("正答が設定されていません", err["エラーの内容"]);
            Assert.False(File.Exists(Path.Combine(root, "SHEETA_欠落.ans")));

            // The edits are still unsaved: 新規 asks first.
            Click("button4");
            Assert.Contains("編集中の採点パターンがあります。\n閉じますか？。", messages);
        }

        [Fact]
        public void Save_AfterAFailedFieldLoad_LoadsItAgain()
        {
            Click("button4");
            Row(1, "3", "2", "単答・単正答");
            // A field line with only a name makes field loading fail, so the first save writes
            // nothing.
            Write("FIELD_SHEETA.ini", "フィールド1=番号");
            Save("再");
            Assert.False(File.Exists(Path.Combine(root, "SHEETA_再.ans")));

            Write("FIELD_SHEETA.ini", "フィールド1=番号,2桁数字:x:x,0:0:1", "フィールド2=解答1,1桁数字1-9:x:x,0:0:1",
                "フィールド3=解答2,1桁数字1-9:x:x,0:0:1", "フィールド4=記述,1桁数字0-9:x:x,0:0:1");
            // After the ini is repaired, the same pattern saves, so the field definitions are read
            // again rather than kept from the failed attempt.
            Save("再");
            Assert.True(File.Exists(Path.Combine(root, "SHEETA_再.ans")));
        }

        [Fact]
        public void Save_LoadedPrerequisiteOutsideTheRows_IsListed()
        {
            Write("SHEETA_前提.ans", "番号=*,,,対象外(番号),,", "問1=1:4,2:3,,単答・複正答,,", "問2=1:4,2:3,9,前提連動,,", "記述1=,,,正答判別無視,,");
            var combo = Get<Checkmates.Controls.CmbAnsList>(form, "comboBox採点");
            // InitCombo fills the pattern list for SHEETA without pressing 新規.
            combo.InitCombo("SHEETA");
            combo.SelectedItem = "前提";
            Save("前提");

            // 問2 (行 3) names related question 9, which is not among the four rows.
            Assert.Equal("3:採点方式に前提連動が指定されていますが、前提設問Noが指定されていません。",
                Errors().Rows.Cast<DataRow>().Select(r => r["行"] + ":" + r["エラーの内容"]).Single());
        }

        [Fact]
        public void Save_RowRules_AreAllListedAndNothingWritten()
        {
            Click("button4");
            Grid.Rows[0].Cells["relatedQ"].Value = "2";                   // 番号 (対象外) with a 前提設問No
            Row(1, "1", "*", "組順個・完答配点_開始");                      // group never closed
            Row(2, "0", "x", "単答・単正答");                              // score not a number
            Row(3, "A", "1", "単答・単正答");                              // OCR row: OMR-only system
            Save("規則");

            var errs = Errors().Rows.Cast<DataRow>().Select(r => r["行"] + ":" + r["エラーの内容"]).ToList();
            Assert.Contains("1:「前提連動」以外の採点方式で「前提設問No」が指定されています", errs);
            Assert.Contains("3:配点に文字が含まれています", errs);
            // Row 3 gets two errors: the bad score and the group opened at row 2 that is never
            // closed.
            Assert.Contains("3:組順個・完答配点で終了設問が指定されていません。", errs);
            Assert.Contains("4:単答・単正答はOCRでは設定できません", errs);
            Assert.False(File.Exists(Path.Combine(root, "SHEETA_規則.ans")));

            // The error list sorted by 行, last first: its top entry goes to row 4.
            var list = Get<DataGridView>(Get<RARegError>(form, "errForm"), "dataGridView_Error");
            list.Sort(list.Columns["行"], System.ComponentModel.ListSortDirection.Descending);
            list.CurrentCell = list.Rows[1].Cells["行"];
            // Moving from the second entry to the first changes the current cell, so the list's
            // navigation handler runs for the 行 4 entry.
            list.CurrentCell = list.Rows[0].Cells["行"];
            Assert.Equal(3, Grid.CurrentCell.RowIndex);

            // 記述式(得点入力) is picked from the list (it clears the answer).
            Grid.CurrentCell = Grid["ScoringSystem", 3];
            Grid.BeginEdit(true);
            ((ComboBox)Grid.EditingControl).SelectedItem = "記述式(得点入力)";
            Grid.EndEdit();
            Grid.Rows[0].Cells["relatedQ"].Value = "";
            Row(2, "0", "2", "組順個・完答配点_終了");
            Save("規則");
            // After the other rows are corrected, only 問1's answer 0 remains, which is outside
            // 解答1's 1桁数字1-9 range.
            Assert.Equal("0:1桁数字1-9が指定されていますが、0(範囲外)が指定されています",
                Errors().Rows.Cast<DataRow>().Select(r => r["列"] + ":" + r["エラーの内容"]).Single());
        }

        [Fact]
        public void CheckBoxClick_OnAnUnsetCell_ChecksIt()
        {
            var grid = new Checkmates.Controls.DataGridViewEx { AllowUserToAddRows = false };
            grid.Columns.Add(new DataGridViewCheckBoxColumn());
            grid.Rows.Add();
            // The grid sits on a shown form so it has a handle before the content click.
            new Form { Controls = { grid } }.Show();
            grid.CurrentCell = grid[0, 0];
            typeof(DataGridView).GetMethod("OnCellContentClick", Any).Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, 0) });
            Assert.Equal(true, grid[0, 0].Value);
        }

        [Fact]
        public void CsvImport_FillsTheGrid()
        {
            var csv = Path.Combine(root, "key.csv");
            // CSV columns: sequence, title, answer, score, scoring system.
            Write("key.csv", "1,番号,*,,対象外(番号)", "2,問1,3,2,単答・単正答", "3,問2,1:4,2:3,単答・複正答", "4,記述1,,,正答判別無視");
            onDialog = f => PickFile(f, csv);
            Click("button3");

            Assert.Equal(new[] { new[] { "番号", "*", "", "対象外(番号)", "" }, new[] { "問1", "3", "2", "単答・単正答", "" },
                new[] { "問2", "1:4", "2:3", "単答・複正答", "" }, new[] { "記述1", "", "", "正答判別無視", "" } }, GridRows());
            // 2 for 問1 plus 2+3 for 問2 gives 7; 正答判別無視 adds nothing.
            Assert.Equal("7", Get<Label>(form, "labelFullMarks").Text);

            // A title that differs from the sheet definition stops the import.
            Write("key.csv", "1,番号,*,,対象外(番号)", "2,問2,3,2,単答・単正答");
            onDialog = f => PickFile(f, csv);
            Click("button3");
            Assert.Empty(Grid.Rows);
            Assert.Contains(messages, m => m.EndsWith("項目名が帳票定義と異なります"));
        }

        // A workbook written through the Excel stand-in (ClosedXML only makes the empty file).
        private string MakeBook(string name, params object[] header)
        {
            var book = Path.Combine(root, name);
            // ClosedXML only creates the empty Sheet1 file; the rows are then written through the
            // Excel interop API.
            using (var wb = new ClosedXML.Excel.XLWorkbook())
            {
                wb.AddWorksheet("Sheet1");
                wb.SaveAs(book);
            }
            var xls = new Excel.Application();
            var b = xls.Workbooks.Open(book);
            var cells = new object[,]
            {
                { "大問番号", "解答欄", "正答", "配点", "前提設問No", "連番", "科目", "採点方式" },
                { "", "番号", "*", "", "", "1", "", "対象外(番号)" },
                { "1", "問1", "3", "2", "", "2", "107", "単答・単正答" },
                { "2", "問2", "4", "3", "", "3", "107", "単答・単正答" },
            };
            // A given header replaces the standard column titles, so a workbook can be made with
            // the wrong ones.
            for (int c = 0; c < header.Length; c++) cells[0, c] = header[c];
            // A 0-based array is accepted: the Value setter reads from its lower bounds and writes
            // from A1.
            b.Sheets[1].Cells.Value = cells;
            b.SaveAs(book);
            xls.Quit();
            return book;
        }

        [Fact]
        public void ExcelImport_WritesAnsAndReadOmr()
        {
            // The last sheet's first scored row is its third, SHEETA's its second.
            Write("OMR_SHEETC.ini", "[SHEETC]", "TITLE1=番号,番号", "TITLE2=組,クラス", "TITLE3=問1,解答1");
            var book = MakeBook("SHEETA_国語.xlsx");
            // Answers the file picker first, then fills the InputTestInfo dialog with test, school
            // and creator names.
            onDialog = f =>
            {
                if (PickFile(f, book)) return true;
                if (!(f is InputTestInfo)) return false;
                Get<TextBox>(f, "textBoxTest").Text = "期末試験";
                Get<TextBox>(f, "textBoxSchool").Text = "第一中";
                Get<TextBox>(f, "textBoxCreator").Text = "山田";
                Get<Button>(f, "buttonOK").PerformClick();
                return true;
            };
            Click("button_ExcelImport");

            Assert.Contains("1個のファイルを取込みました。", messages);
            Assert.Contains("業務データ作成終了。", messages);
            Assert.Equal(new[] { "番号=*,,,対象外(番号),,", "問1=3,2,,単答・単正答,,", "問2=4,3,,単答・単正答,," },
                FileReader.Read(Path.Combine(root, "SHEETA_国語.ans")));
            Assert.Contains("国語", Get<ComboBox>(form, "comboBox採点").Items.Cast<object>().Select(o => o.ToString()));

            // Job folder: year, WorkOMR, test name, school name, then the pattern name with 1
            // appended.
            var job = Path.Combine(root, Common.FourDigitYear, "WorkOMR", "期末試験", "第一中", "国語1");
            var omr = File.ReadAllLines(Path.Combine(job, "Read.omr"), Encoding.UTF8).Single().Split(',');
            Assert.Equal(10, omr.Length);
            // Fields: sheet, pattern, job name, cfg file, creator, today's ja-JP long date, 0, ans
            // file, empty, and subject 107 from the 科目 column.
            Assert.Equal(new[] { "SHEETA", "国語", "国語1", "SHEETA.cfg", "山田", DateTime.Now.ToString("D", CultureInfo.GetCultureInfo("ja-JP")), "0", "SHEETA_国語.ans", "", "107" }, omr);
        }

        [Fact]
        public void ExcelImport_TwoBooksOfOneSheet_EachKeepsItsOwnRows()
        {
            var first = MakeBook("SHEETA_国語.xlsx");
            var second = MakeBook("SHEETA_数学.xlsx");
            using (var wb = new ClosedXML.Excel.XLWorkbook(second))
            {
                // With 問2's row cleared, 問2 is written with no answer or score and 正答判別無視, while
                // the first book is not affected.
                wb.Worksheet(1).Row(4).Clear();      // no 問2
                wb.SaveAs(second);
            }
            // Two quoted paths separated by a space select both books in one pick.
            onDialog = f => PickFile(f, "\"" + first + "\" \"" + second + "\"");
            Click("button_ExcelImport");

            Assert.Contains("2個のファイルを取込みました。", messages);
            Assert.Equal(new[] { "番号=*,,,対象外(番号),,", "問1=3,2,,単答・単正答,,", "問2=,,,正答判別無視,," },
                FileReader.Read(Path.Combine(root, "SHEETA_数学.ans")));
        }

        [Fact]
        public void ExcelImport_BadWorkbooks_AreListedAndNothingWritten()
        {
            var unnamed = MakeBook("国語.xlsx");
            // Every column title differs from the expected one, so the book's format is refused.
            var noSystem = MakeBook("SHEETB_数学.xlsx", "大問", "解答", "正解", "得点", "前提設問No.", "連番", "科目", "採点");
            var pastRows = MakeBook("SHEETA_英語.xlsx");
            using (var wb = new ClosedXML.Excel.XLWorkbook(pastRows))
            {
                // Sets 問1's 連番 to 9, beyond the sheet's four rows.
                wb.Worksheet(1).Cell(3, 6).Value = "9";      // 連番 past the sheet's rows
                wb.SaveAs(pastRows);
            }
            foreach (var book in new[] { unnamed, noSystem, pastRows })
            {
                onDialog = f => PickFile(f, book);
                Click("button_ExcelImport");
            }

            Assert.Contains("0個のファイルを取込みました。\r\n\r\n以下のファイルはエラーのため取込めませんでした。\r\n\r\n"
                + "国語.xlsx Excelブックのファイル名に帳票名が含まれていません。\r\n", messages);
            Assert.Contains(messages, m => m.Contains("SHEETB_数学.xlsx ファイルのフォーマットに誤りがあります。"));
            Assert.Contains(messages, m => m.Contains("SHEETA_英語.xlsx ファイルのフォーマットに誤りがあります。"));
            // No answer key is written when every book fails.
            Assert.Empty(Directory.GetFiles(root, "*.ans"));
            // No year folder either, so no job data is created.
            Assert.False(Directory.Exists(Path.Combine(root, Common.FourDigitYear)));
        }
    }
}
