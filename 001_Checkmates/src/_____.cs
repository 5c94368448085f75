/*
 * Reads one score workbook per ticked row of dataGridView2 into a results grid, then ranks the
 * totals and scores each one against the group's mean and spread. Each workbook is opened in its
 * own hidden Excel instance. The name and five section sums are read from the first sheet, and the
 * instance is closed and released before the next workbook. Totals are collected in 合計点 and in the
 * sortable string list s1. Ranks come from s1, and the mean, standard deviation and deviation
 * values come from both, after every workbook has been read.
 */
using System;
using System.Windows.Forms;

namespace Checkmates
{
    public partial class 総合成績表 : Form
    {
        // Filled per workbook by button2_Click; only 合計点 is read back.
        Double[] 最高得点, 最低得点, 平均点, 合計点;
        int[] 順位, 受験者数;

        public 総合成績表()
        {
            InitializeComponent();
        }

        // The square, for the sum of squared deviations.
        static Double sqr(Double x)
        {
            return x * x;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            //集計開始前に初期化しておく
            System.Collections.ArrayList s1 = new System.Collections.ArrayList();
            // Excel references are declared outside the loop so each one can be released and
            // nulled at the end of its own iteration.
            dynamic wb = null, ws = null, xlApp = null;
            // Both grids stay disabled until the method ends, while the DoEvents calls below let
            // the form keep repainting.
            dataGridView1.Enabled = false;
            dataGridView2.Enabled = false;

            // Sized by dataGridView2's row count, which bounds the number of checked workbooks and
            // therefore every dataGridView1 row index used below.
            最高得点 = new Double[dataGridView2.Rows.Count];
            最低得点 = new Double[dataGridView2.Rows.Count];
            平均点 = new Double[dataGridView2.Rows.Count];
            合計点 = new Double[dataGridView2.Rows.Count];
            順位 = new int[dataGridView2.Rows.Count];
            受験者数 = new int[dataGridView2.Rows.Count];

            // Progress form shown for the whole run and closed on the last line.
            動作中 fm = new 動作中();
            fm.Owner = this.MdiParent;
            fm.label1.Text = "集計中です。";
            fm.Show();

            s1.Clear();

            for (int l1 = 0; l1 < dataGridView2.Rows.Count; l1++)
            {
                最高得点[l1] = -9999;
                最低得点[l1] = 9999;
                平均点[l1] = 0;
                合計点[l1] = 0;
                順位[l1] = 0;
                受験者数[l1] = 0;
            }

            string t名称1 = "", t送名 = "";
            Double t1m = 0, t2m = 0, t3m = 0, t4m = 0, t5m = 0, t送個人得点o = -99999, t送個人得点u = 99999, t送総合得点 = 0, p1 = 0;
            int t送行数 = 1, t行番号 = 0;

            dataGridView1.Rows.Clear();
            for (int l1 = 0; l1 < dataGridView2.Rows.Count; l1++)
            {
                // Column 0 holds the tick-box state and column 2 the workbook path.
                if (dataGridView2[0, l1].Value.ToString() == "True")
                {
                    Application.DoEvents();
                    t名称1 = dataGridView2[2, l1].Value.ToString();
                    // A fresh Excel instance is started for every workbook and quit at the end of
                    // the same iteration.
                    xlApp = new Microsoft.Office.Interop.Excel.Application();
                    xlApp.WindowState = FormWindowState.Minimized;
                    wb = xlApp.Workbooks;
                    xlApp.Visible = false;
                    xlApp.DisplayAlerts = false;
                    ws = wb.Open(t名称1);
                    t送名 = "";
                    if (ws.Sheets(t送行数).Range("C4").Value != null)
                    {
                        t送名 = ws.Sheets(t送行数).Range("C4").Value.ToString();
                    }

                    // Each of the five loops sums one sheet row, starting at column B and moving
                    // right until the first null or empty cell; the rows are 20, 27, 34, 41 and
                    // 48. For example, cells 8, 7, 9 followed by a blank give 24. A non-numeric
                    // cell makes double.Parse throw.
                    t1m = 0;
                    int t列 = 2;
                    while (ws.Sheets(t送行数).Cells[20, t列].Value != null && ws.Sheets(t送行数).Cells[20, t列].Value.ToString() != "")
                    {
                        t1m = t1m + double.Parse(ws.Sheets(t送行数).Cells[20, t列].Value.ToString());
                        t列++;
                        Application.DoEvents();
                    }
                    t2m = 0;
                    t列 = 2;
                    while (ws.Sheets(t送行数).Cells[27, t列].Value != null && ws.Sheets(t送行数).Cells[27, t列].Value.ToString() != "")
                    {
                        t2m = t2m + double.Parse(ws.Sheets(t送行数).Cells[27, t列].Value.ToString());
                        t列++;
                        Application.DoEvents();
                    }
                    t3m = 0;
                    t列 = 2;
                    while (ws.Sheets(t送行数).Cells[34, t列].Value != null && ws.Sheets(t送行数).Cells[34, t列].Value.ToString() != "")
                    {
                        t3m = t3m + double.Parse(ws.Sheets(t送行数).Cells[34, t列].Value.ToString());
                        t列++;
                        Application.DoEvents();
                    }
                    t4m = 0;
                    t列 = 2;
                    while (ws.Sheets(t送行数).Cells[41, t列].Value != null && ws.Sheets(t送行数).Cells[41, t列].Value.ToString() != "")
                    {
                        t4m = t4m + double.Parse(ws.Sheets(t送行数).Cells[41, t列].Value.ToString());
                        t列++;
                        Application.DoEvents();
                    }
                    t5m = 0;
                    t列 = 2;
                    while (ws.Sheets(t送行数).Cells[48, t列].Value != null && ws.Sheets(t送行数).Cells[48, t列].Value.ToString() != "")
                    {
                        t5m = t5m + double.Parse(ws.Sheets(t送行数).Cells[48, t列].Value.ToString());
                        t列++;
                        Application.DoEvents();
                    }

                    p1 = 0;

                    Application.DoEvents();
                    dataGridView1.Rows.Add("", "", "", "", "", "", "", "", "", "");
                    // The new row's index gives the player number, index + 1, so numbers run 1, 2,
                    // 3 in the order workbooks were processed.
                    t行番号 = dataGridView1.Rows.Count - 1;
                    long t選手番号 = t行番号 + 1;
                    dataGridView1[0, t行番号].Value = t選手番号.ToString();
                    dataGridView1[1, t行番号].Value = t送名;
                    dataGridView1[2, t行番号].Value = "";
                    dataGridView1[3, t行番号].Value = t1m.ToString("0");
                    dataGridView1[4, t行番号].Value = t2m.ToString("0");
                    dataGridView1[5, t行番号].Value = t3m.ToString("0");
                    dataGridView1[6, t行番号].Value = t4m.ToString("0");
                    dataGridView1[7, t行番号].Value = t5m.ToString("0");
                    Double t送b = t1m + t2m + t3m + t4m + t5m;
                    dataGridView1[8, t行番号].Value = t送b.ToString("0");
                    // The 0.00 here is only a placeholder until all totals are known.
                    dataGridView1[9, t行番号].Value = p1.ToString("0.00");

                    Application.DoEvents();


                    // Indexed by grid row, so entries 0 to s1.Count - 1 line up with the rows used
                    // in the deviation loop.
                    合計点[t行番号] = t送b;
                    // The total is zero-padded to six digits so string order matches numeric order
                    // for non-negative totals under one million; total 312 for player 4 gives
                    // "000312,4". The "000000" format rounds to a whole number.
                    s1.Add(t送b.ToString("000000") + "," + t選手番号.ToString());

                    if (t送b > t送個人得点o)
                    {
                        t送個人得点o = t送b;
                    }

                    if (t送b < t送個人得点u)
                    {
                        t送個人得点u = t送b;
                    }

                    t送総合得点 = t送総合得点 + t送b;
                    t行番号++;

                    // Teardown order: close the workbook without saving, release the workbooks
                    // collection, quit and release the application, then force a collection.
                    ws.Close(false);
                    ws = null;
                    Checkmates.Output.Excel.ExcelControl.ReleaseComObject(wb);
                    wb = null;
                    xlApp.Quit();
                    Checkmates.Output.Excel.ExcelControl.ReleaseComObject(xlApp);
                    xlApp = null;
                    GC.Collect();
                    Application.DoEvents();
                }
            }

            s1.Sort();

            int t送個順番 = 1;
            Double t送e = 0;

            // Walking the ascending list from its end gives rank 1 to the highest total. Equal
            // totals still get distinct ranks, ordered by the player-number text: "000300,2" sorts
            // after "000300,10", so player 2 is ranked ahead of player 10.
            for (int l1 = s1.Count - 1; l1 >= 0; l1--)
            {
                string[] t送結果文字 = s1[l1].ToString().Split(',');
                for (int l2 = 0; l2 < dataGridView1.Rows.Count; l2++)
                {
                    if (t送結果文字[1] == dataGridView1[0, l2].Value.ToString())
                    {
                        dataGridView1[10, l2].Value = t送個順番.ToString();
                    }
                }
                // The mean is built from the rounded totals stored in the keys.
                t送e = t送e + double.Parse(t送結果文字[0]);
                t送個順番++;
            }

            //平均点
            Double t送平均値a = 0;
            // With no ticked rows, s1.Count is 0 and the double division yields NaN.
            t送平均値a = t送e / s1.Count;

            //標準偏差
            Double t送平均値 = t送平均値a;
            Double t送y = 0;
            for (int l2 = 0; l2 < s1.Count; l2++)
            {
                // This is the population deviation, divided by the count and not the count minus
                // one. Totals 280 and 320 give mean 300, squared sum 800, 800 / 2 = 400, SD 20.
                t送y = t送y + sqr(合計点[l2] - t送平均値);
            }

            Double t送t = Math.Sqrt(t送y / s1.Count);

            //偏差値
            Double t送x = t送平均値a;
            Double t送z = 0;
            Double t送s = t送t;
            t行番号 = 0;
            // Reads the rounded total shown in column 8, not 合計点.
            while (t行番号 < dataGridView1.Rows.Count)
            {
                // Deviation value = (total - mean) / SD * 10 + 50; e.g. mean 300, SD 20, total 320
                // gives 60.00. If all totals are equal the SD is 0 and every value is 50.
                t送z = t送s == 0 ? 50 : ((double.Parse(dataGridView1[8, t行番号].Value.ToString()) - t送x) / t送s) * 10 + 50;
                dataGridView1[9, t行番号].Value = t送z.ToString("0.00");
                t行番号++;
            }
            GC.Collect();
            dataGridView1.Enabled = true;
            dataGridView2.Enabled = true;
            fm.Close();
        }
    }
}
