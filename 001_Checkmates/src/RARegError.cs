/*
 * Shows a table of registration errors in a read-only grid and reports where the chosen error is.
 * The DispMessage table must be set before the form loads. On load, and on each cell click or
 * selection change, the current row's 行 and 列 values are parsed into errRow and errColumn. The
 * public ErrorList_Click delegate is then called, so code reading those fields from it sees the
 * current row.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Checkmates
{
    public class RARegError : Form
    {
        /// <summary>
        /// This is invoked directly rather than raised as an event; if it is left null, the call
        /// throws NullReferenceException.
        /// </summary>
        public EventHandler ErrorList_Click;
        public int errRow;
        public int errColumn;
        private DataTable dt;
        private IContainer components;
        private Button buttonClose;
        private DataGridView dataGridView_Error;

        public RARegError()
        {
            InitializeComponent();
        }

        public DataTable DispMessage
        {
            get { return dt; }
            set { dt = value; }
        }

        private void RARegError_Load(object sender, EventArgs e)
        {
            errRow = 0;
            errColumn = 0;

            dataGridView_Error.DataSource = dt;
            // The table must hold columns named 行, 項目, エラーの内容 and 列. A missing name yields a null
            // column, and setting its width then throws.
            dataGridView_Error.Columns["行"].Width = 40;
            dataGridView_Error.Columns["項目"].Width = 80;
            dataGridView_Error.Columns["エラーの内容"].Width = 400;
            dataGridView_Error.Columns["列"].Visible = false;

            if (dt.Rows.Count > 0)
            {
                // 行 is 1-based and becomes 0-based, so "3" gives errRow 2, while 列 is kept as is.
                // Non-numeric text makes Int32.Parse throw FormatException.
                errRow = Int32.Parse(dt.Rows[dataGridView_Error.CurrentRow.Index]["行"].ToString()) - 1;
                errColumn = Int32.Parse(dt.Rows[dataGridView_Error.CurrentRow.Index]["列"].ToString());
                dataGridView_Error.Rows[0].Selected = true;
                ErrorList_Click(sender, e);
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            errRow = 0;
            errColumn = 0;
            Close();
            Dispose();
        }

        private void dataGridView_Error_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            errRow = Int32.Parse(((DataRowView)dataGridView_Error.CurrentRow.DataBoundItem)["行"].ToString()) - 1;
            errColumn = Int32.Parse(((DataRowView)dataGridView_Error.CurrentRow.DataBoundItem)["列"].ToString());
            ErrorList_Click(sender, e);
        }

        private void dataGridView_Error_SelectionChanged(object sender, EventArgs e)
        {
            errRow = Int32.Parse(((DataRowView)dataGridView_Error.CurrentRow.DataBoundItem)["行"].ToString()) - 1;
            errColumn = Int32.Parse(((DataRowView)dataGridView_Error.CurrentRow.DataBoundItem)["列"].ToString());
            ErrorList_Click(sender, e);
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
            buttonClose = new Button();
            dataGridView_Error = new DataGridView();
            ((ISupportInitialize)dataGridView_Error).BeginInit();
            SuspendLayout();
            // 
            // buttonClose
            // 
            buttonClose.Location = new Point(308, 169);
            buttonClose.Name = "buttonClose";
            buttonClose.Size = new Size(68, 27);
            buttonClose.TabIndex = 2;
            buttonClose.Text = "閉じる";
            buttonClose.UseVisualStyleBackColor = true;
            buttonClose.Click += new EventHandler(buttonClose_Click);
            // 
            // dataGridView_Error
            // 
            dataGridView_Error.ColumnHeadersHeight = 24;
            dataGridView_Error.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridView_Error.Location = new Point(14, 14);
            dataGridView_Error.Name = "dataGridView_Error";
            dataGridView_Error.ReadOnly = true;
            dataGridView_Error.RowHeadersVisible = false;
            dataGridView_Error.RowTemplate.Height = 21;
            dataGridView_Error.Size = new Size(487, 137);
            dataGridView_Error.TabIndex = 3;
            dataGridView_Error.CellClick += new DataGridViewCellEventHandler(dataGridView_Error_CellClick);
            dataGridView_Error.SelectionChanged += new EventHandler(dataGridView_Error_SelectionChanged);
            // 
            // RARegError
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(513, 201);
            Controls.Add(dataGridView_Error);
            Controls.Add(buttonClose);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Name = "RARegError";
            Text = "正答配点登録エラー";
            Load += new EventHandler(RARegError_Load);
            ((ISupportInitialize)dataGridView_Error).EndInit();
            ResumeLayout(false);
        }
    }
}
