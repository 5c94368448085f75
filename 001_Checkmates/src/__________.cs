/*
 * Sets up a Windows Forms screen whose drawing area renders frame data held in a RecObjIterator.
 * On load, the OMR combo box is filled from the DATA section of OMR.ini and the input controls get
 * default values. Each repaint reads the zoom value from comboBox1, draws the outer frame for the
 * selected H6 or H5 layout, and then draws the stored frames with fixed colored pens.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;


namespace Checkmates
{
    public partial class 帳票定義処理 : Form
    {
        //親子関係の設定
        public static long OyaNumber = -1;              //親の登録IDを保管する変数
        /// <summary>
        /// Static, so this counter and the next are shared by every instance of the form rather
        /// than reset per window.
        /// </summary>
        public static long SeqOyaNumber = 0;            //親番号を生成するための変数
        public static long SeqPreNumber = 20000;        //親番号を生成するための変数

        private RecObjIterator recIter = new RecObjIterator();  //枠データ
        private long RecCnt = -1;                       //選択中の枠(-1=なし)
        private Point OldPoint;
        private Point CurrPoint;
        private Point SelPoint;
        private ArrayList selData = new ArrayList();
        private int FirstSelect = 0;
        private int shinki = 0;                         //1=新規帳票の登録直後
        private long g_Oya;
        private long g_RecCnt;
        private int gXsize;
        private int gYsize;
        private Pen Blue = new Pen(Color.Blue, 1);
        private Pen Red = new Pen(Color.Red, 1);
        private Pen Green = new Pen(Color.Green, 1);
        private Pen Magenta = new Pen(Color.Magenta, 1);
        private Pen Orange = new Pen(Color.Orange, 1);  //整査枠(描画しない)
        private ArrayList BlockDataOCR;
        private ArrayList BoxDataOCR;
        private ArrayList BoxDataSEISA;
        private ArrayList BoxOMR_Title;
        private ArrayList BlockData;
        private ArrayList BoxOCR_Title;
        private ArrayList BoxOCR_Type;

        public 帳票定義処理()
        {
            InitializeComponent();
            // The iterator gets a back-reference to this form in the constructor, before Load or
            // any Paint can use it.
            recIter.Main = this;
        }

        private void 帳票定義処理_Load(object sender, EventArgs e)
        {
            ArrayList StringList = Common.GetStringDataList(Path.Combine(Common.RootPath, "OMR.ini"), "DATA");
            // Clearing first keeps the list from holding duplicate entries if Load runs again.
            comboBoxOMR.Items.Clear();
            for (int i = 0; i < StringList.Count; i++)
            {
                comboBoxOMR.Items.Add(StringList[i]);
            }
            // Default zoom value, which pictureBox1_Paint parses as an integer on every repaint.
            comboBox1.Text = "50";

            textBoxX.Text = "60";
            textBoxY.Text = "33";
            textBoxKando.Text = "4";
            OFFX.Text = "0";
            OFFY.Text = "0";
            OCR_X.Text = "50";
            OCR_Y.Text = "50";
            textBoxWaku1.Text = "1";
            textBoxWaku3.Text = "1";
            radioButton6H.Checked = true;
            radioButton3.Checked = true;
            radioButtonOMR.Checked = true;
            radioButton右から左.Checked = true;
            radioButton上から下.Checked = true;
            radioButton片面.Checked = true;
            radioButton表.Checked = true;
            textBox横間隔.Text = "1";
            textBox縦間隔.Text = "2";
            // Running the checkbox handler directly makes the dependent controls match the
            // checkbox's initial state without a user click.
            checkBoxEDIT_CheckedChanged(sender, e);
        }

        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            recIter.拡大率 = int.Parse(comboBox1.Text);
            // The 6H radio button is checked in Load, so Common.H6 is used until the user picks
            // the other layout.
            recIter.Waku(e.Graphics, radioButton6H.Checked ? Common.H6 : Common.H5);
            recIter.Draw(e.Graphics, Red, Blue, Green, Blue, Orange, Magenta);
        }
    }
}
