/*
 * Asks for a name: callers fill textBox2 before showing and read inputData1 after closing. Load
 * copies the preset text into inputData1, OK (also Enter) replaces it with the edited text, and
 * Cancel, Esc or the close box leave it at the preset.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Checkmates
{
    /// <summary>
    /// 枠の名称入力画面
    /// </summary>
    public class 名称入力 : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Button button1;
        private Button button9;
        private Label label1;
        public TextBox textBox2;

        /// <summary>
        /// 入力された名称(キャンセル時は元の名称のまま)
        /// </summary>
        public string inputData1;

        public 名称入力()
        {
            InitializeComponent();
        }

        private void 名称入力_Load(object sender, EventArgs e)
        {
            // Seeding here, not in the constructor, picks up text a caller put into textBox2 after
            // construction.
            inputData1 = textBox2.Text;
        }

        private void button9_Click(object sender, EventArgs e)
        {
            inputData1 = textBox2.Text;
            Close();
        }

        private void button1_Click(object sender, EventArgs e)
        {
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
            button1 = new Button();
            button9 = new Button();
            label1 = new Label();
            textBox2 = new TextBox();
            SuspendLayout();
            // 
            // button1
            // 
            button1.Font = new Font("メイリオ", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
            button1.Location = new Point(281, 98);
            button1.Name = "button1";
            button1.Size = new Size(148, 40);
            button1.TabIndex = 3;
            button1.Text = "Cancel";
            button1.UseVisualStyleBackColor = true;
            button1.Click += new EventHandler(button1_Click);
            // 
            // button9
            // 
            button9.Font = new Font("メイリオ", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
            button9.Location = new Point(95, 98);
            button9.Name = "button9";
            button9.Size = new Size(148, 40);
            button9.TabIndex = 2;
            button9.Text = "OK";
            button9.UseVisualStyleBackColor = true;
            button9.Click += new EventHandler(button9_Click);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new Font("メイリオ", 10.2F, FontStyle.Regular, GraphicsUnit.Point, 128);
            label1.Location = new Point(36, 9);
            label1.Name = "label1";
            label1.Size = new Size(267, 25);
            label1.TabIndex = 0;
            label1.Text = "名称を入力して下さい。";
            // 
            // textBox2
            // 
            textBox2.Font = new Font("メイリオ", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
            textBox2.Location = new Point(52, 50);
            textBox2.Name = "textBox2";
            textBox2.Size = new Size(377, 31);
            textBox2.TabIndex = 1;
            // 
            // 名称入力
            // 
            AcceptButton = button9;
            CancelButton = button1;
            AutoScaleDimensions = new SizeF(8F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(483, 152);
            Controls.Add(textBox2);
            Controls.Add(button1);
            Controls.Add(button9);
            Controls.Add(label1);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "名称入力";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "名称入力";
            Load += new EventHandler(名称入力_Load);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
