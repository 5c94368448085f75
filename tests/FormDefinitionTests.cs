/*
 * Drives the sheet definition form 帳票定義処理 through reflection. Tests set its private controls, call
 * its click and mouse handlers with built events, and read back the frame list in recIter and the
 * files a save writes. A timer started in the constructor answers every modal window. Message
 * boxes are recognised by their msgbox_text field and recorded; other dialogs are first handed to
 * onDialog so a test can fill them and press OK. Frame records are told apart by WakuMode, and
 * WithoutHanging guards adds that could loop.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Checkmates;
using Xunit;

namespace Checkmates.Tests
{
    public class FormDefinitionTests : IDisposable
    {
        /// <summary>
        /// Reaches the form's private members as well as public ones.
        /// </summary>
        private const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
        private static readonly Encoding Sjis = Encoding.GetEncoding(932);
        private readonly string root;
        private readonly List<string> messages = new List<string>();
        private readonly Timer pump = new Timer { Interval = 100 };
        /// <summary>
        /// Set only around a call that opens a dialog; the timer passes it the dialog before
        /// closing whatever is still shown.
        /// </summary>
        private Action<Form> onDialog;

        public FormDefinitionTests()
        {
            root = Path.Combine(Path.GetTempPath(), "fdt_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            Common.RootPath = root;
            Common.xDPI = 300;      // MainMenu_Load: system.ini X_RESOLUTION=300
            // Closes every modal window (MessageBox, dialogs) so nothing can hang; dialogs get
            // onDialog first, MessageBox texts are recorded.
            pump.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                {
                    var text = f.GetType().GetField("msgbox_text", Any);
                    if (text != null) messages.Add((string)text.GetValue(f));
                    else onDialog?.Invoke(f);
                    // A dialog whose handler already pressed OK is hidden by then and left alone;
                    // one still shown is closed without OK.
                    if (f.Visible) f.Close();
                }
            };
            pump.Start();
        }

        public void Dispose()
        {
            pump.Dispose();
            Directory.Delete(root, true);
        }

        /// <summary>
        /// A missing name leaves GetField null and throws, so a renamed control fails the test at
        /// once.
        /// </summary>
        private static T Get<T>(object o, string name) => (T)o.GetType().GetField(name, Any).GetValue(o);

        /// <summary>
        /// Arguments are passed as given, so handlers whose sender is unused receive null.
        /// </summary>
        private static void Call(object o, string name, params object[] args) =>
            o.GetType().GetMethod(name, Any).Invoke(o, args);

        /// <summary>
        /// A single click with no wheel delta.
        /// </summary>
        private static MouseEventArgs Mouse(MouseButtons b, int x, int y) => new MouseEventArgs(b, 1, x, y, 0);

        /// <summary>
        /// Show plus one DoEvents runs the form's load before any control is touched.
        /// </summary>
        private static 帳票定義処理 Open()
        {
            var f = new 帳票定義処理();
            f.Show();
            Application.DoEvents();
            return f;
        }

        /// <summary>
        /// Returns the rectangles of the records with the given WakuMode, in list order.
        /// </summary>
        private static List<Rectangle> Rects(帳票定義処理 f, int mode) =>
            Get<RecObjIterator>(f, "recIter").Recs.Where(r => r.WakuMode == mode).Select(r => r.Rec).ToList();

        // フィールド行 row の「設定」ボタン → 帳票定義詳細 で出力方式を選んで OK
        private void DefineField(帳票定義処理 f, int row)
        {
            // Picks the first OMR method, the first flag and the first OCR method, then presses
            // OK. The pump runs this inside the dialog's modal loop.
            onDialog = d =>
            {
                Get<ComboBox>(d, "comboBoxOMR方式").SelectedIndex = 0;
                Get<CheckBox[]>(d, "checkBoxFlags")[0].Checked = true;
                Get<ComboBox>(d, "comboBoxOCR方式").SelectedIndex = 0;
                Call(d, "button9_Click", null, EventArgs.Empty);
            };
            // Column 1 is the 設定 button of the field grid; the call returns only after the dialog
            // has closed.
            Call(f, "dataGridView1_CellClick", null, new DataGridViewCellEventArgs(1, row));
            onDialog = null;
        }

        [Fact]
        public void DefineSheet_SavesAllFiles_AndReopeningLoadsSameFrames()
        {
            File.WriteAllText(Path.Combine(root, "OMR.ini"), "");     // MainMenu creates it empty
            var jpg = Path.Combine(root, "sheet.jpg");
            // A white 1400×1800 image serves as the scanned sheet.
            using (var bmp = new Bitmap(1400, 1800))
            {
                using (var g = Graphics.FromImage(bmp)) g.Clear(Color.White);
                bmp.Save(jpg, ImageFormat.Jpeg);
            }

            var f = Open();
            List<Rectangle> parents, cells, ocrs;
            try
            {
                Get<TextBox>(f, "textBox帳票").Text = "テスト帳票";
                // button4 registers the name in textBox帳票 as a new sheet.
                Call(f, "button4_Click", null, EventArgs.Empty);
                Get<CheckBox>(f, "checkBoxEDIT").Checked = true;
                // Zoom 100 keeps picture and image coordinates equal, so mouse positions and saved
                // rectangles match.
                Get<ComboBox>(f, "comboBox1").SelectedItem = "100";
                Get<Label>(f, "labelJpgFileName").Text = jpg;
                f.DispZoomFile(jpg);
                var pic = Get<PictureBox>(f, "pictureBox1");
                pic.Refresh();      // Paint draws the grid lines the cells snap to

                var fields = Get<DataGridView>(f, "dataGridViewフィールド");
                fields.Rows.Add("氏名");
                DefineField(f, 0);
                fields.Rows.Add("受験番号");
                DefineField(f, 1);
                // Column 2 receives the OMR setting built from the dialog's choices.
                Assert.StartsWith("1桁数字0-9:ノーマーク:", fields[2, 1].Value.ToString());

                // OMR frame: right-click position, then 読み取り範囲枠の追加 (field 受験番号 is current)
                Call(f, "pictureBox1_MouseDown", pic, Mouse(MouseButtons.Right, 400, 400));
                Call(f, "読み取り範囲枠の追加AToolStripMenuItem_Click", null, EventArgs.Empty);
                // The add makes one frame of mode 1 and fills it with mode-20 cells.
                var p = Rects(f, 1).Single();
                int before = Rects(f, 20).Count;
                Assert.True(before > 0);

                // drag its bottom-right corner: the frame grows and its cells are regenerated
                Call(f, "pictureBox1_MouseDown", pic, Mouse(MouseButtons.Left, p.Right - 2, p.Bottom - 2));
                Call(f, "pictureBox1_MouseMove", pic, Mouse(MouseButtons.Left, p.Right + 150, p.Bottom + 120));
                Call(f, "pictureBox1_MouseUp", pic, Mouse(MouseButtons.Left, p.Right + 150, p.Bottom + 120));
                // Pressing 2 px inside the corner picks up the resize, and moving then releasing
                // rebuilds cells for the larger area.
                Assert.True(Rects(f, 20).Count > before);

                // OCR frame
                Get<RadioButton>(f, "radioButtonOCR").Checked = true;
                Call(f, "pictureBox1_MouseDown", pic, Mouse(MouseButtons.Right, 900, 300));
                Call(f, "読み取り範囲枠の追加AToolStripMenuItem_Click", null, EventArgs.Empty);

                // Fills 識別行1 to 4 with 10 to 40 and 識別列1 to 4 with 2 to 5; the save writes them to
                // the sheet ini, as 識別行4=40 shows.
                for (int i = 1; i <= 4; i++)
                {
                    Get<TextBox>(f, "識別行" + i).Text = (i * 10).ToString();
                    Get<TextBox>(f, "識別列" + i).Text = (i + 1).ToString();
                }
                // button6 is the save, and it reports 帳票データを保存しました。 in a message box.
                Call(f, "button6_Click", null, EventArgs.Empty);
                Assert.Contains("帳票データを保存しました。", messages);
                // The rectangles are kept so they can be compared with what a fresh form loads.
                parents = Rects(f, 1); cells = Rects(f, 20); ocrs = Rects(f, 5);
            }
            finally { f.Close(); }

            // The sheet is added to OMR.ini and gets its own OMR_, OCR_ and FIELD_ ini files, a
            // cfg with one line per cell, and an oya file.
            Assert.Contains("DATA1=テスト帳票", File.ReadAllLines(Path.Combine(root, "OMR.ini"), Sjis));
            var omr = File.ReadAllLines(Path.Combine(root, "OMR_テスト帳票.ini"), Sjis);
            Assert.Contains("OMRCFG=テスト帳票.cfg", omr);
            Assert.Contains("識別行4=40", omr);
            Assert.Contains("TITLE1=受験番号,受験番号", omr);
            // DISP1 stores the frame's X, Y, width and height as they stood after the drag.
            Assert.Contains($"DISP1={parents[0].X},{parents[0].Y},{parents[0].Width},{parents[0].Height}", omr);
            Assert.Equal(cells.Count, File.ReadAllLines(Path.Combine(root, "テスト帳票.cfg")).Length);
            Assert.Equal("6H", File.ReadAllLines(Path.Combine(root, "テスト帳票.oya"))[0]);
            Assert.Contains($"DISP1={ocrs[0].X},{ocrs[0].Y},{ocrs[0].Width},{ocrs[0].Height}",
                File.ReadAllLines(Path.Combine(root, "OCR_テスト帳票.ini"), Sjis));
            var field = Checkmates.Reader.File.FieldFile.GetField(Path.Combine(root, "FIELD_テスト帳票.ini"));
            // The ノーマーク flag chosen in the dialog survives the round trip through FIELD_テスト帳票.ini.
            Assert.True(field.FieldMap["受験番号"].OmrNoMarkChcek);

            var f2 = Open();
            try
            {
                Get<PictureBox>(f2, "pictureBox1").Refresh();
                // Choosing the sheet in comboBoxOMR loads its files; the frames must match the
                // saved ones in number, order and size.
                Get<ComboBox>(f2, "comboBoxOMR").SelectedItem = "テスト帳票";
                Assert.Equal(parents, Rects(f2, 1));
                Assert.Equal(cells, Rects(f2, 20));
                Assert.Equal(ocrs, Rects(f2, 5));
                Assert.Equal("40", Get<TextBox>(f2, "識別行4").Text);

                // タイトルのフィールド名称 cell offers the FIELD_ names (the '=' split slip threw here)
                Get<CheckBox>(f2, "checkBoxEDIT").Checked = true;
                onDialog = d => { ((FieldInput)d).comboBox1.SelectedItem = "氏名"; Call(d, "button9_Click", null, EventArgs.Empty); };
                // Column 5 of the title grid opens the field-choice dialog, which lists the names
                // read from the FIELD_ file.
                Call(f2, "dataGridViewTITLE_CellClick", null, new DataGridViewCellEventArgs(5, 0));
                Assert.Equal("氏名", Get<DataGridView>(f2, "dataGridViewTITLE")[5, 0].Value);
            }
            finally { f2.Close(); }
        }

        [Fact]
        public void NewestFrame_CanBeNamed()
        {
            var f = Open();
            try
            {
                Get<TextBox>(f, "textBox帳票").Text = "S";
                Call(f, "button4_Click", null, EventArgs.Empty);
                Get<CheckBox>(f, "checkBoxEDIT").Checked = true;
                Get<ComboBox>(f, "comboBox1").SelectedItem = "100";
                Get<DataGridView>(f, "dataGridViewフィールド").Rows.Add("氏名");
                DefineField(f, 0);
                Get<RadioButton>(f, "radioButtonOCR").Checked = true;
                var pic = Get<PictureBox>(f, "pictureBox1");
                Call(f, "pictureBox1_MouseDown", pic, Mouse(MouseButtons.Right, 300, 300));
                Call(f, "読み取り範囲枠の追加AToolStripMenuItem_Click", null, EventArgs.Empty);
                Call(f, "pictureBox1_MouseMove", pic, Mouse(MouseButtons.None, 310, 310));   // hover selects it

                // the OCR frame is the last record: the old RecCount guard refused to name it
                onDialog = d => { ((名称入力)d).textBox2.Text = "氏名欄"; Call(d, "button9_Click", null, EventArgs.Empty); };
                Call(f, "名称入力MToolStripMenuItem_Click", null, EventArgs.Empty);
                // Only the OCR frame takes the name, and the title grid shows it in column 3.
                Assert.Equal("氏名欄", Get<RecObjIterator>(f, "recIter").Recs.Single(r => r.WakuMode == 5).名称);
                Assert.Equal("氏名欄", Get<DataGridView>(f, "dataGridViewTITLE")[3, 0].Value);
            }
            finally { f.Close(); }
        }

        [Fact]
        public void DuplicateSheetName_AndFrameForUndefinedField_AreRefused()
        {
            File.WriteAllText(Path.Combine(root, "OMR.ini"), "[OMR]\r\nDATA1=既存\r\n", Sjis);
            var f = Open();
            try
            {
                Get<TextBox>(f, "textBox帳票").Text = "既存";
                Call(f, "button4_Click", null, EventArgs.Empty);
                // A refused name leaves labelOMR empty, so no sheet is open.
                Assert.Equal("", Get<Label>(f, "labelOMR").Text);

                Get<CheckBox>(f, "checkBoxEDIT").Checked = true;
                var fields = Get<DataGridView>(f, "dataGridViewフィールド");
                fields.Rows.Add("氏名");
                // The field has a name but was never set up through 設定, so a frame for it is
                // refused.
                fields.CurrentCell = fields[0, 0];
                Call(f, "pictureBox1_MouseDown", Get<PictureBox>(f, "pictureBox1"), Mouse(MouseButtons.Right, 300, 300));
                Call(f, "読み取り範囲枠の追加AToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Empty(Get<RecObjIterator>(f, "recIter").Recs);
            }
            finally { f.Close(); }
            // Both refusals arrive as message boxes in this order, and nothing else is shown.
            Assert.Equal(new[] { "同じ帳票があります。", "「設定」ボタンでフィールドの詳細を入力して下さい。" }, messages);
        }

        [Fact]
        public void Save_WithNoSheetChosen_WarnsAndWritesNothing()
        {
            var f = Open();
            try
            {
                Get<CheckBox>(f, "checkBoxEDIT").Checked = true;
                Call(f, "button6_Click", null, EventArgs.Empty);
            }
            finally { f.Close(); }
            Assert.Equal(new[] { "帳票を選択して下さい。" }, messages);
            // With no sheet open, not even OMR.ini is created in the root.
            Assert.Empty(Directory.GetFileSystemEntries(root));
        }

        // 新規帳票を登録して編集モード、等倍表示にする
        private static 帳票定義処理 NewSheet(string name)
        {
            var f = Open();
            Get<TextBox>(f, "textBox帳票").Text = name;
            Call(f, "button4_Click", null, EventArgs.Empty);
            Get<CheckBox>(f, "checkBoxEDIT").Checked = true;
            Get<ComboBox>(f, "comboBox1").SelectedItem = "100";
            return f;
        }

        // 右クリック位置に、選択中のフィールドで読み取り範囲枠を追加
        private static void AddFrame(帳票定義処理 f, int x, int y)
        {
            Call(f, "pictureBox1_MouseDown", Get<PictureBox>(f, "pictureBox1"), Mouse(MouseButtons.Right, x, y));
            Call(f, "読み取り範囲枠の追加AToolStripMenuItem_Click", null, EventArgs.Empty);
        }

        // 保存のチェックを通す項目を入れて「セット」
        private static void Save(帳票定義処理 f)
        {
            // Any image name and the digits 1 to 4 in the eight 識別 boxes are enough to pass the
            // save's checks.
            Get<Label>(f, "labelJpgFileName").Text = "sheet.jpg";
            for (int i = 1; i <= 4; i++)
            {
                Get<TextBox>(f, "識別行" + i).Text = i.ToString();
                Get<TextBox>(f, "識別列" + i).Text = i.ToString();
            }
            Call(f, "button6_Click", null, EventArgs.Empty);
        }

        [Fact]
        public void Save_AddsSheetToItsOwnIndexSection_Once()
        {
            // Other sections follow [OMR] and [OCR], so the new entry must go into the right
            // section rather than at the end of the file.
            File.WriteAllText(Path.Combine(root, "OMR.ini"), "[OMR]\r\nDATA1=既存\r\n[他]\r\nDATA=x\r\n", Sjis);
            File.WriteAllText(Path.Combine(root, "OCR.ini"), "[OCR]\r\nDATA1=既存\r\n[他]\r\nDATA=x\r\n", Sjis);
            var f = NewSheet("S");
            // Saving twice must still add DATA2=S only once.
            try { Save(f); Save(f); }
            finally { f.Close(); }
            Assert.Equal(new[] { "[OMR]", "DATA1=既存", "DATA2=S", "[他]", "DATA=x" }, File.ReadAllLines(Path.Combine(root, "OMR.ini"), Sjis));
            Assert.Equal(new[] { "[OCR]", "DATA1=既存", "DATA2=S", "[他]", "DATA=x" }, File.ReadAllLines(Path.Combine(root, "OCR.ini"), Sjis));
        }

        [Fact]
        public void Save_WritesFieldWithoutOcrSetting()
        {
            var f = NewSheet("S");
            try
            {
                // With a null OCR column, the line is written with nothing after its last comma.
                Get<DataGridView>(f, "dataGridViewフィールド").Rows.Add("氏名", "設定", "1桁数字0-9:::", null);
                Save(f);
            }
            finally { f.Close(); }
            Assert.Equal(new[] { "フィールド1=氏名,1桁数字0-9:::," }, File.ReadAllLines(Path.Combine(root, "FIELD_S.ini"), Sjis));
        }

        [Fact]
        public void Load_SheetWithBoxListButNoImage()
        {
            File.WriteAllText(Path.Combine(root, "OMR.ini"), "[OMR]\r\nDATA1=S\r\n", Sjis);
            // The sheet ini has a BOX1 list but no image name, and loading must still set labelOMR
            // to the cfg path under the root.
            File.WriteAllText(Path.Combine(root, "OMR_S.ini"), "[S]\r\nOMRCFG=S.cfg\r\nBOX1=10,20,30,40\r\n", Sjis);
            var f = Open();
            try
            {
                Get<ComboBox>(f, "comboBoxOMR").SelectedItem = "S";
                Assert.Equal(Path.Combine(root, "S.cfg"), Get<Label>(f, "labelOMR").Text);
            }
            finally { f.Close(); }
        }

        [Fact]
        public void FiveHFrame_WithZeroRowStep_GetsCells()
        {
            var f = NewSheet("S");
            try
            {
                Get<RadioButton>(f, "radioButton5H").Checked = true;
                Get<PictureBox>(f, "pictureBox1").Refresh();      // Paint lays out the 5H grid lines
                // A row step of 0 is run under WithoutHanging, and the frame must still get
                // mode-30 cells.
                Get<TextBox>(f, "textBox縦間隔").Text = "0";
                Get<DataGridView>(f, "dataGridViewフィールド").Rows.Add("番号");
                DefineField(f, 0);
                WithoutHanging(f, () => AddFrame(f, 400, 400));
                Assert.NotEmpty(Rects(f, 30));
            }
            finally { f.Close(); }
        }

        [Fact]
        public void AddFrame_WithBadWidth_LeavesTheFirstFrameAlone()
        {
            var f = NewSheet("S");
            try
            {
                var fields = Get<DataGridView>(f, "dataGridViewフィールド");
                fields.Rows.Add("氏名");
                DefineField(f, 0);
                fields.Rows.Add("番号");
                DefineField(f, 1);
                fields.CurrentCell = fields[0, 0];
                Get<RadioButton>(f, "radioButtonOCR").Checked = true;
                AddFrame(f, 300, 300);
                fields.CurrentCell = fields[0, 1];
                // "4l" is not a number. The second add must fail without touching the first frame,
                // leaving one record still named 氏名.
                Get<TextBox>(f, "textBox幅").Text = "4l";
                AddFrame(f, 600, 600);
                Assert.Equal("氏名", Get<RecObjIterator>(f, "recIter").Recs.Single().フィールド名称);
            }
            finally { f.Close(); }
        }

        [Fact]
        public void DeletingOcrZone_KeepsEachFrameWithItsCells()
        {
            var f = EditSheet();
            try
            {
                AddFrame(f, 400, 400);
                Get<RadioButton>(f, "radioButtonOCR").Checked = true;
                AddFrame(f, 1000, 300);
                // Right-clicking inside the OCR frame makes it the one the delete acts on.
                Call(f, "pictureBox1_MouseDown", Get<PictureBox>(f, "pictureBox1"), Mouse(MouseButtons.Right, 1010, 310));
                Call(f, "削除DToolStripMenuItem_Click", null, EventArgs.Empty);
                var recs = Get<RecObjIterator>(f, "recIter").Recs;
                Assert.DoesNotContain(recs, r => r.WakuMode == 5);
                // After the OCR frame goes, the OMR frame and all its cells still share one
                // OyaNumber.
                Assert.Single(recs.Select(r => r.OyaNumber).Distinct());
            }
            finally { f.Close(); }
        }

        [Fact]
        public void DeletingOcrZone_OnNewSheet_KeepsFrameGroupsApart()
        {
            var f = EditSheet();
            try
            {
                AddFrame(f, 400, 400);
                AddFrame(f, 400, 900);
                var recs = Get<RecObjIterator>(f, "recIter").Recs;
                // Cell counts per OyaNumber, one group per grid, taken before the OCR frame is
                // added and removed.
                var cells = recs.Where(r => r.WakuMode == 20).GroupBy(r => r.OyaNumber).Select(g => g.Count()).ToList();
                Assert.Equal(2, cells.Count);
                Get<RadioButton>(f, "radioButtonOCR").Checked = true;
                AddFrame(f, 1000, 300);
                Call(f, "pictureBox1_MouseDown", Get<PictureBox>(f, "pictureBox1"), Mouse(MouseButtons.Right, 1010, 310));
                Call(f, "削除DToolStripMenuItem_Click", null, EventArgs.Empty);
                // Deleting the OCR frame must leave both groups with the same counts as before.
                Assert.Equal(cells, recs.Where(r => r.WakuMode == 20).GroupBy(r => r.OyaNumber).Select(g => g.Count()));
            }
            finally { f.Close(); }
        }

        [Fact]
        public void FieldChoice_ClosedWithoutOk_IsNotTaken()
        {
            var f = NewSheet("S");
            try
            {
                // FIELD_S.ini lists two fields, so the dialog can offer 番号 as well as 氏名.
                File.WriteAllText(Path.Combine(root, "FIELD_S.ini"), "フィールド1=氏名,a:b:c,d:e:f\r\nフィールド2=番号,a:b:c,d:e:f\r\n", Sjis);
                var fields = Get<DataGridView>(f, "dataGridViewフィールド");
                fields.Rows.Add("氏名", "設定", "a:b:c", "d:e:f");
                fields.CurrentCell = fields[0, 0];
                Get<RadioButton>(f, "radioButtonOCR").Checked = true;
                AddFrame(f, 300, 300);
                // 番号 is picked but OK is never pressed, so the pump closes the dialog and the
                // choice must be discarded.
                onDialog = d => { ((FieldInput)d).comboBox1.SelectedItem = "番号"; };   // then the title-bar close
                Call(f, "dataGridViewTITLE_CellClick", null, new DataGridViewCellEventArgs(5, 0));
                Assert.Equal("氏名", Get<DataGridView>(f, "dataGridViewTITLE")[5, 0].Value);
            }
            finally { f.Close(); }
        }

        [Fact]
        public void DeletingTheNewFieldLine_KeepsTheFields()
        {
            var f = NewSheet("S");
            try
            {
                var fields = Get<DataGridView>(f, "dataGridViewフィールド");
                fields.Rows.Add("氏名");
                fields.CurrentCell = fields[0, 1];      // the grid's new-entry line
                Call(f, "削除DToolStripMenuItem1_Click", null, EventArgs.Empty);
                // Deleting the new-entry line must leave the real row above it in place.
                Assert.Equal("氏名", fields[0, 0].Value);
            }
            finally { f.Close(); }
        }

        // --- frame editing: hover, resize and numbering ---

        // a new sheet with one defined field, edit mode on, zoom 100, grid lines drawn
        private 帳票定義処理 EditSheet()
        {
            var f = NewSheet("S");
            Get<DataGridView>(f, "dataGridViewフィールド").Rows.Add("氏名");
            DefineField(f, 0);
            Get<PictureBox>(f, "pictureBox1").Refresh();
            return f;
        }

        // Runs an add that may loop without end: past 100000 frames the frame list is taken away
        // from the form, so the loop throws instead of hanging the run.
        private static void WithoutHanging(帳票定義処理 f, Action add)
        {
            // recIter is read once and put back in finally, so later asserts see the same list
            // even if the watcher took it away.
            var field = typeof(帳票定義処理).GetField("recIter", Any);
            var iter = (RecObjIterator)field.GetValue(f);
            bool done = false;
            var watch = new System.Threading.Thread(() =>
            {
                while (!done && iter.Recs.Count < 100000) System.Threading.Thread.Sleep(10);
                if (!done) field.SetValue(f, null);
            });
            watch.Start();
            try { add(); }
            finally { done = true; watch.Join(); field.SetValue(f, iter); }
        }

        [Fact]
        public void Hover_AfterMissingEveryFrame_StillSelectsAFrame()
        {
            var f = EditSheet();
            try
            {
                Get<RadioButton>(f, "radioButtonOCR").Checked = true;
                AddFrame(f, 300, 300);
                var pic = Get<PictureBox>(f, "pictureBox1");
                // The first hover hits nothing; the second, inside the frame placed at 300,300,
                // must still select it.
                Call(f, "pictureBox1_MouseMove", pic, Mouse(MouseButtons.None, 100, 100));   // misses
                Call(f, "pictureBox1_MouseMove", pic, Mouse(MouseButtons.None, 310, 310));
                Assert.True(Get<RecObjIterator>(f, "recIter").Recs.Single(r => r.WakuMode == 5).isSelect);
            }
            finally { f.Close(); }
        }

        [Fact]
        public void DiagonalDrag_OfOcrFrame_GrowsByThePointerMove()
        {
            var f = EditSheet();
            try
            {
                Get<RadioButton>(f, "radioButtonOCR").Checked = true;
                AddFrame(f, 300, 300);
                var p = Rects(f, 5).Single();
                var pic = Get<PictureBox>(f, "pictureBox1");
                Call(f, "pictureBox1_MouseDown", pic, Mouse(MouseButtons.Left, p.Right - 2, p.Bottom - 2));
                // The pointer goes from 2 px inside the corner to 28 and 18 px outside it, a move
                // of 30 by 20, so the frame grows by exactly that.
                Call(f, "pictureBox1_MouseMove", pic, Mouse(MouseButtons.Left, p.Right + 28, p.Bottom + 18));
                Assert.Equal(new Size(p.Width + 30, p.Height + 20), Rects(f, 5).Single().Size);
            }
            finally { f.Close(); }
        }

        [Fact]
        public void WidthDrag_OfOneGrid_LeavesTheOtherGridAndKeepsSelection()
        {
            var f = EditSheet();
            try
            {
                AddFrame(f, 400, 400);
                AddFrame(f, 400, 1200);
                var recs = Get<RecObjIterator>(f, "recIter").Recs;
                var a = recs.First(r => r.WakuMode == 1);
                var b = recs.Last(r => r.WakuMode == 1);
                var pic = Get<PictureBox>(f, "pictureBox1");
                // Presses 2 px inside the first grid's right edge, 10 px below its top, and drags
                // 122 px to the right.
                Call(f, "pictureBox1_MouseDown", pic, Mouse(MouseButtons.Left, a.Rec.Right - 2, a.Rec.Top + 10));
                Call(f, "pictureBox1_MouseMove", pic, Mouse(MouseButtons.Left, a.Rec.Right + 120, a.Rec.Top + 10));
                // RecCnt must still index the first grid's record after the drag.
                Assert.Same(a, recs[(int)Get<long>(f, "RecCnt")]);
                // There is one mode-8 record per grid, and after the drag they still carry the two
                // grids' OyaNumbers.
                Assert.Equal(new[] { a.OyaNumber, b.OyaNumber }, recs.Where(r => r.WakuMode == 8).Select(r => r.OyaNumber).OrderBy(o => o));
            }
            finally { f.Close(); }
        }

        [Fact]
        public void ZeroRowInterval_AddsAGridWithoutHanging()
        {
            var f = EditSheet();
            try
            {
                Get<TextBox>(f, "textBox縦間隔").Text = "0";
                WithoutHanging(f, () => AddFrame(f, 400, 400));
                // A cell count between 1 and 1000 shows the add came to an end.
                Assert.InRange(Rects(f, 20).Count, 1, 1000);
            }
            finally { f.Close(); }
        }

        [Fact]
        public void Delete_ThenAdd_GivesTheNewFrameAFreeNumber()
        {
            // Uses RecObjIterator on its own, without the form.
            var it = new RecObjIterator();
            long n = 0;
            int x = 0, y = 0, w = 0, h = 0;
            // Creates three 50×50 mode-5 frames at x 0, 100 and 200; init takes n by ref.
            for (int i = 0; i < 3; i++) it.init(i * 100, 0, 50, 50, 5, ref n, i, 100, true, true, ref x, ref y, ref w, ref h);
            // Removing index 1 leaves two frames with a gap in their numbering.
            it.Delete(1);
            it.init(400, 0, 50, 50, 5, ref n, 3, 100, true, true, ref x, ref y, ref w, ref h);
            // xResize widens only the frame numbered n, by 10. Widths 50, 50, 60 show that n names
            // the new frame alone, so its number is not shared with a kept frame.
            it.xResize(n, 10, -1);
            Assert.Equal(new[] { 50, 50, 60 }, it.Recs.Select(r => r.Rec.Width));
        }
    }
}
