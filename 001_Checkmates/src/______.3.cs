/*
 * Loads a saved form definition from INI, cfg and oya files named after the comboBoxOMR selection
 * into the form's controls, the picture box and the shared recIter.Recs collection. 設定1 reads
 * settings, draws the background image, and replays each .oya line through recIter.init, producing
 * an item and a preview frame per line. It then adds OCR boxes, assigns TITLE and OCR titles to
 * records by OyaNumber, and finishes with Data_Set. Data_Set is the common refresh: it rebuilds
 * the OMR, OCR, title and Seisa grids from recIter.Recs by WakuMode and highlights rows matching a
 * parent number or RecCount. Other handlers start a new definition, delete a definition's files,
 * reset records when the 6H/5H choice changes, fill size presets and toggle edit controls. RecCnt
 * (selected record index, -1 for none), SeqOyaNumber (next parent number) and OyaNumber are shared
 * across these handlers.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Collections;
using Checkmates.Reader;

namespace Checkmates
{
    public partial class 帳票定義処理 : Form
    {
        // ----------------------------------------------------
        // [20151214] OMRデータの読み込み
        // ----------------------------------------------------
        private void 設定1()
        {
            // tResult is filled through ref by each recIter.init call and handed to
            // H6_AddChild/H5_AddChild, while x1..y2 receive coordinates from the first init call
            // of a pair and feed the second.
            long tResult = 0;
            Int32 x1 = 0, y1 = 0, x2 = 0, y2 = 0;

            // Every INI path below is built by concatenation as RootPath + "\\OMR_" + <selected
            // name> + ".ini", so all keys are read from the file of the currently selected
            // definition.
            string RootPath = Common.RootPath;

            // OMRCFG holds the cfg file name, which is resolved against RootPath for labelOMR.
            string fOmrCfg = Common.GetStringData(RootPath + "\\OMR_" + comboBoxOMR.Text + ".ini", "OMRCFG");
            // Loading stops only when the OMRCFG key is empty and no new form name is typed; with
            // a typed name it continues, and Path.Combine with an empty second part leaves
            // labelOMR as RootPath itself.
            if (string.IsNullOrEmpty(fOmrCfg) && textBox帳票.Text == "")
            {
                MessageBox.Show(comboBoxOMR.Text + "におけるOMRファイルの設定がありません。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                labelOMR.Text = "";
                return;
            }

            labelOMR.Text = Path.Combine(RootPath, fOmrCfg);

            // Both buttons stay disabled while the definition loads and are re-enabled at the end
            // or on the early return after a missing .oya file.
            button2.Enabled = false;
            button8.Enabled = false;

            // Old records are cleared before any init call so the previous definition's frames are
            // not mixed into the new one.
            recIter.Recs.Clear();
            pictureBox1.Invalidate();
            recIter.Clear();

            textBox帳票.Text = "";
            dataGridViewOMR.Rows.Clear();
            dataGridViewSeisa.Rows.Clear();

            this.識別行1.Text = Common.GetStringData(RootPath + "\\OMR_" + comboBoxOMR.Text + ".ini", "定義");
            this.comboBox科目.Text = Common.GetStringData(RootPath + "\\OMR_" + comboBoxOMR.Text + ".ini", "科目名");

            // Any value other than "両面", including an empty or missing key, selects single-sided.
            if (Common.GetStringData(RootPath + "\\OMR_" + comboBoxOMR.Text + ".ini", "シート設定") == "両面")
            {
                radioButton片面.Checked = false;
                radioButton両面.Checked = true;
            }
            else
            {
                radioButton片面.Checked = true;
                radioButton両面.Checked = false;
            }

            // Any value other than "裏" selects the front side.
            if (Common.GetStringData(RootPath + "\\OMR_" + comboBoxOMR.Text + ".ini", "シート面") == "裏")
            {
                radioButton表.Checked = false;
                radioButton11.Checked = true;
            }
            else
            {
                radioButton表.Checked = true;
                radioButton11.Checked = false;
            }


            textBox表CFG.Text = Common.GetStringData(RootPath + "\\OMR_" + comboBoxOMR.Text + ".ini", "表面CFG");
            textBox裏CFG.Text = Common.GetStringData(RootPath + "\\OMR_" + comboBoxOMR.Text + ".ini", "裏面CFG");


            textBox横間隔.Text = Common.GetStringData(RootPath + "\\OMR_" + comboBoxOMR.Text + ".ini", "横間隔");
            textBox縦間隔.Text = Common.GetStringData(RootPath + "\\OMR_" + comboBoxOMR.Text + ".ini", "縦間隔");

            System.Collections.ArrayList StringList = new System.Collections.ArrayList();
            StringList = Common.GetStringDataList(RootPath + "\\OMR_" + comboBoxOMR.Text + ".ini", "識別");

            識別行1.Text = "";
            識別行2.Text = "";
            識別行3.Text = "";
            識別行4.Text = "";
            識別列1.Text = "";
            識別列2.Text = "";
            識別列3.Text = "";
            識別列4.Text = "";
            // The 識別 list must hold at least eight entries, four row values followed by four
            // column values; with fewer, all eight boxes stay blank, and entries past the eighth
            // are ignored.
            if (StringList.Count >= 8)
            {
                識別行1.Text = StringList[0].ToString();
                識別行2.Text = StringList[1].ToString();
                識別行3.Text = StringList[2].ToString();
                識別行4.Text = StringList[3].ToString();
                識別列1.Text = StringList[4].ToString();
                識別列2.Text = StringList[5].ToString();
                識別列3.Text = StringList[6].ToString();
                識別列4.Text = StringList[7].ToString();
            }


            System.Collections.ArrayList StringListField = new System.Collections.ArrayList();
            // Each フィールド entry is split on commas into name and two values, with the literal "設定"
            // inserted as the second grid column; an entry with fewer than three parts throws at
            // the index access.
            StringListField = Common.GetStringDataList(RootPath + "\\FIELD_" + comboBoxOMR.Text + ".ini", "フィールド");

            dataGridViewフィールド.Rows.Clear();
            for (int i = 0; i < StringListField.Count; i++)
            {
                string[] dd = StringListField[i].ToString().Split(',');
                dataGridViewフィールド.Rows.Add(dd[0], "設定", dd[1], dd[2]);
            }


            // 表示となるJPGファイルの表示
            var jpgfilepath = Common.GetStringData(RootPath + "\\OMR_" + comboBoxOMR.Text + ".ini", "OMRJPG");
            // The image and the .oya replay run only when OMRJPG is set; otherwise no OMR records
            // are created and only the OCR boxes below are added.
            if (jpgfilepath != "")
            {
                // 画像表示
                labelJpgFileName.Text = jpgfilepath;

                // アイテムクリア
                recIter.Recs.Clear();
                pictureBox1.Invalidate();

                try
                {
                    // The image is drawn into a bitmap the size of the picture box, shifted by the
                    // OFFX/OFFY offsets, so anything beyond the box is clipped; disposing the
                    // source Image right after drawing releases the file that Image.FromFile keeps
                    // open.
                    Bitmap bitmap = new Bitmap(pictureBox1.Width, pictureBox1.Height);
                    Graphics g = Graphics.FromImage(bitmap);
                    Image i = Image.FromFile(labelJpgFileName.Text);
                    g.DrawImage(i, Int32.Parse(OFFX.Text), Int32.Parse(OFFY.Text), i.Width, i.Height);
                    i.Dispose();
                    g.Dispose();
                    pictureBox1.Image = bitmap;
                }
                catch
                {
                    // Any failure here, including non-numeric OFFX or OFFY text, shows the
                    // missing-file message, and loading continues without a background.
                    MessageBox.Show("画像ファイルがありません。ファイル=" + jpgfilepath, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // OMRデータの表示
                string[] OyaFomart;
                // The .oya path is the cfg path with ".cfg" replaced, e.g. RootPath\A.cfg becomes
                // RootPath\A.oya; a null result ends loading here, skipping OCR, titles and
                // Data_Set.
                OyaFomart = FileReader.Read(labelOMR.Text.Replace(".cfg", ".oya"), null);

                if (OyaFomart == null)
                {
                    button2.Enabled = true;
                    button8.Enabled = true;
                    return;
                }

                // Parent numbers restart at 1 and are handed out in file order, so the first data
                // line gets 1, the second 2, and so on.
                SeqOyaNumber = 1;

                // The first .oya line holds the mode; exactly "6H" selects 6H, and any other text
                // selects 5H.
                if (OyaFomart[0] == "6H")
                {
                    radioButton6H.Checked = true;
                }
                else
                {
                    radioButton5H.Checked = true;
                }

                int i1;
                for (i1 = 1; i1 < OyaFomart.Length; i1++)
                {

                    // Every later line is "X,Y,W,H[,type,window1,window2]", where the first four
                    // fields are required and numeric; missing trailing fields keep the defaults
                    // "B", "0" and "0" because the empty catch swallows the index error, so a line
                    // with a type but no windows keeps the type and leaves both windows at "0".
                    string[] Dat = OyaFomart[i1].Split(',');
                    int X1, Y1;
                    double X2 = 0, Y2 = 0;
                    X1 = Int32.Parse(Dat[0].ToString());
                    Y1 = Int32.Parse(Dat[1].ToString());
                    X2 = Double.Parse(Dat[2].ToString());
                    Y2 = Double.Parse(Dat[3].ToString());
                    string Filed_Type = "B";
                    string window1 = "0";
                    string window2 = "0";
                    try
                    {
                        Filed_Type = Dat[4].ToString();
                        window1 = Dat[5].ToString();
                        window2 = Dat[6].ToString();
                    }
                    catch
                    {
                    }

                    // The direction code passed to the first init is 0 when neither radio is
                    // checked, 1 for 縦 and 2 for 横.
                    int temp_iterator = 0;
                    if (this.radioButton縦.Checked)
                    {
                        temp_iterator = 1;
                    }
                    if (this.radioButton横.Checked)
                    {
                        temp_iterator = 2;
                    }
                    // ReadFlag is 1 only while the records for one file line are being created and
                    // is reset to 0 after each line.
                    Common.ReadFlag = 1;
                    if (radioButton6H.Checked == true)
                    {
                        // The first init creates the item with mode 1, whose ref outputs are
                        // passed to H6_AddChild and the following mode-8 init; both calls use the
                        // same SeqOyaNumber, so one file line forms one parent group. Three data
                        // lines give parents 1, 2 and 3 and leave SeqOyaNumber at 4.
                        recIter.init(X1, Y1, X2, Y2, 1, ref tResult, SeqOyaNumber, Filed_Type, window1, window2, Int32.Parse(comboBox1.Text), radioButton右から左.Checked, radioButton上から下.Checked, ref x1, ref y1, ref x2, ref y2, temp_iterator);
                        H6_AddChild(SeqOyaNumber, (int)tResult, 0);
                        recIter.init(x1, y1, x2, y2, 8, ref tResult, SeqOyaNumber, Int32.Parse(comboBox1.Text), radioButton右から左.Checked, radioButton上から下.Checked, ref x1, ref y1, ref x2, ref y2, 0);
                        SeqOyaNumber++;
                    }
                    else
                    {
                        // Same pairing as the 6H branch, but the item is created with mode 2 and
                        // its children are added by H5_AddChild.
                        recIter.init(X1, Y1, X2, Y2, 2, ref tResult, SeqOyaNumber, Filed_Type, window1, window2, Int32.Parse(comboBox1.Text), radioButton右から左.Checked, radioButton上から下.Checked, ref x1, ref y1, ref x2, ref y2, temp_iterator);
                        H5_AddChild(SeqOyaNumber, (int)tResult, 0);
                        recIter.init(x1, y1, x2, y2, 8, ref tResult, SeqOyaNumber, Int32.Parse(comboBox1.Text), radioButton右から左.Checked, radioButton上から下.Checked, ref x1, ref y1, ref x2, ref y2, 0);
                        SeqOyaNumber++;
                    }
                    Common.ReadFlag = 0;
                }
            }
            else
            {
                labelJpgFileName.Text = "";
            }

            //　OCRの表示
            int ocrline1 = 0;
            dataGridViewOCR.Rows.Clear();
            BlockDataOCR = Common.GetStringDataList(RootPath + "\\OCR_" + comboBoxOMR.Text + ".ini", "BLOCK");
            BoxDataOCR = Common.GetStringDataList(RootPath + "\\OCR_" + comboBoxOMR.Text + ".ini", "DISP");
            // Each DISP entry is "X,Y,W,H"; X and Y are shifted by TimingX/TimingY when those
            // parse as integers and are left unchanged otherwise. For example, "100,200,30.5,40"
            // with TimingX "10" and an empty TimingY gives j1 110 and j2 200.
            for (int i = 0; i < BoxDataOCR.Count; i++)
            {
                // Row numbers are 1-based, i + 1, shown with four digits, e.g. "0001".
                ocrline1 = i;
                ocrline1++;
                string[] Dats = BoxDataOCR[i].ToString().Split(',');
                Int32 j1 = Int32.Parse(Dats[0].ToString());
                Int32 j2 = Int32.Parse(Dats[1].ToString());
                try
                {
                    j1 = j1 + Int32.Parse(TimingX.Text);
                }
                catch
                {
                }
                try
                {
                    j2 = j2 + Int32.Parse(TimingY.Text);
                }
                catch
                {
                }
                double j3 = Double.Parse(Dats[2].ToString());
                double j4 = Double.Parse(Dats[3].ToString());

                // The mode-5 init returns the Recs index of the new record, which is read back at
                // the next line; each OCR box takes its own parent number continuing from
                // SeqOyaNumber, so after three .oya lines two boxes get 4 and 5.
                long CNTLINE = recIter.init(j1, j2, j3, j4, 5, ref tResult, SeqOyaNumber, Int32.Parse(comboBox1.Text), radioButton右から左.Checked, radioButton上から下.Checked, ref x1, ref y1, ref x2, ref y2, 0);
                SeqOyaNumber++;
                // The grid shows the shifted X and Y but the width and height text exactly as
                // stored in the entry.
                dataGridViewOCR.Rows.Add(ocrline1.ToString("0000"), j1.ToString(), j2.ToString(), Dats[2], Dats[3], recIter.Recs[(int)CNTLINE].RecCount.ToString());
            }

            //　整査の表示
            BoxDataSEISA = Common.GetStringDataList(RootPath + "\\OMR_" + comboBoxOMR.Text + ".ini", "BOX");
            dataGridViewSeisa.Rows.Clear();
            for (int i = 0; i < BoxDataSEISA.Count; i++)
            {
                ocrline1 = i;
                ocrline1++;
                string[] Dats = BoxDataSEISA[i].ToString().Split(',');
                Int32 j1 = Int32.Parse(Dats[0].ToString());
                Int32 j2 = Int32.Parse(Dats[1].ToString());
                double j3 = Double.Parse(Dats[2].ToString());
                double j4 = Double.Parse(Dats[3].ToString());

                // The RecCount shown here is taken from recIter.Recs by the same position i as the
                // BOX entry, not from a record created for it, so it pairs with whatever record
                // sits at that index, or stays empty when there is none (Data_Set rebuilds the rows).
                dataGridViewSeisa.Rows.Add(ocrline1.ToString("0000"), j1.ToString(), j2.ToString(), Dats[2], Dats[3], i < recIter.Recs.Count ? recIter.Recs[i].RecCount.ToString() : "");
            }

            //　帳票リード設定の表示
            dataGridViewTITLE.Rows.Clear();
            // TITLE and BLOCK are read in parallel by index, so BLOCK needs at least as many
            // entries as TITLE or BlockData[i] throws.
            BoxOMR_Title = Common.GetStringDataList(RootPath + "\\OMR_" + comboBoxOMR.Text + ".ini", "TITLE");
            BlockData = Common.GetStringDataList(RootPath + "\\OMR_" + comboBoxOMR.Text + ".ini", "BLOCK");
            ocrline1 = 1;
            long nnn = 1;
            string CCC = "";
            long NNN = 0;
            // Title numbering starts at the parent number of the first record with mode 20, 30, 1
            // or 2, and stays at 1 when there is none.
            for (int i = 0; i < recIter.Recs.Count; i++)
            {
                if (recIter.Recs[i].WakuMode == 20 || recIter.Recs[i].WakuMode == 30 || recIter.Recs[i].WakuMode == 1 || recIter.Recs[i].WakuMode == 2)
                {
                    nnn = recIter.Recs[i].OyaNumber;
                    break;
                }
            }
            // The i-th TITLE entry is assigned to parent number nnn + i; appending ",,," ensures
            // AAA[1] exists, so "科目A" alone splits to "科目A" and three empty fields.
            for (int i = 0; i < BoxOMR_Title.Count; i++)
            {
                string[] AAA = (BoxOMR_Title[i].ToString() + ",,,").Split(',');
                string[] BBB = BlockData[i].ToString().Split(',');

                // Every record with the current parent number and mode 20, 30, 1 or 2 receives the
                // name and field name; NNN becomes the RecCount of the last such record in list
                // order and keeps its previous value when none matches.
                for (int k = 0; k < recIter.Recs.Count; k++)
                {
                    if (recIter.Recs[k].OyaNumber == nnn)
                    {
                        if (
                            recIter.Recs[k].WakuMode == 20 ||
                            recIter.Recs[k].WakuMode == 30 ||
                            recIter.Recs[k].WakuMode == 1 ||
                            recIter.Recs[k].WakuMode == 2
                            )
                        {
                            recIter.Recs[k].名称 = AAA[0];
                            recIter.Recs[k].フィールド名称 = AAA[1];
                            NNN = recIter.Recs[k].RecCount;
                        }
                    }
                }

                // The BLOCK entry's parts are appended to CCC, with commas between parts.
                for (int k = 0; k < BBB.Length; k++)
                {
                    CCC = CCC + BBB[k];
                    if (k != BBB.Length - 1)
                    {
                        CCC = CCC + ",";
                    }
                }

                // Title row columns are row number, "OMR", parent number, name, block text, field
                // name and RecCount.
                dataGridViewTITLE.Rows.Add(ocrline1.ToString("0000"), "OMR", nnn.ToString("0000"), AAA[0], CCC, AAA[1], NNN.ToString());
                ocrline1++;
                nnn++;
            }
            // Titles and types are parallel lists read from the OCR INI, and BoxOCR_Type is
            // indexed by the same i as the titles.
            BoxOCR_Title = Common.OCR_GetTitle(RootPath + "\\OCR_" + comboBoxOMR.Text + ".ini");
            BoxOCR_Type = Common.OCR_GetType(RootPath + "\\OCR_" + comboBoxOMR.Text + ".ini");

            // OCR title numbering starts at the parent number of the first mode-5 record; with
            // none, nnn keeps its value from the OMR loop.
            for (int k = 0; k < recIter.Recs.Count; k++)
            {
                if (recIter.Recs[k].WakuMode == 5)
                {
                    nnn = recIter.Recs[k].OyaNumber;
                    break;
                }
            }

            for (int i = 0; i < BoxOCR_Title.Count; i++)
            {
                // The first comma part is the title, and the remaining parts are appended to CCC
                // for the block column.
                string[] AAA = BoxOCR_Title[i].ToString().Split(',');
                for (int j = 1; j < AAA.Length; j++)
                {
                    CCC = CCC + AAA[j];
                    if (j != AAA.Length - 1)
                    {
                        CCC = CCC + ",";
                    }
                }

                // NNN is reset for each OCR title, so the row shows 0 when no mode-5 record has
                // that parent number.
                NNN = 0;

                for (int k = 0; k < recIter.Recs.Count; k++)
                {
                    if (recIter.Recs[k].OyaNumber != nnn) continue;
                    if (recIter.Recs[k].WakuMode == 5)
                    {
                        recIter.Recs[k].名称 = AAA[0];
                        recIter.Recs[k].フィールド名称 = BoxOCR_Type[i].ToString();
                        NNN = recIter.Recs[k].RecCount;
                    }
                }
                // 明細OCRタイトル追加
                dataGridViewTITLE.Rows.Add(ocrline1.ToString("0000"), "OCR", nnn.ToString("0000"), AAA[0], CCC, BoxOCR_Type[i].ToString(), NNN.ToString());
                ocrline1++;
                nnn++;
            }

            // The zoom view is given the image path, which is empty when OMRJPG was not set.
            DispZoomFile(labelJpgFileName.Text);
            pictureBox1.Invalidate();

            // Data_Set clears and rebuilds all four grids from recIter.Recs, so the rows added
            // above are replaced; what lasts from the title loops is the 名称 and フィールド名称 now stored
            // on the records.
            Data_Set(-1, -1);
            button2.Enabled = true;
            button8.Enabled = true;
        }

        /// <summary>
        /// Starts a new definition: it rejects an empty name or one already in the DATA list of
        /// OMR.ini, then clears records, grids and settings and selects the new name.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            // 帳票が未定の場合
            if (textBox帳票.Text == "")
            {
                MessageBox.Show("帳票名を入力して下さい。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Information);

                textBox帳票.Focus();
                return;
            }

            ArrayList StringList = new ArrayList();
            StringList = Common.GetStringDataList(Path.Combine(Common.RootPath, "OMR.ini"), "DATA");
            // The duplicate check uses exact string equality, so names differing only in case
            // count as different.
            for (int i = 0; i < StringList.Count; i++)
            {
                if (StringList[i].ToString() == textBox帳票.Text)
                {
                    MessageBox.Show("同じ帳票があります。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    textBox帳票.Focus();
                    return;
                }
            }

            shinki = 1;

            // The cfg path for the new definition is RootPath\<name>.cfg; this handler sets the
            // path but creates no file.
            labelOMR.Text = Common.RootPath + "\\" + textBox帳票.Text + ".cfg";

            // Pending window messages are processed before the display is cleared.
            Application.DoEvents();

            labelJpgFileName.Text = "";
            pictureBox1.Image = null;

            recIter.Recs.Clear();
            pictureBox1.Invalidate();

            TimingX.Text = "";
            TimingY.Text = "";
            selData.Clear();
            dataGridViewTITLE.Rows.Clear();
            dataGridViewOCR.Rows.Clear();
            dataGridViewOMR.Rows.Clear();
            dataGridViewSeisa.Rows.Clear();
            dataGridViewフィールド.Rows.Clear();
            // RecCnt -1 marks that no record is selected, which disables the context menu items.
            RecCnt = -1;
            OyaNumber = -1;
            SeqOyaNumber = 1;

            //識別
            識別行1.Text = "";
            識別行2.Text = "";
            識別行3.Text = "";
            識別行4.Text = "";
            識別列1.Text = "";
            識別列2.Text = "";
            識別列3.Text = "";
            識別列4.Text = "";

            //CFGファイル
            textBox表CFG.Text = "";
            textBox裏CFG.Text = "";

            // The combo list is rebuilt from OMR.ini plus the new name; the new name is not
            // written to OMR.ini here.
            comboBoxOMR.Items.Clear();
            for (int i = 0; i < StringList.Count; i++)
            {
                comboBoxOMR.Items.Add(StringList[i]);
            }
            comboBoxOMR.Items.Add(textBox帳票.Text);
            this.comboBoxOMR.Text = textBox帳票.Text;

            // The last '\\'-separated segment of the cfg path goes into the front or back CFG box
            // depending on the 表 radio button, e.g. RootPath\A.cfg gives "A.cfg".
            if (radioButton表.Checked == true)
            {
                string[] AA = labelOMR.Text.Split('\\');
                this.textBox表CFG.Text = AA[AA.Length - 1];
            }
            else
            {
                string[] AA = labelOMR.Text.Split('\\');
                this.textBox裏CFG.Text = AA[AA.Length - 1];
            }
        }

        /// <summary>
        /// Name entry and deletion are enabled only while a record is selected; the range check
        /// against Recs happens in the click handler.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            名称入力MToolStripMenuItem.Enabled = false;
            削除DToolStripMenuItem.Enabled = false;

            if (RecCnt != -1)
            {
                削除DToolStripMenuItem.Enabled = true;
                名称入力MToolStripMenuItem.Enabled = true;
            }
        }

        /// <summary>
        /// Changing the 6H choice discards all records, grid rows and the selection, restarts
        /// parent numbering at 1 and presets the size boxes to 28 and 41; CheckedChanged fires for
        /// both checking and unchecking.
        /// </summary>
        private void radioButton6H_CheckedChanged(object sender, EventArgs e)
        {
            recIter.Recs.Clear();
            recIter.RecCount = 0;
            pictureBox1.Invalidate();
            selData.Clear();
            dataGridViewTITLE.Rows.Clear();
            dataGridViewOCR.Rows.Clear();
            dataGridViewOMR.Rows.Clear();
            dataGridViewSeisa.Rows.Clear();
            RecCnt = -1;

            textBox高さ.Text = "28";
            textBox幅.Text = "41";
            SeqOyaNumber = 1;
            OyaNumber = -1;
        }

        /// <summary>
        /// Same reset as the 6H handler, with the 5H size presets 33 and 50.
        /// </summary>
        private void radioButton5H_CheckedChanged(object sender, EventArgs e)
        {
            recIter.Recs.Clear();
            recIter.RecCount = 0;
            pictureBox1.Invalidate();

            selData.Clear();
            dataGridViewTITLE.Rows.Clear();
            dataGridViewOCR.Rows.Clear();
            dataGridViewOMR.Rows.Clear();
            dataGridViewSeisa.Rows.Clear();

            RecCnt = -1;

            textBox高さ.Text = "33";
            textBox幅.Text = "50";
            SeqOyaNumber = 1;
            OyaNumber = -1;
        }

        /// <summary>
        /// Rebuilds every grid from recIter.Recs by WakuMode: modes 20 and 30 go to the OMR grid, 5
        /// to the OCR grid plus a title row, 1 and 2 to a title row, and 8 to the Seisa grid, while
        /// other modes are skipped. OMR and title rows whose parent number equals OyaNum are then
        /// highlighted, as are OCR rows whose RecCount equals RecNum. The grids are hidden while
        /// they are refilled and shown again at the end.
        /// </summary>
        private void Data_Set(long OyaNum, long RecNum)
        {
            int i;
            int omr_line = 1;
            int ocr_line = 1;
            int tit_line = 1;
            int seisa_line = 1;
            dataGridViewOMR.Visible = false;
            dataGridViewOCR.Visible = false;
            dataGridViewTITLE.Visible = false;
            dataGridViewSeisa.Visible = false;

            dataGridViewOMR.Rows.Clear();
            dataGridViewOCR.Rows.Clear();
            dataGridViewTITLE.Rows.Clear();
            dataGridViewSeisa.Rows.Clear();

            string CCC = "";

            for (i = 0; i < recIter.Recs.Count; i++)
            {
                switch (recIter.Recs[i].WakuMode)
                {
                    case 20:
                    case 30:
                        // Mark type and window sizes come from the mode-1 or mode-2 record with
                        // the same parent number; when several exist the last one in list order
                        // wins, and with none the values are "B" and blanks.
                        long rtype;
                        string ttt, ttt_window1, ttt_window2;
                        rtype = recIter.Recs[i].OyaNumber;
                        ttt = "B";
                        ttt_window1 = "";
                        ttt_window2 = "";

                        for (int k = 0; k < recIter.Recs.Count; k++)
                        {
                            if (rtype == recIter.Recs[k].OyaNumber)
                            {
                                if (recIter.Recs[k].WakuMode == 2 || recIter.Recs[k].WakuMode == 1)
                                {
                                    ttt = recIter.Recs[k].Mark種別;
                                    ttt_window1 = recIter.Recs[k].幅;
                                    ttt_window2 = recIter.Recs[k].高さ;
                                }
                            }
                        }

                        // Columns are row number, parent number, row (3 digits), column (3
                        // digits), RecCount, mark type, both window values, and the X and Y
                        // position.
                        dataGridViewOMR.Rows.Add(
                            omr_line.ToString("0000"),
                            recIter.Recs[i].OyaNumber.ToString("0000"),
                            recIter.Recs[i].OMR_行.ToString("000"),
                            recIter.Recs[i].OMR_列.ToString("000"),
                            recIter.Recs[i].RecCount.ToString(),
                            ttt,
            ttt_window1,
                            ttt_window2,
                            recIter.Recs[i].Rec.X.ToString(),
                            recIter.Recs[i].Rec.Y.ToString()
                        );
                        omr_line++;
                        break;

                    case 5:
                        dataGridViewOCR.Rows.Add(
                            ocr_line.ToString("0000"),
                            recIter.Recs[i].Rec.X.ToString(),
                            recIter.Recs[i].Rec.Y.ToString(),
                            recIter.Recs[i].Rec.Width.ToString(),
                            recIter.Recs[i].Rec.Height.ToString(),
                            recIter.Recs[i].RecCount.ToString()
                        );
                        ocr_line++;

                        //　OCRデータの下のタイトル表示
                        CCC = "";
                        dataGridViewTITLE.Rows.Add(
                            tit_line.ToString("0000"),
                            "OCR",
                            recIter.Recs[i].OyaNumber.ToString("0000"),
                            recIter.Recs[i].名称,
                            CCC,
                            recIter.Recs[i].フィールド名称,
                            recIter.Recs[i].RecCount.ToString()
                        );
                        tit_line++;
                        break;

                    case 1:
                    case 2:
                        // ChildDataの連結作成
                        CCC = GetChileData(recIter.Recs[i].OyaNumber);
                        dataGridViewTITLE.Rows.Add(
                            tit_line.ToString("0000"),
                            "OMR",
                            recIter.Recs[i].OyaNumber.ToString("0000"),
                            recIter.Recs[i].名称,
                            CCC,
                            recIter.Recs[i].フィールド名称,
                            recIter.Recs[i].RecCount
                        );
                        tit_line++;
                        break;

                    case 8:
                        dataGridViewSeisa.Rows.Add(
                            seisa_line.ToString("0000"),
                            recIter.Recs[i].Rec.X.ToString(),
                            recIter.Recs[i].Rec.Y.ToString(),
                            recIter.Recs[i].Rec.Width.ToString(),
                            recIter.Recs[i].Rec.Height.ToString(),
                            recIter.Recs[i].RecCount.ToString()
                        );
                        seisa_line++;
                        break;

                    default:
                        break;
                }
            }

            // Column 0 is the zero-padded row number text, so text order matches numeric order,
            // e.g. "0002" before "0010".
            dataGridViewOMR.Sort(dataGridViewOMR.Columns[0], ListSortDirection.Ascending);

            for (int i1 = 0; i1 < dataGridViewOMR.Rows.Count; i1++)
            {
                // Column 1 holds the parent number as "0003", which parses back to 3 for the
                // comparison with OyaNum.
                if (Int32.Parse(this.dataGridViewOMR[1, i1].Value.ToString()) == OyaNum)
                {
                    dataGridViewOMR[0, i1].Style.BackColor = System.Drawing.Color.Yellow;
                    dataGridViewOMR[1, i1].Style.BackColor = System.Drawing.Color.Yellow;
                    dataGridViewOMR[2, i1].Style.BackColor = System.Drawing.Color.Yellow;
                    dataGridViewOMR[3, i1].Style.BackColor = System.Drawing.Color.Yellow;
                    dataGridViewOMR[4, i1].Style.BackColor = System.Drawing.Color.Yellow;
                    dataGridViewOMR[5, i1].Style.BackColor = System.Drawing.Color.Yellow;
                    dataGridViewOMR[6, i1].Style.BackColor = System.Drawing.Color.Yellow;
                    dataGridViewOMR[7, i1].Style.BackColor = System.Drawing.Color.Yellow;
                    dataGridViewOMR[8, i1].Style.BackColor = System.Drawing.Color.Yellow;
                    dataGridViewOMR[9, i1].Style.BackColor = System.Drawing.Color.Yellow;
                    // Scrolling runs for each match, so the last matching row ends up as the first
                    // one displayed.
                    dataGridViewOMR.FirstDisplayedScrollingRowIndex = i1;
                }
            }

            for (int i1 = 0; i1 < dataGridViewTITLE.Rows.Count; i1++)
            {
                // Column 2 is the parent number for both the OMR and OCR title rows.
                if (Int32.Parse(this.dataGridViewTITLE[2, i1].Value.ToString()) == OyaNum)
                {
                    dataGridViewTITLE[0, i1].Style.BackColor = System.Drawing.Color.Yellow;
                    dataGridViewTITLE[1, i1].Style.BackColor = System.Drawing.Color.Yellow;
                    dataGridViewTITLE[2, i1].Style.BackColor = System.Drawing.Color.Yellow;
                    dataGridViewTITLE[3, i1].Style.BackColor = System.Drawing.Color.Yellow;
                    dataGridViewTITLE[4, i1].Style.BackColor = System.Drawing.Color.Yellow;
                    dataGridViewTITLE[5, i1].Style.BackColor = System.Drawing.Color.Yellow;
                    dataGridViewTITLE[6, i1].Style.BackColor = System.Drawing.Color.Yellow;
                    dataGridViewTITLE.FirstDisplayedScrollingRowIndex = i1;
                }
            }

            // OCR
            for (int i1 = 0; i1 < dataGridViewOCR.Rows.Count; i1++)
            {
                // OCR rows are matched on RecNum against the RecCount in column 5, not on the
                // parent number; only columns 0 to 4 are coloured.
                if (Int32.Parse(this.dataGridViewOCR[5, i1].Value.ToString()) == RecNum)
                {
                    dataGridViewOCR[0, i1].Style.BackColor = System.Drawing.Color.Yellow;
                    dataGridViewOCR[1, i1].Style.BackColor = System.Drawing.Color.Yellow;
                    dataGridViewOCR[2, i1].Style.BackColor = System.Drawing.Color.Yellow;
                    dataGridViewOCR[3, i1].Style.BackColor = System.Drawing.Color.Yellow;
                    dataGridViewOCR[4, i1].Style.BackColor = System.Drawing.Color.Yellow;
                    dataGridViewOCR.FirstDisplayedScrollingRowIndex = i1;
                }
            }

            dataGridViewOMR.Enabled = true;
            dataGridViewOCR.Enabled = true;
            dataGridViewTITLE.Enabled = true;
            dataGridViewSeisa.Enabled = true;

            dataGridViewOMR.Visible = true;
            dataGridViewOCR.Visible = true;
            dataGridViewTITLE.Visible = true;
            dataGridViewSeisa.Visible = true;

            pictureBox1.Invalidate();
        }

        /// <summary>
        /// Joins the ChildCount of every mode-20/30 record with the given parent number, in list
        /// order, with commas; counts 4 and 5 give "4,5", and no matching record gives "".
        /// </summary>
        private string GetChileData(long Oya)
        {
            string CCC = "";
            for (int i = 0; i < recIter.Recs.Count; i++)
            {
                if (Oya == recIter.Recs[i].OyaNumber)
                {
                    switch (recIter.Recs[i].WakuMode)
                    {
                        case 20:
                        case 30:
                            CCC = CCC + recIter.Recs[i].ChildCount.ToString();
                            CCC = CCC + ",";
                            break;
                    }
                }
            }
            if (CCC == "")
            {
                return "";
            }
            else
            {
                return CCC.Substring(0, CCC.Length - 1);
            }
        }

        private void 名称入力MToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // RecCnt is the selected record index, with -1 meaning nothing is selected; an index
            // past the end of Recs is ignored.
            if (RecCnt == -1) return;
            if (RecCnt >= recIter.Recs.Count) return;

            // Records with mode 8 cannot be named, and the user is told to hide previews and
            // refresh first.
            if (recIter.Recs[(int)RecCnt].WakuMode == 8)
            {
                MessageBox.Show("プレビュー用の枠には項目名を設定できません、プレビューのチェックを外し「更新」ボタンにてプレビューを除いた枠の表示にして下さい。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // 名称設定画面の表示
            名称入力 Form3 = new 名称入力();
            Form3.textBox2.Text = recIter.Recs[(int)RecCnt].名称;
            Form3.ShowDialog();

            recIter.Recs[(int)RecCnt].名称 = Form3.inputData1;
            Data_Set(-1, -1);
        }

        /// <summary>
        /// Size presets for this option: 34 and 49 under 6H, otherwise 40 and 60.
        /// </summary>
        private void radioButton1_CheckedChanged_1(object sender, EventArgs e)
        {
            if (radioButton6H.Checked == true)
            {
                this.textBox高さ.Text = "34";
                this.textBox幅.Text = "49";
            }
            else
            {
                this.textBox高さ.Text = "40";
                this.textBox幅.Text = "60";
            }
        }

        /// <summary>
        /// Size presets for this option: 28 and 41 under 6H, otherwise 33 and 50, the same values
        /// the 6H/5H handlers set.
        /// </summary>
        private void radioButton3_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton6H.Checked == true)
            {
                this.textBox高さ.Text = "28";
                this.textBox幅.Text = "41";
            }
            else
            {
                this.textBox高さ.Text = "33";
                this.textBox幅.Text = "50";
            }
        }

        /// <summary>
        /// Size presets for this option: 23 and 41 under 6H, otherwise 28 and 50.
        /// </summary>
        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton6H.Checked == true)
            {
                this.textBox高さ.Text = "23";
                this.textBox幅.Text = "41";
            }
            else
            {
                this.textBox高さ.Text = "28";
                this.textBox幅.Text = "50";
            }
        }

        /// <summary>
        /// Loads a chosen BMP or JPG as the background using the same offset drawing as 設定1;
        /// labelJpgFileName is set before the image is read.
        /// </summary>
        private void button7_Click(object sender, EventArgs e)
        {
            // 画像を取り込む
            // ファイルのダイアログの初期設定
            openFileDialog1.Filter = "BMPファイル|*.bmp|JPGファイル|*.jpg";
            openFileDialog1.FileName = "*.bmp";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                labelJpgFileName.Text = openFileDialog1.FileName;
                Bitmap bitmap = new Bitmap(pictureBox1.Width, pictureBox1.Height);
                Graphics g = Graphics.FromImage(bitmap);
                Image i = Image.FromFile(labelJpgFileName.Text);
                g.DrawImage(i, Int32.Parse(OFFX.Text), Int32.Parse(OFFY.Text), i.Width, i.Height);
                i.Dispose();
                g.Dispose();

                pictureBox1.Image = bitmap;
                pictureBox1.Invalidate();
            }
        }

        /// <summary>
        /// Copies the three checkboxes into recIter's OMR, OCR and preview display flags as 1 or 0,
        /// then invalidates the picture box so it is redrawn.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // OMRの表示
            if (checkBox1.Checked == true)
            {
                recIter.OMR表示 = 1;
            }
            else
            {
                recIter.OMR表示 = 0;
            }
            // OCRの表示
            if (checkBox2.Checked == true)
            {
                recIter.OCR表示 = 1;
            }
            else
            {
                recIter.OCR表示 = 0;
            }
            //　プレビュー
            if (checkBox3.Checked == true)
            {
                recIter.プレビュー表示 = 1;
            }
            else
            {
                recIter.プレビュー表示 = 0;
            }
            pictureBox1.Invalidate();
        }

        /// <summary>
        /// Deletes the selected definition after a Yes confirmation: the OMR and OCR data entries
        /// first, then its OMR_, OCR_ and FIELD_ INI files and its .cfg and .oya files, and finally
        /// reloads the combo list from OMR.ini and runs button5_Click.
        /// </summary>
        private void button8_Click(object sender, EventArgs e)
        {
            // 確認メッセージ
            if (this.comboBoxOMR.Text == "") return;
            if (MessageBox.Show("帳票定義を削除しますか？", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes)
            {
                return;
            }
            OMR_DataDelete(this.comboBoxOMR.Text);
            OCR_DataDelete(comboBoxOMR.Text);

            string CCC = "";
            CCC = Common.RootPath + "\\OMR_" + comboBoxOMR.Text + ".ini";
            // Each file is deleted in its own try block so a failure on one does not stop the
            // rest; File.Delete does not throw when the file is absent.
            try
            {
                File.Delete(CCC);
                // After each delete that succeeds, the handler pauses 20 ms and processes pending
                // messages; both steps are skipped when Delete throws.
                Thread.Sleep(20);
                Application.DoEvents();
            }
            catch { }
            CCC = Common.RootPath + "\\OCR_" + comboBoxOMR.Text + ".ini";
            try
            {
                File.Delete(CCC);
                Thread.Sleep(20);
                Application.DoEvents();
            }
            catch { }

            CCC = Common.RootPath + "\\FIELD_" + comboBoxOMR.Text + ".ini";
            try
            {
                File.Delete(CCC);
                Thread.Sleep(20);
                Application.DoEvents();
            }
            catch { }

            CCC = Common.RootPath + "\\" + this.comboBoxOMR.Text + ".cfg";
            try
            {
                File.Delete(CCC);
                Thread.Sleep(20);
                Application.DoEvents();
            }
            catch { }
            
            CCC = Common.RootPath + "\\" + this.comboBoxOMR.Text + ".oya";
            try
            {
                File.Delete(CCC);
                Thread.Sleep(20);
                Application.DoEvents();
            }
            catch { }

            ArrayList StringList = new ArrayList();
            StringList = Common.GetStringDataList(Path.Combine(Common.RootPath, "OMR.ini"), "DATA");
            this.comboBoxOMR.Items.Clear();
            for (int i = 0; i < StringList.Count; i++)
            {
                this.comboBoxOMR.Items.Add(StringList[i]);
            }
            this.textBox帳票.Text = "";
            this.dataGridViewフィールド.Rows.Clear();
            this.labelJpgFileName.Text = "";
            button5_Click(sender, e);
        }

        /// <summary>
        /// Removes only the background image; records and grids are kept.
        /// </summary>
        private void button9_Click(object sender, EventArgs e)
        {
            pictureBox1.Image = null;
            labelJpgFileName.Text = "";
        }

        /// <summary>
        /// The edit checkbox enables or disables all editing controls, menus and grids together, so
        /// they stay in step with edit mode.
        /// </summary>
        private void checkBoxEDIT_CheckedChanged(object sender, EventArgs e)
        {
            groupBox2.Enabled = checkBoxEDIT.Checked;
            groupBox3.Enabled = checkBoxEDIT.Checked;
            groupBox4.Enabled = checkBoxEDIT.Checked;

            this.buttonSelect.Enabled = checkBoxEDIT.Checked;
            this.radioButtonOMR.Enabled = checkBoxEDIT.Checked;
            this.radioButtonOCR.Enabled = checkBoxEDIT.Checked;
            this.radioButtonSeisa.Enabled = checkBoxEDIT.Checked;

            this.button9.Enabled = checkBoxEDIT.Checked;

            contextMenuStrip1.Enabled = checkBoxEDIT.Checked;
            this.button6.Enabled = checkBoxEDIT.Checked;

            this.読み取り範囲枠の追加AToolStripMenuItem.Enabled = checkBoxEDIT.Checked;
            this.dataGridViewフィールド.Enabled = checkBoxEDIT.Checked;

            this.button5.Enabled = checkBoxEDIT.Checked;

            this.radioButton横.Enabled = checkBoxEDIT.Checked;
            this.radioButton縦.Enabled = checkBoxEDIT.Checked;
        }

        private void 削除DToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Removes the current field row; this requires a current row, because CurrentRow is
            // null when the grid has none. The new-entry line cannot be removed.
            if (this.dataGridViewフィールド.CurrentRow.IsNewRow) return;
            // The row is removed by the index of the current row, which also drops its name and
            // values from the field list.
            this.dataGridViewフィールド.Rows.RemoveAt(this.dataGridViewフィールド.CurrentRow.Index);
        }
    }
}
