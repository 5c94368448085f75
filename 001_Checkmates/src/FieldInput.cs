/*
 * Modal picker that asks for a field name from a drop-down list the user cannot type into, with OK
 * and Cancel buttons. No items are added here; comboBox1 and labelMsg1 are public so the list and
 * prompt can be set from outside, and comboBox1.Text gives the chosen entry after OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Checkmates
{
    public class FieldInput : Form
    {
        private IContainer components;
        private Button button1;
        private Button button9;
        public Label labelMsg1;
        public ComboBox comboBox1;

        public FieldInput()
        {
            InitializeComponent();
        }

        private void FieldInput_Load(object sender, EventArgs e)
        {
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Cancel (like the title-bar close) leaves DialogResult other than OK; the text is cleared too.
            comboBox1.Text = "";
            Close();
        }

        private void button9_Click(object sender, EventArgs e)
        {
            // Only this path sets OK, so code that shows the form can tell a choice from a cancel.
            DialogResult = DialogResult.OK;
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

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FieldInput));
            button1 = new Button();
            button9 = new Button();
            labelMsg1 = new Label();
            comboBox1 = new ComboBox();
            SuspendLayout();
            // 
            // button1
            // 
            button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button1.Font = new Font("メイリオ", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
            button1.ImageAlign = ContentAlignment.MiddleLeft;
            button1.Location = new Point(281, 98);
            button1.Margin = new Padding(3, 5, 3, 5);
            button1.Name = "button1";
            button1.Size = new Size(148, 40);
            button1.TabIndex = 37;
            button1.Text = "Cancel";
            button1.UseVisualStyleBackColor = true;
            button1.Click += new EventHandler(button1_Click);
            // 
            // button9
            // 
            button9.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button9.Font = new Font("メイリオ", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
            button9.ImageAlign = ContentAlignment.MiddleLeft;
            button9.Location = new Point(95, 98);
            button9.Margin = new Padding(3, 5, 3, 5);
            button9.Name = "button9";
            button9.Size = new Size(148, 40);
            button9.TabIndex = 36;
            button9.Text = "OK";
            button9.UseVisualStyleBackColor = true;
            button9.Click += new EventHandler(button9_Click);
            // 
            // labelMsg1
            // 
            labelMsg1.AutoSize = true;
            labelMsg1.BackColor = Color.Transparent;
            labelMsg1.Font = new Font("メイリオ", 10.2F, FontStyle.Regular, GraphicsUnit.Point, 128);
            labelMsg1.Location = new Point(36, 9);
            labelMsg1.Name = "labelMsg1";
            labelMsg1.Size = new Size(267, 25);
            labelMsg1.TabIndex = 38;
            labelMsg1.Text = "フィールド名を入力して下さい。\r\n";
            // 
            // comboBox1
            // 
            comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox1.Font = new Font("メイリオ", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
            comboBox1.FormattingEnabled = true;
            comboBox1.Location = new Point(52, 50);
            comboBox1.Name = "comboBox1";
            comboBox1.Size = new Size(377, 31);
            comboBox1.TabIndex = 39;
            // 
            // FieldInput
            // 
            AutoScaleDimensions = new SizeF(8F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(483, 152);
            Controls.Add(comboBox1);
            Controls.Add(button1);
            Controls.Add(button9);
            Controls.Add(labelMsg1);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FieldInput";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "フィールド入力";
            Load += new EventHandler(FieldInput_Load);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
