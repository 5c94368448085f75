namespace Checkmates.Navigator
{
    partial class Navigator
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
            this.dgvTop = new System.Windows.Forms.DataGridView();
            this.dgvMiddle = new System.Windows.Forms.DataGridView();
            this.dgvBottom = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMiddle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBottom)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvTop
            // 
            this.dgvTop.AllowUserToAddRows = false;
            this.dgvTop.AllowUserToDeleteRows = false;
            this.dgvTop.Columns.Add("ExamName", "試験");
            this.dgvTop.Dock = System.Windows.Forms.DockStyle.Left;
            this.dgvTop.MultiSelect = false;
            this.dgvTop.Name = "dgvTop";
            this.dgvTop.ReadOnly = true;
            this.dgvTop.RowHeadersVisible = false;
            this.dgvTop.Width = 180;
            this.dgvTop.SelectionChanged += new System.EventHandler(this.dgvTop_SelectionChanged);
            // 
            // dgvMiddle
            // 
            this.dgvMiddle.AllowUserToAddRows = false;
            this.dgvMiddle.AllowUserToDeleteRows = false;
            this.dgvMiddle.Columns.Add("ClassName", "クラス");
            this.dgvMiddle.Dock = System.Windows.Forms.DockStyle.Left;
            this.dgvMiddle.MultiSelect = false;
            this.dgvMiddle.Name = "dgvMiddle";
            this.dgvMiddle.ReadOnly = true;
            this.dgvMiddle.RowHeadersVisible = false;
            this.dgvMiddle.Width = 140;
            this.dgvMiddle.SelectionChanged += new System.EventHandler(this.dgvMiddle_SelectionChanged);
            // 
            // dgvBottom
            // 
            this.dgvBottom.AllowUserToAddRows = false;
            this.dgvBottom.AllowUserToDeleteRows = false;
            this.dgvBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvBottom.Name = "dgvBottom";
            this.dgvBottom.ReadOnly = true;
            this.dgvBottom.RowHeadersVisible = false;
            // 
            // Navigator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(760, 300);
            this.Controls.Add(this.dgvBottom);
            this.Controls.Add(this.dgvMiddle);
            this.Controls.Add(this.dgvTop);
            this.Name = "Navigator";
            this.Text = "ナビゲーター";
            ((System.ComponentModel.ISupportInitialize)(this.dgvTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMiddle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBottom)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridView dgvTop;
        private System.Windows.Forms.DataGridView dgvMiddle;
        private System.Windows.Forms.DataGridView dgvBottom;
    }
}
