/*
 * Event handlers of a Windows Forms window that edits a form definition, split across partial
 * files. Clicks on the field grid open a detail dialog and copy its settings back into the row,
 * while the file buttons put the chosen .cfg name or image path into the window. Clicks on the OMR
 * and OCR grids read a key from a column, pass it to recIter and repaint pictureBox1. The path in
 * labelJpgFileName is shared by the image button and the zoom combo box. Losing activation can
 * call button6_Click.
 */
namespace Checkmates {
    using System;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    
    
    public partial class 帳票定義処理 : Form {
        
        /// <summary>
        /// Only column 1 reacts, and header clicks (index -1) are ignored. Column 0 must hold a
        /// field name, or a message asks for one. Columns 2 and 3 seed the dialog, and after it
        /// closes they are overwritten from its properties.
        /// </summary>
        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e) {
            if ((e.ColumnIndex == -1)) {
                return;
            }
            if ((e.RowIndex == -1)) {
                return;
            }
            if ((e.ColumnIndex == 1)) {
                帳票定義詳細 form1 = new 帳票定義詳細();
                form1.FormName = this.comboBoxOMR.Text;
                if ((this.dataGridViewフィールド[0, e.RowIndex].Value != null)) {
                    if ((this.dataGridViewフィールド[2, e.RowIndex].Value != null)) {
                        form1.OMRConfData = this.dataGridViewフィールド[2, e.RowIndex].Value.ToString();
                    }
                    if ((this.dataGridViewフィールド[3, e.RowIndex].Value != null)) {
                        form1.OCR設定Data = this.dataGridViewフィールド[3, e.RowIndex].Value.ToString();
                    }
                    form1.labelフィールド.Text = this.dataGridViewフィールド[0, e.RowIndex].Value.ToString();
                    form1.ShowDialog();
                    // The write-back does not check the dialog result, so the cells take whatever
                    // the dialog's properties hold after it closes, even if they were null before.
                    this.dataGridViewフィールド[2, e.RowIndex].Value = form1.OMRConfData;
                    this.dataGridViewフィールド[3, e.RowIndex].Value = form1.OCR設定Data;
                    this.dataGridViewフィールド.Focus();
                    this.dataGridViewフィールド.CurrentCell = this.dataGridViewフィールド[0, e.RowIndex];
                }
                else {
                    MessageBox.Show("フィールドを入力して下さい。", "確認", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                }
            }
        }
        
        private void button10_Click(object sender, EventArgs e) {
            this.openFileDialog2.FileName = "*.cfg";
            if ((this.openFileDialog2.ShowDialog() == System.Windows.Forms.DialogResult.OK)) {
                // Only the text after the last backslash is kept, so "C:\cfg\front.cfg" becomes
                // "front.cfg". A name with no backslash is kept whole.
                string[] nn = this.openFileDialog2.FileName.ToString().Split('\\');
                this.textBox表CFG.Text = nn[(nn.Length - 1)];
            }
        }
        
        private void button11_Click(object sender, EventArgs e) {
            this.openFileDialog2.FileName = "*.cfg";
            if ((this.openFileDialog2.ShowDialog() == System.Windows.Forms.DialogResult.OK)) {
                string[] nn = this.openFileDialog2.FileName.ToString().Split('\\');
                this.textBox裏CFG.Text = nn[(nn.Length - 1)];
            }
        }
        
        /// <summary>
        /// Clears listBox6, the same as button14_Click.
        /// </summary>
        private void button12_Click(object sender, EventArgs e) {
            this.listBox6.Items.Clear();
        }
        
        private void button13_Click(object sender, EventArgs e) {
            this.openFileDialog1.Filter = "BMPファイル|*.bmp|JPGファイル|*.jpg";
            this.openFileDialog1.FileName = "*.bmp";
            if ((this.openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)) {
                this.labelJpgFileName.Text = this.openFileDialog1.FileName;
                // The canvas has the picture box's size, and the image is drawn at its own size
                // from offset OFFX/OFFY, so any part past the canvas edge is clipped. With offset
                // 10,20, image pixel (0,0) lands at (10,20). int.Parse throws if either offset box
                // is not an integer.
                Bitmap bmp = new Bitmap(this.pictureBox1.Width, this.pictureBox1.Height);
                System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp);
                Image bmp_jpg = Image.FromFile(this.labelJpgFileName.Text);
                g.DrawImage(bmp_jpg, int.Parse(this.OFFX.Text), int.Parse(this.OFFY.Text), bmp_jpg.Width, bmp_jpg.Height);
                // Disposing the loaded image releases the file, which Image.FromFile keeps open.
                // Only the copy drawn on bmp stays in the picture box.
                bmp_jpg.Dispose();
                g.Dispose();
                this.pictureBox1.Image = bmp;
                this.pictureBox1.Invalidate();
                this.RecCnt = -1;
            }
        }
        
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e) {
            // Redraws from the path button13_Click stored in labelJpgFileName. Before any file is
            // chosen, that text is whatever the label already shows.
            this.DispZoomFile(this.labelJpgFileName.Text);
            this.pictureBox1.Invalidate();
        }
        
        private void dataGridViewTITLE_CellClick(object sender, DataGridViewCellEventArgs e) {
            // Only column 5, on a data row, with checkBoxEDIT checked, opens the field picker.
            if ((e.ColumnIndex != 5)) {
                return;
            }
            if ((e.RowIndex == -1)) {
                return;
            }
            if ((this.checkBoxEDIT.Checked == false)) {
                return;
            }
            FieldInput form1 = new FieldInput();
            form1.comboBox1.Items.Clear();
            string[] cells = null;
            System.Collections.ArrayList retLst = new System.Collections.ArrayList();
            // Choices come from FIELD_<sheet>.ini, keys フィールドn. GetStringDataList returns the text
            // after '=', and its first comma-separated value is offered. For example,
            // "フィールド1=Name,OMR,OCR" offers "Name".
            retLst = Common.GetStringDataList((Common.RootPath + ("\\FIELD_" + (this.comboBoxOMR.Text + ".ini"))), "フィールド");
            // The empty first item lets the user pick nothing. An empty choice is then ignored by
            // the check below, so the record keeps its name.
            form1.comboBox1.Items.Add("");
            for (int i = 0; (i < retLst.Count); i++) {
                cells = retLst[i].ToString().Split(',');
                form1.comboBox1.Items.Add(cells[0]);
            }
            if (((form1.ShowDialog() == System.Windows.Forms.DialogResult.OK) 
                        && (form1.comboBox1.Text != ""))) {
                // Column 6 holds the row's index into recIter.Recs. It is parsed with int.Parse,
                // so an empty or non-numeric cell throws here.
                this.recIter.Recs[int.Parse(this.dataGridViewTITLE[6, e.RowIndex].Value.ToString())].フィールド名称 = form1.comboBox1.Text;
                this.dataGridViewTITLE[5, e.RowIndex].Value = form1.comboBox1.Text;
            }
        }
        
        private void dataGridViewOMR_CellContentClick(object sender, DataGridViewCellEventArgs e) {
            long key = 0;
            if ((e.RowIndex == -1)) {
                return;
            }
            // If column 4 is empty or not a number, the exception is swallowed and key stays 0,
            // which is still passed to recIter below.
            try {
                key = long.Parse(this.dataGridViewOMR[4, e.RowIndex].Value.ToString());
            }
            catch {
            }
            this.recIter.UnSelectObj();
            // OMR rows make two SetCount calls, with 30 and then 20, while OCR rows make a single
            // call with 5.
            this.recIter.SetCount(key, 30);
            this.recIter.SetCount(key, 20);
            this.pictureBox1.Invalidate();
            // DoEvents lets the repaint requested by Invalidate run before the handler returns.
            System.Windows.Forms.Application.DoEvents();
        }
        
        private void dataGridViewOCR_CellContentClick(object sender, DataGridViewCellEventArgs e) {
            long key = 0;
            if ((e.RowIndex == -1)) {
                return;
            }
            try {
                // The OCR grid keeps its key in column 5 instead of column 4. A parse failure
                // again leaves key at 0.
                key = long.Parse(this.dataGridViewOCR[5, e.RowIndex].Value.ToString());
            }
            catch {
            }
            this.recIter.UnSelectObj();
            this.recIter.SetCount(key, 5);
            this.pictureBox1.Invalidate();
            System.Windows.Forms.Application.DoEvents();
        }
        
        private void dataGridViewOMR_EnabledChanged(object sender, EventArgs e) {
            // Keeps the grid's inner scroll bars enabled or disabled along with the grid. Either
            // bar may be missing, so each is checked for null.
            ScrollBar h_scrollBar = this.GetScroll(true, this.dataGridViewOMR);
            ScrollBar v_scrollBar = this.GetScroll(false, this.dataGridViewOMR);
            if ((h_scrollBar != null)) {
                h_scrollBar.Enabled = this.dataGridViewOMR.Enabled;
            }
            if ((v_scrollBar != null)) {
                v_scrollBar.Enabled = this.dataGridViewOMR.Enabled;
            }
        }
        
        /// <summary>
        /// Searches depth-first: it returns ctl itself if it is a scroll bar of the requested
        /// orientation, otherwise the first match among its descendants in Controls order. It
        /// returns null when ctl is null or nothing matches.
        /// </summary>
        private ScrollBar GetScroll(bool horizontal, Control ctl) {
            if ((ctl != null)) {
                if ((horizontal && (ctl is HScrollBar))) {
                    return (ScrollBar)ctl;
                }
                else {
                    if (((horizontal == false) 
                                && (ctl is VScrollBar))) {
                        return (ScrollBar)ctl;
                    }
                }
                foreach (Control c in ctl.Controls) {
                    ScrollBar found = this.GetScroll(horizontal, c);
                    if ((found != null)) {
                        return found;
                    }
                }
            }
            return null;
        }
        
        private void 帳票定義処理_Deactivate(object sender, EventArgs e) {
            // Runs every time the window loses activation, but asks only when a sheet is selected
            // in comboBoxOMR. Answering Yes calls button6_Click with the deactivate event's
            // arguments.
            if ((this.comboBoxOMR.Text != "")) {
                if ((MessageBox.Show("帳票定義を保存しますか？", "確認", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)) {
                    this.button6_Click(sender, e);
                }
            }
        }
        
        private void button14_Click(object sender, EventArgs e) {
            this.listBox6.Items.Clear();
        }
        
        /// <summary>
        /// The components container is disposed only on an explicit dispose (disposing true), then
        /// the base Form releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if ((disposing && (this.components != null))) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
