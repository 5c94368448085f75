/*
 * Modal dialog that collects a test name, school name and creator name, and closes with OK only
 * when the first two can be used as folder names. The caller reads the trimmed values through the
 * three properties after an OK result. Cancel and Escape close it with Cancel and skip every
 * check.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Checkmates
{
    /// <summary>
    /// テスト情報登録（テスト名・学校名・作成者）。ＯＫで業務フォルダを作る
    /// </summary>
    public class InputTestInfo : Form
    {
        private Label labelTest;
        private Label labelSchool;
        private Label labelCreator;
        private TextBox textBoxTest;
        private TextBox textBoxSchool;
        private TextBox textBoxCreator;
        private Button buttonOK;
        private Button buttonCancel;

        public InputTestInfo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Trimmed on every read, so input of only spaces counts as empty; the creator name is
        /// never checked.
        /// </summary>
        public string TestName { get { return textBoxTest.Text.Trim(); } }
        public string SchoolName { get { return textBoxSchool.Text.Trim(); } }
        public string CreatorName { get { return textBoxCreator.Text.Trim(); } }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // テスト名と学校名はフォルダ名になるので必須
            if (TestName.Length == 0 || SchoolName.Length == 0
                || TestName.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0
                || SchoolName.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0)
            {
                MessageBox.Show("テスト名と学校名を正しく入力してください。", "テスト情報登録", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            labelTest = new Label();
            labelSchool = new Label();
            labelCreator = new Label();
            textBoxTest = new TextBox();
            textBoxSchool = new TextBox();
            textBoxCreator = new TextBox();
            buttonOK = new Button();
            buttonCancel = new Button();
            SuspendLayout();
            labelTest.Location = new Point(12, 15);
            labelTest.Size = new Size(70, 18);
            labelTest.Text = "テスト名";
            labelSchool.Location = new Point(12, 45);
            labelSchool.Size = new Size(70, 18);
            labelSchool.Text = "学校名";
            labelCreator.Location = new Point(12, 75);
            labelCreator.Size = new Size(70, 18);
            labelCreator.Text = "作成者";
            textBoxTest.Location = new Point(90, 12);
            textBoxTest.Name = "textBoxTest";
            textBoxTest.Size = new Size(220, 19);
            textBoxTest.TabIndex = 0;
            textBoxSchool.Location = new Point(90, 42);
            textBoxSchool.Name = "textBoxSchool";
            textBoxSchool.Size = new Size(220, 19);
            textBoxSchool.TabIndex = 1;
            textBoxCreator.Location = new Point(90, 72);
            textBoxCreator.Name = "textBoxCreator";
            textBoxCreator.Size = new Size(220, 19);
            textBoxCreator.TabIndex = 2;
            buttonOK.Location = new Point(154, 105);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(75, 27);
            buttonOK.TabIndex = 3;
            buttonOK.Text = "ＯＫ";
            buttonOK.Click += new EventHandler(buttonOK_Click);
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(235, 105);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 27);
            buttonCancel.TabIndex = 4;
            buttonCancel.Text = "キャンセル";
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(324, 144);
            Controls.Add(labelTest);
            Controls.Add(labelSchool);
            Controls.Add(labelCreator);
            Controls.Add(textBoxTest);
            Controls.Add(textBoxSchool);
            Controls.Add(textBoxCreator);
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "InputTestInfo";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "テスト情報登録";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
