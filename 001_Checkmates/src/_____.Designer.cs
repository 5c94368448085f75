namespace Checkmates
{
    partial class 総合成績表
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
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.dataGridView2 = new System.Windows.Forms.DataGridView();
            this.button2 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.ColumnCount = 11;
            this.dataGridView1.Columns[0].HeaderText = "No";
            this.dataGridView1.Columns[1].HeaderText = "氏名";
            this.dataGridView1.Columns[2].HeaderText = "";
            this.dataGridView1.Columns[3].HeaderText = "科目1";
            this.dataGridView1.Columns[4].HeaderText = "科目2";
            this.dataGridView1.Columns[5].HeaderText = "科目3";
            this.dataGridView1.Columns[6].HeaderText = "科目4";
            this.dataGridView1.Columns[7].HeaderText = "科目5";
            this.dataGridView1.Columns[8].HeaderText = "合計";
            this.dataGridView1.Columns[9].HeaderText = "偏差値";
            this.dataGridView1.Columns[10].HeaderText = "順位";
            this.dataGridView1.Location = new System.Drawing.Point(12, 12);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(760, 300);
            this.dataGridView1.TabIndex = 0;
            // 
            // dataGridView2
            // 
            this.dataGridView2.AllowUserToAddRows = false;
            this.dataGridView2.Columns.Add(new System.Windows.Forms.DataGridViewCheckBoxColumn() { HeaderText = "選択" });
            this.dataGridView2.Columns.Add("FileName", "ファイル名");
            this.dataGridView2.Columns.Add("FilePath", "パス");
            this.dataGridView2.Location = new System.Drawing.Point(12, 320);
            this.dataGridView2.Name = "dataGridView2";
            this.dataGridView2.Size = new System.Drawing.Size(760, 180);
            this.dataGridView2.TabIndex = 1;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(672, 510);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(100, 32);
            this.button2.TabIndex = 2;
            this.button2.Text = "集計";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // 総合成績表
            // 
            this.ClientSize = new System.Drawing.Size(784, 554);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.dataGridView2);
            this.Controls.Add(this.button2);
            this.Name = "総合成績表";
            this.Text = "総合成績表";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DataGridView dataGridView2;
        private System.Windows.Forms.Button button2;
    }
}
