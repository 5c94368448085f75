namespace Checkmates
{
    partial class GradingSummaryOutput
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
            this.treeViewJob = new Checkmates.Controls.TreeViewEx();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnOutput = new System.Windows.Forms.Button();
            this.btnScoring = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // treeViewJob
            // 
            this.treeViewJob.CheckBoxes = true;
            this.treeViewJob.Dock = System.Windows.Forms.DockStyle.Left;
            this.treeViewJob.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.treeViewJob.Location = new System.Drawing.Point(0, 0);
            this.treeViewJob.Name = "treeViewJob";
            this.treeViewJob.Size = new System.Drawing.Size(260, 600);
            this.treeViewJob.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnOutput);
            this.panel1.Controls.Add(this.btnScoring);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(260, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(740, 44);
            this.panel1.TabIndex = 1;
            // 
            // btnScoring
            // 
            this.btnScoring.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnScoring.Location = new System.Drawing.Point(8, 8);
            this.btnScoring.Name = "btnScoring";
            this.btnScoring.Size = new System.Drawing.Size(100, 28);
            this.btnScoring.TabIndex = 0;
            this.btnScoring.Text = "採点";
            this.btnScoring.UseVisualStyleBackColor = true;
            this.btnScoring.Click += new System.EventHandler(this.btnScoring_Click);
            // 
            // btnOutput
            // 
            this.btnOutput.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnOutput.Location = new System.Drawing.Point(116, 8);
            this.btnOutput.Name = "btnOutput";
            this.btnOutput.Size = new System.Drawing.Size(100, 28);
            this.btnOutput.TabIndex = 1;
            this.btnOutput.Text = "出力";
            this.btnOutput.UseVisualStyleBackColor = true;
            this.btnOutput.Click += new System.EventHandler(this.btnOutput_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(260, 44);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowTemplate.Height = 21;
            this.dataGridView1.Size = new System.Drawing.Size(740, 556);
            this.dataGridView1.TabIndex = 2;
            // 
            // GradingSummaryOutput
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 600);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.treeViewJob);
            this.Name = "GradingSummaryOutput";
            this.Tag = "GradingSummaryOutput";
            this.Text = "採点出力";
            this.Load += new System.EventHandler(this.GradingSummaryOutput_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Checkmates.Controls.TreeViewEx treeViewJob;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnScoring;
        private System.Windows.Forms.Button btnOutput;
        private System.Windows.Forms.DataGridView dataGridView1;
    }
}
