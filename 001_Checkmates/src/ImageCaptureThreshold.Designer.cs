namespace Checkmates
{
    partial class ImageCaptureThreshold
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImageCaptureThreshold));
            this.lblDefShikii = new System.Windows.Forms.Label();
            this.lblShikii = new System.Windows.Forms.Label();
            this.tkbDefShikii = new System.Windows.Forms.TrackBar();
            this.tkbShikii = new System.Windows.Forms.TrackBar();
            this.btnRegistAndClose = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnRegist = new System.Windows.Forms.Button();
            this.txtDefShikii = new Checkmates.Controls.NumericTextBox();
            this.txtShikii = new Checkmates.Controls.NumericTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.tkbDefShikii)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tkbShikii)).BeginInit();
            this.SuspendLayout();
            // 
            // lblDefShikii
            // 
            this.lblDefShikii.BackColor = System.Drawing.Color.Transparent;
            this.lblDefShikii.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblDefShikii.Location = new System.Drawing.Point(250, 11);
            this.lblDefShikii.Name = "lblDefShikii";
            this.lblDefShikii.Size = new System.Drawing.Size(192, 18);
            this.lblDefShikii.TabIndex = 139;
            this.lblDefShikii.Text = "複数マークを認識する閾値";
            this.lblDefShikii.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblShikii
            // 
            this.lblShikii.BackColor = System.Drawing.Color.Transparent;
            this.lblShikii.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblShikii.Location = new System.Drawing.Point(11, 11);
            this.lblShikii.Name = "lblShikii";
            this.lblShikii.Size = new System.Drawing.Size(192, 18);
            this.lblShikii.TabIndex = 136;
            this.lblShikii.Text = "マークを認識する閾値";
            this.lblShikii.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tkbDefShikii
            // 
            this.tkbDefShikii.Location = new System.Drawing.Point(250, 32);
            this.tkbDefShikii.Maximum = 15;
            this.tkbDefShikii.Minimum = 1;
            this.tkbDefShikii.Name = "tkbDefShikii";
            this.tkbDefShikii.Size = new System.Drawing.Size(192, 45);
            this.tkbDefShikii.TabIndex = 135;
            this.tkbDefShikii.Value = 1;
            this.tkbDefShikii.ValueChanged += new System.EventHandler(this.tkbDefShikii_ValueChanged);
            // 
            // tkbShikii
            // 
            this.tkbShikii.Location = new System.Drawing.Point(11, 32);
            this.tkbShikii.Maximum = 15;
            this.tkbShikii.Minimum = 1;
            this.tkbShikii.Name = "tkbShikii";
            this.tkbShikii.Size = new System.Drawing.Size(192, 45);
            this.tkbShikii.TabIndex = 134;
            this.tkbShikii.Value = 1;
            this.tkbShikii.ValueChanged += new System.EventHandler(this.tkbShikii_ValueChanged);
            // 
            // btnRegistAndClose
            // 
            this.btnRegistAndClose.Location = new System.Drawing.Point(300, 83);
            this.btnRegistAndClose.Name = "btnRegistAndClose";
            this.btnRegistAndClose.Size = new System.Drawing.Size(80, 29);
            this.btnRegistAndClose.TabIndex = 140;
            this.btnRegistAndClose.Text = "登録して終了";
            this.btnRegistAndClose.UseVisualStyleBackColor = true;
            this.btnRegistAndClose.Click += new System.EventHandler(this.btnRegistAndClose_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(388, 83);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 29);
            this.btnCancel.TabIndex = 141;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnRegist
            // 
            this.btnRegist.Location = new System.Drawing.Point(211, 83);
            this.btnRegist.Name = "btnRegist";
            this.btnRegist.Size = new System.Drawing.Size(80, 29);
            this.btnRegist.TabIndex = 142;
            this.btnRegist.Text = "登録";
            this.btnRegist.UseVisualStyleBackColor = true;
            this.btnRegist.Click += new System.EventHandler(this.btnRegist_Click);
            // 
            // txtDefShikii
            // 
            this.txtDefShikii.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDefShikii.Location = new System.Drawing.Point(442, 32);
            this.txtDefShikii.MaxLength = 2;
            this.txtDefShikii.Name = "txtDefShikii";
            this.txtDefShikii.Size = new System.Drawing.Size(26, 19);
            this.txtDefShikii.TabIndex = 138;
            this.txtDefShikii.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtDefShikii.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtDefShikii_KeyPress);
            // 
            // txtShikii
            // 
            this.txtShikii.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtShikii.Location = new System.Drawing.Point(203, 32);
            this.txtShikii.MaxLength = 2;
            this.txtShikii.Name = "txtShikii";
            this.txtShikii.Size = new System.Drawing.Size(26, 19);
            this.txtShikii.TabIndex = 137;
            this.txtShikii.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtShikii.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtShikii_KeyPress);
            // 
            // ImageCaptureThreshold
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(479, 122);
            this.Controls.Add(this.btnRegist);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnRegistAndClose);
            this.Controls.Add(this.lblDefShikii);
            this.Controls.Add(this.txtDefShikii);
            this.Controls.Add(this.txtShikii);
            this.Controls.Add(this.lblShikii);
            this.Controls.Add(this.tkbDefShikii);
            this.Controls.Add(this.tkbShikii);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImageCaptureThreshold";
            this.ShowInTaskbar = false;
            this.Text = "画像取り込み閾値設定";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ImageCaptureThreshold_FormClosed);
            this.Load += new System.EventHandler(this.ImageCaptureThreshold_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tkbDefShikii)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tkbShikii)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblDefShikii;
        private Controls.NumericTextBox txtDefShikii;
        private Controls.NumericTextBox txtShikii;
        private System.Windows.Forms.Label lblShikii;
        private System.Windows.Forms.TrackBar tkbDefShikii;
        private System.Windows.Forms.TrackBar tkbShikii;
        private System.Windows.Forms.Button btnRegistAndClose;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnRegist;
    }
}
