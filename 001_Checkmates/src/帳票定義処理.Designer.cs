namespace Checkmates
{
    partial class 帳票定義処理
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.読み取り範囲枠の追加AToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.削除DToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.名称入力MToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.削除DToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.panelImage = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panelRight = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxOMR = new System.Windows.Forms.ComboBox();
            this.button8 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBox科目 = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox帳票 = new System.Windows.Forms.TextBox();
            this.button4 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.labelOMR = new System.Windows.Forms.Label();
            this.labelJpgFileName = new System.Windows.Forms.Label();
            this.buttonSelect = new System.Windows.Forms.Button();
            this.button7 = new System.Windows.Forms.Button();
            this.button13 = new System.Windows.Forms.Button();
            this.button9 = new System.Windows.Forms.Button();
            this.checkBoxEDIT = new System.Windows.Forms.CheckBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            this.checkBoxWaku = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.button3 = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.radioButton6H = new System.Windows.Forms.RadioButton();
            this.radioButton5H = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.label5 = new System.Windows.Forms.Label();
            this.textBox幅 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBox高さ = new System.Windows.Forms.TextBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.panelDirX = new System.Windows.Forms.Panel();
            this.radioButton右から左 = new System.Windows.Forms.RadioButton();
            this.radioButton左から右 = new System.Windows.Forms.RadioButton();
            this.panelDirY = new System.Windows.Forms.Panel();
            this.radioButton上から下 = new System.Windows.Forms.RadioButton();
            this.radioButton下から上 = new System.Windows.Forms.RadioButton();
            this.label7 = new System.Windows.Forms.Label();
            this.textBox横間隔 = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.textBox縦間隔 = new System.Windows.Forms.TextBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.radioButtonOMR = new System.Windows.Forms.RadioButton();
            this.radioButton縦 = new System.Windows.Forms.RadioButton();
            this.radioButton横 = new System.Windows.Forms.RadioButton();
            this.radioButtonOCR = new System.Windows.Forms.RadioButton();
            this.radioButtonSeisa = new System.Windows.Forms.RadioButton();
            this.radioButtonGroup = new System.Windows.Forms.RadioButton();
            this.label9 = new System.Windows.Forms.Label();
            this.OCR_X = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.OCR_Y = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.textBoxX = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.textBoxY = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.textBoxKando = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.textBoxWaku1 = new System.Windows.Forms.TextBox();
            this.textBoxWaku3 = new System.Windows.Forms.TextBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.panelSide = new System.Windows.Forms.Panel();
            this.radioButton片面 = new System.Windows.Forms.RadioButton();
            this.radioButton両面 = new System.Windows.Forms.RadioButton();
            this.panelFace = new System.Windows.Forms.Panel();
            this.radioButton表 = new System.Windows.Forms.RadioButton();
            this.radioButton11 = new System.Windows.Forms.RadioButton();
            this.label15 = new System.Windows.Forms.Label();
            this.textBox表CFG = new System.Windows.Forms.TextBox();
            this.button10 = new System.Windows.Forms.Button();
            this.label16 = new System.Windows.Forms.Label();
            this.textBox裏CFG = new System.Windows.Forms.TextBox();
            this.button11 = new System.Windows.Forms.Button();
            this.label17 = new System.Windows.Forms.Label();
            this.OFFX = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.OFFY = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.TimingX = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.TimingY = new System.Windows.Forms.TextBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.label21 = new System.Windows.Forms.Label();
            this.識別行1 = new System.Windows.Forms.TextBox();
            this.識別行2 = new System.Windows.Forms.TextBox();
            this.識別行3 = new System.Windows.Forms.TextBox();
            this.識別行4 = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.識別列1 = new System.Windows.Forms.TextBox();
            this.識別列2 = new System.Windows.Forms.TextBox();
            this.識別列3 = new System.Windows.Forms.TextBox();
            this.識別列4 = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.textBoxXPosition = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.textBoxYPosition = new System.Windows.Forms.TextBox();
            this.x = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.dataGridViewフィールド = new System.Windows.Forms.DataGridView();
            this.label26 = new System.Windows.Forms.Label();
            this.dataGridViewTITLE = new System.Windows.Forms.DataGridView();
            this.label27 = new System.Windows.Forms.Label();
            this.dataGridViewOMR = new System.Windows.Forms.DataGridView();
            this.label28 = new System.Windows.Forms.Label();
            this.dataGridViewOCR = new System.Windows.Forms.DataGridView();
            this.label29 = new System.Windows.Forms.Label();
            this.dataGridViewSeisa = new System.Windows.Forms.DataGridView();
            this.listBox6 = new System.Windows.Forms.ListBox();
            this.button12 = new System.Windows.Forms.Button();
            this.button14 = new System.Windows.Forms.Button();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.listBox2 = new System.Windows.Forms.ListBox();
            this.listBox3 = new System.Windows.Forms.ListBox();
            this.listBox5 = new System.Windows.Forms.ListBox();
            this.l1 = new System.Windows.Forms.ListBox();
            this.l2 = new System.Windows.Forms.ListBox();
            this.ColumnField名称 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnField設定 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.ColumnFieldOMR = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnFieldOCR = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnTITLENo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnTITLE種別 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnTITLE親 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnTITLE名称 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnTITLEBLOCK = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnTITLEフィールド = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnTITLERec = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnOMRNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnOMR親 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnOMR行 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnOMR列 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnOMRRec = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnOMR種別 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnOMR幅 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnOMR高さ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnOMRX = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnOMRY = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnOCRNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnOCRX = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnOCRY = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnOCRW = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnOCRH = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnOCRRec = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSeisaNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSeisaX = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSeisaY = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSeisaW = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSeisaH = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSeisaRec = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.openFileDialog2 = new System.Windows.Forms.OpenFileDialog();
            this.contextMenuStrip1.SuspendLayout();
            this.contextMenuStrip2.SuspendLayout();
            this.panelImage.SuspendLayout();
            this.panelRight.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.panelDirX.SuspendLayout();
            this.panelDirY.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.panelSide.SuspendLayout();
            this.panelFace.SuspendLayout();
            this.groupBox7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewフィールド)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTITLE)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewOMR)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewOCR)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSeisa)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.読み取り範囲枠の追加AToolStripMenuItem,
            this.削除DToolStripMenuItem,
            this.名称入力MToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(200, 80);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // 読み取り範囲枠の追加AToolStripMenuItem
            // 
            this.読み取り範囲枠の追加AToolStripMenuItem.Name = "読み取り範囲枠の追加AToolStripMenuItem";
            this.読み取り範囲枠の追加AToolStripMenuItem.Size = new System.Drawing.Size(200, 24);
            this.読み取り範囲枠の追加AToolStripMenuItem.Text = "読み取り範囲枠の追加(&A)";
            this.読み取り範囲枠の追加AToolStripMenuItem.Click += new System.EventHandler(this.読み取り範囲枠の追加AToolStripMenuItem_Click);
            // 
            // 削除DToolStripMenuItem
            // 
            this.削除DToolStripMenuItem.Name = "削除DToolStripMenuItem";
            this.削除DToolStripMenuItem.Size = new System.Drawing.Size(200, 24);
            this.削除DToolStripMenuItem.Text = "削除(&D)";
            this.削除DToolStripMenuItem.Click += new System.EventHandler(this.削除DToolStripMenuItem_Click);
            // 
            // 名称入力MToolStripMenuItem
            // 
            this.名称入力MToolStripMenuItem.Name = "名称入力MToolStripMenuItem";
            this.名称入力MToolStripMenuItem.Size = new System.Drawing.Size(200, 24);
            this.名称入力MToolStripMenuItem.Text = "名称入力(&M)";
            this.名称入力MToolStripMenuItem.Click += new System.EventHandler(this.名称入力MToolStripMenuItem_Click);
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.削除DToolStripMenuItem1});
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip2.Size = new System.Drawing.Size(200, 80);
            // 
            // 削除DToolStripMenuItem1
            // 
            this.削除DToolStripMenuItem1.Name = "削除DToolStripMenuItem1";
            this.削除DToolStripMenuItem1.Size = new System.Drawing.Size(200, 24);
            this.削除DToolStripMenuItem1.Text = "削除(&D)";
            this.削除DToolStripMenuItem1.Click += new System.EventHandler(this.削除DToolStripMenuItem1_Click);
            // 
            // panelImage
            // 
            this.panelImage.Controls.Add(this.pictureBox1);
            this.panelImage.AutoScroll = true;
            this.panelImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelImage.Name = "panelImage";
            this.panelImage.Size = new System.Drawing.Size(900, 1000);
            this.panelImage.TabIndex = 0;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.ContextMenuStrip = this.contextMenuStrip1;
            this.pictureBox1.BackColor = System.Drawing.Color.White;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(2760, 3660);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            // 
            // panelRight
            // 
            this.panelRight.Controls.Add(this.groupBox1);
            this.panelRight.Controls.Add(this.checkBoxEDIT);
            this.panelRight.Controls.Add(this.checkBox1);
            this.panelRight.Controls.Add(this.checkBox2);
            this.panelRight.Controls.Add(this.checkBox3);
            this.panelRight.Controls.Add(this.button1);
            this.panelRight.Controls.Add(this.checkBoxWaku);
            this.panelRight.Controls.Add(this.label4);
            this.panelRight.Controls.Add(this.comboBox1);
            this.panelRight.Controls.Add(this.trackBar1);
            this.panelRight.Controls.Add(this.button3);
            this.panelRight.Controls.Add(this.groupBox2);
            this.panelRight.Controls.Add(this.groupBox3);
            this.panelRight.Controls.Add(this.groupBox4);
            this.panelRight.Controls.Add(this.groupBox5);
            this.panelRight.Controls.Add(this.groupBox6);
            this.panelRight.Controls.Add(this.groupBox7);
            this.panelRight.Controls.Add(this.label25);
            this.panelRight.Controls.Add(this.dataGridViewフィールド);
            this.panelRight.Controls.Add(this.label26);
            this.panelRight.Controls.Add(this.dataGridViewTITLE);
            this.panelRight.Controls.Add(this.label27);
            this.panelRight.Controls.Add(this.dataGridViewOMR);
            this.panelRight.Controls.Add(this.label28);
            this.panelRight.Controls.Add(this.dataGridViewOCR);
            this.panelRight.Controls.Add(this.label29);
            this.panelRight.Controls.Add(this.dataGridViewSeisa);
            this.panelRight.Controls.Add(this.listBox6);
            this.panelRight.Controls.Add(this.button12);
            this.panelRight.Controls.Add(this.button14);
            this.panelRight.Controls.Add(this.listBox1);
            this.panelRight.Controls.Add(this.listBox2);
            this.panelRight.Controls.Add(this.listBox3);
            this.panelRight.Controls.Add(this.listBox5);
            this.panelRight.Controls.Add(this.l1);
            this.panelRight.Controls.Add(this.l2);
            this.panelRight.AutoScroll = true;
            this.panelRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelRight.Name = "panelRight";
            this.panelRight.Size = new System.Drawing.Size(700, 1000);
            this.panelRight.TabIndex = 2;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.comboBoxOMR);
            this.groupBox1.Controls.Add(this.button8);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.comboBox科目);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.textBox帳票);
            this.groupBox1.Controls.Add(this.button4);
            this.groupBox1.Controls.Add(this.button5);
            this.groupBox1.Controls.Add(this.button6);
            this.groupBox1.Controls.Add(this.button2);
            this.groupBox1.Controls.Add(this.labelOMR);
            this.groupBox1.Controls.Add(this.labelJpgFileName);
            this.groupBox1.Controls.Add(this.buttonSelect);
            this.groupBox1.Controls.Add(this.button7);
            this.groupBox1.Controls.Add(this.button13);
            this.groupBox1.Controls.Add(this.button9);
            this.groupBox1.Location = new System.Drawing.Point(5, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(670, 150);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.Text = "帳票";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(10, 22);
            this.label1.AutoSize = true;
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 20);
            this.label1.TabIndex = 4;
            this.label1.Text = "帳票名";
            // 
            // comboBoxOMR
            // 
            this.comboBoxOMR.Location = new System.Drawing.Point(80, 18);
            this.comboBoxOMR.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOMR.Name = "comboBoxOMR";
            this.comboBoxOMR.Size = new System.Drawing.Size(220, 25);
            this.comboBoxOMR.TabIndex = 5;
            this.comboBoxOMR.SelectedIndexChanged += new System.EventHandler(this.comboBoxOMR_SelectedIndexChanged);
            // 
            // button8
            // 
            this.button8.Location = new System.Drawing.Point(310, 16);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(90, 28);
            this.button8.TabIndex = 6;
            this.button8.Text = "削除";
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Click += new System.EventHandler(this.button8_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(410, 22);
            this.label2.AutoSize = true;
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 20);
            this.label2.TabIndex = 7;
            this.label2.Text = "科目";
            // 
            // comboBox科目
            // 
            this.comboBox科目.Location = new System.Drawing.Point(455, 18);
            this.comboBox科目.Name = "comboBox科目";
            this.comboBox科目.Size = new System.Drawing.Size(200, 25);
            this.comboBox科目.TabIndex = 8;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(10, 55);
            this.label3.AutoSize = true;
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(60, 20);
            this.label3.TabIndex = 9;
            this.label3.Text = "新規帳票";
            // 
            // textBox帳票
            // 
            this.textBox帳票.Location = new System.Drawing.Point(80, 52);
            this.textBox帳票.Name = "textBox帳票";
            this.textBox帳票.Size = new System.Drawing.Size(220, 25);
            this.textBox帳票.TabIndex = 10;
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(310, 50);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(90, 28);
            this.button4.TabIndex = 11;
            this.button4.Text = "登録";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(410, 50);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(80, 28);
            this.button5.TabIndex = 12;
            this.button5.Text = "新規";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point(495, 50);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(80, 28);
            this.button6.TabIndex = 13;
            this.button6.Text = "セット";
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(580, 50);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(80, 28);
            this.button2.TabIndex = 14;
            this.button2.Text = "閉じる";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // labelOMR
            // 
            this.labelOMR.Location = new System.Drawing.Point(10, 88);
            this.labelOMR.AutoSize = false;
            this.labelOMR.Name = "labelOMR";
            this.labelOMR.Size = new System.Drawing.Size(650, 20);
            this.labelOMR.TabIndex = 15;
            this.labelOMR.Text = "";
            // 
            // labelJpgFileName
            // 
            this.labelJpgFileName.Location = new System.Drawing.Point(10, 112);
            this.labelJpgFileName.AutoSize = false;
            this.labelJpgFileName.Name = "labelJpgFileName";
            this.labelJpgFileName.Size = new System.Drawing.Size(330, 20);
            this.labelJpgFileName.TabIndex = 16;
            this.labelJpgFileName.Text = "";
            // 
            // buttonSelect
            // 
            this.buttonSelect.Location = new System.Drawing.Point(345, 108);
            this.buttonSelect.Name = "buttonSelect";
            this.buttonSelect.Size = new System.Drawing.Size(80, 28);
            this.buttonSelect.TabIndex = 17;
            this.buttonSelect.Text = "画像選択";
            this.buttonSelect.UseVisualStyleBackColor = true;
            this.buttonSelect.Click += new System.EventHandler(this.buttonSelect_Click);
            // 
            // button7
            // 
            this.button7.Location = new System.Drawing.Point(430, 108);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(75, 28);
            this.button7.TabIndex = 18;
            this.button7.Text = "画像";
            this.button7.UseVisualStyleBackColor = true;
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // 
            // button13
            // 
            this.button13.Location = new System.Drawing.Point(510, 108);
            this.button13.Name = "button13";
            this.button13.Size = new System.Drawing.Size(75, 28);
            this.button13.TabIndex = 19;
            this.button13.Text = "画像(再)";
            this.button13.UseVisualStyleBackColor = true;
            this.button13.Click += new System.EventHandler(this.button13_Click);
            // 
            // button9
            // 
            this.button9.Location = new System.Drawing.Point(590, 108);
            this.button9.Name = "button9";
            this.button9.Size = new System.Drawing.Size(70, 28);
            this.button9.TabIndex = 20;
            this.button9.Text = "クリア";
            this.button9.UseVisualStyleBackColor = true;
            this.button9.Click += new System.EventHandler(this.button9_Click);
            // 
            // checkBoxEDIT
            // 
            this.checkBoxEDIT.Location = new System.Drawing.Point(10, 158);
            this.checkBoxEDIT.AutoSize = true;
            this.checkBoxEDIT.Name = "checkBoxEDIT";
            this.checkBoxEDIT.Size = new System.Drawing.Size(60, 22);
            this.checkBoxEDIT.TabIndex = 21;
            this.checkBoxEDIT.Text = "編集";
            this.checkBoxEDIT.CheckedChanged += new System.EventHandler(this.checkBoxEDIT_CheckedChanged);
            // 
            // checkBox1
            // 
            this.checkBox1.Location = new System.Drawing.Point(80, 158);
            this.checkBox1.AutoSize = true;
            this.checkBox1.Checked = true;
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(70, 22);
            this.checkBox1.TabIndex = 22;
            this.checkBox1.Text = "OMR";
            // 
            // checkBox2
            // 
            this.checkBox2.Location = new System.Drawing.Point(150, 158);
            this.checkBox2.AutoSize = true;
            this.checkBox2.Checked = true;
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(70, 22);
            this.checkBox2.TabIndex = 23;
            this.checkBox2.Text = "OCR";
            // 
            // checkBox3
            // 
            this.checkBox3.Location = new System.Drawing.Point(220, 158);
            this.checkBox3.AutoSize = true;
            this.checkBox3.Checked = true;
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(90, 22);
            this.checkBox3.TabIndex = 24;
            this.checkBox3.Text = "プレビュー";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(315, 154);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(60, 28);
            this.button1.TabIndex = 25;
            this.button1.Text = "更新";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // checkBoxWaku
            // 
            this.checkBoxWaku.Location = new System.Drawing.Point(385, 158);
            this.checkBoxWaku.AutoSize = true;
            this.checkBoxWaku.Name = "checkBoxWaku";
            this.checkBoxWaku.Size = new System.Drawing.Size(80, 22);
            this.checkBoxWaku.TabIndex = 26;
            this.checkBoxWaku.Text = "枠情報";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(470, 160);
            this.label4.AutoSize = true;
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(40, 20);
            this.label4.TabIndex = 27;
            this.label4.Text = "倍率";
            // 
            // comboBox1
            // 
            this.comboBox1.Location = new System.Drawing.Point(515, 156);
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Items.AddRange(new object[] {"25", "50", "75", "100", "150", "200"});
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(70, 25);
            this.comboBox1.TabIndex = 28;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // trackBar1
            // 
            this.trackBar1.Location = new System.Drawing.Point(10, 186);
            this.trackBar1.Minimum = -90;
            this.trackBar1.Maximum = 100;
            this.trackBar1.TickFrequency = 10;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Size = new System.Drawing.Size(300, 45);
            this.trackBar1.TabIndex = 29;
            this.trackBar1.Scroll += new System.EventHandler(this.trackBar1_Scroll);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(315, 190);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(60, 28);
            this.button3.TabIndex = 30;
            this.button3.Text = "等倍";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click_1);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.radioButton6H);
            this.groupBox2.Controls.Add(this.radioButton5H);
            this.groupBox2.Location = new System.Drawing.Point(5, 232);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(130, 80);
            this.groupBox2.TabIndex = 31;
            this.groupBox2.Text = "用紙";
            // 
            // radioButton6H
            // 
            this.radioButton6H.Location = new System.Drawing.Point(10, 22);
            this.radioButton6H.AutoSize = true;
            this.radioButton6H.Name = "radioButton6H";
            this.radioButton6H.Size = new System.Drawing.Size(100, 22);
            this.radioButton6H.TabIndex = 32;
            this.radioButton6H.Text = "6H";
            this.radioButton6H.CheckedChanged += new System.EventHandler(this.radioButton6H_CheckedChanged);
            // 
            // radioButton5H
            // 
            this.radioButton5H.Location = new System.Drawing.Point(10, 48);
            this.radioButton5H.AutoSize = true;
            this.radioButton5H.Name = "radioButton5H";
            this.radioButton5H.Size = new System.Drawing.Size(100, 22);
            this.radioButton5H.TabIndex = 33;
            this.radioButton5H.Text = "5H";
            this.radioButton5H.CheckedChanged += new System.EventHandler(this.radioButton5H_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.radioButton3);
            this.groupBox3.Controls.Add(this.radioButton2);
            this.groupBox3.Controls.Add(this.radioButton1);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.textBox幅);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.textBox高さ);
            this.groupBox3.Location = new System.Drawing.Point(140, 232);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(260, 80);
            this.groupBox3.TabIndex = 34;
            this.groupBox3.Text = "マーク種別";
            // 
            // radioButton3
            // 
            this.radioButton3.Location = new System.Drawing.Point(10, 22);
            this.radioButton3.AutoSize = true;
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(60, 22);
            this.radioButton3.TabIndex = 35;
            this.radioButton3.Text = "B";
            this.radioButton3.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
            // 
            // radioButton2
            // 
            this.radioButton2.Location = new System.Drawing.Point(70, 22);
            this.radioButton2.AutoSize = true;
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(60, 22);
            this.radioButton2.TabIndex = 36;
            this.radioButton2.Text = "L";
            this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // radioButton1
            // 
            this.radioButton1.Location = new System.Drawing.Point(130, 22);
            this.radioButton1.AutoSize = true;
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(60, 22);
            this.radioButton1.TabIndex = 37;
            this.radioButton1.Text = "C";
            this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged_1);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(10, 52);
            this.label5.AutoSize = true;
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(25, 20);
            this.label5.TabIndex = 38;
            this.label5.Text = "幅";
            // 
            // textBox幅
            // 
            this.textBox幅.Location = new System.Drawing.Point(38, 48);
            this.textBox幅.Name = "textBox幅";
            this.textBox幅.Size = new System.Drawing.Size(50, 25);
            this.textBox幅.TabIndex = 39;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(100, 52);
            this.label6.AutoSize = true;
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(35, 20);
            this.label6.TabIndex = 40;
            this.label6.Text = "高さ";
            // 
            // textBox高さ
            // 
            this.textBox高さ.Location = new System.Drawing.Point(140, 48);
            this.textBox高さ.Name = "textBox高さ";
            this.textBox高さ.Size = new System.Drawing.Size(50, 25);
            this.textBox高さ.TabIndex = 41;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.panelDirX);
            this.groupBox4.Controls.Add(this.panelDirY);
            this.groupBox4.Controls.Add(this.label7);
            this.groupBox4.Controls.Add(this.textBox横間隔);
            this.groupBox4.Controls.Add(this.label8);
            this.groupBox4.Controls.Add(this.textBox縦間隔);
            this.groupBox4.Location = new System.Drawing.Point(405, 232);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(270, 80);
            this.groupBox4.TabIndex = 42;
            this.groupBox4.Text = "生成順";
            // 
            // panelDirX
            // 
            this.panelDirX.Controls.Add(this.radioButton右から左);
            this.panelDirX.Controls.Add(this.radioButton左から右);
            this.panelDirX.Location = new System.Drawing.Point(5, 16);
            this.panelDirX.Name = "panelDirX";
            this.panelDirX.Size = new System.Drawing.Size(170, 28);
            this.panelDirX.TabIndex = 43;
            // 
            // radioButton右から左
            // 
            this.radioButton右から左.Location = new System.Drawing.Point(0, 3);
            this.radioButton右から左.AutoSize = true;
            this.radioButton右から左.Name = "radioButton右から左";
            this.radioButton右から左.Size = new System.Drawing.Size(80, 22);
            this.radioButton右から左.TabIndex = 44;
            this.radioButton右から左.Text = "右から左";
            // 
            // radioButton左から右
            // 
            this.radioButton左から右.Location = new System.Drawing.Point(85, 3);
            this.radioButton左から右.AutoSize = true;
            this.radioButton左から右.Name = "radioButton左から右";
            this.radioButton左から右.Size = new System.Drawing.Size(80, 22);
            this.radioButton左から右.TabIndex = 45;
            this.radioButton左から右.Text = "左から右";
            // 
            // panelDirY
            // 
            this.panelDirY.Controls.Add(this.radioButton上から下);
            this.panelDirY.Controls.Add(this.radioButton下から上);
            this.panelDirY.Location = new System.Drawing.Point(5, 46);
            this.panelDirY.Name = "panelDirY";
            this.panelDirY.Size = new System.Drawing.Size(170, 28);
            this.panelDirY.TabIndex = 46;
            // 
            // radioButton上から下
            // 
            this.radioButton上から下.Location = new System.Drawing.Point(0, 3);
            this.radioButton上から下.AutoSize = true;
            this.radioButton上から下.Name = "radioButton上から下";
            this.radioButton上から下.Size = new System.Drawing.Size(80, 22);
            this.radioButton上から下.TabIndex = 47;
            this.radioButton上から下.Text = "上から下";
            // 
            // radioButton下から上
            // 
            this.radioButton下から上.Location = new System.Drawing.Point(85, 3);
            this.radioButton下から上.AutoSize = true;
            this.radioButton下から上.Name = "radioButton下から上";
            this.radioButton下から上.Size = new System.Drawing.Size(80, 22);
            this.radioButton下から上.TabIndex = 48;
            this.radioButton下から上.Text = "下から上";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(180, 22);
            this.label7.AutoSize = true;
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(35, 20);
            this.label7.TabIndex = 49;
            this.label7.Text = "横間隔";
            // 
            // textBox横間隔
            // 
            this.textBox横間隔.Location = new System.Drawing.Point(225, 18);
            this.textBox横間隔.Name = "textBox横間隔";
            this.textBox横間隔.Size = new System.Drawing.Size(35, 25);
            this.textBox横間隔.TabIndex = 50;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(180, 52);
            this.label8.AutoSize = true;
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(35, 20);
            this.label8.TabIndex = 51;
            this.label8.Text = "縦間隔";
            // 
            // textBox縦間隔
            // 
            this.textBox縦間隔.Location = new System.Drawing.Point(225, 48);
            this.textBox縦間隔.Name = "textBox縦間隔";
            this.textBox縦間隔.Size = new System.Drawing.Size(35, 25);
            this.textBox縦間隔.TabIndex = 52;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.radioButtonOMR);
            this.groupBox5.Controls.Add(this.radioButton縦);
            this.groupBox5.Controls.Add(this.radioButton横);
            this.groupBox5.Controls.Add(this.radioButtonOCR);
            this.groupBox5.Controls.Add(this.radioButtonSeisa);
            this.groupBox5.Controls.Add(this.radioButtonGroup);
            this.groupBox5.Controls.Add(this.label9);
            this.groupBox5.Controls.Add(this.OCR_X);
            this.groupBox5.Controls.Add(this.label10);
            this.groupBox5.Controls.Add(this.OCR_Y);
            this.groupBox5.Controls.Add(this.label11);
            this.groupBox5.Controls.Add(this.textBoxX);
            this.groupBox5.Controls.Add(this.label12);
            this.groupBox5.Controls.Add(this.textBoxY);
            this.groupBox5.Controls.Add(this.label13);
            this.groupBox5.Controls.Add(this.textBoxKando);
            this.groupBox5.Controls.Add(this.label14);
            this.groupBox5.Controls.Add(this.textBoxWaku1);
            this.groupBox5.Controls.Add(this.textBoxWaku3);
            this.groupBox5.Location = new System.Drawing.Point(5, 315);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(670, 80);
            this.groupBox5.TabIndex = 53;
            this.groupBox5.Text = "読み取り範囲枠";
            // 
            // radioButtonOMR
            // 
            this.radioButtonOMR.Location = new System.Drawing.Point(10, 22);
            this.radioButtonOMR.AutoSize = true;
            this.radioButtonOMR.Name = "radioButtonOMR";
            this.radioButtonOMR.Size = new System.Drawing.Size(60, 22);
            this.radioButtonOMR.TabIndex = 54;
            this.radioButtonOMR.Text = "OMR";
            this.radioButtonOMR.CheckedChanged += new System.EventHandler(this.radioButtonOMR_CheckedChanged);
            // 
            // radioButton縦
            // 
            this.radioButton縦.Location = new System.Drawing.Point(75, 22);
            this.radioButton縦.AutoSize = true;
            this.radioButton縦.Name = "radioButton縦";
            this.radioButton縦.Size = new System.Drawing.Size(50, 22);
            this.radioButton縦.TabIndex = 55;
            this.radioButton縦.Text = "縦";
            // 
            // radioButton横
            // 
            this.radioButton横.Location = new System.Drawing.Point(130, 22);
            this.radioButton横.AutoSize = true;
            this.radioButton横.Name = "radioButton横";
            this.radioButton横.Size = new System.Drawing.Size(50, 22);
            this.radioButton横.TabIndex = 56;
            this.radioButton横.Text = "横";
            // 
            // radioButtonOCR
            // 
            this.radioButtonOCR.Location = new System.Drawing.Point(185, 22);
            this.radioButtonOCR.AutoSize = true;
            this.radioButtonOCR.Name = "radioButtonOCR";
            this.radioButtonOCR.Size = new System.Drawing.Size(60, 22);
            this.radioButtonOCR.TabIndex = 57;
            this.radioButtonOCR.Text = "OCR";
            this.radioButtonOCR.CheckedChanged += new System.EventHandler(this.radioButtonOCR_CheckedChanged);
            // 
            // radioButtonSeisa
            // 
            this.radioButtonSeisa.Location = new System.Drawing.Point(250, 22);
            this.radioButtonSeisa.AutoSize = true;
            this.radioButtonSeisa.Name = "radioButtonSeisa";
            this.radioButtonSeisa.Size = new System.Drawing.Size(60, 22);
            this.radioButtonSeisa.TabIndex = 58;
            this.radioButtonSeisa.Text = "整査";
            // 
            // radioButtonGroup
            // 
            this.radioButtonGroup.Location = new System.Drawing.Point(315, 22);
            this.radioButtonGroup.AutoSize = true;
            this.radioButtonGroup.Name = "radioButtonGroup";
            this.radioButtonGroup.Size = new System.Drawing.Size(80, 22);
            this.radioButtonGroup.TabIndex = 59;
            this.radioButtonGroup.Text = "グループ";
            this.radioButtonGroup.CheckedChanged += new System.EventHandler(this.radioButtonGroup_CheckedChanged);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(10, 52);
            this.label9.AutoSize = true;
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(50, 20);
            this.label9.TabIndex = 60;
            this.label9.Text = "OCR幅";
            // 
            // OCR_X
            // 
            this.OCR_X.Location = new System.Drawing.Point(65, 48);
            this.OCR_X.Name = "OCR_X";
            this.OCR_X.Size = new System.Drawing.Size(45, 25);
            this.OCR_X.TabIndex = 61;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(115, 52);
            this.label10.AutoSize = true;
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(55, 20);
            this.label10.TabIndex = 62;
            this.label10.Text = "OCR高さ";
            // 
            // OCR_Y
            // 
            this.OCR_Y.Location = new System.Drawing.Point(175, 48);
            this.OCR_Y.Name = "OCR_Y";
            this.OCR_Y.Size = new System.Drawing.Size(45, 25);
            this.OCR_Y.TabIndex = 63;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(230, 52);
            this.label11.AutoSize = true;
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(40, 20);
            this.label11.TabIndex = 64;
            this.label11.Text = "セル幅";
            // 
            // textBoxX
            // 
            this.textBoxX.Location = new System.Drawing.Point(275, 48);
            this.textBoxX.Name = "textBoxX";
            this.textBoxX.Size = new System.Drawing.Size(45, 25);
            this.textBoxX.TabIndex = 65;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(325, 52);
            this.label12.AutoSize = true;
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(50, 20);
            this.label12.TabIndex = 66;
            this.label12.Text = "セル高さ";
            // 
            // textBoxY
            // 
            this.textBoxY.Location = new System.Drawing.Point(380, 48);
            this.textBoxY.Name = "textBoxY";
            this.textBoxY.Size = new System.Drawing.Size(45, 25);
            this.textBoxY.TabIndex = 67;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(435, 52);
            this.label13.AutoSize = true;
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(30, 20);
            this.label13.TabIndex = 68;
            this.label13.Text = "感度";
            // 
            // textBoxKando
            // 
            this.textBoxKando.Location = new System.Drawing.Point(470, 48);
            this.textBoxKando.Name = "textBoxKando";
            this.textBoxKando.Size = new System.Drawing.Size(35, 25);
            this.textBoxKando.TabIndex = 69;
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(510, 52);
            this.label14.AutoSize = true;
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(30, 20);
            this.label14.TabIndex = 70;
            this.label14.Text = "線幅";
            // 
            // textBoxWaku1
            // 
            this.textBoxWaku1.Location = new System.Drawing.Point(545, 48);
            this.textBoxWaku1.Name = "textBoxWaku1";
            this.textBoxWaku1.Size = new System.Drawing.Size(30, 25);
            this.textBoxWaku1.TabIndex = 71;
            // 
            // textBoxWaku3
            // 
            this.textBoxWaku3.Location = new System.Drawing.Point(580, 48);
            this.textBoxWaku3.Name = "textBoxWaku3";
            this.textBoxWaku3.Size = new System.Drawing.Size(30, 25);
            this.textBoxWaku3.TabIndex = 72;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.panelSide);
            this.groupBox6.Controls.Add(this.panelFace);
            this.groupBox6.Controls.Add(this.label15);
            this.groupBox6.Controls.Add(this.textBox表CFG);
            this.groupBox6.Controls.Add(this.button10);
            this.groupBox6.Controls.Add(this.label16);
            this.groupBox6.Controls.Add(this.textBox裏CFG);
            this.groupBox6.Controls.Add(this.button11);
            this.groupBox6.Controls.Add(this.label17);
            this.groupBox6.Controls.Add(this.OFFX);
            this.groupBox6.Controls.Add(this.label18);
            this.groupBox6.Controls.Add(this.OFFY);
            this.groupBox6.Controls.Add(this.label19);
            this.groupBox6.Controls.Add(this.TimingX);
            this.groupBox6.Controls.Add(this.label20);
            this.groupBox6.Controls.Add(this.TimingY);
            this.groupBox6.Location = new System.Drawing.Point(5, 398);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(670, 80);
            this.groupBox6.TabIndex = 73;
            this.groupBox6.Text = "シート";
            // 
            // panelSide
            // 
            this.panelSide.Controls.Add(this.radioButton片面);
            this.panelSide.Controls.Add(this.radioButton両面);
            this.panelSide.Location = new System.Drawing.Point(5, 16);
            this.panelSide.Name = "panelSide";
            this.panelSide.Size = new System.Drawing.Size(150, 28);
            this.panelSide.TabIndex = 74;
            // 
            // radioButton片面
            // 
            this.radioButton片面.Location = new System.Drawing.Point(0, 3);
            this.radioButton片面.AutoSize = true;
            this.radioButton片面.Name = "radioButton片面";
            this.radioButton片面.Size = new System.Drawing.Size(70, 22);
            this.radioButton片面.TabIndex = 75;
            this.radioButton片面.Text = "片面";
            // 
            // radioButton両面
            // 
            this.radioButton両面.Location = new System.Drawing.Point(75, 3);
            this.radioButton両面.AutoSize = true;
            this.radioButton両面.Name = "radioButton両面";
            this.radioButton両面.Size = new System.Drawing.Size(70, 22);
            this.radioButton両面.TabIndex = 76;
            this.radioButton両面.Text = "両面";
            // 
            // panelFace
            // 
            this.panelFace.Controls.Add(this.radioButton表);
            this.panelFace.Controls.Add(this.radioButton11);
            this.panelFace.Location = new System.Drawing.Point(5, 46);
            this.panelFace.Name = "panelFace";
            this.panelFace.Size = new System.Drawing.Size(150, 28);
            this.panelFace.TabIndex = 77;
            // 
            // radioButton表
            // 
            this.radioButton表.Location = new System.Drawing.Point(0, 3);
            this.radioButton表.AutoSize = true;
            this.radioButton表.Name = "radioButton表";
            this.radioButton表.Size = new System.Drawing.Size(70, 22);
            this.radioButton表.TabIndex = 78;
            this.radioButton表.Text = "表";
            // 
            // radioButton11
            // 
            this.radioButton11.Location = new System.Drawing.Point(75, 3);
            this.radioButton11.AutoSize = true;
            this.radioButton11.Name = "radioButton11";
            this.radioButton11.Size = new System.Drawing.Size(70, 22);
            this.radioButton11.TabIndex = 79;
            this.radioButton11.Text = "裏";
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(165, 22);
            this.label15.AutoSize = true;
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(60, 20);
            this.label15.TabIndex = 80;
            this.label15.Text = "表面CFG";
            // 
            // textBox表CFG
            // 
            this.textBox表CFG.Location = new System.Drawing.Point(230, 18);
            this.textBox表CFG.Name = "textBox表CFG";
            this.textBox表CFG.Size = new System.Drawing.Size(160, 25);
            this.textBox表CFG.TabIndex = 81;
            // 
            // button10
            // 
            this.button10.Location = new System.Drawing.Point(395, 16);
            this.button10.Name = "button10";
            this.button10.Size = new System.Drawing.Size(50, 28);
            this.button10.TabIndex = 82;
            this.button10.Text = "参照";
            this.button10.UseVisualStyleBackColor = true;
            this.button10.Click += new System.EventHandler(this.button10_Click);
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(165, 52);
            this.label16.AutoSize = true;
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(60, 20);
            this.label16.TabIndex = 83;
            this.label16.Text = "裏面CFG";
            // 
            // textBox裏CFG
            // 
            this.textBox裏CFG.Location = new System.Drawing.Point(230, 48);
            this.textBox裏CFG.Name = "textBox裏CFG";
            this.textBox裏CFG.Size = new System.Drawing.Size(160, 25);
            this.textBox裏CFG.TabIndex = 84;
            // 
            // button11
            // 
            this.button11.Location = new System.Drawing.Point(395, 46);
            this.button11.Name = "button11";
            this.button11.Size = new System.Drawing.Size(50, 28);
            this.button11.TabIndex = 85;
            this.button11.Text = "参照";
            this.button11.UseVisualStyleBackColor = true;
            this.button11.Click += new System.EventHandler(this.button11_Click);
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(455, 22);
            this.label17.AutoSize = true;
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(40, 20);
            this.label17.TabIndex = 86;
            this.label17.Text = "OFFX";
            // 
            // OFFX
            // 
            this.OFFX.Location = new System.Drawing.Point(500, 18);
            this.OFFX.Name = "OFFX";
            this.OFFX.Size = new System.Drawing.Size(45, 25);
            this.OFFX.TabIndex = 87;
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(455, 52);
            this.label18.AutoSize = true;
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(40, 20);
            this.label18.TabIndex = 88;
            this.label18.Text = "OFFY";
            // 
            // OFFY
            // 
            this.OFFY.Location = new System.Drawing.Point(500, 48);
            this.OFFY.Name = "OFFY";
            this.OFFY.Size = new System.Drawing.Size(45, 25);
            this.OFFY.TabIndex = 89;
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(555, 22);
            this.label19.AutoSize = true;
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(55, 20);
            this.label19.TabIndex = 90;
            this.label19.Text = "TimingX";
            // 
            // TimingX
            // 
            this.TimingX.Location = new System.Drawing.Point(615, 18);
            this.TimingX.Name = "TimingX";
            this.TimingX.Size = new System.Drawing.Size(45, 25);
            this.TimingX.TabIndex = 91;
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(555, 52);
            this.label20.AutoSize = true;
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(55, 20);
            this.label20.TabIndex = 92;
            this.label20.Text = "TimingY";
            // 
            // TimingY
            // 
            this.TimingY.Location = new System.Drawing.Point(615, 48);
            this.TimingY.Name = "TimingY";
            this.TimingY.Size = new System.Drawing.Size(45, 25);
            this.TimingY.TabIndex = 93;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.label21);
            this.groupBox7.Controls.Add(this.識別行1);
            this.groupBox7.Controls.Add(this.識別行2);
            this.groupBox7.Controls.Add(this.識別行3);
            this.groupBox7.Controls.Add(this.識別行4);
            this.groupBox7.Controls.Add(this.label22);
            this.groupBox7.Controls.Add(this.識別列1);
            this.groupBox7.Controls.Add(this.識別列2);
            this.groupBox7.Controls.Add(this.識別列3);
            this.groupBox7.Controls.Add(this.識別列4);
            this.groupBox7.Controls.Add(this.label23);
            this.groupBox7.Controls.Add(this.textBoxXPosition);
            this.groupBox7.Controls.Add(this.label24);
            this.groupBox7.Controls.Add(this.textBoxYPosition);
            this.groupBox7.Controls.Add(this.x);
            this.groupBox7.Location = new System.Drawing.Point(5, 481);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(670, 80);
            this.groupBox7.TabIndex = 94;
            this.groupBox7.Text = "識別マーク";
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(10, 22);
            this.label21.AutoSize = true;
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(50, 20);
            this.label21.TabIndex = 95;
            this.label21.Text = "識別行";
            // 
            // 識別行1
            // 
            this.識別行1.Location = new System.Drawing.Point(70, 18);
            this.識別行1.Name = "識別行1";
            this.識別行1.Size = new System.Drawing.Size(50, 25);
            this.識別行1.TabIndex = 96;
            // 
            // 識別行2
            // 
            this.識別行2.Location = new System.Drawing.Point(130, 18);
            this.識別行2.Name = "識別行2";
            this.識別行2.Size = new System.Drawing.Size(50, 25);
            this.識別行2.TabIndex = 97;
            // 
            // 識別行3
            // 
            this.識別行3.Location = new System.Drawing.Point(190, 18);
            this.識別行3.Name = "識別行3";
            this.識別行3.Size = new System.Drawing.Size(50, 25);
            this.識別行3.TabIndex = 98;
            // 
            // 識別行4
            // 
            this.識別行4.Location = new System.Drawing.Point(250, 18);
            this.識別行4.Name = "識別行4";
            this.識別行4.Size = new System.Drawing.Size(50, 25);
            this.識別行4.TabIndex = 99;
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(10, 52);
            this.label22.AutoSize = true;
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(50, 20);
            this.label22.TabIndex = 100;
            this.label22.Text = "識別列";
            // 
            // 識別列1
            // 
            this.識別列1.Location = new System.Drawing.Point(70, 48);
            this.識別列1.Name = "識別列1";
            this.識別列1.Size = new System.Drawing.Size(50, 25);
            this.識別列1.TabIndex = 101;
            // 
            // 識別列2
            // 
            this.識別列2.Location = new System.Drawing.Point(130, 48);
            this.識別列2.Name = "識別列2";
            this.識別列2.Size = new System.Drawing.Size(50, 25);
            this.識別列2.TabIndex = 102;
            // 
            // 識別列3
            // 
            this.識別列3.Location = new System.Drawing.Point(190, 48);
            this.識別列3.Name = "識別列3";
            this.識別列3.Size = new System.Drawing.Size(50, 25);
            this.識別列3.TabIndex = 103;
            // 
            // 識別列4
            // 
            this.識別列4.Location = new System.Drawing.Point(250, 48);
            this.識別列4.Name = "識別列4";
            this.識別列4.Size = new System.Drawing.Size(50, 25);
            this.識別列4.TabIndex = 104;
            // 
            // label23
            // 
            this.label23.Location = new System.Drawing.Point(330, 22);
            this.label23.AutoSize = true;
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(20, 20);
            this.label23.TabIndex = 105;
            this.label23.Text = "X";
            // 
            // textBoxXPosition
            // 
            this.textBoxXPosition.Location = new System.Drawing.Point(355, 18);
            this.textBoxXPosition.ReadOnly = true;
            this.textBoxXPosition.Name = "textBoxXPosition";
            this.textBoxXPosition.Size = new System.Drawing.Size(60, 25);
            this.textBoxXPosition.TabIndex = 106;
            // 
            // label24
            // 
            this.label24.Location = new System.Drawing.Point(330, 52);
            this.label24.AutoSize = true;
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(20, 20);
            this.label24.TabIndex = 107;
            this.label24.Text = "Y";
            // 
            // textBoxYPosition
            // 
            this.textBoxYPosition.Location = new System.Drawing.Point(355, 48);
            this.textBoxYPosition.ReadOnly = true;
            this.textBoxYPosition.Name = "textBoxYPosition";
            this.textBoxYPosition.Size = new System.Drawing.Size(60, 25);
            this.textBoxYPosition.TabIndex = 108;
            // 
            // x
            // 
            this.x.Location = new System.Drawing.Point(425, 22);
            this.x.AutoSize = true;
            this.x.Name = "x";
            this.x.Size = new System.Drawing.Size(60, 20);
            this.x.TabIndex = 109;
            this.x.Text = "";
            // 
            // label25
            // 
            this.label25.Location = new System.Drawing.Point(5, 566);
            this.label25.AutoSize = true;
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(100, 20);
            this.label25.TabIndex = 110;
            this.label25.Text = "フィールド";
            // 
            // dataGridViewフィールド
            // 
            this.dataGridViewフィールド.Location = new System.Drawing.Point(5, 586);
            this.dataGridViewフィールド.ContextMenuStrip = this.contextMenuStrip2;
            this.dataGridViewフィールド.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewフィールド.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.ColumnField名称, this.ColumnField設定, this.ColumnFieldOMR, this.ColumnFieldOCR });
            this.dataGridViewフィールド.RowTemplate.Height = 24;
            this.dataGridViewフィールド.Name = "dataGridViewフィールド";
            this.dataGridViewフィールド.Size = new System.Drawing.Size(670, 150);
            this.dataGridViewフィールド.TabIndex = 111;
            this.dataGridViewフィールド.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellClick);
            this.dataGridViewフィールド.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellDoubleClick);
            this.dataGridViewフィールド.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellEndEdit);
            // 
            // label26
            // 
            this.label26.Location = new System.Drawing.Point(5, 740);
            this.label26.AutoSize = true;
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(100, 20);
            this.label26.TabIndex = 112;
            this.label26.Text = "タイトル";
            // 
            // dataGridViewTITLE
            // 
            this.dataGridViewTITLE.Location = new System.Drawing.Point(5, 760);
            this.dataGridViewTITLE.AllowUserToAddRows = false;
            this.dataGridViewTITLE.ReadOnly = true;
            this.dataGridViewTITLE.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewTITLE.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.ColumnTITLENo, this.ColumnTITLE種別, this.ColumnTITLE親, this.ColumnTITLE名称, this.ColumnTITLEBLOCK, this.ColumnTITLEフィールド, this.ColumnTITLERec });
            this.dataGridViewTITLE.RowTemplate.Height = 24;
            this.dataGridViewTITLE.Name = "dataGridViewTITLE";
            this.dataGridViewTITLE.Size = new System.Drawing.Size(670, 150);
            this.dataGridViewTITLE.TabIndex = 113;
            this.dataGridViewTITLE.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewTITLE_CellClick);
            // 
            // label27
            // 
            this.label27.Location = new System.Drawing.Point(5, 914);
            this.label27.AutoSize = true;
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(100, 20);
            this.label27.TabIndex = 114;
            this.label27.Text = "OMR";
            // 
            // dataGridViewOMR
            // 
            this.dataGridViewOMR.Location = new System.Drawing.Point(5, 934);
            this.dataGridViewOMR.AllowUserToAddRows = false;
            this.dataGridViewOMR.ReadOnly = true;
            this.dataGridViewOMR.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewOMR.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.ColumnOMRNo, this.ColumnOMR親, this.ColumnOMR行, this.ColumnOMR列, this.ColumnOMRRec, this.ColumnOMR種別, this.ColumnOMR幅, this.ColumnOMR高さ, this.ColumnOMRX, this.ColumnOMRY });
            this.dataGridViewOMR.RowTemplate.Height = 24;
            this.dataGridViewOMR.Name = "dataGridViewOMR";
            this.dataGridViewOMR.Size = new System.Drawing.Size(670, 180);
            this.dataGridViewOMR.TabIndex = 115;
            this.dataGridViewOMR.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewOMR_CellContentClick);
            this.dataGridViewOMR.EnabledChanged += new System.EventHandler(this.dataGridViewOMR_EnabledChanged);
            // 
            // label28
            // 
            this.label28.Location = new System.Drawing.Point(5, 1118);
            this.label28.AutoSize = true;
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(100, 20);
            this.label28.TabIndex = 116;
            this.label28.Text = "OCR";
            // 
            // dataGridViewOCR
            // 
            this.dataGridViewOCR.Location = new System.Drawing.Point(5, 1138);
            this.dataGridViewOCR.AllowUserToAddRows = false;
            this.dataGridViewOCR.ReadOnly = true;
            this.dataGridViewOCR.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewOCR.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.ColumnOCRNo, this.ColumnOCRX, this.ColumnOCRY, this.ColumnOCRW, this.ColumnOCRH, this.ColumnOCRRec });
            this.dataGridViewOCR.RowTemplate.Height = 24;
            this.dataGridViewOCR.Name = "dataGridViewOCR";
            this.dataGridViewOCR.Size = new System.Drawing.Size(330, 130);
            this.dataGridViewOCR.TabIndex = 117;
            this.dataGridViewOCR.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewOCR_CellContentClick);
            // 
            // label29
            // 
            this.label29.Location = new System.Drawing.Point(345, 1118);
            this.label29.AutoSize = true;
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(100, 20);
            this.label29.TabIndex = 118;
            this.label29.Text = "整査";
            // 
            // dataGridViewSeisa
            // 
            this.dataGridViewSeisa.Location = new System.Drawing.Point(345, 1138);
            this.dataGridViewSeisa.AllowUserToAddRows = false;
            this.dataGridViewSeisa.ReadOnly = true;
            this.dataGridViewSeisa.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewSeisa.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.ColumnSeisaNo, this.ColumnSeisaX, this.ColumnSeisaY, this.ColumnSeisaW, this.ColumnSeisaH, this.ColumnSeisaRec });
            this.dataGridViewSeisa.RowTemplate.Height = 24;
            this.dataGridViewSeisa.Name = "dataGridViewSeisa";
            this.dataGridViewSeisa.Size = new System.Drawing.Size(330, 130);
            this.dataGridViewSeisa.TabIndex = 119;
            // 
            // listBox6
            // 
            this.listBox6.Location = new System.Drawing.Point(5, 1274);
            this.listBox6.HorizontalScrollbar = true;
            this.listBox6.Name = "listBox6";
            this.listBox6.Size = new System.Drawing.Size(560, 100);
            this.listBox6.TabIndex = 120;
            // 
            // button12
            // 
            this.button12.Location = new System.Drawing.Point(570, 1274);
            this.button12.Name = "button12";
            this.button12.Size = new System.Drawing.Size(100, 28);
            this.button12.TabIndex = 121;
            this.button12.Text = "ログクリア";
            this.button12.UseVisualStyleBackColor = true;
            this.button12.Click += new System.EventHandler(this.button12_Click);
            // 
            // button14
            // 
            this.button14.Location = new System.Drawing.Point(570, 1306);
            this.button14.Name = "button14";
            this.button14.Size = new System.Drawing.Size(100, 28);
            this.button14.TabIndex = 122;
            this.button14.Text = "ログクリア";
            this.button14.UseVisualStyleBackColor = true;
            this.button14.Click += new System.EventHandler(this.button14_Click);
            // 
            // listBox1
            // 
            this.listBox1.Location = new System.Drawing.Point(5, 1380);
            this.listBox1.Visible = false;
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(100, 40);
            this.listBox1.TabIndex = 123;
            // 
            // listBox2
            // 
            this.listBox2.Location = new System.Drawing.Point(5, 1380);
            this.listBox2.Visible = false;
            this.listBox2.Name = "listBox2";
            this.listBox2.Size = new System.Drawing.Size(100, 40);
            this.listBox2.TabIndex = 124;
            // 
            // listBox3
            // 
            this.listBox3.Location = new System.Drawing.Point(5, 1380);
            this.listBox3.Visible = false;
            this.listBox3.Name = "listBox3";
            this.listBox3.Size = new System.Drawing.Size(100, 40);
            this.listBox3.TabIndex = 125;
            // 
            // listBox5
            // 
            this.listBox5.Location = new System.Drawing.Point(5, 1380);
            this.listBox5.Visible = false;
            this.listBox5.Name = "listBox5";
            this.listBox5.Size = new System.Drawing.Size(100, 40);
            this.listBox5.TabIndex = 126;
            // 
            // l1
            // 
            this.l1.Location = new System.Drawing.Point(5, 1380);
            this.l1.Visible = false;
            this.l1.Name = "l1";
            this.l1.Size = new System.Drawing.Size(100, 40);
            this.l1.TabIndex = 127;
            // 
            // l2
            // 
            this.l2.Location = new System.Drawing.Point(5, 1380);
            this.l2.Visible = false;
            this.l2.Name = "l2";
            this.l2.Size = new System.Drawing.Size(100, 40);
            this.l2.TabIndex = 128;
            // 
            // ColumnField名称
            // 
            this.ColumnField名称.HeaderText = "フィールド名";
            this.ColumnField名称.Name = "ColumnField名称";
            this.ColumnField名称.Width = 150;
            // 
            // ColumnField設定
            // 
            this.ColumnField設定.HeaderText = "設定";
            this.ColumnField設定.Name = "ColumnField設定";
            this.ColumnField設定.Text = "設定";
            this.ColumnField設定.UseColumnTextForButtonValue = true;
            this.ColumnField設定.Width = 60;
            // 
            // ColumnFieldOMR
            // 
            this.ColumnFieldOMR.HeaderText = "OMR設定";
            this.ColumnFieldOMR.Name = "ColumnFieldOMR";
            this.ColumnFieldOMR.ReadOnly = true;
            this.ColumnFieldOMR.Width = 200;
            // 
            // ColumnFieldOCR
            // 
            this.ColumnFieldOCR.HeaderText = "OCR設定";
            this.ColumnFieldOCR.Name = "ColumnFieldOCR";
            this.ColumnFieldOCR.ReadOnly = true;
            this.ColumnFieldOCR.Width = 200;
            // 
            // ColumnTITLENo
            // 
            this.ColumnTITLENo.HeaderText = "No";
            this.ColumnTITLENo.Name = "ColumnTITLENo";
            this.ColumnTITLENo.Width = 50;
            // 
            // ColumnTITLE種別
            // 
            this.ColumnTITLE種別.HeaderText = "種別";
            this.ColumnTITLE種別.Name = "ColumnTITLE種別";
            this.ColumnTITLE種別.Width = 50;
            // 
            // ColumnTITLE親
            // 
            this.ColumnTITLE親.HeaderText = "親";
            this.ColumnTITLE親.Name = "ColumnTITLE親";
            this.ColumnTITLE親.Width = 50;
            // 
            // ColumnTITLE名称
            // 
            this.ColumnTITLE名称.HeaderText = "名称";
            this.ColumnTITLE名称.Name = "ColumnTITLE名称";
            this.ColumnTITLE名称.Width = 120;
            // 
            // ColumnTITLEBLOCK
            // 
            this.ColumnTITLEBLOCK.HeaderText = "BLOCK";
            this.ColumnTITLEBLOCK.Name = "ColumnTITLEBLOCK";
            this.ColumnTITLEBLOCK.Width = 150;
            // 
            // ColumnTITLEフィールド
            // 
            this.ColumnTITLEフィールド.HeaderText = "フィールド名称";
            this.ColumnTITLEフィールド.Name = "ColumnTITLEフィールド";
            this.ColumnTITLEフィールド.Width = 150;
            // 
            // ColumnTITLERec
            // 
            this.ColumnTITLERec.HeaderText = "Rec";
            this.ColumnTITLERec.Name = "ColumnTITLERec";
            this.ColumnTITLERec.Visible = false;
            // 
            // ColumnOMRNo
            // 
            this.ColumnOMRNo.HeaderText = "No";
            this.ColumnOMRNo.Name = "ColumnOMRNo";
            this.ColumnOMRNo.Width = 50;
            // 
            // ColumnOMR親
            // 
            this.ColumnOMR親.HeaderText = "親";
            this.ColumnOMR親.Name = "ColumnOMR親";
            this.ColumnOMR親.Width = 50;
            // 
            // ColumnOMR行
            // 
            this.ColumnOMR行.HeaderText = "行";
            this.ColumnOMR行.Name = "ColumnOMR行";
            this.ColumnOMR行.Width = 45;
            // 
            // ColumnOMR列
            // 
            this.ColumnOMR列.HeaderText = "列";
            this.ColumnOMR列.Name = "ColumnOMR列";
            this.ColumnOMR列.Width = 45;
            // 
            // ColumnOMRRec
            // 
            this.ColumnOMRRec.HeaderText = "Rec";
            this.ColumnOMRRec.Name = "ColumnOMRRec";
            this.ColumnOMRRec.Width = 50;
            // 
            // ColumnOMR種別
            // 
            this.ColumnOMR種別.HeaderText = "種別";
            this.ColumnOMR種別.Name = "ColumnOMR種別";
            this.ColumnOMR種別.Width = 45;
            // 
            // ColumnOMR幅
            // 
            this.ColumnOMR幅.HeaderText = "幅";
            this.ColumnOMR幅.Name = "ColumnOMR幅";
            this.ColumnOMR幅.Width = 45;
            // 
            // ColumnOMR高さ
            // 
            this.ColumnOMR高さ.HeaderText = "高さ";
            this.ColumnOMR高さ.Name = "ColumnOMR高さ";
            this.ColumnOMR高さ.Width = 45;
            // 
            // ColumnOMRX
            // 
            this.ColumnOMRX.HeaderText = "X";
            this.ColumnOMRX.Name = "ColumnOMRX";
            this.ColumnOMRX.Width = 55;
            // 
            // ColumnOMRY
            // 
            this.ColumnOMRY.HeaderText = "Y";
            this.ColumnOMRY.Name = "ColumnOMRY";
            this.ColumnOMRY.Width = 55;
            // 
            // ColumnOCRNo
            // 
            this.ColumnOCRNo.HeaderText = "No";
            this.ColumnOCRNo.Name = "ColumnOCRNo";
            this.ColumnOCRNo.Width = 50;
            // 
            // ColumnOCRX
            // 
            this.ColumnOCRX.HeaderText = "X";
            this.ColumnOCRX.Name = "ColumnOCRX";
            this.ColumnOCRX.Width = 50;
            // 
            // ColumnOCRY
            // 
            this.ColumnOCRY.HeaderText = "Y";
            this.ColumnOCRY.Name = "ColumnOCRY";
            this.ColumnOCRY.Width = 50;
            // 
            // ColumnOCRW
            // 
            this.ColumnOCRW.HeaderText = "幅";
            this.ColumnOCRW.Name = "ColumnOCRW";
            this.ColumnOCRW.Width = 50;
            // 
            // ColumnOCRH
            // 
            this.ColumnOCRH.HeaderText = "高さ";
            this.ColumnOCRH.Name = "ColumnOCRH";
            this.ColumnOCRH.Width = 50;
            // 
            // ColumnOCRRec
            // 
            this.ColumnOCRRec.HeaderText = "Rec";
            this.ColumnOCRRec.Name = "ColumnOCRRec";
            this.ColumnOCRRec.Width = 50;
            // 
            // ColumnSeisaNo
            // 
            this.ColumnSeisaNo.HeaderText = "No";
            this.ColumnSeisaNo.Name = "ColumnSeisaNo";
            this.ColumnSeisaNo.Width = 50;
            // 
            // ColumnSeisaX
            // 
            this.ColumnSeisaX.HeaderText = "X";
            this.ColumnSeisaX.Name = "ColumnSeisaX";
            this.ColumnSeisaX.Width = 50;
            // 
            // ColumnSeisaY
            // 
            this.ColumnSeisaY.HeaderText = "Y";
            this.ColumnSeisaY.Name = "ColumnSeisaY";
            this.ColumnSeisaY.Width = 50;
            // 
            // ColumnSeisaW
            // 
            this.ColumnSeisaW.HeaderText = "幅";
            this.ColumnSeisaW.Name = "ColumnSeisaW";
            this.ColumnSeisaW.Width = 50;
            // 
            // ColumnSeisaH
            // 
            this.ColumnSeisaH.HeaderText = "高さ";
            this.ColumnSeisaH.Name = "ColumnSeisaH";
            this.ColumnSeisaH.Width = 50;
            // 
            // ColumnSeisaRec
            // 
            this.ColumnSeisaRec.HeaderText = "Rec";
            this.ColumnSeisaRec.Name = "ColumnSeisaRec";
            this.ColumnSeisaRec.Width = 50;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // openFileDialog2
            // 
            this.openFileDialog2.FileName = "openFileDialog2";
            this.openFileDialog2.Filter = "CFGファイル|*.cfg";
            // 
            // 帳票定義処理
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1600, 1000);
            this.ControlBox = false;
            this.Controls.Add(this.panelRight);
            this.Controls.Add(this.panelImage);
            this.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Name = "帳票定義処理";
            this.Tag = "帳票定義処理";
            this.Text = "帳票定義";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Deactivate += new System.EventHandler(this.帳票定義処理_Deactivate);
            this.Load += new System.EventHandler(this.帳票定義処理_Load);
            this.contextMenuStrip1.ResumeLayout(false);
            this.contextMenuStrip2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewフィールド)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTITLE)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewOMR)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewOCR)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSeisa)).EndInit();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.panelFace.ResumeLayout(false);
            this.panelFace.PerformLayout();
            this.panelSide.ResumeLayout(false);
            this.panelSide.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.panelDirY.ResumeLayout(false);
            this.panelDirY.PerformLayout();
            this.panelDirX.ResumeLayout(false);
            this.panelDirX.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panelRight.ResumeLayout(false);
            this.panelRight.PerformLayout();
            this.panelImage.ResumeLayout(false);
            this.panelImage.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 読み取り範囲枠の追加AToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 削除DToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 名称入力MToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem 削除DToolStripMenuItem1;
        private System.Windows.Forms.Panel panelImage;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel panelRight;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBoxOMR;
        private System.Windows.Forms.Button button8;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBox科目;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBox帳票;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label labelOMR;
        private System.Windows.Forms.Label labelJpgFileName;
        private System.Windows.Forms.Button buttonSelect;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.Button button13;
        private System.Windows.Forms.Button button9;
        private System.Windows.Forms.CheckBox checkBoxEDIT;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.CheckBox checkBoxWaku;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.TrackBar trackBar1;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton radioButton6H;
        private System.Windows.Forms.RadioButton radioButton5H;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBox幅;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBox高さ;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Panel panelDirX;
        private System.Windows.Forms.RadioButton radioButton右から左;
        private System.Windows.Forms.RadioButton radioButton左から右;
        private System.Windows.Forms.Panel panelDirY;
        private System.Windows.Forms.RadioButton radioButton上から下;
        private System.Windows.Forms.RadioButton radioButton下から上;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox textBox横間隔;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox textBox縦間隔;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.RadioButton radioButtonOMR;
        private System.Windows.Forms.RadioButton radioButton縦;
        private System.Windows.Forms.RadioButton radioButton横;
        private System.Windows.Forms.RadioButton radioButtonOCR;
        private System.Windows.Forms.RadioButton radioButtonSeisa;
        private System.Windows.Forms.RadioButton radioButtonGroup;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox OCR_X;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox OCR_Y;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox textBoxX;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox textBoxY;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox textBoxKando;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox textBoxWaku1;
        private System.Windows.Forms.TextBox textBoxWaku3;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Panel panelSide;
        private System.Windows.Forms.RadioButton radioButton片面;
        private System.Windows.Forms.RadioButton radioButton両面;
        private System.Windows.Forms.Panel panelFace;
        private System.Windows.Forms.RadioButton radioButton表;
        private System.Windows.Forms.RadioButton radioButton11;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox textBox表CFG;
        private System.Windows.Forms.Button button10;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox textBox裏CFG;
        private System.Windows.Forms.Button button11;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox OFFX;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox OFFY;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox TimingX;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox TimingY;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox 識別行1;
        private System.Windows.Forms.TextBox 識別行2;
        private System.Windows.Forms.TextBox 識別行3;
        private System.Windows.Forms.TextBox 識別行4;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.TextBox 識別列1;
        private System.Windows.Forms.TextBox 識別列2;
        private System.Windows.Forms.TextBox 識別列3;
        private System.Windows.Forms.TextBox 識別列4;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.TextBox textBoxXPosition;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.TextBox textBoxYPosition;
        private System.Windows.Forms.Label x;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.DataGridView dataGridViewフィールド;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.DataGridView dataGridViewTITLE;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.DataGridView dataGridViewOMR;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.DataGridView dataGridViewOCR;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.DataGridView dataGridViewSeisa;
        private System.Windows.Forms.ListBox listBox6;
        private System.Windows.Forms.Button button12;
        private System.Windows.Forms.Button button14;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.ListBox listBox2;
        private System.Windows.Forms.ListBox listBox3;
        private System.Windows.Forms.ListBox listBox5;
        private System.Windows.Forms.ListBox l1;
        private System.Windows.Forms.ListBox l2;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnField名称;
        private System.Windows.Forms.DataGridViewButtonColumn ColumnField設定;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnFieldOMR;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnFieldOCR;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnTITLENo;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnTITLE種別;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnTITLE親;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnTITLE名称;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnTITLEBLOCK;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnTITLEフィールド;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnTITLERec;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnOMRNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnOMR親;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnOMR行;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnOMR列;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnOMRRec;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnOMR種別;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnOMR幅;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnOMR高さ;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnOMRX;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnOMRY;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnOCRNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnOCRX;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnOCRY;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnOCRW;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnOCRH;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnOCRRec;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSeisaNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSeisaX;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSeisaY;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSeisaW;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSeisaH;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSeisaRec;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.OpenFileDialog openFileDialog2;
    }
}
