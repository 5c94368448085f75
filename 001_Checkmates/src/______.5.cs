/*
 * Edits the answer and score patterns for each sheet, each kept as a
 * RootPath\<sheet>_<pattern>.ans file. The left grid lists sheet names from the DATA section of
 * OMR.ini. Picking a sheet refills comboBox採点 with that sheet's patterns, and picking a pattern
 * loads its lines into dataGridViewTITLE, whose default rows come from the TITLE lines of
 * OMR_<sheet>.ini followed by those of OCR_<sheet>.ini. Saving first calls GetDetailData, which
 * loads the sheet's FIELD, OMR and OCR configs into shared fields; it then checks every row, the
 * 前提連動 links and the combination groups, and lists any errors in an RARegError window instead of
 * writing. CSV import fills the same grid, while Excel import reads workbooks through Excel
 * automation, writes .ans files directly and can then create Read.omr work folders. The static
 * EditFlag puts a confirmation in front of every action that would discard the grid.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Checkmates;
using System.Runtime.InteropServices;
using System.IO;
using Checkmates.Reader;
using System.Linq;
using System.Text;
using System.Data.OleDb;
using Checkmates.Reader.File;
using Checkmates.Entity;


namespace Checkmates
{
	/// <summary>
	/// 正答配点登録 の概要の説明
	/// </summary>
	public class 正答配点登録 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Index of the sheet row last chosen in dataGridView1. dataGridView1_Click compares the
		/// clicked row with it to skip a reload, and returns the selection to this row when the
		/// user cancels a discard.
		/// </summary>
		private static int SelectDoc;
		/// <summary>
		/// Set by any cell edit and cleared after loading, new, CSV import or a successful save. Static like
		/// SelectDoc.
		/// </summary>
		private static bool EditFlag;

		ArrayList BlockDataOCR = new ArrayList();
		ArrayList BoxDataOCR = new ArrayList();

		ArrayList BoxOCR_Title = new ArrayList();//OCRにあるTITLEデータの保存
		ArrayList BoxOMR_Title = new ArrayList();//OMRにあるTITLEデータの保存

		ArrayList BlockData = new ArrayList();
		ArrayList ProcessData = new ArrayList();

		/// <summary>
		/// Loaded by GetDetailData for the sheet named in _sheetName. Each Titles entry holds the
		/// item title at [0] and its field name at [1]. DataSave and button3_Click use Titles.Count
		/// to split grid rows into OMR rows and OCR rows.
		/// </summary>
		private Checkmates.Entity.OmrConfigIni _omrConfigIni = new Checkmates.Entity.OmrConfigIni();
		/// <summary>
		/// OCR counterpart of _omrConfigIni, also loaded by GetDetailData. DataCheckOcr reads the
		/// field name from index [2] of each Titles entry.
		/// </summary>
		private Checkmates.Entity.OcrConfigIni _ocrConfigIni = new Checkmates.Entity.OcrConfigIni();
		/// <summary>
		/// Field definitions from FIELD_&lt;sheet&gt;.ini, looked up by field name in DataCheckOmr
		/// and DataCheckOcr. The field is only assigned after GetDetailData has run, so those
		/// checks must not run before it.
		/// </summary>
		private Checkmates.Entity.Field _field;

		/// <summary>
		/// Error list window opened by DataSave. Every action that reloads, clears or closes the
		/// grid closes it first, so its row and column numbers never point into a different grid.
		/// </summary>
		RARegError errForm = null;
		/// <summary>
		/// Progress window that is shown while button_ExcelImport_Click works through the selected
		/// workbooks.
		/// </summary>
		private 動作中 frmm;

		/// <summary>
		/// Name of the sheet whose configs are currently loaded. GetDetailData resets it to null
		/// after a failed load, so the next call tries the load again.
		/// </summary>
		private string _sheetName;

		/// <summary>
		/// Editing control of the ScoringSystem cell while that cell is being edited. It is set in
		/// EditingControlShowing and cleared in CellEndEdit, so a non-null value means the dropdown
		/// editor is open.
		/// </summary>
		DataGridViewComboBoxEditingControl dataGridViewComboBox = null;

		/// <summary>
		/// Windows.Formコンポーザ デザイナ サポートに必要です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.ListBox listBox4_1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.ListBox listBox3_1;
		private System.Windows.Forms.ListBox listBox3;
		private System.Windows.Forms.ListBox listBox4;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ListBox listBox1;
		private System.Windows.Forms.ListBox listBox2;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Button button4;
		/// <summary>
		/// Holds the pattern names for the selected sheet, filled by InitCombo. The code treats
		/// Items[1] as the first pattern to select and treats fewer than two items as no pattern.
		/// </summary>
		private Checkmates.Controls.CmbAnsList comboBox採点;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Label labelFileName;
		private System.Windows.Forms.Button button6;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.GroupBox groupBox1;
		/// <summary>
		/// Columns are No (0) and SheetName (1). Much of the code reads the sheet name by index 1.
		/// </summary>
		private Checkmates.Controls.DataGridViewEx dataGridView1;
		private System.Windows.Forms.GroupBox groupBox2;
		/// <summary>
		/// Columns by index: No 0, Title 1, CollectAnswer 2, Score 3, ScoringSystem 4, relatedQ 5,
		/// BtnAnswerPict 6, BtnEditPict 7, FileName 8. Most handlers address cells by these
		/// numbers, so reordering the columns in the designer would change what those handlers read
		/// and write.
		/// </summary>
		private Checkmates.Controls.DataGridViewEx dataGridViewTITLE;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button5;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private System.Windows.Forms.DataGridViewTextBoxColumn SheetName;
		private System.Windows.Forms.Label labelFullMarks;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
		private System.Windows.Forms.DataGridViewTextBoxColumn Title;
		private System.Windows.Forms.DataGridViewTextBoxColumn CollectAnswer;
		private System.Windows.Forms.DataGridViewTextBoxColumn Score;
		private System.Windows.Forms.DataGridViewComboBoxColumn ScoringSystem;
		private System.Windows.Forms.DataGridViewTextBoxColumn relatedQ;
		private System.Windows.Forms.DataGridViewButtonColumn BtnAnswerPict;
		private System.Windows.Forms.DataGridViewButtonColumn BtnEditPict;
		private System.Windows.Forms.DataGridViewTextBoxColumn FileName;
		private System.Windows.Forms.Button button_CreateExcel;
		private System.Windows.Forms.Button button_ExcelImport;

		// Managed INI reading ([section] / key=value, names compared case-insensitively, spaces trimmed):
		// a missing file, section or key gives the default. Files are read as FileReader reads them
		// (Shift_JIS, or UTF-8 with a BOM).
		public static uint GetPrivateProfileString(string lpAppName,string lpKeyName,string lpDefault,System.Text.StringBuilder lpReturnedString,uint nSize,string lpFileName)
		{
			// val stays null until the first matching key in a matching section is found. The val
			// == null test makes later duplicate keys lose to the first one.
			string val = null, section = null;
			// When Read gives null the loop is skipped, so a file that cannot be read behaves like
			// a missing key and the default is returned.
			string[] lines = FileReader.Read(lpFileName);
			if (lines != null)
			{
				// Each line is trimmed before it is tested, so indented headers and keys match
				// too.
				foreach (string line in lines.Select(l => l.Trim()))
				{
					// The brackets are removed and the inner name is trimmed, so "[ Excel ]"
					// selects section "Excel". Key lines before the first header have a null
					// section and never match a named lpAppName.
					if (line.StartsWith("[") && line.EndsWith("]")) section = line.Substring(1, line.Length - 2).Trim();
					else if (val == null && line.Contains("=") && string.Equals(section, lpAppName, StringComparison.OrdinalIgnoreCase)
						&& string.Equals(line.Substring(0, line.IndexOf('=')).Trim(), lpKeyName, StringComparison.OrdinalIgnoreCase))
						val = line.Substring(line.IndexOf('=') + 1).Trim();
				}
			}
			// The found value wins, then lpDefault, then the empty string. Callers that pass a
			// null default, as Read.omr creation does, therefore get "" when nothing is found.
			val = val ?? lpDefault ?? "";
			// At most nSize-1 characters are kept. For example, a capacity of 256 gives up to 255
			// characters, and an nSize of 0 turns truncation off.
			if (nSize > 0 && val.Length > nSize - 1) val = val.Substring(0, (int)nSize - 1);
			// The builder is cleared first so that callers can reuse one StringBuilder for several
			// reads.
			lpReturnedString.Clear().Append(val);
			// Returns the number of characters stored. A result of 0 covers both a missing key and
			// an empty value.
			return (uint)val.Length;
		}
		/// <summary>
		/// Reads the value as a string and keeps only its leading decimal digits. For example,
		/// "12abc" gives 12 and "abc" gives 0, while a missing or empty value gives nDefault. A
		/// leading '-' is not a digit, so "-5" gives 0, and a digit run beyond the uint range makes
		/// uint.Parse throw.
		/// </summary>
		public static uint GetPrivateProfileInt(string lpAppName, string lpKeyName, int nDefault, string lpFileName)
		{
			// A capacity of 256 limits the value that is read to 255 characters.
			StringBuilder buf = new StringBuilder(256);
			// A zero length means the key is missing or empty, and only that case returns
			// nDefault.
			if (GetPrivateProfileString(lpAppName, lpKeyName, "", buf, (uint)buf.Capacity, lpFileName) == 0) return (uint)nDefault;
			string digits = new string(buf.ToString().TakeWhile(c => c >= '0' && c <= '9').ToArray());
			return digits.Length == 0 ? 0 : uint.Parse(digits);
		}

		public 正答配点登録()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		/// <summary>
		/// Fills the sheet list, numbering the rows from 0001, and then calls dataGridView1_Click
		/// to load the patterns for the row that is current.
		/// </summary>
		private void 正答配点登録_Load(object sender, System.EventArgs e)
		{
			//採点パターン
			ArrayList list;
			list = new ArrayList();
			// Common.GetStringDataList supplies the values of the DATA section of OMR.ini. Each
			// value becomes one sheet row, with the sheet name in column 1.
			list = Common.GetStringDataList(Path.Combine(Common.RootPath, "OMR.ini"), "DATA");
			int i;
			i = 1;
			dataGridView1.Rows.Clear();
			for (int l = 0; l < list.Count;l++ )
			{
				dataGridView1.Rows.Add(new object[] { i.ToString("0000"), list[l].ToString() });
				i++;
			}
			// Reuses the click handler so the first sheet's patterns load on start. Because the
			// combo is still empty, the handler's no-change shortcut cannot skip this call.
			dataGridView1_Click(sender, e);
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(正答配点登録));
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.listBox4_1 = new System.Windows.Forms.ListBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.listBox2 = new System.Windows.Forms.ListBox();
			this.listBox3_1 = new System.Windows.Forms.ListBox();
			this.panel4 = new System.Windows.Forms.Panel();
			this.button_CreateExcel = new System.Windows.Forms.Button();
			this.labelFullMarks = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.button5 = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.button4 = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.button2 = new System.Windows.Forms.Button();
			this.labelFileName = new System.Windows.Forms.Label();
			this.button6 = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.listBox3 = new System.Windows.Forms.ListBox();
			this.listBox4 = new System.Windows.Forms.ListBox();
			this.panel3 = new System.Windows.Forms.Panel();
			this.button_ExcelImport = new System.Windows.Forms.Button();
			this.dataGridViewTITLE = new Checkmates.Controls.DataGridViewEx();
			this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Title = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.CollectAnswer = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Score = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ScoringSystem = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.relatedQ = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.BtnAnswerPict = new System.Windows.Forms.DataGridViewButtonColumn();
			this.BtnEditPict = new System.Windows.Forms.DataGridViewButtonColumn();
			this.FileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridView1 = new Checkmates.Controls.DataGridViewEx();
			this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.SheetName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.comboBox採点 = new Checkmates.Controls.CmbAnsList();
			this.panel2.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.panel4.SuspendLayout();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewTITLE)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
			this.SuspendLayout();
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.FileName = "openFileDialog1";
			this.openFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog1_FileOk);
			// 
			// listBox4_1
			//
			this.listBox4_1.FormattingEnabled = true;
			this.listBox4_1.ItemHeight = 12;
			this.listBox4_1.Location = new System.Drawing.Point(67, 61);
			this.listBox4_1.Name = "listBox4_1";
			this.listBox4_1.Size = new System.Drawing.Size(248, 100);
			this.listBox4_1.TabIndex = 104;
			this.listBox4_1.Visible = false;
			//
			// panel2
			//
			this.panel2.Controls.Add(this.groupBox2);
			this.panel2.Controls.Add(this.panel1);
			this.panel2.Controls.Add(this.listBox3_1);
			this.panel2.Controls.Add(this.listBox4_1);
			this.panel2.Controls.Add(this.panel4);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(1119, 518);
			this.panel2.TabIndex = 106;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.dataGridViewTITLE);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox2.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.groupBox2.Location = new System.Drawing.Point(351, 0);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(768, 442);
			this.groupBox2.TabIndex = 109;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "正答・配点";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.groupBox1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(351, 442);
			this.panel1.TabIndex = 107;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.dataGridView1);
			this.groupBox1.Controls.Add(this.listBox1);
			this.groupBox1.Controls.Add(this.listBox2);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(351, 442);
			this.groupBox1.TabIndex = 61;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "帳票名";
			// 
			// listBox1
			// 
			this.listBox1.FormattingEnabled = true;
			this.listBox1.ItemHeight = 18;
			this.listBox1.Location = new System.Drawing.Point(103, 65);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(106, 40);
			this.listBox1.TabIndex = 60;
			this.listBox1.Visible = false;
			//
			// listBox2
			//
			this.listBox2.FormattingEnabled = true;
			this.listBox2.ItemHeight = 18;
			this.listBox2.Location = new System.Drawing.Point(103, 135);
			this.listBox2.Name = "listBox2";
			this.listBox2.Size = new System.Drawing.Size(107, 40);
			this.listBox2.TabIndex = 48;
			this.listBox2.Visible = false;
			//
			// listBox3_1
			//
			this.listBox3_1.FormattingEnabled = true;
			this.listBox3_1.ItemHeight = 12;
			this.listBox3_1.Location = new System.Drawing.Point(56, 176);
			this.listBox3_1.Name = "listBox3_1";
			this.listBox3_1.Size = new System.Drawing.Size(285, 100);
			this.listBox3_1.TabIndex = 105;
			this.listBox3_1.Visible = false;
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.button_ExcelImport);
			this.panel4.Controls.Add(this.button_CreateExcel);
			this.panel4.Controls.Add(this.labelFullMarks);
			this.panel4.Controls.Add(this.label3);
			this.panel4.Controls.Add(this.button5);
			this.panel4.Controls.Add(this.button1);
			this.panel4.Controls.Add(this.button4);
			this.panel4.Controls.Add(this.comboBox採点);
			this.panel4.Controls.Add(this.label2);
			this.panel4.Controls.Add(this.label1);
			this.panel4.Controls.Add(this.button2);
			this.panel4.Controls.Add(this.labelFileName);
			this.panel4.Controls.Add(this.button6);
			this.panel4.Controls.Add(this.button3);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel4.Location = new System.Drawing.Point(0, 442);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(1119, 76);
			this.panel4.TabIndex = 104;
			// 
			// button_CreateExcel
			// 
			this.button_CreateExcel.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.button_CreateExcel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.button_CreateExcel.Location = new System.Drawing.Point(816, 5);
			this.button_CreateExcel.Name = "button_CreateExcel";
			this.button_CreateExcel.Size = new System.Drawing.Size(100, 32);
			this.button_CreateExcel.TabIndex = 109;
			this.button_CreateExcel.Text = "Excel作成";
			this.button_CreateExcel.UseVisualStyleBackColor = true;
			this.button_CreateExcel.Click += new System.EventHandler(this.button_CreateExcel_Click);
			// 
			// labelFullMarks
			// 
			this.labelFullMarks.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelFullMarks.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.labelFullMarks.Location = new System.Drawing.Point(1071, 6);
			this.labelFullMarks.Name = "labelFullMarks";
			this.labelFullMarks.Size = new System.Drawing.Size(43, 32);
			this.labelFullMarks.TabIndex = 108;
			this.labelFullMarks.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.label3.Location = new System.Drawing.Point(1033, 14);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(32, 18);
			this.label3.TabIndex = 107;
			this.label3.Text = "満点";
			// 
			// button5
			// 
			this.button5.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.button5.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.button5.Location = new System.Drawing.Point(963, 40);
			this.button5.Name = "button5";
			this.button5.Size = new System.Drawing.Size(38, 32);
			this.button5.TabIndex = 106;
			this.button5.Text = "別名で保存";
			this.button5.UseVisualStyleBackColor = true;
			this.button5.Visible = false;
			this.button5.Click += new System.EventHandler(this.button5_Click);
			// 
			// button1
			// 
			this.button1.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.button1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.button1.Location = new System.Drawing.Point(816, 40);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(100, 32);
			this.button1.TabIndex = 105;
			this.button1.Text = "削除";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button4
			// 
			this.button4.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.button4.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.button4.Location = new System.Drawing.Point(503, 5);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(100, 32);
			this.button4.TabIndex = 104;
			this.button4.Text = "新規";
			this.button4.UseVisualStyleBackColor = true;
			this.button4.Click += new System.EventHandler(this.button4_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.label2.Location = new System.Drawing.Point(6, 44);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(92, 18);
			this.label2.TabIndex = 59;
			this.label2.Text = "採点ファイル名";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.label1.Location = new System.Drawing.Point(6, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(92, 18);
			this.label1.TabIndex = 62;
			this.label1.Text = "採点パターン名";
			// 
			// button2
			// 
			this.button2.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.button2.ForeColor = System.Drawing.Color.Red;
			this.button2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.button2.Location = new System.Drawing.Point(1015, 41);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(100, 32);
			this.button2.TabIndex = 43;
			this.button2.Text = "閉じる";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// labelFileName
			// 
			this.labelFileName.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.labelFileName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelFileName.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.labelFileName.Location = new System.Drawing.Point(122, 41);
			this.labelFileName.Name = "labelFileName";
			this.labelFileName.Size = new System.Drawing.Size(690, 30);
			this.labelFileName.TabIndex = 58;
			// 
			// button6
			// 
			this.button6.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.button6.Image = ((System.Drawing.Image)(resources.GetObject("button6.Image")));
			this.button6.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.button6.Location = new System.Drawing.Point(712, 5);
			this.button6.Name = "button6";
			this.button6.Size = new System.Drawing.Size(100, 32);
			this.button6.TabIndex = 46;
			this.button6.Text = "保存";
			this.button6.UseVisualStyleBackColor = true;
			this.button6.Click += new System.EventHandler(this.button6_Click);
			// 
			// button3
			// 
			this.button3.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.button3.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.button3.Location = new System.Drawing.Point(607, 5);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(100, 32);
			this.button3.TabIndex = 61;
			this.button3.Text = "CSV読み込み";
			this.button3.UseVisualStyleBackColor = true;
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// listBox3
			// 
			this.listBox3.FormattingEnabled = true;
			this.listBox3.ItemHeight = 12;
			this.listBox3.Location = new System.Drawing.Point(150, 108);
			this.listBox3.Name = "listBox3";
			this.listBox3.Size = new System.Drawing.Size(1229, 196);
			this.listBox3.TabIndex = 49;
			// 
			// listBox4
			// 
			this.listBox4.BackColor = System.Drawing.Color.Yellow;
			this.listBox4.FormattingEnabled = true;
			this.listBox4.ItemHeight = 12;
			this.listBox4.Location = new System.Drawing.Point(570, 200);
			this.listBox4.Name = "listBox4";
			this.listBox4.Size = new System.Drawing.Size(200, 100);
			this.listBox4.TabIndex = 50;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.listBox4);
			this.panel3.Controls.Add(this.listBox3);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel3.Location = new System.Drawing.Point(0, 518);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(1119, 10);
			this.panel3.TabIndex = 52;
			// 
			// button_ExcelImport
			// 
			this.button_ExcelImport.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.button_ExcelImport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.button_ExcelImport.Location = new System.Drawing.Point(920, 5);
			this.button_ExcelImport.Name = "button_ExcelImport";
			this.button_ExcelImport.Size = new System.Drawing.Size(100, 32);
			this.button_ExcelImport.TabIndex = 110;
			this.button_ExcelImport.Text = "Excel取込み";
			this.button_ExcelImport.UseVisualStyleBackColor = true;
			this.button_ExcelImport.Click += new System.EventHandler(this.button_ExcelImport_Click);
			// 
			// dataGridViewTITLE
			// 
			this.dataGridViewTITLE.AllowUserToAddRows = false;
			this.dataGridViewTITLE.AllowUserToDeleteRows = false;
			this.dataGridViewTITLE.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
			this.dataGridViewTITLE.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.dataGridViewTITLE.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn6,
            this.Title,
            this.CollectAnswer,
            this.Score,
            this.ScoringSystem,
            this.relatedQ,
            this.BtnAnswerPict,
            this.BtnEditPict,
            this.FileName});
			this.dataGridViewTITLE.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridViewTITLE.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.dataGridViewTITLE.Location = new System.Drawing.Point(3, 21);
			this.dataGridViewTITLE.MultiSelect = false;
			this.dataGridViewTITLE.Name = "dataGridViewTITLE";
			this.dataGridViewTITLE.RowHeadersVisible = false;
			this.dataGridViewTITLE.RowTemplate.Height = 24;
			this.dataGridViewTITLE.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
			this.dataGridViewTITLE.ShowCellToolTips = false;
			this.dataGridViewTITLE.Size = new System.Drawing.Size(762, 418);
			this.dataGridViewTITLE.TabIndex = 109;
			this.dataGridViewTITLE.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewTITLE_CellClick);
			this.dataGridViewTITLE.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewTITLE_CellContentClick);
			this.dataGridViewTITLE.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewTITLE_CellEndEdit);
			this.dataGridViewTITLE.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewTITLE_CellValueChanged);
			this.dataGridViewTITLE.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridViewTITLE_EditingControlShowing);
			this.dataGridViewTITLE.RowLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewTITLE_CellLeave);
			// 
			// dataGridViewTextBoxColumn6
			// 
			this.dataGridViewTextBoxColumn6.HeaderText = "No";
			this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
			this.dataGridViewTextBoxColumn6.ReadOnly = true;
			this.dataGridViewTextBoxColumn6.Width = 50;
			// 
			// Title
			// 
			this.Title.HeaderText = "項目名";
			this.Title.Name = "Title";
			this.Title.ReadOnly = true;
			this.Title.Width = 170;
			// 
			// CollectAnswer
			// 
			this.CollectAnswer.HeaderText = "正答";
			this.CollectAnswer.MaxInputLength = 30;
			this.CollectAnswer.Name = "CollectAnswer";
			// 
			// Score
			// 
			this.Score.HeaderText = "配点";
			this.Score.MaxInputLength = 30;
			this.Score.Name = "Score";
			this.Score.Width = 80;
			// 
			// ScoringSystem
			// 
			this.ScoringSystem.HeaderText = "採点方式";
			this.ScoringSystem.Items.AddRange(new object[] {
            "",
            "単答・単正答",
            "単答・複正答",
            "組順個・完答配点_開始",
            "組順個・完答配点",
            "組順個・完答配点_終了",
            "組順不・個別配点_開始",
            "組順不・個別配点",
            "組順不・個別配点_終了",
            "組順不・完答配点_開始",
            "組順不・完答配点",
            "組順不・完答配点_終了",
            "複数正答・全一致",
            "複数正答・個別得点",
            "前提連動",
            "記述式(〇×入力)",
            "記述式(得点入力)",
            "無条件配点",
            "正答判別無視",
            "対象外(学年)",
            "対象外(クラス・所属)",
            "対象外(番号)",
            "対象外(コード・種別)",
            "対象外(無視)"});
			this.ScoringSystem.Name = "ScoringSystem";
			this.ScoringSystem.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.ScoringSystem.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			this.ScoringSystem.Width = 180;
			// 
			// relatedQ
			// 
			this.relatedQ.HeaderText = "前提設問No";
			this.relatedQ.MaxInputLength = 3;
			this.relatedQ.Name = "relatedQ";
			// 
			// BtnAnswerPict
			// 
			this.BtnAnswerPict.HeaderText = "正答画像";
			this.BtnAnswerPict.Name = "BtnAnswerPict";
			this.BtnAnswerPict.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.BtnAnswerPict.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			this.BtnAnswerPict.Width = 90;
			// 
			// BtnEditPict
			// 
			this.BtnEditPict.HeaderText = "画像編集";
			this.BtnEditPict.Name = "BtnEditPict";
			this.BtnEditPict.Width = 80;
			// 
			// FileName
			// 
			this.FileName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.FileName.HeaderText = "FILE";
			this.FileName.Name = "FileName";
			// 
			// dataGridView1
			// 
			this.dataGridView1.AllowUserToAddRows = false;
			this.dataGridView1.AllowUserToDeleteRows = false;
			this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
			this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.SheetName});
			this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridView1.Location = new System.Drawing.Point(3, 21);
			this.dataGridView1.MultiSelect = false;
			this.dataGridView1.Name = "dataGridView1";
			this.dataGridView1.ReadOnly = true;
			this.dataGridView1.RowHeadersVisible = false;
			this.dataGridView1.RowTemplate.Height = 24;
			this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridView1.Size = new System.Drawing.Size(345, 418);
			this.dataGridView1.TabIndex = 61;
			this.dataGridView1.Click += new System.EventHandler(this.dataGridView1_Click);
			// 
			// dataGridViewTextBoxColumn1
			// 
			this.dataGridViewTextBoxColumn1.HeaderText = "No";
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			this.dataGridViewTextBoxColumn1.ReadOnly = true;
			this.dataGridViewTextBoxColumn1.Width = 60;
			// 
			// SheetName
			// 
			this.SheetName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.SheetName.HeaderText = "帳票名";
			this.SheetName.Name = "SheetName";
			this.SheetName.ReadOnly = true;
			// 
			// comboBox採点
			// 
			this.comboBox採点.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.comboBox採点.FormattingEnabled = true;
			this.comboBox採点.Location = new System.Drawing.Point(122, 6);
			this.comboBox採点.Name = "comboBox採点";
			this.comboBox採点.Size = new System.Drawing.Size(379, 26);
			this.comboBox採点.TabIndex = 103;
			this.comboBox採点.SelectedIndexChanged += new System.EventHandler(this.comboBox採点_SelectedIndexChanged);
			// 
			// 正答配点登録
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(1119, 528);
			this.ControlBox = false;
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel3);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "正答配点登録";
			this.Tag = "正答配点登録";
			this.Text = "正答配点登録";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Activated += new System.EventHandler(this.正答配点登録_Activated);
			this.Load += new System.EventHandler(this.正答配点登録_Load);
			this.panel2.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.panel4.PerformLayout();
			this.panel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewTITLE)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
 
		/// <summary>
		/// Close button. If there are unsaved edits it asks for confirmation, and it closes the
		/// error window together with the form.
		/// </summary>
		private void button2_Click(object sender, System.EventArgs e)
		{
			// The prompt appears only when the grid has rows and EditFlag is set. Closing an
			// unedited pattern needs no confirmation.
			if (dataGridViewTITLE.Rows.Count > 0 && EditFlag == true)
			{
				if (System.Windows.Forms.MessageBox.Show("編集中の採点パターンがあります。\n閉じますか？。", "確認", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Cancel)
				{
					return;
				}
			}

			if (errForm != null)
				errForm.Close();

			this.Close();
		}

		/// <summary>
		/// Saves the grid under RootPath\&lt;sheet&gt;_&lt;pattern&gt;.ans. For example, sheet "A"
		/// with pattern "B" gives RootPath\A_B.ans.
		/// </summary>
		private void button6_Click(object sender, System.EventArgs e)
		{
			// An empty pattern name would produce a file named "<sheet>_.ans", so saving is
			// refused until a name is entered.
			if (comboBox採点.Text == "")
			{
				MessageBox.Show("採点パターン名を入力して下さい。", "確認", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				return;
			}

			string fileNameAfter;
			fileNameAfter = dataGridView1.CurrentRow.Cells["SheetName"].Value.ToString();

			this.labelFileName.Text = Path.Combine(Common.RootPath, fileNameAfter + "_" + comboBox採点.Text + ".ans");
			// EditFlag is cleared only when DataSave reports success, so a refused or failed save
			// keeps the unsaved-edit prompts active.
			if (DataSave(labelFileName.Text))
				EditFlag = false;

			// Rebuilds the pattern list so that a pattern name saved for the first time appears in
			// the combo.
			InitCombo採点();
			return;
		}

		/// <summary>
		/// Asks before overwriting an existing file and refuses a read-only one. It then checks
		/// every row in three passes: single-row rules, 前提連動 links, and combination groups. All
		/// problems are collected in one table, and the file is written only when that table stays
		/// empty.
		/// </summary>
		private bool DataSave(string saveFileName)
		{
			//テキストファイル保存
			if (System.IO.File.Exists(saveFileName))
			{
				// The ReadOnly bit is tested with a mask, so other attribute bits such as Archive
				// do not matter.
				FileAttributes Fa = File.GetAttributes(saveFileName);
				if ((FileAttributes.ReadOnly == (Fa & FileAttributes.ReadOnly)))
				{
					MessageBox.Show(saveFileName + "は読み取り専用のファイルになります。\n別名で保存して下さい。", "警告", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
					return false;
				}
				if (MessageBox.Show(saveFileName + "は既に存在します。\n上書き保存しますか？。", "確認", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Cancel)
				{
					return false;
				}
			}

			// DataCheckOmr and DataCheckOcr read _field and the config objects, so these must be
			// loaded before the row loop.
			if (GetDetailData() == false) return false; // OMRは_omrConfigIni、OCRは_ocrConfigIniを用いる

			StringBuilder buf = new StringBuilder();
			string title;

			int i;

			// エラー行列
			if (errForm != null)
				errForm.Close();

			// 行 is the 1-based grid row and 列 is the grid column index. EditErrorList relies on
			// both to move the cursor back to the cell.
			DataTable errData = new DataTable();
			errData.Columns.Add("行", typeof(int));
			errData.Columns.Add("列", typeof(int));
			errData.Columns.Add(new DataColumn("項目", typeof(string)));
			errData.Columns.Add(new DataColumn("エラーの内容", typeof(string)));
			errData.Clear();
			// Receives the column code from InputDataCheck: 2 for the answer, 3 for the score, 4
			// for the method, or 0 when no column is singled out. The 項目 label for this pass is
			// always "配点", whichever column is reported.
			int col = 0;

			for (i = 0; i < dataGridViewTITLE.Rows.Count; i++)
			{
				// Rows before _omrConfigIni.Titles.Count are checked as OMR and the rest as OCR.
				// For example, with 20 OMR titles, index 19 is the last OMR row and index 20 is
				// the first OCR row.
				if (!InputDataCheck(dataGridViewTITLE.Rows[i], (i < _omrConfigIni.Titles.Count), out title, out col))
				{
					// エラー行の登録
					DataRow newRow = errData.NewRow();
					newRow["行"] = i + 1;
					newRow["項目"] = "配点";
					newRow["列"] = col;
					newRow["エラーの内容"] = title;
					errData.Rows.Add(newRow);
				}

				// 採点方式が「前提連動」
				if (dataGridViewTITLE.Rows[i].Cells["ScoringSystem"].Value.ToString() == "前提連動")
				{
					int rQ;
					// relatedQ must parse to a row number between 1 and the row count. With 5
					// rows, an empty value, "0" or "6" is reported against column 5.
					if (!int.TryParse(dataGridViewTITLE.Rows[i].Cells["relatedQ"].Value?.ToString(), out rQ) || rQ < 1 || rQ > dataGridViewTITLE.Rows.Count)
					{
						// エラー行の登録
						DataRow newRow = errData.NewRow();
						newRow["行"] = i + 1;
						newRow["項目"] = "前提設問No";
						newRow["列"] = 5;
						newRow["エラーの内容"] = "採点方式に前提連動が指定されていますが、前提設問Noが指定されていません。";
						errData.Rows.Add(newRow);
					}
					else
					{
						//前提設問の確認
						if (dataGridViewTITLE.Rows[rQ - 1].Cells["ScoringSystem"].Value.ToString() != "単答・複正答")
						{
							// エラー行の登録
							DataRow newRow = errData.NewRow();
							// This error is placed on the prerequisite row rQ itself, in column 4,
							// because that row's method must be changed to 単答・複正答.
							newRow["行"] = rQ;
							newRow["項目"] = "採点方式";
							newRow["列"] = 4;
							newRow["エラーの内容"] = string.Format("前提設問(項目{0})の採点方式が不適切です。「単答・複正答」を指定してください", rQ);
							errData.Rows.Add(newRow);
						}
						else
						{
							// 正答・配点の数が違う？
							string[] omrXXX = dataGridViewTITLE.Rows[i].Cells["CollectAnswer"].Value.ToString().Split(':');
							string[] omrYYY = dataGridViewTITLE.Rows[rQ - 1].Cells["CollectAnswer"].Value.ToString().Split(':');
							if (omrXXX.Length != omrYYY.Length)
							{
								// エラー行の登録
								DataRow newRow = errData.NewRow();
								newRow["行"] = i + 1;
								newRow["項目"] = "正答";
								newRow["列"] = 2;
								newRow["エラーの内容"] = string.Format("前提設問(項目{0})と正答の個数が異なります", rQ);
								errData.Rows.Add(newRow);
							}
							// omrYYY is reused for the prerequisite's score list, but the
							// comparison still uses this row's answer count. A 3-answer row
							// therefore needs a prerequisite with three ':'-separated scores.
							omrYYY = dataGridViewTITLE.Rows[rQ - 1].Cells["Score"].Value.ToString().Split(':');
							if (omrXXX.Length != omrYYY.Length)
							{
								// エラー行の登録
								DataRow newRow = errData.NewRow();
								newRow["行"] = i + 1;
								newRow["項目"] = "配点";
								newRow["列"] = 3;
								newRow["エラーの内容"] = string.Format("前提設問(項目{0})と配点の個数が異なります", rQ);
								errData.Rows.Add(newRow);
							}
						}

					}

				}
				else if (!string.IsNullOrEmpty(dataGridViewTITLE.Rows[i].Cells["relatedQ"].Value?.ToString()))
				{
					// エラー行の登録
					DataRow newRow = errData.NewRow();
					// A prerequisite number is only meaningful with 前提連動. Leaving one on any other
					// method is reported against column 5.
					newRow["行"] = i + 1;
					newRow["項目"] = "前提設問No";
					newRow["列"] = 5;
					newRow["エラーの内容"] = "「前提連動」以外の採点方式で「前提設問No」が指定されています";
					errData.Rows.Add(newRow);
				}
			}

			// 1 組順個・完答配点 ... "組順個・完答配点_開始", "組順個・完答配点", "組順個・完答配点_終了"
			// 2 組順不・個別配点 ... "組順不・個別配点_開始", "組順不・個別配点", "組順不・個別配点_終了"
			// 3 組順不・完答配点 ... "組順不・完答配点_開始", "組順不・完答配点", "組順不・完答配点_終了"
			int[] kumiawaseOn = new int[3];    // 対象DataGridViewRowの中に、前に開始が出現していれば１、そうでなければ０
			// Holds at most one message per row. It is reported and then reset at the end of each
			// pass through the loop.
			string err2 = "";

			for (i = 0; i < dataGridViewTITLE.Rows.Count; i++)
			{
				// Each case first rejects a row that belongs to one group while another group is
				// open, so groups cannot nest or overlap.
				switch (dataGridViewTITLE.Rows[i].Cells["ScoringSystem"].Value.ToString())
				{
					case "組順個・完答配点_開始":
						if (kumiawaseOn[1] != 0 || kumiawaseOn[2] != 0)
							err2 = "組合せ設問の中で、別の組合せが指定されています。";
						else if (kumiawaseOn[0] != 0)
							err2 = "「組順個・完答配点」が二重に指定されています。";
						else kumiawaseOn[0] = 1;
						break;

					case "組順個・完答配点":
						if (kumiawaseOn[1] != 0 || kumiawaseOn[2] != 0)
							err2 = "組合せ設問の中で、別の組合せが指定されています。";
						else if (kumiawaseOn[0] == 0)
							err2 = "「組順個・完答配点」が指定されていますが、「組順個・完答配点_開始」がありません。";
						else kumiawaseOn[0] = 2;
						break;

					case "組順個・完答配点_終了":
						if (kumiawaseOn[1] != 0 || kumiawaseOn[2] != 0)
							err2 = "組合せ設問の中で、別の組合せが指定されています。";
						else if (kumiawaseOn[0] == 0)
							err2 = "「組順個・完答配点_終了」が指定されていますが、「組順個・完答配点_開始」がありません。";
						else kumiawaseOn[0] = 0;
						break;

					case "組順不・個別配点_開始":
						if (kumiawaseOn[0] != 0 || kumiawaseOn[2] != 0)
							err2 = "組合せ設問の中で、別の組合せが指定されています。";
						else if (kumiawaseOn[1] != 0)
							err2 = "「組順不・個別配点」が二重に指定されています。";
						else kumiawaseOn[1] = 1;
						break;

					case "組順不・個別配点":
						if (kumiawaseOn[0] != 0 || kumiawaseOn[2] != 0)
							err2 = "組合せ設問の中で、別の組合せが指定されています。";
						else if (kumiawaseOn[1] == 0)
							err2 = "「組順不・個別配点」が指定されていますが、「組順不・個別配点_開始」がありません。";
						else kumiawaseOn[1] = 2;
						break;

					case "組順不・個別配点_終了":
						if (kumiawaseOn[0] != 0 || kumiawaseOn[2] != 0)
							err2 = "組合せ設問の中で、別の組合せが指定されています。";
						else if (kumiawaseOn[1] == 0)
							err2 = "「組順不・個別配点_終了」が指定されていますが、「組順不・個別配点_開始」がありません。";
						else kumiawaseOn[1] = 0;
						break;

					case "組順不・完答配点_開始":
						if (kumiawaseOn[0] != 0 || kumiawaseOn[1] != 0)
							err2 = "組合せ設問の中で、別の組合せが指定されています。";
						else if (kumiawaseOn[2] != 0)
							err2 = "「組順不・完答配点」が二重に指定されています。";
						else kumiawaseOn[2] = 1;
						break;

					case "組順不・完答配点":
						if (kumiawaseOn[0] != 0 || kumiawaseOn[1] != 0)
							err2 = "組合せ設問の中で、別の組合せが指定されています。";
						else if (kumiawaseOn[2] == 0)
							err2 = "「組順不・完答配点」が指定されていますが、「組順不・完答配点_開始」がありません。";
						else kumiawaseOn[2] = 2;
						break;

					case "組順不・完答配点_終了":
						if (kumiawaseOn[0] != 0 || kumiawaseOn[1] != 0)
							err2 = "組合せ設問の中で、別の組合せが指定されています。";
						else if (kumiawaseOn[2] == 0)
							err2 = "「組順不・完答配点_終了」が指定されていますが、「組順不・完答配点_開始」がありません。";
						else kumiawaseOn[2] = 0;
						break;

					// Any method that is not a group member closes nothing. If a group is still
					// open at such a row, that row is reported as missing the group's end row.
					default:
						if (kumiawaseOn[0] != 0)
							err2 = "組順個・完答配点で終了設問が指定されていません。";
						else if (kumiawaseOn[1] != 0)
							err2 = "組順不・個別配点で終了設問が指定されていません。";
						else if (kumiawaseOn[2] != 0)
							err2 = "組順不・完答配点で終了設問が指定されていません。";
						break;
				}

				// After an error all group state is cleared, so one broken group yields one
				// message and the rows after it are checked from a clean state.
				if (err2.Length > 0)
				{
					// エラー行の登録
					DataRow newRow = errData.NewRow();
					newRow["行"] = i + 1;
					newRow["項目"] = "採点方式";
					newRow["列"] = 4;
					newRow["エラーの内容"] = err2;
					errData.Rows.Add(newRow);

					err2 = "";
					Array.Clear(kumiawaseOn, 0, kumiawaseOn.Length);
				}
			}

			// Any error stops the save. The window is shown modeless and topmost so the user can
			// keep editing while it lists the problems.
			if (errData.Rows.Count > 0)
			{
				errForm = new RARegError();
				// Clicking an entry in the list calls EditErrorList, which jumps to the reported
				// cell.
				errForm.ErrorList_Click += new EventHandler(EditErrorList);
				errForm.DispMessage = errData;
				errForm.TopMost = true;
				errForm.Show();
				return false;
			}

			// Writes one line per row: Title=answer,score,relatedQ,method,file, followed by a
			// trailing comma. For example, "Q1=3,5,,単答・単正答,,". relatedQ comes before the method,
			// unlike the grid order, and comboBox採点_SelectedIndexChanged reads the fields back in
			// this order.
			for (i = 0; i < dataGridViewTITLE.Rows.Count; i++)
			{
				buf.Append(dataGridViewTITLE["Title", i].Value);
				buf.Append("=");
				buf.Append(dataGridViewTITLE["CollectAnswer", i].Value);
				buf.Append(",");
				buf.Append(dataGridViewTITLE["Score", i].Value);
				buf.Append(",");
				buf.Append(dataGridViewTITLE["relatedQ", i].Value);
				buf.Append(",");
				buf.Append(dataGridViewTITLE["ScoringSystem", i].Value);
				buf.Append(",");
				buf.Append(dataGridViewTITLE["FileName", i].Value);
				buf.AppendLine(",");
			}

			// If the write fails the method returns false without a message of its own, and
			// EditFlag stays set.
			if (!FileReader.Write(saveFileName, buf.ToString()))
			{
				return false;
			}

			//保存完了
			System.Windows.Forms.MessageBox.Show(saveFileName + "を保存しました。", "確認", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
			return true;
		}

		/// <summary>
		/// Moves the grid cursor to the error chosen in the RARegError list. When the error is in
		/// the method column it also opens the editor.
		/// </summary>
		private void EditErrorList(object sender, System.EventArgs e)
		{
			// 選択したエラーデータ位置
			int errRow = errForm.errRow;
			int errCol = errForm.errColumn;
			// The grid indexer takes the column first and then the row. The error list gives 行 less
			// one, a 0-based row index, and 列 as stored, a column index.
			dataGridViewTITLE.CurrentCell = dataGridViewTITLE[errCol, errRow];

			// 採点方式は、すぐに編集可能にしておく
			if (errCol == 4)
				dataGridViewTITLE.BeginEdit(true);
		}

		/// <summary>
		/// Checks the fields every row needs, then lets some methods leave the answer or score
		/// empty, and finally applies the OMR or OCR rules chosen by flgOmr. retVal is the grid
		/// column to point at (2 for answer, 3 for score). The OCR branch has no column output, so
		/// OCR rows report 0.
		/// </summary>
		private bool InputDataCheck(DataGridViewRow row, bool flgOmr, out string err, out int retVal)
		{
			err = "";
			retVal = 0;
			// 必須項目のNULLチェック
			if (string.IsNullOrEmpty(row.Cells["Title"].Value?.ToString()))
			{
				err = "項目名が設定されていません";
				return false;
			}
			// Without a method none of the later rules can be chosen, so this is checked before
			// answer and score.
			if (string.IsNullOrEmpty(row.Cells["ScoringSystem"].Value?.ToString()))
			{
				err = "採点方式が設定されていません";
				return false;
			}
			if (string.IsNullOrEmpty(row.Cells["CollectAnswer"].Value?.ToString()))
			{
				// The empty-answer exceptions are the 対象外 methods, 記述式(得点入力), 無条件配点 and 正答判別無視.
				// Any other method with an empty answer fails with code 2.
				switch (row.Cells["ScoringSystem"].Value.ToString())
				{
					case "対象外(学年)":
					case "対象外(クラス・所属)":
					case "対象外(番号)":
					case "対象外(コード・種別)":
					case "対象外(無視)":
					case "記述式(得点入力)":
					case "無条件配点":
					case "正答判別無視":
						break;
					default:
						err = "正答が設定されていません";
						retVal = 2;
						return false;
				}
			}
			// The empty-score exceptions are the same list without 無条件配点, because that method
			// needs a score to award.
			if (string.IsNullOrEmpty(row.Cells["Score"].Value?.ToString()))
			{
				switch (row.Cells["ScoringSystem"].Value.ToString())
				{
					case "対象外(学年)":
					case "対象外(クラス・所属)":
					case "対象外(番号)":
					case "対象外(コード・種別)":
					case "対象外(無視)":
					case "記述式(得点入力)":
					case "正答判別無視":
						break;
					default:
						err = "配点が設定されていません";
						retVal = 3;
						return false;
				}
			}

			// OMR/OCRチェック
			if (flgOmr == false)
				return (DataCheckOcr(row.Cells["Title"].Value?.ToString(), row.Cells["CollectAnswer"].Value?.ToString(),row.Cells["Score"].Value?.ToString(),
					row.Cells["ScoringSystem"].Value?.ToString(), out err));
			else
				return (DataCheckOmr(row.Cells["Title"].Value?.ToString(), row.Cells["CollectAnswer"].Value?.ToString(), row.Cells["Score"].Value?.ToString(),
					row.Cells["ScoringSystem"].Value?.ToString(), row.Cells["relatedQ"].Value?.ToString(),out err, out retVal));
		}

		// 採点方式をみて、　正答・配点　のチェックを行う
		private bool DataCheckOmr(string title, string answer, string score, string scoringSystem, string relation, out string err, out int retVal)
		{
			// The switch validates the shape of the answer and score for each method. Methods that
			// break out go on to the field-definition checks below. Methods that return inside the
			// switch (対象外, 無条件配点, 正答判別無視 and 前提連動) skip the field checks.
			err = "";
			retVal = 0;
			string[] answerDt;
			string[] scoreDt;

			// OMRconfigの定義をはみ出すので、ここでチェック済みとする
			switch (scoringSystem)
			{
				case "対象外(学年)":
				case "対象外(クラス・所属)":
				case "対象外(番号)":
				case "対象外(コード・種別)":
				case "対象外(無視)":
					// Excluded items must carry "*" as their answer. For example, an empty answer
					// fails with code 2.
					if (answer != "*")
					{
						err = scoringSystem + "が指定された場合、正答は「*」でなければなりません";
						retVal = 2;
						return false;
					}
					if (!string.IsNullOrEmpty(score))
					{
						err = scoringSystem + "が指定された場合、配点は指定できません";
						retVal = 3;
						return false;
					}
					return true;

				// 個別配点のみ
				case "単答・単正答":
				// Single-answer methods with an individual score each: the answer must have no ':'
				// and the score must be one integer. For example, answer "3" with score "5"
				// passes, and answer "3:4" fails.
				case "組順不・個別配点_開始":
				case "組順不・個別配点":
				case "組順不・個別配点_終了":
					answerDt = answer.Split(':');
					if (answerDt.Length > 1)
					{
						err = scoringSystem + "が指定されていますが、複数正答が指定されています";
						retVal = 2;
						return false;
					}

					scoreDt = score.Split(':');
					if (scoreDt.Length == 0)
					{
						err = scoringSystem + "が指定されていますが、配点が指定されていません";
						retVal = 3;
						return false;
					}
					else if (scoreDt.Length > 1)
					{
						err = scoringSystem + "が指定されていますが、複数個の配点が指定されています";
						retVal = 3;
						return false;
					}
					else if (CheckScore(score, out err) == false)
					{
						retVal = 3;
						return false;
					}
					break;

				// 完答配点のみ
				case "組順個・完答配点_開始":
				// Start and middle rows of a complete-answer group must have "*" as their score,
				// because only the group's _終了 row carries the numeric score.
				case "組順個・完答配点":
				case "組順不・完答配点_開始":
				case "組順不・完答配点":
					answerDt = answer.Split(':');
					if (answerDt.Length > 1)
					{
						err = scoringSystem + "が指定されていますが、複数正答が指定されています";
						retVal = 2;
						return false;
					}
					if (score != "*")
					{
						err = scoringSystem + "が指定された場合、配点は「*」でなければなりません";
						retVal = 3;
						return false;
					}
					break;

				// 個別と完答の複合
				case "組順個・完答配点_終了":
				// The end row of a complete-answer group has one answer and the group's single
				// integer score.
				case "組順不・完答配点_終了":
					answerDt = answer.Split(':');
					if (answerDt.Length > 1)
					{
						err = scoringSystem + "が指定されていますが、複数正答が指定されています";
						retVal = 2;
						return false;
					}

					scoreDt = score.Split(':');
					if (scoreDt.Length == 0)
					{
						err = scoringSystem + "が指定されていますが、配点が指定されていません";
						retVal = 3;
						return false;
					}
					else if (scoreDt.Length > 1)
					{
						err = scoringSystem + "が指定されていますが、複数個の配点が指定されています";
						retVal = 3;
						return false;
					}
					else if (CheckScore(score, out err) == false)
					{
						retVal = 3;
						return false;
					}
					break;

				// その他設定
				case "単答・複正答":
					// At least two answers are required. The score is either one value for all
					// answers or one value per answer. For example, answers "1:2:3" pass with "5"
					// or with "5:3:1", and fail with "5:3".
					answerDt = answer.Split(':');
					if (answerDt.Length <= 1)
					{
						err = scoringSystem + "が指定されていますが、正答が一つしか指定されていません";
						retVal = 2;
						return false;
					}
					scoreDt = score.Split(':');
					if (scoreDt.Length == 0)
					{
						err = scoringSystem + "が指定されていますが、配点が指定されていません";
						retVal = 3;
						return false;
					}
					else if (scoreDt.Length != 1 &&　 answerDt.Length != scoreDt.Length)
					{
						err = scoringSystem + "が指定されていますが、正答と配点の個数が異なります";
						retVal = 3;
						return false;
					}
					else if (CheckScore(score, out err) == false)
					{
						retVal = 3;
						return false;
					}
					break;
				// All answers must match to score, so the row has two or more answers and exactly
				// one score.
				case "複数正答・全一致":
					//ANDで完答
					answerDt = answer.Split(':');
					scoreDt = score.Split(':');
					if (answerDt.Length <= 1)
					{
						err = scoringSystem + "が指定されていますが、正答が一つしか指定されていません";
						retVal = 2;
						return false;
					}
					if (scoreDt.Length > 1)
					{
						err = scoringSystem + "が指定されていますが、配点が複数指定されています";
						retVal = 3;
						return false;
					}
					else if (CheckScore(score, out err) == false)
					{
						retVal = 3;
						return false;
					}
					break;
				// Each answer has its own score. For example, "1:2" needs two scores such as
				// "3:2", and "1:2" with "5" fails.
				case "複数正答・個別得点":
					answerDt = answer.Split(':');
					scoreDt = score.Split(':');
					if (answerDt.Length <= 1)
					{
						err = scoringSystem + "が指定されていますが、複数正答が指定されていません";
						retVal = 2;
						return false;
					}
					if (scoreDt.Length <= 1)
					{
						err = scoringSystem + "が指定されていますが、配点が複数指定されていません";
						retVal = 3;
						return false;
					}
					if (answerDt.Length != scoreDt.Length)
					{
						err = scoringSystem + "が指定されていますが、正答と配点の個数が一致しません";
						retVal = 3;
						return false;
					}
					else if (CheckScore(score, out err) == false)
					{
						retVal = 3;
						return false;
					}
					break;
				// Written-answer methods are refused on OMR rows, code 4.
				case "記述式(〇×入力)":
				case "記述式(得点入力)":
					err = scoringSystem + "はOMRでは設定できません";
					retVal = 4;
					return false;
				// Awards its score without checking an answer. The answer must be empty and the
				// score must be one integer, and the field checks are skipped.
				case "無条件配点":
					if (!string.IsNullOrEmpty(answer))
					{
						err = scoringSystem + "が指定された場合、正答は指定できません";
						retVal = 2;
						return false;
					}
					else if (CheckScore(score, out err) == false)
					{
						retVal = 3;
						return false;
					}
					scoreDt = score.Split(':');
					if (scoreDt.Length == 0)
					{
						err = scoringSystem + "が指定されていますが、配点が指定されていません";
						retVal = 3;
						return false;
					}
					else if (scoreDt.Length > 1)
					{
						err = scoringSystem + "が指定されていますが、配点が複数個指定されています";
						retVal = 3;
						return false;
					}
					return true;
				// Neither an answer nor a score may be set for this method.
				case "正答判別無視":
					if (!string.IsNullOrEmpty(answer))
					{
						err = scoringSystem + "が指定された場合、正答は指定できません";
						retVal = 2;
						return false;
					}
					if (!string.IsNullOrEmpty(score))
					{
						err = scoringSystem + "が指定された場合、配点は指定できません";
						retVal = 3;
						return false;
					}
					return true;
				// The row needs two or more answers and the same number of scores. DataSave
				// separately checks the counts against the prerequisite row.
				case "前提連動":
					answerDt = answer.Split(':');
					if (answerDt.Length <= 1)
					{
						err = scoringSystem + "が指定されていますが、正答が一つしか指定されていません";
						retVal = 2;
						return false;
					}
					scoreDt = score.Split(':');
					if (scoreDt.Length == 0)
					{
						err = scoringSystem + "が指定されていますが、配点が指定されていません";
						retVal = 3;
						return false;
					}
					else if (answerDt.Length != scoreDt.Length)
					{
						err = scoringSystem + "が指定されていますが、正答と配点の個数が異なります";
						retVal = 3;
						return false;
					}
					else if (CheckScore(score, out err) == false)
					{
						retVal = 3;
						return false;
					}
					return true;
				// Any method string not handled above, including an empty one that reaches this
				// point, fails with code 4.
				default:
					err = "[" + scoringSystem + "]は想定外の採点方式です";
					retVal = 4;
					return false;
			}

			// OMR_***.iniから該当項目の読取方式と桁数をチェック
			var omr = _omrConfigIni.Titles.Where(w => w[0] == title).Select(s => s[1]).SingleOrDefault();
			// The OMR title lookup uses SingleOrDefault, so two Titles entries with the same title
			// make it throw instead of returning a field name. A title with no entry fails here,
			// and retVal stays 0.
			if (string.IsNullOrEmpty(omr))
			{
				err = title + "がOMR_" + _sheetName + ".iniに見つかりませんでした";
				return false;
			}

			// FIELD_***.iniから該当項目の読取方式と桁数をチェック
			FieldData fieldData;
			// The field name from the OMR config must be a key in FIELD_<sheet>.ini, or the row
			// cannot be checked against its read format.
			if (!_field.FieldMap.TryGetValue(omr, out fieldData))
			{
				err = omr + "がFIELD_" + _sheetName + ".iniに見つかりませんでした";
				return false;
			}

			// 内容のチェック
			answerDt = answer.Split(':');

			// ダブルマークのチェック
			if (fieldData.OmrDoubleMarkChcek == true)
			{
				// 複数正答は認めない
				if (answerDt.Length > 1)
				{
					// A field with double-mark checking cannot accept several answers.
					err = "ダブルマークが設定されていますが複数正答が指定されています";
					retVal = 2;
					return false;
				}
			}
			// With no-mark or blank checking enabled, any empty piece fails. For example, "1::3"
			// has an empty middle piece and is rejected.
			if ((fieldData.OmrNoMarkChcek == true) || (fieldData.BrankCheck == true))
			{
				// ノーマークのチェック
				if (answerDt.Any(a => a.Length == 0))
				{
					err = "ノーマークが設定されていますが正答が指定されていません";
					retVal = 2;
					return false;
				}
			}

			int n;
			// Checks every ':' piece against the field's output method. Codes are not set here, so
			// these errors report column 0.
			switch (fieldData.OmrOutputMethod)
			{
				// Each piece must be a single digit from 0 to 9. For example, "07" parses as 7 but
				// fails the length test.
				case "1桁数字0-9":
					foreach (string t in answerDt)
					{
						if (int.TryParse(t, out n) == false)
						{
							err = fieldData.OmrOutputMethod + "が指定されていますが、" + t + "(文字)が指定されています";
							return false;
						}
						if ((n < 0)||(n >  9))
						{
							err = fieldData.OmrOutputMethod + "が指定されていますが、" + t + "(範囲外)が指定されています";
							return false;
						}
						if (t.Length != 1)
						{
							err = string.Format("{0}が指定されていますが、{1}桁が指定されています", fieldData.OmrOutputMethod, t.Length);
							return false;
						}
					}
					break;
				// As above, but 0 is out of range.
				case "1桁数字1-9":
					foreach (string t in answerDt)
					{
						if (int.TryParse(t, out n) == false)
						{
							err = fieldData.OmrOutputMethod + "が指定されていますが、" + t + "(文字)が指定されています";
							return false;
						}
						if ((n < 1)||(9 < n))
						{
							err = fieldData.OmrOutputMethod + "が指定されていますが、" + t + "(範囲外)が指定されています";
							return false;
						}
						//1桁のチェック
						if (t.Length != 1)
						{
							err = string.Format("{0}が指定されていますが、{1}桁が指定されています", fieldData.OmrOutputMethod, t.Length);
							return false;
						}
					}
					break;
				// Exactly two characters in the range 01 to 99. For example, "7" fails the length
				// test and "00" fails the range test.
				case "2桁数字":
					foreach (string t in answerDt)
					{
						if (int.TryParse(t, out n) == false)
						{
							err = fieldData.OmrOutputMethod + "が指定されていますが、" + t + "(文字)が指定されています";
							return false;
						}
						if ((n < 1) || (99 < n))
						{
							err = fieldData.OmrOutputMethod + "が指定されていますが、" + t + "(範囲外)が指定されています";
							return false;
						}
						//2桁のチェック
						if (t.Length != 2)
						{
							err = fieldData.OmrOutputMethod + "が指定されていますが、" + t + "(2桁数字以外)が指定されています";
							return false;
						}
					}
					break;
				// One character from uppercase A to Z. Lowercase letters and full-width letters
				// fail.
				case "英字(A-Z)":
					foreach (string t in answerDt)
					{
						if (t.Length != 1)
						{
							err = fieldData.OmrOutputMethod + "が指定されていますが、" + t + "が指定されています"; ;
							return false;
						}
						if ('A' > t[0] || 'Z' < t[0])
						{
							err = fieldData.OmrOutputMethod + "が指定されていますが、" + t + "が指定されています"; ;
							return false;
						}
					}
					break;
				// Character-table fields and any method not listed here accept the answer as it
				// is.
				case "文字変換テーブル":
				default:
					break;
			}

			return true;
		}

		//配点の文字チェック
		private bool CheckScore(string score, out string err)
		{
			err = "";
			int n;
			// Every ':' piece must parse as an int. For example, "5:3" passes, while "5::3" and
			// "*" fail. A negative value such as "-1" still passes.
			foreach (string scr in score.Split(':'))
			{
				if (int.TryParse(scr, out n) == false)
				{
					err = "配点に文字が含まれています";
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Replaces the grid with the selected sheet's default rows and then overlays them with a
		/// CSV file. Each line is split on ',' and used as [1] title, [2] answer, [3] score and [4]
		/// method, and line s must describe grid row s. Column [0] and any prerequisite number are
		/// not taken from the file.
		/// </summary>
		private void button3_Click(object sender, System.EventArgs e)
		{
			int i;
			string[] items;
			int fullMarks=0;

			if (errForm != null)
				errForm.Close();
			
			//docName取得
			if(dataGridView1.CurrentRow==null)
			{
				MessageBox.Show("帳票名を選択して下さい。", "確認", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				return;
			}

			//CSVファイル読み込み
			openFileDialog1.FileName = "";
			openFileDialog1.Filter = "CSVファイル(*.csv)|*.csv|全てのファイル(*.*)|*.*";

			// A cancelled file choice returns before anything is cleared, so the current grid
			// survives.
			if (openFileDialog1.ShowDialog() != DialogResult.OK)
				return;

			if (dataGridViewTITLE.Rows.Count > 0 && EditFlag == true)
			{
				if (System.Windows.Forms.MessageBox.Show("編集中の採点パターンがあります。\n閉じますか？。", "確認", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Cancel)
				{
					return;
				}
			}
			// The unsaved-edit state is dropped once the user has agreed to discard it.
			EditFlag = false;

			dataGridViewTITLE.Rows.Clear();
			comboBox採点.Text = "";

			// Builds the default rows from OMR_ and OCR_<sheet>.ini. The CSV lines are matched to
			// these rows by position.
			InitDataGridTitle(dataGridView1.CurrentRow.Cells[1].Value.ToString());
			string[] dataLine;
			dataLine = FileReader.Read(openFileDialog1.FileName);
			// An unreadable file leaves the freshly built default rows in place.
			if (dataLine == null)
				return;

			// Loads the configs that CsvDataCheck needs. If loading fails, the default rows stay.
			if (GetDetailData() == false) return; // OMRは_omrConfigIni、OCRは_ocrConfigIniを用いる

			string[] columns;
			string err;
			int n,l;
			int col = 0;
			for (int s = 0; s < dataLine.Length;s++ )
			{
				columns = dataLine[s].Split(',');
				// Line s is checked with the OMR rules when s falls within the OMR titles and with
				// the OCR rules otherwise, mirroring the grid's row layout.
				if(!CsvDataCheck(columns, (s < _omrConfigIni.Titles.Count),out err, col))
				{
					MessageBox.Show(string.Format("{0}\n{1}行目\n{2}\n\n{3}\n処理を継続できません", openFileDialog1.FileName, (s+1), dataLine[s], err), "警告", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
					dataGridViewTITLE.Rows.Clear();
					return;
				}

				// The title must equal the grid row's title. Any mismatch or failed check clears
				// the whole grid, so a file is never half applied.
				if (columns[1] != (string)dataGridViewTITLE.Rows[s].Cells[1].Value)
				{
					MessageBox.Show(string.Format("{0}\n{1}行目\n{2}\n\n{3}\n項目名が帳票定義と異なります", openFileDialog1.FileName, (s + 1), dataLine[s], err), "警告", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
					dataGridViewTITLE.Rows.Clear();
					return;
				}
				dataGridViewTITLE.Rows[s].Cells[1].Value = columns[1];
				dataGridViewTITLE.Rows[s].Cells[2].Value = columns[2];
				dataGridViewTITLE.Rows[s].Cells[3].Value = columns[3];
				dataGridViewTITLE.Rows[s].Cells[4].Value = columns[4];

				//満点
				if (columns[1].Contains("番号") == false && columns[1].Contains("科目") == false && columns[1].Contains("年") == false && columns[1].Contains("クラス") == false &&
					columns[3].ToString() != "" &&
					columns[4].ToString().StartsWith("対象外") == false && columns[4].ToString() != "正答判別無視")
				{
					// The full-marks total leaves out numbers, subjects, years, classes, empty
					// scores, 対象外 and 正答判別無視 rows. A single integer is added as it is. Otherwise
					// the ':' pieces are summed and non-integer pieces are skipped, so "5:3:2"
					// adds 10 and "*" adds 0.
					if (int.TryParse(columns[3].ToString(), out l))
					{
						fullMarks += System.Convert.ToInt32(columns[3].ToString());
					}
					else
					{
						//「:」で区切る
						items = columns[3].ToString().Split(':');
						for (l = 0;l < items.Length;l++)
						{
							if (int.TryParse(items[l], out n))
							{
								fullMarks += System.Convert.ToInt32(items[l]);
							}
						}
					}
				}

			}
			this.labelFullMarks.Text = fullMarks.ToString();
			return;
		}

		//データのフォーマットチェック
		bool CsvDataCheck(string[] items,bool flgOmr,out string err, int retVal)
		{
			// Checks that a CSV line has the fields it needs before the OMR or OCR rules are
			// applied.
			err = "";
			retVal = 0;
			// 5つのデータがなければ、エラー
			if (items.Length < 5)
			{
				// At least five fields, [0] to [4], are needed. Extra fields are accepted.
				err = "データ数が規定に合っていません";
				return false;
			}
			// 必須項目はエラー
			if (string.IsNullOrEmpty(items[1]))
			{
				err = "項目名が設定されていません";
				return false;
			}
			if (string.IsNullOrEmpty(items[4]))
			{
				err = "採点方式が設定されていません";
				return false;
			}

			// 正答・配点　は　対象外　と　正答判別無視　では無くても良い
			if (string.IsNullOrEmpty(items[2]) && !(items[4] == "正答判別無視" || items[4].StartsWith("対象外")))
			{
				// Only 正答判別無視 and 対象外 methods may leave the answer empty on import.
				err = "正答が設定されていません";
				return false;
			}
			// The same two exceptions apply to an empty score.
			if (string.IsNullOrEmpty(items[3]) && !(items[4] == "正答判別無視" || items[4].StartsWith("対象外")))
			{
				err = "点数が設定されていません";
				return false;
			}

			// OMR/OCRチェック
			if (flgOmr == false) 
				return (DataCheckOcr(items[1], items[2], items[3], items[4], out err));
			else
				return (DataCheckOmr(items[1], items[2], items[3], items[4], "", out err, out retVal));
		}

		// 採点方式をみて、　正答・配点　のチェックを行う　※OMRとOCR方式の違いにより配点の取得個所が異なるため、
		//                   　　　　　　　　　　　　　    共通関数では取得しない
		private bool DataCheckOcr(string title, string answer, string score, string scoringSystem, out string err)
		{
			// Only 記述式(〇×入力) goes on to the field checks below. The other accepted methods return
			// inside the switch, and every method not listed, such as 単答・複正答 or 前提連動, falls to
			// default.
			err = "";
			switch (scoringSystem)
			{
				case "対象外(学年)":
				case "対象外(クラス・所属)":
				case "対象外(番号)":
				case "対象外(コード・種別)":
				case "対象外(無視)":
				case "単答・単正答":
				case "組順個・完答配点_開始":
				case "組順個・完答配点":
				case "組順個・完答配点_終了":
				case "複数正答・全一致":
				case "複数正答・個別得点":
				case "組順不・個別配点_開始":
				case "組順不・個別配点":
				case "組順不・個別配点_終了":
					// These choice-based methods are refused on OCR rows.
					err = scoringSystem + "はOCRでは設定できません";
					return false;
				case "記述式(〇×入力)":
					// The answer must be exactly the lowercase letter "o" or "x". Uppercase
					// letters and the full-width 〇/× are rejected, and then the score must be
					// numeric.
					switch (answer)
					{
						case "o":
						case "x":
							break;
						default:
							err = scoringSystem + "が指定されていますが、「o」(オー)または「x」(エックス)以外が指定されています";
							return false;
					}
					if (CheckScore(score, out err) == false)
					{
						return false;
					}
					break;
				// The score is entered at marking time, so no answer may be preset. Returns
				// without field checks.
				case "記述式(得点入力)":
					if (!string.IsNullOrEmpty(answer))
					{
						err = scoringSystem + "が指定されていますが、正答(" + answer + ")が指定されています";
						return false;
					}
					return true;
				case "無条件配点":
				case "正答判別無視":
					if (!string.IsNullOrEmpty(answer))
					{
						err = scoringSystem + "が指定された場合、正答は指定できません";
						return false;
					}
					// 無条件配点 gives its score to everyone, so it needs one.
					if (scoringSystem == "無条件配点")
						return CheckScore(score, out err);
					if (!string.IsNullOrEmpty(score))
					{
						err = scoringSystem + "が指定された場合、配点は指定できません";
						return false;
					}
					return true;
				default:
					err = "[" + scoringSystem + "]は想定外の採点方式です";
					return false;
			}

			// OCR_***.iniから該当項目の読取方式と桁数をチェック
			string[] ocrItems;

			// The OCR title lookup reads the field name from index [2]. As with the OMR lookup, a
			// duplicated title makes SingleOrDefault throw.
			var ocr = _ocrConfigIni.Titles.Where(w => w[0] == title).Select(s => s[2]).SingleOrDefault();
			if (string.IsNullOrEmpty(ocr))
			{
				err = title + "がOCR_" + _sheetName + ".iniに見つかりませんでした";
				return false;
			}
			// FIELD_***.iniから該当項目の読取方式と桁数をチェック
			FieldData fieldData;
			if (!_field.FieldMap.TryGetValue(ocr, out fieldData))
			{
				err = ocr + "がFIELD_" + _sheetName + ".iniに見つかりませんでした";
				return false;
			}

			// 内容のチェック
			ocrItems = answer.Split(':');

			// ブランクのチェック
			if (fieldData.BrankCheck == true)
			{
				// A field with blank checking rejects empty answer pieces.
				if (ocrItems.Any(a => a.Length == 0))
				{
					err = "ブランクが設定されていますが正答がありません";
					return false;
				}
			}
			// Every piece must be exactly one character. For example, "o" passes and "ox" fails.
			foreach (string t in ocrItems)
			{
				if (t.Length != 1)
				{
					err = "OCRは1文字のみ対応します";
					return false;
				}
			}

			return true;
		}

		// FIELD/OMR/OCRのデータを取得する
		private bool GetDetailData()
		{
			// Configs are reloaded only when the selected sheet name changes or the last load
			// failed. Repeated checks for the same sheet reuse the loaded objects.
			if (_sheetName == dataGridView1.CurrentRow?.Cells["SheetName"].Value.ToString()) return true;

			// An unselected sheet list gives a null name, and nothing is loaded.
			_sheetName = dataGridView1.CurrentRow?.Cells["SheetName"].Value.ToString();
			if (_sheetName == null)
			{
				return false;
			}

			string filePath;
			// FIELD_<sheet>.ini is loaded first. After each failure _sheetName is reset to null,
			// and the object that failed is left null.
			if ((_field = FieldFile.GetField(Common.RootPath + "\\" + "FIELD_" + _sheetName + ".ini")) == null)
			{
				_sheetName = null;
				return false;
			}
			// 採点時に必要な値をセットする
			filePath = Common.RootPath + "\\" + "OMR_" + _sheetName + ".ini";
			// Loads OMR_<sheet>.ini into the shared OMR config.
			if ((_omrConfigIni = new OmrConfigIniFile().GetOmrConfigIni(filePath)) == null)
			{
				_sheetName = null;
				return false;
			}

			filePath = Common.RootPath + "\\" + "OCR_" + _sheetName + ".ini";
			// Loads OCR_<sheet>.ini into the shared OCR config.
			if ((_ocrConfigIni = new OcrConfigIniFile().GetOcrConfigIni(filePath)) == null)
			{
				_sheetName = null;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Handles clicks on the button columns and opens the method dropdown with a single click.
		/// Every exception is swallowed, including one from a null CurrentCell or a file that
		/// cannot be opened.
		/// </summary>
		private void dataGridViewTITLE_CellClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
		{
			try
			{
				#region 正答画像ファイル選択
				// Column 6 is the answer-image button. The dialog opens with the "*.jpg" name
				// pattern.
				if (dataGridViewTITLE.CurrentCell.ColumnIndex == 6)
				{
					openFileDialog1.FileName = "*.jpg";
					if (openFileDialog1.ShowDialog() == DialogResult.OK)
					{
						// Column 6 is the answer-image button; the chosen path is written to
						// column 8, the file name that save writes.
						dataGridViewTITLE[8, dataGridViewTITLE.CurrentCell.RowIndex].Value = openFileDialog1.FileName;
					}
					return;
				}
				#endregion
				#region ファイル起動
				// Column 7 lets the user pick a file and opens it in its associated program. The
				// grid row is not changed.
				if (dataGridViewTITLE.CurrentCell.ColumnIndex == 7)
				{
					System.Diagnostics.Process p = new System.Diagnostics.Process();
					openFileDialog1.FileName = "*.jpg";
					if (openFileDialog1.ShowDialog() == DialogResult.OK)
					{
						p.StartInfo.FileName = openFileDialog1.FileName;
						// UseShellExecute true is what lets Process.Start open a document in its
						// associated program rather than run it.
						p.StartInfo.UseShellExecute = true;
						p.Start();
					}
					return;
				}
				#endregion

				// The {F4} keystroke opens the combo's list. It is sent only while no editing
				// control is attached, so the list is not toggled closed again.
				if (dataGridViewTITLE.CurrentCell.OwningColumn.Name == "ScoringSystem" && dataGridViewComboBox == null)
				{
					// コンボボックスがドロップダウンされていない状態でセルをクリックしても、ドロップダウンされないので、
					// ドロップダウンさせる
					SendKeys.Send("{F4}");
				}
			}
			catch { }
		}

		/// <summary>
		/// Runs when a method is picked in the editing combo. It presets the answer (column 2) and
		/// score (column 3) of the current row to what that method's checks expect, then recomputes
		/// the full-marks label.
		/// </summary>
		private void dataGridViewComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			DataGridViewComboBoxEditingControl comboBox;
			comboBox = (DataGridViewComboBoxEditingControl)sender;

			switch (comboBox.SelectedItem.ToString())
			{
				// Start and middle rows of a 組順個 complete-answer group need "*" as their score.
				case "組順個・完答配点_開始":
				case "組順個・完答配点":
					dataGridViewTITLE[3, dataGridViewTITLE.CurrentCell.RowIndex].Value = "*";
					break;
				// These methods take no preset answer, so the answer is cleared.
				case "記述式(〇×入力)":
				case "記述式(得点入力)":
				case "無条件配点":
					dataGridViewTITLE[2, dataGridViewTITLE.CurrentCell.RowIndex].Value = "";
					break;
				// Excluded items get answer "*" and no score, matching DataCheckOmr.
				case "対象外(学年)":
				case "対象外(クラス・所属)":
				case "対象外(番号)":
				case "対象外(コード・種別)":
				case "対象外(無視)":
					dataGridViewTITLE[2, dataGridViewTITLE.CurrentCell.RowIndex].Value = "*";
					dataGridViewTITLE[3, dataGridViewTITLE.CurrentCell.RowIndex].Value = "";
					break;
				// With no method or 正答判別無視, both the answer and the score are cleared.
				case "":
				case "正答判別無視":
					dataGridViewTITLE[2, dataGridViewTITLE.CurrentCell.RowIndex].Value = "";
					dataGridViewTITLE[3, dataGridViewTITLE.CurrentCell.RowIndex].Value = "";
					break;
			}

			int i,n,l;
			int fullMarks = 0;

			string strActVal;
			string[] items;
			//満点
			for (i = 0; i < dataGridViewTITLE.Rows.Count; i++)
			{
				// Only rows whose title starts with 解答, 設問 or 記述 and have a non-empty score are
				// added to the total here.
				strActVal = dataGridViewTITLE.Rows[i].Cells[1].Value.ToString();
				if (strActVal.StartsWith("解答") || strActVal.StartsWith("設問") || strActVal.StartsWith("記述"))
				{
					if (dataGridViewTITLE.Rows[i].Cells[3].Value.ToString() != "" &&
						comboBox.SelectedItem.ToString() != "" && comboBox.SelectedItem.ToString().StartsWith("対象外") == false && comboBox.SelectedItem.ToString() != "正答判別無視")
					{
						if (int.TryParse(dataGridViewTITLE.Rows[i].Cells[3].Value.ToString(), out n))
						{
							fullMarks += System.Convert.ToInt32(dataGridViewTITLE.Rows[i].Cells[3].Value);
						}
						else
						{
							//「:」で区切る
							items = dataGridViewTITLE.Rows[i].Cells[3].Value.ToString().Split(':');
							for (l = 0;l < items.Length;l++)
							{
								if (int.TryParse(items[l], out n))
								{
									fullMarks += System.Convert.ToInt32(items[l]);
								}
							}
						}
					}
				}
			}
			this.labelFullMarks.Text = fullMarks.ToString();

		}


		/// <summary>
		/// Runs when a cell edit ends. It detaches the method combo, marks the grid as edited, and
		/// then updates the full-marks total for score edits or validates prerequisite numbers for
		/// column 5 edits.
		/// </summary>
		private void dataGridViewTITLE_CellEndEdit(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
		{
			if (dataGridViewComboBox != null)
			{
				// イベントの登録を解除しておく
				dataGridViewComboBox.SelectedIndexChanged -= new EventHandler(this.dataGridViewComboBox_SelectedIndexChanged);
				// Removing a new delegate instance works because delegates compare by target and
				// method. Without these removals the grid could hand out the same editing control
				// again with the handlers attached twice.
				dataGridViewComboBox.DropDownClosed -= new EventHandler(this.dataGridViewComboBox_DropDownClosed);
				dataGridViewComboBox = null;
			}
			EditFlag = true;

			// Score column: the total is recomputed with the same exclusions as CSV import, with
			// null guards for cells never filled in.
			if (dataGridViewTITLE.CurrentCell.ColumnIndex == 3)
			{
				//満点
				int i, n, l;
				int fullMarks = 0;
				string strActVal;
				string[] items;

				for (i = 0; i < dataGridViewTITLE.Rows.Count; i++)
				{
					strActVal = dataGridViewTITLE.Rows[i].Cells[1].Value.ToString();
					if (strActVal.Contains("番号") == false && strActVal.Contains("科目") == false && strActVal.Contains("年") == false && strActVal.Contains("クラス") == false &&
						dataGridViewTITLE.Rows[i].Cells[3].Value != null && dataGridViewTITLE.Rows[i].Cells[3].Value.ToString() != "" &&
						dataGridViewTITLE.Rows[i].Cells[4].Value != null && dataGridViewTITLE.Rows[i].Cells[4].Value.ToString().StartsWith("対象外") == false && dataGridViewTITLE.Rows[i].Cells[4].Value.ToString() != "正答判別無視")
					{
						if (int.TryParse(dataGridViewTITLE.Rows[i].Cells[3].Value.ToString(), out n))
						{
							fullMarks += System.Convert.ToInt32(dataGridViewTITLE.Rows[i].Cells[3].Value);
						}
						else
						{
							//「:」で区切る
							items = dataGridViewTITLE.Rows[i].Cells[3].Value.ToString().Split(':');
							for (l = 0;l < items.Length;l++)
							{
								if (int.TryParse(items[l], out n))
								{
									fullMarks += System.Convert.ToInt32(items[l]);
								}
							}
						}
					}
				}
				this.labelFullMarks.Text = fullMarks.ToString();
			}
			else if (dataGridViewTITLE.CurrentCell.ColumnIndex == 5)
			{
				// Prerequisite column: an empty value is allowed. A non-number, a number outside 1
				// to the row count, or the row's own number is cleared after a warning.
				if (dataGridViewTITLE.CurrentRow.Cells[5].Value == null)
				{
					return;
				}
				// 空だったら、チェックなし。
				if (string.IsNullOrEmpty(dataGridViewTITLE.CurrentRow.Cells[5].Value.ToString()))
				{
					return;
				}
				// 数字以外ならエラー
				int n;
				if (!int.TryParse(dataGridViewTITLE.CurrentRow.Cells[5].Value.ToString(), out n))
				{
					MessageBox.Show("前提設問Noには数字しか指定できません", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					dataGridViewTITLE.CurrentRow.Cells[5].Value = "";
					return;
				}
				// dataGridViewTITLE.Rows.CountでチェックすればOK!
				int max = dataGridViewTITLE.Rows.Count;
				if ((n < 1) || (n > max))
				{
					MessageBox.Show("前提設問Noの項目が存在しません", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					dataGridViewTITLE.CurrentRow.Cells[5].Value = "";
					return;
				}
				// 自分自分を入力していたらだめ
				if (n == (dataGridViewTITLE.CurrentRow.Index + 1))
				{
					// For example, row No 0003 (index 2) entering "3" would make the row its own
					// prerequisite and is rejected.
					MessageBox.Show("同じ設問を前提設問にはできません", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					dataGridViewTITLE.CurrentRow.Cells[5].Value = "";
					return;
				}
			}
		}

		private void dataGridViewTITLE_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
		{
			// Only the ScoringSystem column's combo is hooked. Other editing controls are left
			// alone.
			if (e.Control is DataGridViewComboBoxEditingControl && dataGridViewTITLE.CurrentCell.OwningColumn.Name == "ScoringSystem")
			{
				dataGridViewComboBox = (DataGridViewComboBoxEditingControl)e.Control;
				
				// イベントの登録
				dataGridViewComboBox.SelectedIndexChanged += new EventHandler(this.dataGridViewComboBox_SelectedIndexChanged);
				dataGridViewComboBox.DropDownClosed += new EventHandler(this.dataGridViewComboBox_DropDownClosed);
			}
		}

		/// <summary>
		/// Loads the pattern named in the combo from RootPath\&lt;sheet&gt;_&lt;pattern&gt;.ans
		/// into the grid after any discard confirmation. Each line must split into exactly seven
		/// fields on Common.CSVSeparator.
		/// </summary>
		private void comboBox採点_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (dataGridViewTITLE.Rows.Count > 0 && EditFlag == true)
			{
				if (System.Windows.Forms.MessageBox.Show("編集中の採点パターンがあります。\n閉じますか？。", "確認", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Cancel)
				{
					return;
				}
			}

			if (errForm != null)
				errForm.Close();

			EditFlag = false;

			// The grid is cleared before any check, so an empty name or a missing file leaves it
			// empty.
			dataGridViewTITLE.Rows.Clear();
			this.labelFileName.Text = "";
			if (comboBox採点.Text == "")
				return;

			if (dataGridView1.CurrentCell == null)
			{
				MessageBox.Show("帳票名を選択して下さい。", "確認", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				return;
			}

			string fileNameAfter;
			fileNameAfter = dataGridView1.CurrentRow?.Cells[1].Value?.ToString();

			// Uses the same path pattern as button6_Click, so a saved pattern reloads from the
			// same file.
			this.labelFileName.Text = Common.RootPath + "\\" + fileNameAfter + "_" + comboBox採点.Text + ".ans";

			//設定ファイル読み込み
			string[] dataLine;
			string[] items;
			dataLine = FileReader.Read(this.labelFileName.Text);
			// A missing or unreadable file leaves the grid empty with the path still shown.
			if (dataLine == null)
				return;

			int index;
			index = 1;
			int fullMarks=0;
			int n, l;
			foreach (string s in dataLine)
			{
				items = s.Split(Common.CSVSeparator);
				// A malformed line stops loading, and the rows read before it stay in the grid.
				if(items.Length!=7)
				{
					MessageBox.Show(this.labelFileName.Text + "\n" + s + "\nフォーマットが合っていません", "警告", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
				// Fields 0 to 5 map to title, answer, score, relatedQ, method and file. Method and
				// relatedQ are swapped into grid columns 4 and 5. For example, "Q1=3,5,,単答・単正答,,"
				// fills answer 3, score 5 and the method.
				dataGridViewTITLE.Rows.Add(new object[] { index.ToString("0000"), items[0], items[1], items[2], items[4], items[3], "正答画像", "画像編集", items[5] });


				//満点
				if (items[0].ToString().Contains("番号") == false && items[0].ToString().Contains("科目") == false && items[0].ToString().Contains("年") == false && items[0].ToString().Contains("クラス") == false &&
					items[4].ToString().StartsWith("対象外") == false && items[4].ToString() != "正答判別無視" && items[2].ToString() != "")
				{
					// Full marks use the saved score field with the same exclusions as CSV import.
					// The ':' pieces are summed when the field is not a single integer.
					if (int.TryParse(items[2].ToString(), out n))
					{
						fullMarks += System.Convert.ToInt32(items[2]);
					}
					else
					{
						//「:」で区切る
						string[] items1 = items[2].ToString().Split(':');
						for (l = 0;l < items1.Length;l++)
						{
							if (int.TryParse(items1[l], out n))
							{
								fullMarks += System.Convert.ToInt32(items1[l]);
							}
						}
					}
				}


				index++;
			}
			this.labelFullMarks.Text = fullMarks.ToString();
			return;
		}

		private void 正答配点登録_Activated(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Starts a new pattern for the selected sheet. After any discard confirmation it clears
		/// the grid, the path and the pattern name, then rebuilds the default rows.
		/// </summary>
		private void button4_Click(object sender, System.EventArgs e)
		{
			if (dataGridViewTITLE.Rows.Count > 0 && EditFlag == true)
			{
				if (System.Windows.Forms.MessageBox.Show("編集中の採点パターンがあります。\n閉じますか？。", "確認", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Cancel)
				{
					return;
				}
			}

			if (errForm != null)
				errForm.Close();

			EditFlag = false;

			//新規
			dataGridViewTITLE.Rows.Clear();
			labelFileName.Text = "";
			comboBox採点.Text = "";

			// A current cell in the sheet list is required here. Its column 1 supplies the sheet
			// name.
			string nameFile = dataGridView1[1, dataGridView1.CurrentCell.RowIndex].Value.ToString();
			InitDataGridTitle(nameFile);
		}

		/// <summary>
		/// Appends one row per TITLE line, OMR_&lt;sheet&gt;.ini first and then
		/// OCR_&lt;sheet&gt;.ini, and presets methods from each line's kind field. Rows are
		/// addressed as index-1, so the grid must be empty on entry, and all callers clear it
		/// first. The OMR/OCR split in DataSave assumes the OMR rows come first.
		/// </summary>
		private bool InitDataGridTitle(string reportName)
		{
			//OMR.ini
			string[] dataLine;
			dataLine = FileReader.Read(Common.RootPath + "\\" + "OMR_" + reportName + ".ini");
			// A missing OMR file returns false before any row is added.
			if (dataLine == null)
				return false;

			int index;

			index = 1;
			string[] items;
			foreach (string s in dataLine)
			{
				if (s.StartsWith("TITLE"))
				{
					items = s.Split(Common.CSVSeparator);
					// An OMR TITLE line must split into exactly three fields: the key, the title
					// and the kind.
					if (items.Length != 3)
					{
						MessageBox.Show(Common.RootPath + "\\OMR_" + reportName + ".ini\n" + s + "\nフォーマットが合っていません", "警告", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
						return false;
					}
					dataGridViewTITLE.Rows.Add(new object[] { index.ToString("0000"), items[1], "", "", "", "", "正答画像", "画像編集", "" });
					// Tests run in order, so a kind containing both 番号 and 年 becomes 対象外(番号). A
					// kind containing 科目 is also mapped to 対象外(番号).
					if (items[2].Contains("番号"))
					{
						dataGridViewTITLE.Rows[index - 1].Cells[4].Value = "対象外(番号)";
						dataGridViewTITLE.Rows[index - 1].Cells[2].Value = "*";
					}
					else if (items[2].Contains("年"))
					{
						dataGridViewTITLE.Rows[index - 1].Cells[4].Value = "対象外(学年)";
						dataGridViewTITLE.Rows[index - 1].Cells[2].Value = "*";
					}
					else if (items[2].Contains("クラス"))
					{
						dataGridViewTITLE.Rows[index - 1].Cells[4].Value = "対象外(クラス・所属)";
						dataGridViewTITLE.Rows[index - 1].Cells[2].Value = "*";
					}
					else if (items[2].Contains("科目"))
					{
						dataGridViewTITLE.Rows[index - 1].Cells[4].Value = "対象外(番号)";
						dataGridViewTITLE.Rows[index - 1].Cells[2].Value = "*";
					}
					else if (items[2].Contains("解答"))
					{
						dataGridViewTITLE.Rows[index - 1].Cells[4].Value = "正答判別無視";
					}

					index++;
				}
			}


			//OCR.ini
			dataLine = FileReader.Read(Common.RootPath + "\\" + "OCR_" + reportName + ".ini");
			// If the OCR part fails, the OMR rows already added stay in the grid while false is
			// returned.
			if (dataLine == null)
				return false;

			foreach (string s in dataLine)
			{
				if (s.StartsWith("TITLE"))
				{
					items = s.Split(Common.CSVSeparator);
					// An OCR TITLE line must split into exactly four fields, and the kind is at
					// [3].
					if (items.Length != 4)
					{
						MessageBox.Show(Common.RootPath + "\\OCR_" + reportName + ".ini\n" + s + "\nフォーマットが合っていません", "警告", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
						return false;
					}
					dataGridViewTITLE.Rows.Add(new object[] { index.ToString("0000"), items[1], "", "", "", "", "正答画像", "画像編集", "" });
					// OCR items whose kind starts with 解答 or 記述 default to 正答判別無視. All other OCR
					// items start with no method.
					if (items[3].StartsWith("解答") || items[3].StartsWith("記述"))
					{
						dataGridViewTITLE.Rows[index - 1].Cells[4].Value = "正答判別無視";
					}

					index++;
				}
			}
			return true;
		}

		/// <summary>
		/// Switches to the clicked sheet and rebuilds its pattern list. When the user cancels the
		/// discard, the previous row is reselected.
		/// </summary>
		private void dataGridView1_Click(object sender, System.EventArgs e)
		{
			int i = dataGridView1.CurrentRow.Index;

			//変更なし
			if (i == SelectDoc && comboBox採点.Items.Count > 0)
				return;

			// The skip test above lets a click on the same row pass only while the combo is empty.
			if (dataGridViewTITLE.Rows.Count > 0 && EditFlag == true)
			{
				if (System.Windows.Forms.MessageBox.Show("編集中の採点パターンがあります。\n閉じますか？。", "確認", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Cancel)
				{
					dataGridView1.CurrentCell = dataGridView1.Rows[SelectDoc].Cells[0];
					return;
				}
			}
			EditFlag = false;

			// Recorded only after the user has agreed, so a cancel can restore the old row.
			SelectDoc = i;

			dataGridViewTITLE.Rows.Clear();
			//コンボボックス作成
			InitCombo採点();

			// With fewer than two items there is no pattern to select, so the name and path are
			// blanked.
			if (comboBox採点.Items.Count < 2)
			{
				this.labelFileName.Text = "";
				comboBox採点.Text = "";
			}
			else
			{
				// Selects the first pattern, Items[1], by putting its text into both the label and
				// the combo.
				this.labelFileName.Text = comboBox採点.Items[1].ToString();
				comboBox採点.Text = comboBox採点.Items[1].ToString();
			}
		}

		/// <summary>
		/// Returns false when no sheet is selected. Otherwise CmbAnsList.InitCombo fills the combo
		/// for the sheet name in column 1.
		/// </summary>
		private bool InitCombo採点()
		{
			//帳票
			if (dataGridView1.CurrentCell == null)
				return false;

			string reportName = dataGridView1[1, dataGridView1.CurrentCell.RowIndex].Value.ToString();

			return (comboBox採点.InitCombo(reportName));
		}

		/// <summary>
		/// Deletes the pattern file whose path is shown in labelFileName. A read-only file is
		/// refused and the user must confirm.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			if (System.IO.File.Exists(labelFileName.Text))
			{
				FileAttributes Fa = File.GetAttributes(labelFileName.Text);
				if ((FileAttributes.ReadOnly == (Fa & FileAttributes.ReadOnly)))
				{
					MessageBox.Show(this.labelFileName.Text + "は読み取り専用のファイルになります。\n削除できません。", "警告", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
			}

			string saveFileName = this.labelFileName.Text;
			if (MessageBox.Show("削除しますか？", "確認", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1) == DialogResult.Yes)
			{
				if (errForm != null)
					errForm.Close();

				// The grid is cleared before the delete is attempted, so it is empty even if the
				// delete throws.
				dataGridViewTITLE.Rows.Clear();
				try
				{
					// File.Delete does not fail on a missing file, but an empty path throws
					// ArgumentException, which is shown by the catch below.
					System.IO.File.Delete(saveFileName);
					// A short pause and message pump before the pattern list is rebuilt.
					System.Threading.Thread.Sleep(20);
					System.Windows.Forms.Application.DoEvents();
					comboBox採点.Text = "";
					this.labelFileName.Text = "";
					InitCombo採点();
				}
				catch (Exception ex)
				{
					Common.MessageBoxEx(ex, "");
				}
			}
		}

		/// <summary>
		/// Save-as: the name typed in the combo must not match any listed pattern. The file is then
		/// written with the same naming as button6_Click. EditFlag is not changed here.
		/// </summary>
		private void button5_Click(object sender, System.EventArgs e)
		{
			//別名で保存
			if (comboBox採点.Text == "")
				return;

			for (int i = 0; i < comboBox採点.Items.Count; i++)
			{
				if (comboBox採点.Items[i].ToString() == comboBox採点.Text)
				{
					MessageBox.Show("既に存在しています。", "確認", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
			}

			string fileNameAfter;
			fileNameAfter = dataGridView1[1, dataGridView1.CurrentCell.RowIndex].Value.ToString();

			this.labelFileName.Text = Common.RootPath + "\\" + fileNameAfter + "_" + comboBox採点.Text + ".ans";
			DataSave(labelFileName.Text);

			InitCombo採点();
		}

		/// <summary>
		/// After the method dropdown closes, moves the current cell to whatever cell is under the
		/// mouse. This lets the click that closed the list also select a cell in another column.
		/// </summary>
		private void dataGridViewComboBox_DropDownClosed(object sender, System.EventArgs e)
		{
			System.Drawing.Point pt = dataGridViewTITLE.PointToClient(Cursor.Position);
			System.Windows.Forms.DataGridView.HitTestInfo hit = dataGridViewTITLE.HitTest(pt.X, pt.Y);

			// Points over headers or empty space are ignored.
			if (hit.Type != DataGridViewHitTestType.Cell)
				return;

			// Another method cell is not selected here, presumably to keep the list from reopening
			// on it.
			if (dataGridViewTITLE[hit.ColumnIndex, hit.RowIndex].OwningColumn.Name == "ScoringSystem")
				return;

			dataGridViewTITLE.CurrentCell = dataGridViewTITLE[hit.ColumnIndex, hit.RowIndex];

		}


		private void dataGridViewTITLE_CellContentClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
		{

		}

		private void openFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{

		}

		private void dataGridViewTITLE_CellValueChanged(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
		{
			// Header changes come with a row index of -1 and are not edits.
			if (e.RowIndex < 0)
				return;

			var cells = dataGridViewTITLE.Rows[e.RowIndex].Cells[e.ColumnIndex];

			EditFlag = true;
		}

		/// <summary>
		/// Wired to RowLeave. When the user leaves a row it recomputes the full-marks label over
		/// the whole grid and re-runs the prerequisite check from CellEndEdit on the current cell.
		/// </summary>
		private void dataGridViewTITLE_CellLeave(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
		{
			//満点
			int i, j, k;
			int fullMarks = 0;
			string strActVal;
			string[] items;

			for (i = 0; i < dataGridViewTITLE.Rows.Count; i++)
			{

				strActVal = dataGridViewTITLE.Rows[i].Cells[1].Value.ToString();
				if (strActVal.Contains("番号") == false && strActVal.Contains("科目") == false && strActVal.Contains("年") == false && strActVal.Contains("クラス") == false &&
					dataGridViewTITLE.Rows[i].Cells[3].Value != null && dataGridViewTITLE.Rows[i].Cells[3].Value.ToString() != "" &&
					dataGridViewTITLE.Rows[i].Cells[4].Value != null && dataGridViewTITLE.Rows[i].Cells[4].Value.ToString().StartsWith("対象外") == false && dataGridViewTITLE.Rows[i].Cells[4].Value.ToString() != "正答判別無視")
				{
					if (int.TryParse(dataGridViewTITLE.Rows[i].Cells[3].Value.ToString(), out j))
					{
						fullMarks += System.Convert.ToInt32(dataGridViewTITLE.Rows[i].Cells[3].Value);
					}
					else
					{
						//「:」で区切る
						items = dataGridViewTITLE.Rows[i].Cells[3].Value.ToString().Split(':');
						for (j = 0;j < items.Length;j++)
						{
							if (int.TryParse(items[j], out k))
							{
								fullMarks += System.Convert.ToInt32(items[j]);
							}
						}
					}
				}
			}
			this.labelFullMarks.Text = fullMarks.ToString();

			// Validates only when the current cell is in the prerequisite column. The rules match
			// CellEndEdit: empty passes, while a non-number, a number outside 1 to the row count,
			// or the row itself is cleared.
			if (dataGridViewTITLE.CurrentCell.ColumnIndex == 5)
			{
				if (dataGridViewTITLE.CurrentRow.Cells[5].Value == null)
				{
					return;
				}
				// 空だったら、チェックなし。
				if (string.IsNullOrEmpty(dataGridViewTITLE.CurrentRow.Cells[5].Value.ToString()))
				{
					return;
				}
				// 数字以外ならエラー

				if (!int.TryParse(dataGridViewTITLE.CurrentRow.Cells[5].Value.ToString(), out k))
				{
					MessageBox.Show("前提設問Noには数字しか指定できません", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					dataGridViewTITLE.CurrentRow.Cells[5].Value = "";
					return;
				}
				// dataGridViewTITLE.Rows.CountでチェックすればOK!
				int max = dataGridViewTITLE.Rows.Count;
				if ((k < 1) || (k > max))
				{
					MessageBox.Show("前提設問Noの項目が存在しません", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					dataGridViewTITLE.CurrentRow.Cells[5].Value = "";
					return;
				}
				// 自分自分を入力していたらだめ
				if (k == (dataGridViewTITLE.CurrentRow.Index + 1))
				{
					MessageBox.Show("同じ設問を前提設問にはできません", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					dataGridViewTITLE.CurrentRow.Cells[5].Value = "";
					return;
				}
			}
		}
		/// <summary>
		/// Copies the Excel template into a chosen folder as CM-101_out.xlsx. The template name
		/// comes from the CM-101 key in the [Excel] section of system.ini, or "CM-101.xlsx" by
		/// default.
		/// </summary>
		private void button_CreateExcel_Click(object sender, EventArgs e)
		{
			//CM-101.xlsxファイルの場所（ファイル名も含む）
			StringBuilder buf = new StringBuilder(1024);
			string iniFile = Path.Combine(Common.RootPath, "system.ini");
			// The template is looked up under RootPath.
			GetPrivateProfileString("Excel", "CM-101", "CM-101.xlsx", buf, (uint)buf.Capacity, iniFile);
			string srcFilePath;
			string destFilePath;
			string xlsFileName = buf.ToString();

			//CM-101.xlsxファイルの出力フォルダ選択
			FolderBrowserDialog fbd = new FolderBrowserDialog();
			fbd.SelectedPath = Common.RootPath;
			fbd.Description = "Excelファイルの出力先を選択してください。";
			fbd.ShowNewFolderButton = true;
			// Nothing is copied if the folder dialog is cancelled.
			if (fbd.ShowDialog() == DialogResult.OK)
			{
				//出力先フォルダ
				destFilePath = fbd.SelectedPath;

				// コピー元のファイルの場所（固定パス)
				srcFilePath = Path.Combine(Common.RootPath, xlsFileName);
				//コピー
				destFilePath = Path.Combine(destFilePath, "CM-101_out.xlsx");
				// File.Copy with two arguments does not overwrite, so an existing CM-101_out.xlsx
				// raises an IOException, which this handler does not catch.
				File.Copy(srcFilePath, destFilePath);
			}
		}
		/// <summary>
		/// Imports answer keys from Excel workbooks. Each sheet gets a table of default rows built
		/// from OMR_&lt;sheet&gt;.ini, and each selected workbook is matched to a sheet by its file
		/// name. The workbook then overlays its table, which is written as
		/// RootPath\&lt;workbook&gt;.ans. Finally, after an InputTestInfo dialog, it can create a
		/// work folder with a Read.omr file for each imported subject.
		/// </summary>
		private void button_ExcelImport_Click(object sender, EventArgs e)
		{
			// ExcelのANSを解読して、ANSファイルを作成する
			var sbuf = new StringBuilder();
			DataTable SubjectTable = new DataTable();
			DataTable csvTable = new DataTable();        // CSVファイル用のデータテーブル
			DataTable errTable = new DataTable();		// ExcelファイルのErrチェック用
			int i;
			// Holds the start row offset for each sheet, indexed like the sheet list.
			int[] cnt2 = new int[dataGridView1.Rows.Count];		//ダミー以降

			// エラー行列
			if(errForm != null)
				errForm.Close();

			// システムINIファイルから、教科情報を解読する
			if(!Load_SubjectInfo(SubjectTable, Path.Combine(Common.RootPath, "system.ini")))
			{
				return;
			}

			// 採点データ初期化
			if(dataGridViewTITLE.Rows.Count > 0 && DialogResult.Cancel == System.Windows.Forms.MessageBox.Show("編集中の採点パターンがあります。\n閉じますか？。", "確認",
				System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question))
			{
				// Unlike the other discard prompts, this one is shown whenever the grid has rows,
				// edited or not.
				return;
			}

			// The progress window belongs to this form, so it stays in front of it.
			frmm = new 動作中(); frmm.Owner = this;
			csvTable.Columns.Add(new DataColumn("ファイル", typeof(string)));
			csvTable.Columns.Add(new DataColumn("科目名", typeof(string)));
			csvTable.Columns.Add(new DataColumn("科目コード", typeof(int)));
			csvTable.Columns.Add(new DataColumn("帳票名", typeof(string)));
			csvTable.Columns.Add(new DataColumn("教科", typeof(string)));
			csvTable.Clear();
			errTable.Columns.Add(new DataColumn("ファイル", typeof(string)));
			errTable.Columns.Add(new DataColumn("項目", typeof(string)));
			errTable.Columns.Add(new DataColumn("エラーの内容", typeof(string)));
			errTable.Clear();

			DataSet dsXls = new DataSet();

			// 採点表をリセット
			dataGridViewTITLE.Rows.Clear();
			comboBox採点.Text = "";
			labelFileName.Text = "";
			InitCombo採点();

			// 帳票ごとにDataTableを作成
			for(i = 0; i < dataGridView1.Rows.Count; i++)
			{
				string prfNam = dataGridView1[1, i].Value.ToString();
				// Each table is named after its sheet. DataSet table names must be unique, so a
				// sheet name listed twice would throw here.
				dsXls.Tables.Add(prfNam);

				// OMR.ini のDATAをそのまま表形式にして外部CSVのデータ型とする	※これによりCSV取込み処理は完全外部化される
				string[] iniStr = FileReader.Read(Common.RootPath + "\\" + "OMR_" + prfNam + ".ini");
				// A missing OMR_<sheet>.ini ends the whole import before any file is chosen.
				if(iniStr == null)
				{
					string msg = "帳票" + prfNam + "の設定ファイルが見つかりません。";
					MessageBox.Show(msg);
					return;
				}

				// テーブル項目定義
				dsXls.Tables[i].Columns.Add(new DataColumn("項目", typeof(string)));
				dsXls.Tables[i].Columns.Add(new DataColumn("正解", typeof(string)));
				dsXls.Tables[i].Columns.Add(new DataColumn("配点", typeof(string)));
				dsXls.Tables[i].Columns.Add(new DataColumn("前提設問No", typeof(string)));
				dsXls.Tables[i].Columns.Add(new DataColumn("採点方式", typeof(string)));
				dsXls.Tables[i].Clear();

				int cnt=0;		//項目数
				int cnt_dmy=0;	//ダミー行数
				foreach(string wkStr in iniStr)
				{
					// TITLE から始まる列を設定
					if(wkStr.StartsWith("TITLE"))
					{
						// CSVフォーマットチェック
						string[] csvItem = wkStr.Split(Common.CSVSeparator);
						// The same three-field TITLE format that InitDataGridTitle requires.
						if(csvItem.Length != 3)
						{
							MessageBox.Show(Common.RootPath + "\\OMR_" + prfNam + ".ini\n" + wkStr + "\nフォーマットが合っていません", "警告", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
							return;
						}

						// 各データーの差配点等はデフォルトの値
						DataRow NewRow = dsXls.Tables[i].NewRow();
						// Every default row starts with answer "*", an empty score and no
						// prerequisite.
						NewRow["項目"]     = csvItem[1];
						NewRow["正解"]     = "*";
						NewRow["配点"]     = "";
						NewRow["前提設問No"] = "";
						// Kinds are matched by prefix here, not by containment as in
						// InitDataGridTitle, and a kind starting with コード is also mapped to
						// クラス・所属.
						if(csvItem[2].StartsWith("番号"))
						{
							NewRow["採点方式"] = "対象外(番号)";
						}
						else if(csvItem[2].StartsWith("年"))
						{
							NewRow["採点方式"] = "対象外(学年)";
						}
						else if(csvItem[2].StartsWith("クラス"))
						{
							NewRow["採点方式"] = "対象外(クラス・所属)";
						}
						else if(csvItem[2].StartsWith("コード"))
						{
							NewRow["採点方式"] = "対象外(クラス・所属)";
						}
						else
						{
							// Any other kind is an answer item that defaults to 正答判別無視 with an
							// empty answer.
							NewRow["採点方式"] = "正答判別無視";
							NewRow["正解"] = "";
							if (cnt_dmy == 0)
							{
								// cnt2 holds, per sheet, the position of the first row defaulted to
								// 正答判別無視: the start row for that sheet's workbooks.
								cnt2[i] = cnt;
								cnt_dmy = 1;
							}
						}
						dsXls.Tables[i].Rows.Add(NewRow);
						cnt++;
					}
				}
			}

			// The defaults that each workbook starts from.
			dsXls.AcceptChanges();

			// ファイルの選択
			openFileDialog1.FileName = "";
			openFileDialog1.Filter = "Excelブック(*.xlsx)|*.xlsx|Excel2000-2003ブック(*.xls)|*.xls|全てのファイル(*.*)|*.*";
			// Several workbooks can be imported at once. The flag stays set on the shared dialog
			// afterwards.
			openFileDialog1.Multiselect = true;
			if(openFileDialog1.ShowDialog() != DialogResult.OK)
				return;

			string[] FileNm = openFileDialog1.FileNames;

			/*
				処理は時間がかかるので動作中を表示
			*/
			foreach(Control ctl in this.Controls)
			{
				// Disables every top-level control while the import runs, and enables them again
				// on both exit paths below.
				ctl.Enabled = false;
			}
			frmm.StartPosition = FormStartPosition.CenterParent;
			frmm.Show();
			frmm.label1.Text = string.Format("Excel取込み中です。{0}/{1}", 0, openFileDialog1.FileNames.Length);

			// Excelを起動
			Microsoft.Office.Interop.Excel.Application xls = null;
			// One hidden Excel instance serves all the workbooks and is quit at the end.
			xls = new Microsoft.Office.Interop.Excel.Application();
			xls.Visible = false;

			for(i = 0; i < openFileDialog1.FileNames.Length; i++)
			{
				// 対応する帳票かを調べる
				int j;
				for(j = 0; j < dataGridView1.Rows.Count; j++)
				{
					// The first listed sheet whose name occurs anywhere in the file name wins. For
					// example, with sheets "A1" then "A12", the file "A12_x.xlsx" is taken as
					// "A1".
					if(Path.GetFileName(FileNm[i]).Contains(dataGridView1[1, j].Value.ToString()))
						break;
				}
				if(j == dataGridView1.Rows.Count)
				{
					// 帳票が見つからないファイルだったらエラー
					var NewRow = errTable.NewRow();
					NewRow["ファイル"] = Path.GetFileName(FileNm[i]);
					NewRow["項目"] = "ファイル名";
					NewRow["エラーの内容"] = "Excelブックのファイル名に帳票名が含まれていません。";
					errTable.Rows.Add(NewRow);
					continue;
				}

				// 当該エクセルデータをANSファイルに変換する
				int SubjCode = 0;
				// The sheet's table goes back to its defaults and is filled in place, so rows a
				// workbook does not set keep the defaults, not an earlier workbook's values.
				dsXls.Tables[j].RejectChanges();
				// On failure (missing columns, an out-of-range 連番 or no subject code) the file is
				// listed as malformed and skipped.
				if(!ExceltoANSFile(FileNm[i], xls, dsXls.Tables[j], cnt2[j], ref SubjCode))
				{
					//"ファイルのフォーマットに誤りがあります。"
					var NewRow = errTable.NewRow();
					NewRow["ファイル"] = Path.GetFileName(FileNm[i]);
					NewRow["項目"] = "フォーマット";
					NewRow["エラーの内容"] = "ファイルのフォーマットに誤りがあります。";
					errTable.Rows.Add(NewRow);
					continue;
				}

				// 科目コードより　科目名・教科情報を採取する
				string SubjName="";
				string Genre = "";

				// The subject code read from the workbook must exist in the system.ini subject
				// list.
				if(!GetSubjectName(SubjCode, SubjectTable, ref SubjName, ref Genre))
				{
					// ファイルのフォーマットに誤りがあります。"
					var NewRow = errTable.NewRow();
					NewRow["ファイル"] = Path.GetFileName(FileNm[i]);
					NewRow["項目"] = "科目コード";
					NewRow["エラーの内容"] = "科目コードが存在しません。"; ;
					errTable.Rows.Add(NewRow);
					continue;
				}

				// ANSファイルを作成する
				sbuf.Clear();
				// ｃｓｖTableデータをANS用文字に整形する
				for(int k = 0; k < dsXls.Tables[j].Rows.Count; k++)
				{
					// Same line layout as DataSave: item=answer,score,prerequisite,method,
					// followed by an empty file field and a trailing comma.
					sbuf.Append(dsXls.Tables[j].Rows[k]["項目"].ToString()).Append("=");
					sbuf.Append(dsXls.Tables[j].Rows[k]["正解"].ToString()).Append(",");
					sbuf.Append(dsXls.Tables[j].Rows[k]["配点"].ToString()).Append(",");
					sbuf.Append(dsXls.Tables[j].Rows[k]["前提設問No"].ToString()).Append(",");
					sbuf.Append(dsXls.Tables[j].Rows[k]["採点方式"].ToString()).AppendLine(",,");
				}

				// 保存パス
				string outFile = Path.GetFileName(FileNm[i]);
				// Example: RootPath\foo_bar.xlsx is written as RootPath\foo_bar.ans. An existing
				// file is passed to FileReader.Write as is.
				outFile = Path.ChangeExtension(outFile, "ans");
				outFile = Path.Combine(Common.RootPath, outFile);
				// A write failure abandons the remaining files after the UI is restored, and the
				// files already written stay.
				if(!FileReader.Write(outFile, sbuf.ToString()))
				{
					// 書き込みエラー
					xls.Quit();
					frmm.Hide();
					foreach(Control ctl in this.Controls)
					{
						ctl.Enabled = true;
					}
					return;
				}
				// The counter shows the position of the file just finished.
				frmm.label1.Text = string.Format("Excel取込み中です。{0}/{1}", i+1, openFileDialog1.FileNames.Length);
				frmm.label1.Update();

				DataRow newrow = csvTable.NewRow();
				newrow["ファイル"] = Path.GetFileName(FileNm[i]);
				newrow["科目名"] = SubjName;
				newrow["科目コード"] = SubjCode;
				newrow["帳票名"] = dataGridView1[1, j].Value.ToString();
				newrow["教科"] = Genre;

				csvTable.Rows.Add(newrow);
			}
			xls.Quit();
			frmm.Hide();
			foreach(Control ctl in this.Controls)
			{
				ctl.Enabled = true;
			}

			// コンボボックス作成
			InitCombo採点();

			if(comboBox採点.Items.Count < 2)
			{
				this.labelFileName.Text = "";
				comboBox採点.Text = "";
			}
			else
			{
				this.labelFileName.Text     = comboBox採点.Items[1].ToString();
				comboBox採点.Text = comboBox採点.Items[1].ToString();
			}

			//　エラーはエクセルの取込みエラー
			string ss = string.Format("{0}個のファイルを取込みました。", i - errTable.Rows.Count);
			if(errTable.Rows.Count > 0)
			{
				ss += "\r\n\r\n以下のファイルはエラーのため取込めませんでした。\r\n\r\n";
				for(i = 0; i < errTable.Rows.Count; i++)
				{
					ss += errTable.Rows[i]["ファイル"]?.ToString();
					ss += " ";
					ss += errTable.Rows[i]["エラーの内容"]?.ToString();
					ss += "\r\n";
				}
			}
			System.Windows.Forms.MessageBox.Show(ss, "取込み終了");

			// Without a successful import there is nothing to create work data for.
			if(csvTable.Rows.Count == 0)
			{
				// ０個なら、業務データを作らない
				return;
			}

			// 対応するファイルがあれば、テスト情報登録ウィンドウでＯＫなら業務ファイルを作る
			InputTestInfo dlg = new InputTestInfo();
			if(dlg.ShowDialog(this) == DialogResult.OK)
			{
				// 各変数を取得する
				string strTestName = dlg.TestName;
				string strSchool  = dlg.SchoolName;
				string strCreator = dlg.CreatorName;
				// One work folder per imported workbook.
				for(i = 0; i < csvTable.Rows.Count; i++)
				{
					// テスト名ディレクトリを作る
					string strPath;
					try
					{
						// The path is RootPath\<FourDigitYear>\WorkOMR\<test>\<school>\<subject>.
						// Path.ChangeExtension with null removes anything after the last dot of
						// the subject name.
						strPath = Path.Combine(Path.Combine(Path.Combine(Common.RootPath, Common.FourDigitYear + "\\WorkOMR"), strTestName, strSchool), Path.ChangeExtension(Path.GetFileName(csvTable.Rows[i]["科目名"].ToString()), null));
						// An existing folder is treated as an already registered test and subject,
						// and that subject is skipped.
						if(Directory.Exists(strPath))
						{
							// エラー、思わぬことで、登録する、システム設定のフォルダパスがちがったかも！と
							System.Windows.Forms.MessageBox.Show("テストと科目がすでに登録されています。", "警告", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
							continue;
						}
						// A failure while creating a folder stops creation for all remaining
						// subjects.
						Directory.CreateDirectory(strPath);
					}
					catch(Exception ex)
					{
						Common.MessageBoxEx(ex, "");
						return;
					}

					// テンプレートファイルを保存する
					StreamWriter wr = null;
					try
					{
						// Overwrites Read.omr. Encoding.UTF8 writes a byte order mark.
						wr = new StreamWriter(Path.Combine(strPath, "Read.omr"), false, Encoding.UTF8);
						string iniFile;
						iniFile = Common.RootPath + "\\" + "OMR_" + csvTable.Rows[i]["帳票名"]?.ToString() + ".ini";
						// Reads the OMRCFG value from the section named after the sheet, giving ""
						// when it is absent. sbuf is reused, and its current capacity limits the
						// length of the value.
						GetPrivateProfileString(csvTable.Rows[i]["帳票名"].ToString(), "OMRCFG", null, sbuf, (uint)sbuf.Capacity, iniFile);
						string flgDocName = sbuf.ToString();
						GetPrivateProfileString(csvTable.Rows[i]["帳票名"].ToString(), "シート設定", null, sbuf, (uint)sbuf.Capacity, iniFile);
						int singleSide = 0;
						// Only the exact value 片面 gives 0. Any other value, or a missing value,
						// gives 1.
						if(sbuf.ToString() == "片面")
						{
							singleSide = 0;
						}
						else
						{
							singleSide = 1;
						}
						// Read.omr holds one line: sheet, subject group, subject name, OMRCFG
						// value, creator, date, side flag, answer file name, an empty field and
						// the subject code. The date is written in Japanese, whose long form has
						// no comma in any locale.
						string sLine = csvTable.Rows[i]["帳票名"].ToString() + ","
								   + csvTable.Rows[i]["教科"].ToString() + ","
								   + csvTable.Rows[i]["科目名"].ToString() + ","
								   + flgDocName + ","
								   + strCreator + ","
								   + DateTime.Now.ToString("D", System.Globalization.CultureInfo.GetCultureInfo("ja-JP")) + ","
								   + singleSide.ToString() + ","
								   + Path.ChangeExtension(csvTable.Rows[i]["ファイル"].ToString(), "ans") + ","
								   + "," + csvTable.Rows[i]["科目コード"].ToString();

						wr.WriteLine(sLine);
					}
					catch(Exception ex)
					{
						// A failure while writing shows the exception and moves on to the next
						// subject.
						Common.MessageBoxEx(ex, "");
						continue;
					}

					wr.Close();
				}
				System.Windows.Forms.MessageBox.Show("業務データ作成終了。", "Checkmates");
			}
			else
			{
				System.Windows.Forms.MessageBox.Show("業務データの作成をキャンセルしました。", "Checkmates");
			}
		}

		// ExcelのデータをANSファイルに変換する
		private bool ExceltoANSFile(string ExcelFile, Microsoft.Office.Interop.Excel.Application Xls, DataTable ANSData, int Start, ref int SubjCode)
		{
			// Opens the first worksheet and locates the needed columns from the header names in
			// row 1. It then copies data rows into ANSData, addressed by each row's 連番. The
			// subject code is the first integer found in the 科目 column, and 0 means failure.
			int i, j;
			int Daimon = 0;     // Excelデータの列目
			int Item = 0;     // Excelデータの列目
			int Ans = 0; // Excelデータの列目
			int Score = 0;   // Excelデータの列目
			int PreSet = 0;    // Excelデータの列目
			int Serial = 0;    // Excelデータの列目
			int Subject = 0;    // Excelデータの列目
			int Typ = 0;    // Excelデータの列目

			SubjCode = 0;

			// 読み込むExcelファイルを開く 
			Microsoft.Office.Interop.Excel.Workbook workBook = Xls.Workbooks.Open	// excelのワークブックオープン
			(ExcelFile, Type.Missing, Type.Missing, Type.Missing,
				Type.Missing, Type.Missing, Type.Missing,
				Type.Missing, Type.Missing, Type.Missing,
				Type.Missing, Type.Missing, Type.Missing,
				Type.Missing, Type.Missing);

			// Only the first worksheet of the workbook is read.
			dynamic workSheet = workBook.Sheets[1];
			workSheet.Select();         // 1枚目のデータシートを選択
			// Only header columns 1 to 25 are scanned. If a header name appears twice, the
			// rightmost column wins.
			for(i = 1; i < 26; i++)
			{
				switch(workSheet.Cells[1, i].Text as string)
				{
					case "大問番号":
					case "大問":
						Daimon = i;
						break;
					case "解答欄":
					case "解答":
					case "項目名":
						Item = i;
						break;
					case "正答":
					case "正解":
						Ans = i;
						break;
					case "配点":
					case "得点":
						Score = i;
						break;
					case "前提設問No":
					case "前提設問No.":
						PreSet = i;
						break;
					case "連番":
						Serial = i;
						break;

					case "科目":
						Subject = i;
						break;

					case "採点方式":
					case "採点方法":
					case "採点パターン":
					case "採点ﾊﾟﾀｰﾝ":
						Typ = i;
						break;

					default:
						break;
				}
			}

			// 必要な列がそろっているかを調べる
			if(Subject == 0 || Daimon == 0 || Item == 0 || Ans == 0 || Score == 0 || PreSet == 0 || Serial == 0 || Typ == 0)
			{
				// 必要な列タイトルがない
				return false;
			}

			// Row 1 is the header, so table row k lines up with Excel row k+2. Starting at Start+2
			// skips the leading default rows. For example, Start 3 with 10 table rows reads Excel
			// rows 5 to 11.
			for(i = Start + 2; i < (ANSData.Rows.Count + 2); i++)
			{
				string itemText = workSheet.Cells[i, Item].Text;
				string ansText = workSheet.Cells[i, Ans].Text;
				string scoreText = workSheet.Cells[i, Score].Text;
				string preSetText = workSheet.Cells[i, PreSet].Text;
				string serialText = workSheet.Cells[i, Serial].Text;
				string typText = workSheet.Cells[i, Typ].Text;

				// 科目コードは最初に読めた値を使う
				if(SubjCode == 0)
				{
					string subjText = workSheet.Cells[i, Subject].Text;
					int code;
					if(int.TryParse(subjText, out code))
					{
						SubjCode = code;
					}
				}

				// An empty 連番 cell ends the data, even if rows remain.
				if(serialText == "")
				{
					break;
				}
				if(!int.TryParse(serialText, out j))
				{
					// A non-numeric 連番 also skips the following row, because the loop's own
					// increment follows.
					i++;
				}
				else if(j < 1 || j > ANSData.Rows.Count)
				{
					// A 連番 outside the sheet's rows: the book does not fit the sheet and is reported
					// as malformed.
					SubjCode = 0;
					break;
				}
				else if(itemText != "")
				{
					// 連番 is a 1-based index into the sheet's default rows, between 1 and the row
					// count. A row with an empty item name keeps the default values.
					ANSData.Rows[int.Parse(serialText)-1]["正解"] = ansText;
					ANSData.Rows[int.Parse(serialText)-1]["配点"] = scoreText;
					ANSData.Rows[int.Parse(serialText)-1]["採点方式"] = typText;
					ANSData.Rows[int.Parse(serialText)-1]["前提設問No"] = preSetText;
				}
			}

			// The sheet and workbook COM references are released before all workbooks are closed,
			// ready for the next file.
			Checkmates.Output.Excel.ExcelControl.ReleaseComObject(workSheet);
			Checkmates.Output.Excel.ExcelControl.ReleaseComObject(workBook);
			Xls.Workbooks.Close();
			// Without a readable subject code the workbook is reported as malformed, even if rows
			// were copied.
			if(SubjCode == 0)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// フォーム　[ひょうじデータ]　の　科目情報　を　システムINIから取得する。
		/// </summary>
		/// <param name="SbjTable">格納先のデータテーブル</param>
		/// <param name="IniFile">読み込先iniファイル</param>
		/// <returns></returns>
		private bool Load_SubjectInfo(DataTable SbjTable, string IniFile)
		{
			// With a capacity of 1024, each subject entry is read with up to 1023 characters.
			StringBuilder buf = new StringBuilder(1024);

			SbjTable.Columns.Add(new DataColumn("科目コード", typeof(int)));
			SbjTable.Columns.Add(new DataColumn("科目名", typeof(string)));
			SbjTable.Columns.Add(new DataColumn("教科", typeof(string)));
			SbjTable.Columns.Add(new DataColumn("帳票名", typeof(string)));
			SbjTable.Clear();

			// 科目数を取得する
			uint uVal = GetPrivateProfileInt("科目", "科目数", 0, IniFile);
			// A missing, zero or non-numeric 科目数 counts as no subjects.
			if(uVal == 0)
			{
				System.Windows.Forms.MessageBox.Show(IniFile + "に科目の情報がありません。\n設定を確認して下さい。", "警告", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				return false;
			}

			int i;
			// Subject keys are "1" to "N" in the [科目] section. Each entry needs at least four
			// comma-separated fields with an integer code first, or int.Parse or the indexing
			// throws.
			for(i = 0; i < (int)uVal; i++)
			{
				GetPrivateProfileString("科目", string.Format("{0}", i + 1), "", buf, (uint)buf.Capacity, IniFile);
				if(buf.Length == 0)
					break;

				string[] item = buf.ToString().Split(',');
				DataRow NewRow = SbjTable.NewRow();
				NewRow["科目コード"] = int.Parse(item[0]);
				NewRow["科目名"] = item[1];
				NewRow["教科"] = item[2];
				NewRow["帳票名"] = item[3];
				SbjTable.Rows.Add(NewRow);
			}

			// An empty key before N stops the loop early. For example, 科目数=3 with key 3 missing
			// leaves i at 2, so the table is cleared and false is returned.
			if(i < (int)uVal)
			{
				System.Windows.Forms.MessageBox.Show(IniFile + "の科目情報に誤りがあります。\n設定を確認して下さい。", "警告", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				SbjTable.Clear();
				return false;
			}
			return true;
		}

		// 科目コードから科目名を取得する
		private bool GetSubjectName(int SubjCode, DataTable SubjTable, ref string SubjName, ref string Genre)
		{
			int i;
			// Linear search in which the first row with the code wins. When no row matches, false
			// is returned and the ref arguments keep their values.
			for(i = 0; i < SubjTable.Rows.Count; i++)
			{
				if(int.Parse(SubjTable.Rows[i]["科目コード"].ToString()) == SubjCode)
				{
					SubjName = SubjTable.Rows[i]["科目名"].ToString();
					Genre = SubjTable.Rows[i]["教科"].ToString();
					break;
				}
			}
			if(i == SubjTable.Rows.Count)
				return false;

			return true;
		}
	}
}
