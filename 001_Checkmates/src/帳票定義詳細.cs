/*
 * A modal dialog that edits one field's OMR and OCR settings as colon-separated strings. The
 * caller sets FormName, OMRConfData and OCR設定Data before showing it. The Load handler splits those
 * strings into the controls. OK checks the inputs and rebuilds both strings into the same public
 * fields, while Cancel leaves them untouched. Because the checkbox array is built from Flags, a
 * flag's index links its checkbox to its slot in the OMR string, and index 6 also decides whether
 * the min/max boxes are read and saved.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Checkmates
{
    /// <summary>
    /// フィールドの詳細(OMR設定・OCR設定)入力画面。
    /// OMR設定は「出力方式[@変換テーブル名]:ノーマーク:ダブルマーク:文字間:左詰め:右詰め:ブランク:最大最小:最小:最大」
    /// (チェックの無い項目は空)、OCR設定は「出力方式:桁数::」の形で FIELD_&lt;帳票&gt;.ini に保存される。
    /// </summary>
    public class 帳票定義詳細 : Form
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>帳票名</summary>
        public string FormName;
        /// <summary>OMR設定(キャンセル時は元のまま)</summary>
        public string OMRConfData;
        /// <summary>OCR設定(キャンセル時は元のまま)</summary>
        public string OCR設定Data;

        public Label labelフィールド;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private GroupBox groupBoxOMR;
        private GroupBox groupBoxOCR;
        private ComboBox comboBoxOMR方式;
        private TextBox textBox変換;
        private CheckBox[] checkBoxFlags;
        private TextBox textBox最小;
        private TextBox textBox最大;
        private ComboBox comboBoxOCR方式;
        private TextBox textBox桁数;
        private Button button1;
        private Button button9;

        private static readonly string[] Flags = { "ノーマーク", "ダブルマーク", "文字間", "左詰め", "右詰め", "ブランク", "最大最小" };

        public 帳票定義詳細()
        {
            InitializeComponent();
        }

        private void 帳票定義詳細_Load(object sender, EventArgs e)
        {
            this.Text = "帳票定義詳細 " + FormName;
            if (!string.IsNullOrEmpty(OMRConfData))
            {
                // The saved string has ten fields: the method, seven flag slots, then min and max.
                // For example, "2桁数字:::::::最大最小:1:9" has only 最大最小 on, with min 1 and max 9.
                string[] omrs = OMRConfData.Split(':');
                string[] method = omrs[0].Split('@');
                comboBoxOMR方式.Text = method[0];
                // The table name is taken only when there is exactly one '@'; otherwise the box is
                // set to empty.
                textBox変換.Text = method.Length == 2 ? method[1] : "";
                for (int i = 0; i < Flags.Length; i++)
                {
                    // A flag counts as on when its name matches any whole element, whatever slot
                    // that element is in.
                    checkBoxFlags[i].Checked = omrs.Contains(Flags[i]);
                }
                // Min and max are read from the last two elements, and only when 最大最小 is on;
                // otherwise the boxes keep their empty default.
                if (checkBoxFlags[6].Checked && omrs.Length >= 2)
                {
                    textBox最小.Text = omrs[omrs.Length - 2];
                    textBox最大.Text = omrs[omrs.Length - 1];
                }
            }
            if (!string.IsNullOrEmpty(OCR設定Data))
            {
                string[] ocrs = OCR設定Data.Split(':');
                comboBoxOCR方式.Text = ocrs[0];
                if (ocrs.Length >= 3)
                {
                    // "数字:3::" splits into four elements, so Length-3 is index 1, the digit count
                    // "3". A shorter string leaves the default "1".
                    textBox桁数.Text = ocrs[ocrs.Length - 3];
                }
            }
        }

        private void button9_Click(object sender, EventArgs e)
        {
            // Both methods are required, whatever the field is used for.
            if (comboBoxOMR方式.Text == "" || comboBoxOCR方式.Text == "")
            {
                MessageBox.Show("出力方式を選択して下さい。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // 区切り文字(',' '=' ':' '@')は FIELD_<帳票>.ini の形式を壊すため使えない
            foreach (TextBox t in new[] { textBox変換, textBox最小, textBox最大, textBox桁数 })
            {
                if (t.Text.IndexOfAny(new[] { ',', '=', ':', '@' }) != -1)
                {
                    MessageBox.Show("「, = : @」は入力できません。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // The boxes are checked in the order listed, and focus moves to the first one
                    // that fails.
                    t.Focus();
                    return;
                }
            }
            string omr = comboBoxOMR方式.Text;
            if (textBox変換.Text != "")
            {
                omr += "@" + textBox変換.Text;
            }
            for (int i = 0; i < Flags.Length; i++)
            {
                // An unchecked flag still adds an empty slot, which keeps every later field at a
                // fixed position.
                omr += ":" + (checkBoxFlags[i].Checked ? Flags[i] : "");
            }
            // The min/max slots are always written. They stay empty unless 最大最小 is checked, in
            // which case the typed values are kept; otherwise they are dropped.
            omr += ":" + (checkBoxFlags[6].Checked ? textBox最小.Text : "");
            omr += ":" + (checkBoxFlags[6].Checked ? textBox最大.Text : "");
            OMRConfData = omr;
            // The two trailing empty fields give the four-field OCR form, e.g. "英数字:5::".
            OCR設定Data = comboBoxOCR方式.Text + ":" + textBox桁数.Text + "::";
            DialogResult = DialogResult.OK;
            Close();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the seven flag checkboxes four per row, 110 px apart across and 30 px down, so
        /// index 5 sits at (120, 92). It also wires up the Load and Click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            labelフィールド = new Label();
            label1 = new Label();
            label2 = new Label();
            label3 = new Label();
            label4 = new Label();
            label5 = new Label();
            groupBoxOMR = new GroupBox();
            groupBoxOCR = new GroupBox();
            comboBoxOMR方式 = new ComboBox();
            textBox変換 = new TextBox();
            checkBoxFlags = new CheckBox[Flags.Length];
            textBox最小 = new TextBox();
            textBox最大 = new TextBox();
            comboBoxOCR方式 = new ComboBox();
            textBox桁数 = new TextBox();
            button1 = new Button();
            button9 = new Button();
            groupBoxOMR.SuspendLayout();
            groupBoxOCR.SuspendLayout();
            SuspendLayout();
            // 
            // labelフィールド
            // 
            labelフィールド.AutoSize = true;
            labelフィールド.Font = new Font("メイリオ", 10.2F, FontStyle.Regular, GraphicsUnit.Point, 128);
            labelフィールド.Location = new Point(20, 10);
            labelフィールド.Name = "labelフィールド";
            labelフィールド.TabIndex = 0;
            // 
            // groupBoxOMR
            // 
            groupBoxOMR.Location = new Point(12, 45);
            groupBoxOMR.Name = "groupBoxOMR";
            groupBoxOMR.Size = new Size(460, 190);
            groupBoxOMR.TabIndex = 1;
            groupBoxOMR.TabStop = false;
            groupBoxOMR.Text = "OMR";
            label1.AutoSize = true;
            label1.Location = new Point(10, 28);
            label1.Name = "label1";
            label1.Text = "出力方式";
            comboBoxOMR方式.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxOMR方式.Items.AddRange(new object[] { "1桁数字0-9", "1桁数字1-9", "2桁数字", "英字(A-Z)", "文字変換テーブル" });
            comboBoxOMR方式.Location = new Point(90, 24);
            comboBoxOMR方式.Name = "comboBoxOMR方式";
            comboBoxOMR方式.Size = new Size(170, 25);
            comboBoxOMR方式.TabIndex = 0;
            label2.AutoSize = true;
            label2.Location = new Point(270, 28);
            label2.Name = "label2";
            label2.Text = "変換";
            textBox変換.Location = new Point(310, 24);
            textBox変換.Name = "textBox変換";
            textBox変換.Size = new Size(140, 25);
            textBox変換.TabIndex = 1;
            groupBoxOMR.Controls.Add(label1);
            groupBoxOMR.Controls.Add(comboBoxOMR方式);
            groupBoxOMR.Controls.Add(label2);
            groupBoxOMR.Controls.Add(textBox変換);
            for (int i = 0; i < Flags.Length; i++)
            {
                checkBoxFlags[i] = new CheckBox();
                checkBoxFlags[i].AutoSize = true;
                checkBoxFlags[i].Location = new Point(10 + (i % 4) * 110, 62 + (i / 4) * 30);
                checkBoxFlags[i].Name = "checkBox" + Flags[i];
                checkBoxFlags[i].TabIndex = 2 + i;
                checkBoxFlags[i].Text = Flags[i];
                groupBoxOMR.Controls.Add(checkBoxFlags[i]);
            }
            label3.AutoSize = true;
            label3.Location = new Point(10, 130);
            label3.Name = "label3";
            label3.Text = "最小 / 最大";
            textBox最小.Location = new Point(100, 126);
            textBox最小.Name = "textBox最小";
            textBox最小.Size = new Size(80, 25);
            textBox最小.TabIndex = 10;
            textBox最大.Location = new Point(190, 126);
            textBox最大.Name = "textBox最大";
            textBox最大.Size = new Size(80, 25);
            textBox最大.TabIndex = 11;
            groupBoxOMR.Controls.Add(label3);
            groupBoxOMR.Controls.Add(textBox最小);
            groupBoxOMR.Controls.Add(textBox最大);
            // 
            // groupBoxOCR
            // 
            groupBoxOCR.Location = new Point(12, 240);
            groupBoxOCR.Name = "groupBoxOCR";
            groupBoxOCR.Size = new Size(460, 65);
            groupBoxOCR.TabIndex = 2;
            groupBoxOCR.TabStop = false;
            groupBoxOCR.Text = "OCR";
            label4.AutoSize = true;
            label4.Location = new Point(10, 28);
            label4.Name = "label4";
            label4.Text = "出力方式";
            comboBoxOCR方式.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxOCR方式.Items.AddRange(new object[] { "数字", "英字", "英数字" });
            comboBoxOCR方式.Location = new Point(90, 24);
            comboBoxOCR方式.Name = "comboBoxOCR方式";
            comboBoxOCR方式.Size = new Size(170, 25);
            comboBoxOCR方式.TabIndex = 0;
            label5.AutoSize = true;
            label5.Location = new Point(270, 28);
            label5.Name = "label5";
            label5.Text = "桁数";
            textBox桁数.Location = new Point(310, 24);
            textBox桁数.Name = "textBox桁数";
            textBox桁数.Size = new Size(60, 25);
            textBox桁数.TabIndex = 1;
            textBox桁数.Text = "1";
            groupBoxOCR.Controls.Add(label4);
            groupBoxOCR.Controls.Add(comboBoxOCR方式);
            groupBoxOCR.Controls.Add(label5);
            groupBoxOCR.Controls.Add(textBox桁数);
            // 
            // button9
            // 
            button9.Location = new Point(170, 315);
            button9.Name = "button9";
            button9.Size = new Size(148, 40);
            button9.TabIndex = 3;
            button9.Text = "OK";
            button9.UseVisualStyleBackColor = true;
            button9.Click += new EventHandler(button9_Click);
            // 
            // button1
            // 
            button1.Location = new Point(324, 315);
            button1.Name = "button1";
            button1.Size = new Size(148, 40);
            button1.TabIndex = 4;
            button1.Text = "Cancel";
            button1.UseVisualStyleBackColor = true;
            button1.Click += new EventHandler(button1_Click);
            // 
            // 帳票定義詳細
            // 
            AutoScaleDimensions = new SizeF(8F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(484, 365);
            Controls.Add(labelフィールド);
            Controls.Add(groupBoxOMR);
            Controls.Add(groupBoxOCR);
            Controls.Add(button9);
            Controls.Add(button1);
            Font = new Font("メイリオ", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "帳票定義詳細";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "帳票定義詳細";
            Load += new EventHandler(帳票定義詳細_Load);
            groupBoxOMR.ResumeLayout(false);
            groupBoxOMR.PerformLayout();
            groupBoxOCR.ResumeLayout(false);
            groupBoxOCR.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
