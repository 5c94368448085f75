namespace Checkmates.Navigator
{
    partial class Starter
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.examYear = new System.Windows.Forms.TextBox();
            this.btn_PrevYear = new System.Windows.Forms.Button();
            this.btn_NextYear = new System.Windows.Forms.Button();
            this.btn_Settings = new System.Windows.Forms.Button();
            this.btn_BrowsePicSource = new System.Windows.Forms.Button();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.取込みToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.取込み採点ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.採点ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.集計ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.出力ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.全工程一括ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label2 = new System.Windows.Forms.Label();
            this.text_picSource = new System.Windows.Forms.TextBox();
            this.dgvLv1 = new System.Windows.Forms.DataGridView();
            this.ExamName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvLv3 = new System.Windows.Forms.DataGridView();
            this.Subject = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Sheet = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.KeyFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NameList = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Count = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Scan = new System.Windows.Forms.DataGridViewButtonColumn();
            this.Evaluate = new System.Windows.Forms.DataGridViewButtonColumn();
            this.Output = new System.Windows.Forms.DataGridViewButtonColumn();
            this.dgvLv2 = new System.Windows.Forms.DataGridView();
            this.Key = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLv1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLv3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLv2)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.label1.Location = new System.Drawing.Point(73, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "年度";
            // 
            // examYear
            // 
            this.examYear.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.examYear.Location = new System.Drawing.Point(65, 35);
            this.examYear.Name = "examYear";
            this.examYear.Size = new System.Drawing.Size(163, 23);
            this.examYear.TabIndex = 1;
            // 
            // btn_PrevYear
            // 
            this.btn_PrevYear.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn_PrevYear.Location = new System.Drawing.Point(23, 35);
            this.btn_PrevYear.Name = "btn_PrevYear";
            this.btn_PrevYear.Size = new System.Drawing.Size(36, 23);
            this.btn_PrevYear.TabIndex = 2;
            this.btn_PrevYear.Text = "<<";
            this.btn_PrevYear.UseVisualStyleBackColor = true;
            this.btn_PrevYear.Click += new System.EventHandler(this.btn_PrevYear_Click);
            // 
            // btn_NextYear
            // 
            this.btn_NextYear.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn_NextYear.Location = new System.Drawing.Point(234, 33);
            this.btn_NextYear.Name = "btn_NextYear";
            this.btn_NextYear.Size = new System.Drawing.Size(35, 25);
            this.btn_NextYear.TabIndex = 3;
            this.btn_NextYear.Text = ">>";
            this.btn_NextYear.UseVisualStyleBackColor = true;
            this.btn_NextYear.Click += new System.EventHandler(this.btn_nextYear_Click);
            // 
            // btn_Settings
            // 
            this.btn_Settings.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn_Settings.Location = new System.Drawing.Point(980, 31);
            this.btn_Settings.Name = "btn_Settings";
            this.btn_Settings.Size = new System.Drawing.Size(60, 35);
            this.btn_Settings.TabIndex = 4;
            this.btn_Settings.Text = "設定";
            this.btn_Settings.UseVisualStyleBackColor = true;
            // 
            // btn_BrowsePicSource
            // 
            this.btn_BrowsePicSource.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn_BrowsePicSource.Location = new System.Drawing.Point(808, 32);
            this.btn_BrowsePicSource.Name = "btn_BrowsePicSource";
            this.btn_BrowsePicSource.Size = new System.Drawing.Size(60, 27);
            this.btn_BrowsePicSource.TabIndex = 5;
            this.btn_BrowsePicSource.Text = "参照";
            this.btn_BrowsePicSource.UseVisualStyleBackColor = true;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.取込みToolStripMenuItem,
            this.取込み採点ToolStripMenuItem,
            this.採点ToolStripMenuItem,
            this.集計ToolStripMenuItem,
            this.出力ToolStripMenuItem,
            this.全工程一括ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(146, 136);
            // 
            // 取込みToolStripMenuItem
            // 
            this.取込みToolStripMenuItem.Name = "取込みToolStripMenuItem";
            this.取込みToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.取込みToolStripMenuItem.Text = "取込み";
            // 
            // 取込み採点ToolStripMenuItem
            // 
            this.取込み採点ToolStripMenuItem.Name = "取込み採点ToolStripMenuItem";
            this.取込み採点ToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.取込み採点ToolStripMenuItem.Text = "取込み→採点";
            // 
            // 採点ToolStripMenuItem
            // 
            this.採点ToolStripMenuItem.Name = "採点ToolStripMenuItem";
            this.採点ToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.採点ToolStripMenuItem.Text = "採点";
            // 
            // 集計ToolStripMenuItem
            // 
            this.集計ToolStripMenuItem.Name = "集計ToolStripMenuItem";
            this.集計ToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.集計ToolStripMenuItem.Text = "集計";
            // 
            // 出力ToolStripMenuItem
            // 
            this.出力ToolStripMenuItem.Name = "出力ToolStripMenuItem";
            this.出力ToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.出力ToolStripMenuItem.Text = "出力";
            // 
            // 全工程一括ToolStripMenuItem
            // 
            this.全工程一括ToolStripMenuItem.Name = "全工程一括ToolStripMenuItem";
            this.全工程一括ToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.全工程一括ToolStripMenuItem.Text = "全工程一括";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.label2.Location = new System.Drawing.Point(427, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(101, 16);
            this.label2.TabIndex = 9;
            this.label2.Text = "取込みフォルダ";
            // 
            // text_picSource
            // 
            this.text_picSource.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.text_picSource.Location = new System.Drawing.Point(430, 35);
            this.text_picSource.Name = "text_picSource";
            this.text_picSource.Size = new System.Drawing.Size(365, 23);
            this.text_picSource.TabIndex = 10;
            // 
            // dgvLv1
            // 
            this.dgvLv1.AllowUserToAddRows = false;
            this.dgvLv1.AllowUserToDeleteRows = false;
            this.dgvLv1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvLv1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ExamName});
            this.dgvLv1.Location = new System.Drawing.Point(8, 99);
            this.dgvLv1.MultiSelect = false;
            this.dgvLv1.Name = "dgvLv1";
            this.dgvLv1.RowTemplate.Height = 21;
            this.dgvLv1.Size = new System.Drawing.Size(299, 199);
            this.dgvLv1.TabIndex = 7;
            this.dgvLv1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvLv1_CellContentClick);
            this.dgvLv1.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvLv1_CellContentClick);
            this.dgvLv1.SelectionChanged += new System.EventHandler(this.dgvLv1_SelectionChanged);
            // 
            // ExamName
            // 
            this.ExamName.HeaderText = "試験名 - 学年";
            this.ExamName.Name = "ExamName";
            this.ExamName.Width = 300;
            // 
            // dgvLv3
            // 
            this.dgvLv3.AllowUserToAddRows = false;
            this.dgvLv3.AllowUserToDeleteRows = false;
            this.dgvLv3.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvLv3.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Subject,
            this.Sheet,
            this.KeyFile,
            this.NameList,
            this.Count,
            this.Scan,
            this.Evaluate,
            this.Output});
            this.dgvLv3.Location = new System.Drawing.Point(313, 99);
            this.dgvLv3.MultiSelect = false;
            this.dgvLv3.Name = "dgvLv3";
            this.dgvLv3.RowTemplate.Height = 21;
            this.dgvLv3.Size = new System.Drawing.Size(727, 372);
            this.dgvLv3.TabIndex = 8;
            this.dgvLv3.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvLv3_CellContentClick);
            // 
            // Subject
            // 
            this.Subject.DataPropertyName = "Subject";
            this.Subject.FillWeight = 80F;
            this.Subject.HeaderText = "科目";
            this.Subject.Name = "Subject";
            // 
            // Sheet
            // 
            this.Sheet.DataPropertyName = "Sheet";
            this.Sheet.HeaderText = "シート";
            this.Sheet.Name = "Sheet";
            // 
            // KeyFile
            // 
            this.KeyFile.DataPropertyName = "KeyFile";
            this.KeyFile.HeaderText = "正答配点";
            this.KeyFile.Name = "KeyFile";
            // 
            // NameList
            // 
            this.NameList.DataPropertyName = "NameList";
            this.NameList.HeaderText = "名簿";
            this.NameList.Name = "NameList";
            this.NameList.Width = 180;
            // 
            // Count
            // 
            this.Count.DataPropertyName = "Count";
            this.Count.FillWeight = 50F;
            this.Count.HeaderText = "件数";
            this.Count.Name = "Count";
            this.Count.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Count.Width = 50;
            // 
            // Scan
            // 
            this.Scan.DataPropertyName = "Scan";
            this.Scan.HeaderText = "取込";
            this.Scan.Name = "Scan";
            this.Scan.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Scan.Width = 50;
            // 
            // Evaluate
            // 
            this.Evaluate.DataPropertyName = "Evaluate";
            this.Evaluate.HeaderText = "精査";
            this.Evaluate.Name = "Evaluate";
            this.Evaluate.Width = 50;
            // 
            // Output
            // 
            this.Output.DataPropertyName = "Output";
            this.Output.HeaderText = "出力";
            this.Output.Name = "Output";
            this.Output.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Output.Width = 50;
            // 
            // dgvLv2
            // 
            this.dgvLv2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvLv2.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Key,
            this.Value});
            this.dgvLv2.Location = new System.Drawing.Point(167, 304);
            this.dgvLv2.MultiSelect = false;
            this.dgvLv2.Name = "dgvLv2";
            this.dgvLv2.RowTemplate.Height = 21;
            this.dgvLv2.Size = new System.Drawing.Size(139, 159);
            this.dgvLv2.TabIndex = 12;
            this.dgvLv2.SelectionChanged += new System.EventHandler(this.dgvLv2_SelectionChanged);
            // 
            // Key
            // 
            this.Key.DataPropertyName = "Key";
            this.Key.HeaderText = "組";
            this.Key.Name = "Key";
            // 
            // Value
            // 
            this.Value.DataPropertyName = "Value";
            this.Value.HeaderText = "ダミー";
            this.Value.Name = "Value";
            this.Value.Visible = false;
            // 
            // Starter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1052, 490);
            this.Controls.Add(this.dgvLv2);
            this.Controls.Add(this.dgvLv3);
            this.Controls.Add(this.dgvLv1);
            this.Controls.Add(this.text_picSource);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btn_BrowsePicSource);
            this.Controls.Add(this.btn_Settings);
            this.Controls.Add(this.btn_NextYear);
            this.Controls.Add(this.btn_PrevYear);
            this.Controls.Add(this.examYear);
            this.Controls.Add(this.label1);
            this.Name = "Starter";
            this.Text = "Checkmates";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvLv1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLv3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLv2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox examYear;
        private System.Windows.Forms.Button btn_PrevYear;
        private System.Windows.Forms.Button btn_NextYear;
        private System.Windows.Forms.Button btn_Settings;
        private System.Windows.Forms.Button btn_BrowsePicSource;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 取込みToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 取込み採点ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 採点ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 集計ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 出力ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 全工程一括ToolStripMenuItem;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox text_picSource;
        private System.Windows.Forms.DataGridView dgvLv1;
        private System.Windows.Forms.DataGridView dgvLv3;
        private System.Windows.Forms.DataGridView dgvLv2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Subject;
        private System.Windows.Forms.DataGridViewTextBoxColumn Sheet;
        private System.Windows.Forms.DataGridViewTextBoxColumn KeyFile;
        private System.Windows.Forms.DataGridViewTextBoxColumn NameList;
        private System.Windows.Forms.DataGridViewTextBoxColumn Count;
        private System.Windows.Forms.DataGridViewButtonColumn Scan;
        private System.Windows.Forms.DataGridViewButtonColumn Evaluate;
        private System.Windows.Forms.DataGridViewButtonColumn Output;
        private System.Windows.Forms.DataGridViewTextBoxColumn Key;
        private System.Windows.Forms.DataGridViewTextBoxColumn Value;
        private System.Windows.Forms.DataGridViewTextBoxColumn ExamName;
    }
}
