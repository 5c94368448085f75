namespace Checkmates
{
    partial class MainMenu
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainMenu));
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.メンテナンスMToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.キャリブレーションシート読み込みCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ルートフォルダ変更CToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.既存のルートフォルダに変更ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.初期状態のルートフォルダ作成ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.全てをコピーしてルートフォルダ作成ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.設定ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.画像取り込み閾値ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.ColorDialog1 = new System.Windows.Forms.ColorDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton6 = new System.Windows.Forms.ToolStripButton();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tsslVersion = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.labelRoot = new System.Windows.Forms.Label();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.colorDialog2 = new System.Windows.Forms.ColorDialog();
            this.menuStrip.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            resources.ApplyResources(this.menuStrip, "menuStrip");
            this.menuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.メンテナンスMToolStripMenuItem,
            this.設定ToolStripMenuItem});
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // メンテナンスMToolStripMenuItem
            // 
            this.メンテナンスMToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.キャリブレーションシート読み込みCToolStripMenuItem,
            this.ルートフォルダ変更CToolStripMenuItem});
            this.メンテナンスMToolStripMenuItem.Name = "メンテナンスMToolStripMenuItem";
            resources.ApplyResources(this.メンテナンスMToolStripMenuItem, "メンテナンスMToolStripMenuItem");
            // 
            // キャリブレーションシート読み込みCToolStripMenuItem
            // 
            this.キャリブレーションシート読み込みCToolStripMenuItem.Name = "キャリブレーションシート読み込みCToolStripMenuItem";
            resources.ApplyResources(this.キャリブレーションシート読み込みCToolStripMenuItem, "キャリブレーションシート読み込みCToolStripMenuItem");
            this.キャリブレーションシート読み込みCToolStripMenuItem.Click += new System.EventHandler(this.キャリブレーションシート読み込みCToolStripMenuItem_Click);
            // 
            // ルートフォルダ変更CToolStripMenuItem
            // 
            this.ルートフォルダ変更CToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.既存のルートフォルダに変更ToolStripMenuItem,
            this.初期状態のルートフォルダ作成ToolStripMenuItem,
            this.全てをコピーしてルートフォルダ作成ToolStripMenuItem});
            this.ルートフォルダ変更CToolStripMenuItem.Name = "ルートフォルダ変更CToolStripMenuItem";
            resources.ApplyResources(this.ルートフォルダ変更CToolStripMenuItem, "ルートフォルダ変更CToolStripMenuItem");
            // 
            // 既存のルートフォルダに変更ToolStripMenuItem
            // 
            this.既存のルートフォルダに変更ToolStripMenuItem.Name = "既存のルートフォルダに変更ToolStripMenuItem";
            resources.ApplyResources(this.既存のルートフォルダに変更ToolStripMenuItem, "既存のルートフォルダに変更ToolStripMenuItem");
            this.既存のルートフォルダに変更ToolStripMenuItem.Click += new System.EventHandler(this.既存のルートフォルダに変更ToolStripMenuItem_Click);
            // 
            // 初期状態のルートフォルダ作成ToolStripMenuItem
            // 
            this.初期状態のルートフォルダ作成ToolStripMenuItem.Name = "初期状態のルートフォルダ作成ToolStripMenuItem";
            resources.ApplyResources(this.初期状態のルートフォルダ作成ToolStripMenuItem, "初期状態のルートフォルダ作成ToolStripMenuItem");
            this.初期状態のルートフォルダ作成ToolStripMenuItem.Click += new System.EventHandler(this.初期状態のルートフォルダ作成ToolStripMenuItem_Click);
            // 
            // 全てをコピーしてルートフォルダ作成ToolStripMenuItem
            // 
            this.全てをコピーしてルートフォルダ作成ToolStripMenuItem.Name = "全てをコピーしてルートフォルダ作成ToolStripMenuItem";
            resources.ApplyResources(this.全てをコピーしてルートフォルダ作成ToolStripMenuItem, "全てをコピーしてルートフォルダ作成ToolStripMenuItem");
            this.全てをコピーしてルートフォルダ作成ToolStripMenuItem.Click += new System.EventHandler(this.全てをコピーしてルートフォルダ作成ToolStripMenuItem_Click);
            // 
            // 設定ToolStripMenuItem
            // 
            this.設定ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.画像取り込み閾値ToolStripMenuItem});
            this.設定ToolStripMenuItem.Name = "設定ToolStripMenuItem";
            resources.ApplyResources(this.設定ToolStripMenuItem, "設定ToolStripMenuItem");
            // 
            // 画像取り込み閾値ToolStripMenuItem
            // 
            this.画像取り込み閾値ToolStripMenuItem.Name = "画像取り込み閾値ToolStripMenuItem";
            resources.ApplyResources(this.画像取り込み閾値ToolStripMenuItem, "画像取り込み閾値ToolStripMenuItem");
            this.画像取り込み閾値ToolStripMenuItem.Click += new System.EventHandler(this.画像取り込み閾値ToolStripMenuItem_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton5,
            this.toolStripButton1,
            this.toolStripLabel1,
            this.toolStripButton2,
            this.toolStripLabel2,
            this.toolStripButton4,
            this.toolStripButton3,
            this.toolStripButton6});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolStripButton5
            // 
            resources.ApplyResources(this.toolStripButton5, "toolStripButton5");
            this.toolStripButton5.ForeColor = System.Drawing.Color.Black;
            this.toolStripButton5.Name = "toolStripButton5";
            this.toolStripButton5.Click += new System.EventHandler(this.toolStripButton5_Click);
            // 
            // toolStripButton1
            // 
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            this.toolStripButton1.ForeColor = System.Drawing.Color.Black;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
            // 
            // toolStripButton2
            // 
            resources.ApplyResources(this.toolStripButton2, "toolStripButton2");
            this.toolStripButton2.ForeColor = System.Drawing.Color.Black;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            resources.ApplyResources(this.toolStripLabel2, "toolStripLabel2");
            // 
            // toolStripButton4
            // 
            resources.ApplyResources(this.toolStripButton4, "toolStripButton4");
            this.toolStripButton4.ForeColor = System.Drawing.Color.Black;
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Click += new System.EventHandler(this.toolStripButton4_Click);
            // 
            // toolStripButton3
            // 
            resources.ApplyResources(this.toolStripButton3, "toolStripButton3");
            this.toolStripButton3.ForeColor = System.Drawing.Color.Black;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // toolStripButton6
            // 
            resources.ApplyResources(this.toolStripButton6, "toolStripButton6");
            this.toolStripButton6.ForeColor = System.Drawing.Color.Black;
            this.toolStripButton6.Name = "toolStripButton6";
            this.toolStripButton6.Click += new System.EventHandler(this.toolStripButton6_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // statusStrip1
            // 
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsslVersion,
            this.toolStripStatusLabel3});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // tsslVersion
            // 
            resources.ApplyResources(this.tsslVersion, "tsslVersion");
            this.tsslVersion.BackColor = System.Drawing.SystemColors.Control;
            this.tsslVersion.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.tsslVersion.Name = "tsslVersion";
            // 
            // toolStripStatusLabel3
            // 
            resources.ApplyResources(this.toolStripStatusLabel3, "toolStripStatusLabel3");
            this.toolStripStatusLabel3.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            this.toolStripStatusLabel3.Spring = true;
            // 
            // labelRoot
            // 
            this.labelRoot.BackColor = System.Drawing.SystemColors.Info;
            this.labelRoot.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.labelRoot, "labelRoot");
            this.labelRoot.Name = "labelRoot";
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            resources.ApplyResources(this.listBox1, "listBox1");
            this.listBox1.Name = "listBox1";
            // 
            // MainMenu
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.labelRoot);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MainMenu";
            this.TransparencyKey = System.Drawing.Color.White;
            this.MaximizedBoundsChanged += new System.EventHandler(this.MainMenu_MaximizedBoundsChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainMenu_Closing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainMenu_FormClosed);
            this.Load += new System.EventHandler(this.MainMenu_Load);
            this.MdiChildActivate += new System.EventHandler(this.MainMenu_MdiChildActivate);
            this.SizeChanged += new System.EventHandler(this.MainMenu_SizeChanged);
            this.Resize += new System.EventHandler(this.MainMenu_Resize);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolTip toolTip;
        internal System.Windows.Forms.ColorDialog ColorDialog1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripMenuItem メンテナンスMToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem キャリブレーションシート読み込みCToolStripMenuItem;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3;
        private System.Windows.Forms.ToolStripMenuItem ルートフォルダ変更CToolStripMenuItem;
        private System.Windows.Forms.Label labelRoot;
        private System.Windows.Forms.ListBox listBox1;
        public System.Windows.Forms.ToolStrip toolStrip1;
        public System.Windows.Forms.ToolStripButton toolStripButton1;
        public System.Windows.Forms.ToolStripButton toolStripButton4;
        public System.Windows.Forms.ToolStripButton toolStripButton3;
        public System.Windows.Forms.ToolStripButton toolStripButton5;
        public System.Windows.Forms.ToolStripButton toolStripButton6;
        private System.Windows.Forms.ToolStripMenuItem 既存のルートフォルダに変更ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 初期状態のルートフォルダ作成ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 全てをコピーしてルートフォルダ作成ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 設定ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 画像取り込み閾値ToolStripMenuItem;
        private System.Windows.Forms.ColorDialog colorDialog2;
        private System.Windows.Forms.ToolStripStatusLabel tsslVersion;
        public System.Windows.Forms.ToolStripButton toolStripButton2;
    }
}
