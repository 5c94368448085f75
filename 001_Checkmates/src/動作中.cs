/*
 * Builds a topmost dialog with no close box or taskbar entry, filled by a public label callers can
 * retext.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Checkmates
{
    /// <summary>
    /// 時間のかかる処理の間に表示する「処理中」ウィンドウ（モードレス）
    /// </summary>
    public class 動作中 : Form
    {
        public Label label1;

        public 動作中()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            label1 = new Label();
            SuspendLayout();
            // 
            // label1
            // 
            label1.Dock = DockStyle.Fill;
            label1.Name = "label1";
            label1.TabIndex = 0;
            label1.Text = "処理中です。";
            label1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // 動作中
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(300, 80);
            ControlBox = false;
            Controls.Add(label1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "動作中";
            ShowInTaskbar = false;
            Text = "処理中";
            TopMost = true;
            ResumeLayout(false);
        }
    }
}
