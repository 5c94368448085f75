/*
 * Lets a user lay reading frames over a page image and keeps them in recIter.Recs, where a parent
 * frame and the child cells built inside it share an OyaNumber. The context menu adds a grid or
 * OCR frame at the last clicked point or deletes the frame under it; after each delete, RecCount,
 * ChildCount and parent numbers are assigned again. Mouse-down hit-tests a frame through recIter
 * and keeps it in RecCnt, g_Oya and g_RecCnt. Mouse-up on a grid frame rebuilds its groups from
 * the l1 and l2 entries that H5_AddChild writes. Screen positions are divided by the zoom
 * percentage in comboBox1 before reaching recIter, and record edges are multiplied by it for hit
 * tests. DispZoom and DispZoomFile reload the page image and rescale the picture box by the track
 * bar or by that same percentage.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Windows.Forms;

namespace Checkmates
{
    public partial class 帳票定義処理 : System.Windows.Forms.Form
    {

        #region "  ローカル動作メソッド　"

        //子データ生成時の動作
        //子ボックスは親ボックスに属しているが、水平分離なので、同一属の中で
        //、親ボックス内を水平分要素で分割した物の子ボックスを作成する。
        private void H5_AddChild(long OyaNumber, int RecCnt, int Mode = 0)
        {
            // Builds a grid of child cells inside the record at RecCnt. Column positions from
            // recIter.列 and row positions from recIter.行 that lie within its edges are collected,
            // and every LineFeed_H-th column is paired with every LineFeed_V-th row. Each pair
            // becomes one recIter.init call in mode 30. With Mode 0 the method also rebuilds the
            // l1 and l2 entries that mouse-up reads later. At the end it assigns RecCount and
            // ChildCount again over all records.
            int x, z;

            long PassCount = 0;
            long MyIndex = 0;

            float xBase;
            float yBase;
            int IncHosei_X = 0, IncHosei_Y = 0;
            int DummyHosei1 = 0;
            int DummyHosei2 = 0;

            //幅
            int Wdt = 0;

            //高さ
            int Hgt = 0;

            double Left = 0;
            double Right = 0;
            double Top = 0;
            double Bottom = 0;

            // The parent's edges decide which positions are used, with 1.0 of slack on each side:
            // Left 100 and Right 300 accept column positions from 99 to 301.
            Left = recIter.Recs[RecCnt].Rec.Left;
            Right = recIter.Recs[RecCnt].Rec.Right;
            Top = recIter.Recs[RecCnt].Rec.Top;
            Bottom = recIter.Recs[RecCnt].Rec.Bottom;

            // listBox1 and listBox2 serve as work lists here, each item being "position,index,low
            // edge,high edge"; clearing them first means only this parent's positions are paired.
            listBox1.Items.Clear();
            listBox2.Items.Clear();
            listBox3.Items.Clear();

            //先に、要素のリストを作る ListBox1に格納

            //右から左
            if (radioButton右から左.Checked)
            {
                // With radioButton右から左 checked, columns are taken in ascending index order,
                // otherwise in descending order. That order decides which column the LineFeed_H
                // stepping starts from. double.Parse of ToString needs every 列 entry to print as a
                // number in the current culture.
                for (x = 0; x < recIter.列.Count; x++)
                {
                    double dLeft;
                    dLeft = double.Parse(recIter.列[x].ToString());
                    if (dLeft >= (Left - 1.0) && dLeft <= (Right + 1.0))
                    { listBox1.Items.Add(dLeft.ToString() + "," + x.ToString() + "," + Left.ToString() + "," + Right.ToString()); }
                }
            }
            else
            {
                for (x = recIter.列.Count - 1; x >= 0; x--)
                {
                    double dLeft;
                    dLeft = double.Parse(recIter.列[x].ToString());
                    if (dLeft >= (Left - 1.0) && dLeft <= (Right + 1.0))
                    { listBox1.Items.Add(dLeft.ToString() + "," + x.ToString() + "," + Left.ToString() + "," + Right.ToString()); }
                }
            }

            //上から下
            if (radioButton上から下.Checked)
            {
                // Rows follow the same rule, ascending with radioButton上から下 checked and descending
                // otherwise, which sets where the LineFeed_V stepping starts.
                for (x = 0; x < recIter.行.Count; x++)
                {
                    double dTop;
                    dTop = double.Parse(recIter.行[x].ToString());
                    if (dTop >= (Top - 1.0) && dTop <= (Bottom + 1.0))
                    { listBox2.Items.Add(dTop.ToString() + "," + x.ToString() + "," + Top.ToString() + "," + Bottom.ToString()); }
                }
            }
            else
            {
                for (x = recIter.行.Count - 1; x >= 0; x--)
                {
                    double dTop;
                    dTop = double.Parse(recIter.行[x].ToString());
                    if (dTop >= (Top - 1.0) && dTop <= (Bottom + 1.0))
                    { listBox2.Items.Add(dTop.ToString() + "," + x.ToString() + "," + Top.ToString() + "," + Bottom.ToString()); }
                }
            }

            //生成及び一つ前のデータ間隔
            int LineFeed_H = 1;       //行間隔
            // LineFeed_H steps over the column list and LineFeed_V over the row list, so the
            // default 2 gives every other row a cell. Text that fails int.Parse is ignored and
            // leaves the default.
            int LineFeed_V = 2;       //改行間隔

            if (textBox横間隔.Text != "")
            {
                try
                {
                    LineFeed_H = int.Parse(textBox横間隔.Text);
                }
                catch { }
            }
            if (textBox縦間隔.Text != "")
            {
                try
                {
                    LineFeed_V = int.Parse(textBox縦間隔.Text);
                }
                catch { }
            }
            // A step below 1 would never move on, so it keeps the default too.
            if (LineFeed_H < 1) LineFeed_H = 1;
            if (LineFeed_V < 1) LineFeed_V = 2;

            // Mode 0 starts new l1 and l2 lists; any other Mode appends to the entries already
            // there.
            if (Mode == 0)
            {
                l1.Items.Clear();
                l2.Items.Clear();
            }

            // wFirstLeft and wFirstTop hold the current column and row position before correction.
            // After each column's rows, Mode 0 adds one l1 entry from wFirstLeft with Wdt already
            // reduced to 43, so a column at 300 gives "256,302,50,33". If listBox2 is empty, Wdt
            // is still 0 and wFirstLeft keeps its previous value.
            int wFirstLeft = 0;
            int wFirstTop = 0;
            // x and z advance by LineFeed_H and LineFeed_V rather than by 1, so with 5 columns and
            // a step of 2 only columns 0, 2 and 4 get cells.
            for (x = 0; x < listBox1.Items.Count; )
            {
                //縦データ
                for (z = 0; z < listBox2.Items.Count;)
                {

                    //セル分だけ回してデータ作成する。
                    //要素数： listBox1.Items.Count

                    //xをスプリットして、基準点とサイズを決める
                    string[] aa = listBox1.Items[x].ToString().Split(',');
                    // Each item splits into position, index into 列 or 行, and the parent's two
                    // edges; only the first two parts are read, and int.Parse needs the position
                    // text to be a whole number.
                    string[] bb = listBox2.Items[z].ToString().Split(',');

                    //X 左座標
                    int t1 = int.Parse(aa[0].ToString());

                    //Y 上座標
                    int t2 = int.Parse(bb[0].ToString());

                    //幅
                    Wdt = 50;

                    //高さ
                    Hgt = 33;

                    //keyは基本枠の左と上

                    wFirstLeft = t1;
                    // While x is 0, which is the first column only, each used row adds one l2
                    // entry of top, bottom, width and height, with Hgt still 33. A row at 200
                    // gives "166,202,50,33".
                    wFirstTop = t2;


                    //補正基準を鉛筆に設定
                    if (Mode == 0 && x == 0)
                    {
                        //枠
                        l2.Items.Add((t2 - Hgt - 1).ToString() + "," + (wFirstTop + 2).ToString() + "," + "50" + "," + "33");
                    }

                    //フィールド生成
                    xBase = (float)(0.419100*Common.xDPI)/2.54F;
                    // Both offsets are fixed lengths scaled by Common.xDPI / 2.54, and both use
                    // xDPI. With xDPI 200 they come to about 33 and 22, so a column at 300 and a
                    // row at 200 become about 267 and 178 before the +4 below.
                    yBase = (float)(0.279400*Common.xDPI)/ 2.54F;

                    t1 = (int)(t1 - xBase);
                    t2 = (int)(t2 - yBase);

                    //補正
                    t1 = t1 + 4;
                    t2 = t2 + 4;

                    // Each cell is moved 4 right and down and made 7 smaller than the 50 by 33
                    // pitch, ending up 43 by 26 inside its slot.
                    Wdt = Wdt - 7;
                    Hgt = Hgt - 7;


                    // Mode 30 creates a child record under OyaNumber. The next line indexes Recs
                    // with PassCount, so it relies on init leaving the new record's index there.
                    // The IncHosei and Dummy values are passed by ref but are not read again in
                    // this method.
                    recIter.init((double)t1, (double)t2, (double)Wdt, (double)Hgt, 30, ref PassCount, OyaNumber, int.Parse(comboBox1.Text), radioButton右から左.Checked, radioButton上から下.Checked, ref IncHosei_X, ref IncHosei_Y, ref DummyHosei1, ref DummyHosei2);
                    //項目生成
                    recIter.Recs[(int)PassCount].RectData.Add(MyIndex.ToString());


                    //xの値は+2 OMRは先頭をトータルとして格納する
                    int Mem = 0;
                    {
                        // Example: column index 3 and row index 5 give OMR_列 5 and OMR_行 5.
                        Mem = int.Parse(aa[1].ToString()) + 2;
                        recIter.Recs[(int)PassCount].OMR_列 = Mem;
                    }

                    Mem = int.Parse(bb[1].ToString());
                    recIter.Recs[(int)PassCount].OMR_行 = Mem;

                    //次の項目


                    z = z + LineFeed_V;
                }

                //鉛筆を生成
                if (Mode == 0)
                {
                    //Left=0, Right=行Index基準座標, FirstLeft=頂点基準左, FirstTop=頂点基準上, Mode=0,Tag=40,SyusekiX=0, SyusekiY=0

                    l1.Items.Add((wFirstLeft - Wdt - 1).ToString() + "," + (wFirstLeft + 2).ToString() + "," + "50" + "," + "33");
                }


                //次の列
                x = x + LineFeed_H;
            }


            //幾つか初期化しないとだめ
            int RecIndexCount = 0;
            // Numbering runs over every record, not only the new ones. RecCount becomes the list
            // index, and ChildCount counts the earlier records whose WakuMode is neither 1 nor 2.
            // For example, WakuModes 1, 30, 30, 2, 30 get ChildCount 0, 0, 1, 2, 2.
            int ChildIndexCount = 0;

            //ソート
            for (x = 0; x < recIter.Recs.Count; x++)
            {
                //レコードカウント
                recIter.Recs[x].RecCount = RecIndexCount;
                RecIndexCount++;

                recIter.Recs[x].ChildCount = ChildIndexCount;

                switch (recIter.Recs[x].WakuMode)
                {
                    case 2:
                        //枠外は何もしない
                        break;
                    case 1:
                        //親界の中での子枠番号

                        break;
                    default:
                        ChildIndexCount++;
                        break;
                }
            }

        }
        #endregion

        #region "  パネルコントロールイベント処理　"

        /// <summary>
        /// In edit mode, selects the frame under the cursor. It clears the old selection and asks
        /// recIter.SelectByMouse. On a hit, it passes the press point to recIter.Selected, picks a
        /// resize or hand cursor from the distance to the frame's edges, and loads the frame into
        /// the form through Data_Set. Any exception inside the try, such as non-numeric zoom text
        /// in comboBox1, is swallowed and leaves the old selection cleared.
        /// </summary>
        private void pictureBox1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {


            // Nothing happens unless checkBoxEDIT is on; MouseUp uses the same gate.
            if (checkBoxEDIT.Checked == false) return;

            // DoEvents processes pending window messages, so queued paint and input events run
            // here, before the hit test.
            recIter.UnSelectObj();
            Application.DoEvents();

            listBox1.Items.Clear();//関数内に格納しよう
            // Capturing the mouse routes the matching MouseUp to pictureBox1 even when the button
            // is released outside it.
            pictureBox1.Capture = true;

            // These text boxes keep the press point in screen (zoomed) pixels; the add and delete
            // menu commands read them later.
            textBoxXPosition.Text = e.X.ToString();
            textBoxYPosition.Text = e.Y.ToString();


            FirstSelect = 0;
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                try
                {


                    FirstSelect = 0;
                    Point p;
                    p = new Point();
                    p.X = e.X;
                    p.Y = e.Y;

                    // -1 marks OldPoint and SelPoint as unset until a frame is hit.
                    OldPoint.X = -1;
                    OldPoint.Y = -1;
                    SelPoint.X = -1;
                    SelPoint.Y = -1;

                    int Right = 0;
                    int Bottom = 0;

                    int Left = 0;
                    int Top = 0;

                    long OyaNumber = 0;
                    int RecMode = 0;

                    // SelectByMouse returns the hit set and fills the frame edges, the record
                    // index RecCnt, its OyaNumber and its mode through ref; RecCnt is the form
                    // field that MouseUp and the menu commands read.
                    selData = recIter.SelectByMouse(p, ref Right, ref Bottom, ref RecCnt, ref Left, ref Top, ref OyaNumber, ref RecMode, checkBox1.Checked, checkBox2.Checked, checkBox3.Checked, int.Parse(comboBox1.Text));

                    //前回の位置に再移動し、動きに合わせて座標変更
                    if (selData.Count != 0)
                    {
                        FirstSelect = 0;
                        // For WakuMode 1 and 2, both points become the press point in image
                        // coordinates. For other frames only SelPoint does, and OldPoint keeps the
                        // raw screen point. Example: zoom 50 and e.X 120 give 240.
                        if (recIter.Recs[(int)RecCnt].WakuMode == 2 || recIter.Recs[(int)RecCnt].WakuMode == 1)
                        {
                            //外枠・トータル枠を選択した場合は、移動座標は選択した座標
                            double LL;
                            double UU;
                            double DDD;
                            LL = (double)(e.X * (100.0 / (double)double.Parse(comboBox1.Text))) + 0;
                            DDD = (double)(e.Y * (100.0 / (double)double.Parse(comboBox1.Text))) + 0;
                            OldPoint.X = (int)LL;
                            OldPoint.Y = (int)DDD;

                            //座標選択点保存
                            SelPoint.X = (int)LL;
                            SelPoint.Y = (int)DDD;

                        }
                        else
                        {
                            double LL;
                            double UU;
                            double DDD;
                            //選択ならば
                            //pictureBox1.Left　を縮小したから.

                            //座標選択点保存
                            LL = (double)(e.X * (100.0 / (double)double.Parse(comboBox1.Text))) + 0;
                            DDD = (double)(e.Y * (100.0 / (double)double.Parse(comboBox1.Text))) + 0;
                            SelPoint.X = (int)LL;
                            SelPoint.Y = (int)DDD;
                            OldPoint.X = e.X;
                            OldPoint.Y = e.Y;
                        }


                        //選択点をレコードオブジェクトに通知
                        //selDataの位置は通知済み、現在座標に対して、どんな形で大きさを変更するかという事。

                        recIter.Selected(SelPoint);

                        //リストボックス６にも通知
                        listBox6.Items.Add("枠内でクリックされた。x1=" + Left.ToString() + " x2=" + Right.ToString() + " y1=" + Top.ToString() + " y2=" + Bottom.ToString());

                        // wKando is the tolerance in screen pixels for touching an edge; it stays
                        // 4 when textBoxKando does not hold an integer.
                        int wKando = 4;
                        try
                        {
                            wKando = int.Parse(textBoxKando.Text);
                        }
                        catch { }

                        //外枠選択判定=座標が選択枠内である事
                        bool LeftSelect = e.X >= (Right - wKando) && e.X <= (Right + wKando) ? true : false;

                        //外枠下選択判定=座標が選択枠上である事
                        bool TopSelect = e.Y >= (Bottom - wKando) && e.Y <= (Bottom + wKando) ? true : false;

                        //外枠=内枠 -- 外枠は揃えて存在していると仮定すると、

                        bool TwoLeftSelect = e.X >= (Left - wKando) && e.X <= (Left + wKando) ? true : false;

                        //内枠下選択判定=座標が選択枠上である事
                        bool TwoTopSelect = e.Y >= (Top - wKando) && e.Y <= (Top + wKando) ? true : false;

                        //孫＝親の2倍
                        double LL2 = (double)Left * ((double)double.Parse(comboBox1.Text) / 100.0);
                        // The edge tests above are computed again here after scaling the record
                        // edges to screen pixels by zoom/100, and only these results count. At
                        // zoom 50, a Right of 400 maps to 200, so e.X from 196 to 204 selects the
                        // right edge.
                        double DDD2 = (double)Right * ((double)double.Parse(comboBox1.Text) / 100.0);
                        double UU2 = (double)Top * ((double)double.Parse(comboBox1.Text) / 100.0);
                        double BB2 = (double)Bottom * ((double)double.Parse(comboBox1.Text) / 100.0);
                        LeftSelect = e.X >= (DDD2 - wKando) && e.X <= (DDD2 + wKando) ? true : false;
                        TopSelect = e.Y >= (BB2 - wKando) && e.Y <= (BB2 + wKando) ? true : false;

                        TwoLeftSelect = e.X >= (LL2 - wKando) && e.X <= (LL2 + wKando) ? true : false;

                        //内枠下選択判定=座標が選択枠上である事
                        TwoTopSelect = e.Y >= (UU2 - wKando) && e.Y <= (UU2 + wKando) ? true : false;

                        // Cursor order: hand by default, then right edge, then bottom edge, and
                        // the corner shape when both hold. The left and top tests do not change
                        // the cursor.
                        this.Cursor = Cursors.Hand;
                        if (LeftSelect == true)
                        {
                            this.Cursor = Cursors.SizeWE;
                        }
                        if (TopSelect == true)
                        {
                            this.Cursor = Cursors.SizeNS;
                        }
                        if (LeftSelect == true & TopSelect == true)
                        {
                            this.Cursor = Cursors.SizeNWSE;
                        }

                        //親番号
                        Data_Set(OyaNumber, RecCnt);
                        // g_Oya and g_RecCnt keep this selection for the Data_Set call at the end
                        // of MouseUp.
                        g_Oya = OyaNumber;
                        g_RecCnt = RecCnt;
                    }

                }
                catch { }

            }
        }
        /// <summary>
        /// In edit mode, rebuilds a grid frame on release when its Grid_Mode is 1 or 2. Every
        /// record that shares its OyaNumber is removed. Then one new parent is created per l1 entry
        /// (mode 1) or per l2 entry (mode 2), filled by H6_AddChild and corrected by an init mode 8
        /// call. Every case that passes the guards resets the cursor and shows the stored selection
        /// again.
        /// </summary>
        private void pictureBox1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (checkBoxEDIT.Checked == false) return;

            // The guards below return when nothing is selected or RecCnt lies outside Recs, for
            // example after buttonSelect has set it to -1.
            FirstSelect = 0;

            //選択して触ってない、未選択ならば
            if (RecCnt < 0)
            {
                return;
            }

            if (recIter.Recs.Count == 0)
            {
                return;
            }

            if (RecCnt >= recIter.Recs.Count)
            {
                return;
            }




            //枠の形式で動作分岐
            int Mode = recIter.Recs[(int)RecCnt].Grid_Mode;

            //トータル枠を移動した場合は配下を生成する。

            long wLastOyaNumber = 0;//リコード上の親番号
            // wLastID starts as the OyaNumber of the last record before removal. Each init call
            // below takes it by ref, and the code then indexes Recs with it as the new record.
            long wLastID = 0;//データベース管理で枝要番はユニークId番号

            // The int corrections are written by the mode 1 init call through ref and fed back as
            // the first four arguments of the mode 8 call.
            long IncHosei_X = 0;
            long IncHosei_Y = 0;
            int IncHosei_X2 = 0;
            int IncHosei_Y2 = 0;
            int DummyHosei1 = 0;
            int DummyHosei2 = 0;

            switch (Mode)
            {
                // Grid_Mode 1 walks the l1 entries, one new parent per column, with new OyaNumbers
                // starting one past the last record's OyaNumber read before removal.
                case 1:

                    //トータルグリッド番号
                    wLastOyaNumber = recIter.Recs[(int)RecCnt].OyaNumber;

                    //削除前の最後の親番号を保存
                    if (recIter.Recs.Count >= 1) { wLastID = recIter.Recs[recIter.Recs.Count - 1].OyaNumber; }

                    //除去処理親番号1に対する配下を削除する
                    for (int k = 0, loopTo = recIter.Recs.Count; k < loopTo; k++)
                    {
                        // RemoveAt shifts the next record into index n, which the inner loop then
                        // steps past. Repeating the pass up to the original count of times also
                        // removes neighbours that share the number.
                        for (int n = 0; n < recIter.Recs.Count; n++)
                        {
                            //対象のトータルグリッド番号と一致する配下のグリッド番号を削除する
                            if (wLastOyaNumber == recIter.Recs[n].OyaNumber)
                            {
                                recIter.Recs.RemoveAt(n);
                            }
                        }
                    }

                    //表示
                    Application.DoEvents();

                    //親番号は親段階として、次の親グループは増番し、同じグループ名称を格納する。
                    wLastOyaNumber = wLastID + 1;

                    //トータル枠作成後は、配下の要素を縦と横の交点座標で生成して行く
                    for (int k = 0, loopTo1 = l1.Items.Count; k < loopTo1; k++)
                    {

                        //生成位置はトータル枠移動座標を積算し、縦と横に回って交点座標を作成する事
                        string[] wSp1 = l1.Items[k].ToString().Split(',');//REC位置　Left,Right,Index(Top,Left,Syusekix,syusekiy) 
                        // wSp2 and wSp3 are the first and last l2 entries, so each new column
                        // frame spans from the first row's top field to the last row's bottom
                        // field; an empty l2 throws here.
                        string[] wSp2 = l2.Items[0].ToString().Split(',');//REC位置　Top ,Bottom,Index(Top,Left,Syusekix,syusekiy)
                        string[] wSp3 = l2.Items[l2.Items.Count - 1].ToString().Split(',');

                        //トータル枠の上中座標
                        double wc1 = 0;
                        // TryParse leaves 0 when the field is not a number.
                        double.TryParse(wSp2[0], out wc1);

                        //トータル下の下座標
                        double wc2 = 0;
                        double.TryParse(wSp3[1], out wc2);


                        // ReadFlag is 2 while frames are being built, and it is set back to None
                        // after the loop.
                        Common.ReadFlag = 2;

                        // The later radio checks win, and B remains when none is checked. In the
                        // init call below, l1 entry "256,302,50,33" with l2 running from
                        // "166,202,50,33" to "300,336,50,33" gives left 256, top 168, width 49 and
                        // height 336 - 166 - 4 = 166.
                        string wOmrKind = "B";
                        if (radioButton3.Checked == true) wOmrKind = "B";
                        if (radioButton2.Checked == true) wOmrKind = "L";
                        if (radioButton1.Checked == true) wOmrKind = "C";

                        //フィールド生成
                        recIter.init(double.Parse(wSp1[0]), wc1 + 2, double.Parse(wSp1[2]) - 1, wc2 - wc1 - 4, 1, ref wLastID,
                                             wLastOyaNumber, wOmrKind, textBox幅.Text, textBox高さ.Text, int.Parse(comboBox1.Text), radioButton右から左.Checked, radioButton上から下.Checked, ref IncHosei_X2, ref IncHosei_Y2, ref DummyHosei1, ref DummyHosei2);



                        // The current field cell names the new parent: フィールド名称 gets the raw text
                        // and 名称 the trimmed text. Without a value, both stay as init left them.
                        if (dataGridViewフィールド.CurrentCell.Value != null)
                        {
                            string wStr1 = "";
                            wStr1 = dataGridViewフィールド.CurrentCell.Value.ToString().Trim();

                            recIter.Recs[(int)wLastID].フィールド名称 = dataGridViewフィールド.CurrentCell.Value.ToString();
                            recIter.Recs[(int)wLastID].名称 =wStr1;
                        }
                        //子生成
                        H6_AddChild(wLastOyaNumber, (int)wLastID, 1);


                        //親修正
                        //1 Left, 2 Top,3 Width,4 Height
                        //子要素展開終了で微修正
                        recIter.init(IncHosei_X2, IncHosei_Y2, DummyHosei1, DummyHosei2, 8, ref wLastID,
                                              wLastOyaNumber, int.Parse(comboBox1.Text), radioButton右から左.Checked, radioButton上から下.Checked, ref IncHosei_X2, ref IncHosei_Y2, ref DummyHosei1, ref DummyHosei2);


                        
                        pictureBox1.Invalidate();



                        // Each entry gets its own OyaNumber, one higher than the previous one, and
                        // SeqOyaNumber continues from the last.
                        wLastOyaNumber++;
                    }

                    //生成親番号を保存しておく
                    SeqOyaNumber = wLastOyaNumber;

                    Common.ReadFlag = (int)Common.ENUM_ReadFlag.None;
                    break;
                // Grid_Mode 2 repeats mode 1 with the lists swapped: the loop walks l2, and the
                // first and last l1 entries give the horizontal span.
                case 2:
                    wLastOyaNumber = recIter.Recs[(int)RecCnt].OyaNumber;

                    //削除前の最後の親番号を保存
                    if (recIter.Recs.Count >= 1) { wLastID = recIter.Recs[recIter.Recs.Count - 1].OyaNumber; };

                    for (int k = 0, loopTo2 = recIter.Recs.Count; k < loopTo2; k++)
                    {
                        for (int n = 0; n < recIter.Recs.Count; n++)
                        {
                            //対象のトータルグリッド番号と一致する配下のグリッド番号を削除する
                            if (wLastOyaNumber == recIter.Recs[n].OyaNumber)
                            {
                                recIter.Recs.RemoveAt(n);
                            }
                        }
                    }

                    //表示
                    Application.DoEvents();

                    //親番号は親段階として、次の親グループは増番し、同じグループ名称を格納する。
                    wLastOyaNumber = wLastID + 1;

                    for (int k = 0, loopTo3 = l2.Items.Count; k < loopTo3; k++)
                    {

                        //生成位置はトータル枠移動座標を積算し、縦と横に回って交点座標を作成する事
                        string[] wSp1 = l2.Items[k].ToString().Split(',');//REC位置　Left,Right,Index(Top,Left,Syusekix,syusekiy) 
                        string[] wSp2 = l1.Items[0].ToString().Split(',');//REC位置　Top ,Bottom,Index(Top,Left,Syusekix,syusekiy)
                        string[] wSp3 = l1.Items[l1.Items.Count - 1].ToString().Split(',');


                        double wc1 = 0;
                        double.TryParse(wSp2[0], out wc1);

                        double wc2 = 0;
                        double.TryParse(wSp3[1], out wc2);

                        // Example for the init call below: l1 from "256,302,50,33" to
                        // "400,446,50,33" and l2 entry "166,202,50,33" give left 256, top 166,
                        // width 446 - 256 + 4 = 194 and height 33 - 1 = 32.
                        Common.ReadFlag = 2;

                        string wOmrKind = "B";
                        if (radioButton3.Checked == true) wOmrKind = "B";
                        if (radioButton2.Checked == true) wOmrKind = "L";
                        if (radioButton1.Checked == true) wOmrKind = "C";

                        //t1,t2,w1,h1
                        recIter.init(wc1, double.Parse(wSp1[0]), wc2 - wc1 + 4, double.Parse(wSp1[3]) - 1, 1, ref wLastID,
                                             wLastOyaNumber, wOmrKind, textBox幅.Text, textBox高さ.Text, int.Parse(comboBox1.Text), radioButton右から左.Checked, radioButton上から下.Checked, ref IncHosei_X2, ref IncHosei_Y2, ref DummyHosei1, ref DummyHosei2);



                        if (dataGridViewフィールド.CurrentCell.Value != null)
                        {
                            string wStr1 = "";
                            wStr1 = dataGridViewフィールド.CurrentCell.Value.ToString().Trim();

                            recIter.Recs[(int)wLastID].フィールド名称 = dataGridViewフィールド.CurrentCell.Value.ToString();
                            recIter.Recs[(int)wLastID].名称 = wStr1;
                        }


                        //配下位置
                        //子生成


                        H6_AddChild(wLastOyaNumber, (int)wLastID, 1);

                        //1 Left, 2 Top,3 Width,4 Height
                        //子要素展開終了で微修正
                        recIter.init(IncHosei_X2, IncHosei_Y2, DummyHosei1, DummyHosei2, 8, ref wLastID,
                                              wLastOyaNumber, int.Parse(comboBox1.Text), radioButton右から左.Checked, radioButton上から下.Checked, ref IncHosei_X2, ref IncHosei_Y2, ref DummyHosei1, ref DummyHosei2);


                        pictureBox1.Invalidate();

                        wLastOyaNumber++;
                    }

                    //生成親番号を保存しておく
                    SeqOyaNumber = wLastOyaNumber;

                    Common.ReadFlag = (int)Common.ENUM_ReadFlag.None;
                    break;

                // Mode 5 and all other modes change no records and go straight to the cursor reset
                // and Data_Set below.
                case 5:

                    break;
                default:
                    //枠内選択は何もしない。（移動はRec.Left=Rec.Left+..での生成で対応を取る）
                    break;
            }

            this.Cursor = Cursors.Default;

            //親番号、RecCntを渡す
            Data_Set(g_Oya, g_RecCnt);
        }
        /// <summary>
        /// The bar is disabled while DispZoom reloads and rescales the image, then enabled again.
        /// </summary>
        private void trackBar1_Scroll(object sender, System.EventArgs e)
        {
            trackBar1.Enabled = false;
            DispZoom();
            trackBar1.Enabled = true;
        }
        #endregion

        #region "ローカル画像処理メソッド"

        //縮小
        public void DispZoom()
        {
            // Redraws the page at (100 + trackBar1.Value) percent of the _res.bmp image's own
            // size; a value of -50 turns a 2000 by 3000 image into 1000 by 1500. The box is hidden
            // while the image is swapped. An empty file label returns at once.
            if (labelJpgFileName.Text == "")
            {
                return;
            }

            pictureBox1.Enabled = false;
            pictureBox1.Visible = false;

            double wx;
            double wy;
            double wo;

            // Replace swaps every ".jpg" in the path and is case sensitive, so a name ending in
            // ".JPG" or ".bmp" is loaded unchanged.
            string wStr = this.labelJpgFileName.Text;
            wStr = wStr.Replace(".jpg", "_res.bmp");
            this.ImageRead(wStr);

            // ImageRead has just set the box to its preferred size, so these are the image's own
            // dimensions; if the load failed, they are whatever size the box already had.
            wx = (double)pictureBox1.Width;
            wy = (double)pictureBox1.Height;


            wo = (double)this.trackBar1.Value;
            wo = ((100D + wo) / 100D);

            wx = wx * wo;
            wy = wy * wo;

            // A target below 32 px in either direction stops here, before the image is replaced;
            // the box is shown again unscaled.
            if (wx < 32 || wy < 32) { pictureBox1.Enabled = true; pictureBox1.Visible = true; return; }

            // Bitmap(Image, width, height) draws a resized copy; this method does not change the
            // box size.
            Bitmap wc = new Bitmap((System.Drawing.Image)this.pictureBox1.Image, (int)wx, (int)wy);

            pictureBox1.Image = (Image)wc;

            pictureBox1.Enabled = true;
            pictureBox1.Visible = true;

        }


        /// <summary>
        /// Loads the file into pictureBox1 and sets the box to its PreferredSize. A load failure is
        /// swallowed and leaves the previous image and size.
        /// </summary>
        public void ImageRead(string FileName)
        {
            try
            {
                string wImageFileName = FileName;

                pictureBox1.Image = System.Drawing.Image.FromFile(wImageFileName);
                pictureBox1.Width = this.pictureBox1.PreferredSize.Width;
                pictureBox1.Height = this.pictureBox1.PreferredSize.Height;
            }
            catch { }
        }
        #endregion



        #region "  コンテキストメニュー処理　"

        /// <summary>
        /// Adds a frame at the last mouse-down point once a field row with a non-empty name and a
        /// non-empty column 2 is current. OMR choices create a parent with init mode 1 or 2, fill
        /// it with H6_AddChild or H5_AddChild, and correct it with mode 8. OCR creates a single
        /// mode 5 frame. Each branch advances SeqOyaNumber, and the newest record becomes the
        /// selection.
        /// </summary>
        private void 読み取り範囲枠の追加AToolStripMenuItem_Click(object sender, System.EventArgs e)
        {



            //リサイズ率は考慮していない
            //X_POS,Y_POS,読んだ文字を出力するフィールド名を定義
            int X_POS = 0;
            int Y_POS = 0;

            //幅・高さ文字列から数字へ・・
            double Wdt = 0;
            double Hgt = 0;


            //親オブジェクト番号。親ファイルを選択格納した場合は、親ファイル番号（フィールド名）となる
            long OyaNumber = 0;
            int IncHosei_X = 0;
            int IncHosei_Y = 0;
            int IncHosei_X2 = 0;
            int IncHosei_Y2 = 0;



            // Each check shows a message, focuses the grid and returns before any record is
            // touched.
            if (dataGridViewフィールド.Rows.Count == 0)
            {
                MessageBox.Show("フィールド名を入力して下さい。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                dataGridViewフィールド.Focus();
                return;
            }

            if (dataGridViewフィールド.CurrentCell == null)
            {
                MessageBox.Show("フィールド名を選択して下さい。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                dataGridViewフィールド.Focus();
                return;
            }
            if (dataGridViewフィールド.CurrentCell.Value == null)
            {
                MessageBox.Show("フィールド名を選択して下さい。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                dataGridViewフィールド.Focus();
                return;
            }
            if (dataGridViewフィールド[2, dataGridViewフィールド.CurrentCell.RowIndex].Value == null)
            {
                MessageBox.Show("「設定」ボタンでフィールドの詳細を入力して下さい。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                dataGridViewフィールド.Focus();
                return;
            }
            if (dataGridViewフィールド[2, dataGridViewフィールド.CurrentCell.RowIndex].Value.ToString() == "")
            {
                MessageBox.Show("「設定」ボタンでフィールドの詳細を入力して下さい。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                dataGridViewフィールド.Focus();
                return;
            }

            if (dataGridViewフィールド.CurrentCell.Value.ToString().Trim() == "")
            {
                MessageBox.Show("フィールド名を選択して下さい。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                dataGridViewフィールド.Focus();
                return;
            }

            string wStr = "";
            wStr = dataGridViewフィールド.CurrentCell.Value.ToString().Trim();



            // ReadFlag is set to None before building, whereas mouse-up sets it to 2 while it
            // builds.
            Common.ReadFlag = (int)Common.ENUM_ReadFlag.None;

            // Blue, Red and Green take their width from textBoxWaku1, and Magenta takes its width
            // from textBoxWaku3.
            Blue.Width = (float)int.Parse(textBoxWaku1.Text);
            Red.Width = (float)int.Parse(textBoxWaku1.Text);
            Green.Width = (float)int.Parse(textBoxWaku1.Text);
            Magenta.Width = (float)int.Parse(textBoxWaku3.Text);


            // -1 means no frame was created; it stays -1 if the try fails before an init call sets
            // it, and it then becomes RecCnt.
            long wFieldNumber = -1;
            recIter.拡大率 = int.Parse(comboBox1.Text);
            try
            {
                X_POS = int.Parse(this.textBoxXPosition.Text);
                Y_POS = int.Parse(this.textBoxYPosition.Text);

                Wdt = double.Parse(this.textBox幅.Text);
                Hgt = double.Parse(this.textBox高さ.Text);




                //画像の拡大率にあわせた座標を生成する事。
                double wAjust = 100.0D / int.Parse(comboBox1.Text);

                // Screen point to image point: at zoom 50 wAjust is 2, so a click at (150, 80)
                // becomes (300, 160). The width and height text is used unscaled.
                double dx = X_POS * wAjust;
                double dy = Y_POS * wAjust;

                X_POS = (int)dx;
                Y_POS = (int)dy;


                if (radioButtonOMR.Checked == true || radioButton縦.Checked == true || radioButton横.Checked == true)
                {
                    string wOmrKind = "B";
                    if (radioButton3.Checked == true) wOmrKind = "B";
                    if (radioButton2.Checked == true) wOmrKind = "L";
                    if (radioButton1.Checked == true) wOmrKind = "C";

                    // wTate_Yoko is 0 for plain OMR, 1 for 縦 and 2 for 横, and it goes to init as
                    // the last argument.
                    int wTate_Yoko = 0;
                    wTate_Yoko = 0;
                    if (radioButton縦.Checked == true) wTate_Yoko = 1;
                    if (radioButton横.Checked == true) wTate_Yoko = 2;


                    //8列
                    if (radioButton6H.Checked == true)
                    {

                        // Mode 1 creates the parent, and wFieldNumber receives its record index
                        // through ref. H6_AddChild then fills it under SeqOyaNumber.
                        recIter.init(X_POS, Y_POS, Wdt, Hgt, 1, ref wFieldNumber, SeqOyaNumber,
                           wOmrKind, Wdt.ToString(), Hgt.ToString(), int.Parse(comboBox1.Text), radioButton右から左.Checked, radioButton上から下.Checked, ref IncHosei_X, ref IncHosei_Y, ref IncHosei_X2, ref IncHosei_Y2, wTate_Yoko);

                        //子生成
                        H6_AddChild(SeqOyaNumber, (int)wFieldNumber);

                        pictureBox1.Invalidate();


                        // The name is written again after the mode 8 call below, because that call
                        // also takes wFieldNumber by ref and Recs is indexed with it once more.
                        if (dataGridViewフィールド.CurrentCell.Value != null)
                        {
                            recIter.Recs[(int)wFieldNumber].フィールド名称 = dataGridViewフィールド.CurrentCell.Value.ToString();
                            recIter.Recs[(int)wFieldNumber].名称 = wStr;
                        }







                        //項目値
                        //mode,CenterPointX,CenterPointY,Width,Height
                        recIter.init(IncHosei_X, IncHosei_Y, IncHosei_X2, IncHosei_Y2, 8, ref wFieldNumber,
                                              SeqOyaNumber, int.Parse(comboBox1.Text), radioButton右から左.Checked, radioButton上から下.Checked, ref IncHosei_X, ref IncHosei_Y, ref IncHosei_X2, ref IncHosei_Y2);

                        pictureBox1.Invalidate();

                        if (dataGridViewフィールド.CurrentCell.Value != null)
                        {
                            recIter.Recs[(int)wFieldNumber].フィールド名称 = dataGridViewフィールド.CurrentCell.Value.ToString();
                            recIter.Recs[(int)wFieldNumber].名称 = wStr;
                        }
                        // One parent number is used per created frame.
                        SeqOyaNumber++;

                    }

                    wTate_Yoko = 0;
                    if (radioButton縦.Checked == true) wTate_Yoko = 1;
                    if (radioButton横.Checked == true) wTate_Yoko = 2;
                    //5

                    if (radioButton5H.Checked == true)
                    {

                        // Mode 2 creates the parent, and H5_AddChild builds its cells with the
                        // default Mode 0, which also rebuilds the l1 and l2 entries that a later
                        // mouse-up on this frame reads.
                        recIter.init(X_POS, Y_POS, Wdt, Hgt, 2, ref wFieldNumber, SeqOyaNumber,
                           wOmrKind, Wdt.ToString(), Hgt.ToString(), int.Parse(comboBox1.Text), radioButton右から左.Checked, radioButton上から下.Checked, ref IncHosei_X, ref IncHosei_Y, ref IncHosei_X2, ref IncHosei_Y2, wTate_Yoko);
                        //子生成
                        H5_AddChild(SeqOyaNumber, (int)wFieldNumber);

                        pictureBox1.Invalidate();

                        if (dataGridViewフィールド.CurrentCell.Value != null)
                        {
                            recIter.Recs[(int)wFieldNumber].フィールド名称 = dataGridViewフィールド.CurrentCell.Value.ToString();
                            recIter.Recs[(int)wFieldNumber].名称 = wStr;
                        }


                        //指定された項目
                        recIter.init(IncHosei_X, IncHosei_Y, IncHosei_X2, IncHosei_Y2, 8, ref wFieldNumber,
                                              SeqOyaNumber, int.Parse(comboBox1.Text), radioButton右から左.Checked, radioButton上から下.Checked, ref IncHosei_X, ref IncHosei_Y, ref IncHosei_X2, ref IncHosei_Y2);


                        pictureBox1.Invalidate();
                        if (dataGridViewフィールド.CurrentCell.Value != null)
                        {
                            recIter.Recs[(int)wFieldNumber].フィールド名称 = dataGridViewフィールド.CurrentCell.Value.ToString();
                            recIter.Recs[(int)wFieldNumber].名称 = wStr;
                        }


                        SeqOyaNumber++;

                    }
                }

                if (radioButtonOCR.Checked == true)
                {
                    // OCR frames take their size from OCR_X and OCR_Y instead of the width and
                    // height boxes, and they get no children and no mode 8 correction.
                    Wdt = int.Parse(OCR_X.Text);
                    Hgt = int.Parse(OCR_Y.Text);

                    recIter.init(X_POS, Y_POS, Wdt, Hgt, 5, ref wFieldNumber, SeqOyaNumber,
                        int.Parse(comboBox1.Text), radioButton右から左.Checked, radioButton上から下.Checked, ref IncHosei_X, ref IncHosei_Y, ref IncHosei_X2, ref IncHosei_Y2);

                    //フィールド名を格納
                    recIter.Recs[(int)wFieldNumber].名称 = wStr;

                    pictureBox1.Invalidate();
                    SeqOyaNumber++;
                }


            }
            catch { }

            //生成した最新のレコードを選択したことにする  
            RecCnt = wFieldNumber;

            // When nothing was created, RecCnt is -1 and only Data_Set runs.
            if (RecCnt != -1 && dataGridViewフィールド.CurrentCell.Value != null)
            {
                recIter.Recs[(int)RecCnt].フィールド名称 = dataGridViewフィールド.CurrentCell.Value.ToString();
            }
            Data_Set(-1, -1);
        }
        /// <summary>
        /// Deletes the frame under the last mouse-down point. WakuMode 3 or 4 frames are kept.
        /// Modes 1 and 2 also lose their children through H6_DeleteChild or H5_DeleteChild, and
        /// mode 5 is removed alone. Each delete then numbers RecCount and ChildCount in list order
        /// and gives parents (WakuMode 1, 2 or 5) consecutive OyaNumbers from 1, carrying their
        /// WakuMode 20, 30 or 8 children along.
        /// </summary>
        private void 削除DToolStripMenuItem_Click(object sender, System.EventArgs e)
        {

            Point p;
            // The point is the screen position kept in the text boxes; it goes to SelectByMouse
            // unscaled, as in mouse-down.
            p = new Point(int.Parse(this.textBoxXPosition.Text), int.Parse(this.textBoxYPosition.Text));
            recIter.UnSelectObj();

            int Right = 0;
            int Bottom = 0;

            int Left = 0;
            int Top = 0;

            long OyaNumber = 0;
            int RecMode = 0;

            //レコードカウント
            int Rcnt = 0;
            //子数
            int Ccnt = 0;

            int Mode = 0;
            long wLastID = 1;
            long wOyaID = 0;

            selData = recIter.SelectByMouse(p, ref Right, ref Bottom, ref RecCnt, ref Left, ref Top, ref OyaNumber, ref RecMode, checkBox1.Checked, checkBox2.Checked, checkBox3.Checked, int.Parse(comboBox1.Text));

            if (selData.Count != 0)
            {
                Mode = recIter.Recs[(int)RecCnt].WakuMode;
                switch (Mode)
                {
                    case 3:
                    case 4:
                        //枠内配下は何もしない
                        break;

                    // The parent is removed first and then the children sharing its OyaNumber;
                    // RecCnt takes whatever H6_DeleteChild returns.
                    case 1:

                        //削除可能
                        recIter.Recs.RemoveAt((int)RecCnt);


                        RecCnt = H6_DeleteChild(OyaNumber);


                        //子枠が残らない前提で再度度調整
                        //幾つか初期化しないとだめ
                        for (int k = 0; k < recIter.Recs.Count; k++)
                        {
                            // Both counters are simply the list index here, unlike in H5_AddChild,
                            // where ChildCount skips parents; the loop below overwrites ChildCount
                            // for children.
                            recIter.Recs[k].RecCount = Rcnt;
                            Rcnt++;

                            recIter.Recs[k].ChildCount = Ccnt;
                            Ccnt++;
                        }

                        //前回除去確定した場合は親勘定も末番から新規登録
                        wLastID = 1;
                        for (int k = 0; k < recIter.Recs.Count; k++)
                        {
                            if (recIter.Recs[k].WakuMode == 1 || recIter.Recs[k].WakuMode == 2 || recIter.Recs[k].WakuMode == 5)
                            {
                                wOyaID = recIter.Recs[k].OyaNumber;

                                // Example: parents left with OyaNumbers 1, 3 and 4 in list order
                                // become 1, 2 and 3, and the children of old 3 get OyaNumber 2 and
                                // ChildCount 0, 1, 2 in list order.
                                int g = 0;

                                for (int l = 0; l < recIter.Recs.Count; l++)
                                {
                                    if (wOyaID == recIter.Recs[l].OyaNumber)
                                    {
                                        // Only WakuMode 20, 30 and 8 records move with their
                                        // parent; other records with the same OyaNumber keep the
                                        // old number.
                                        if (recIter.Recs[l].WakuMode == 20 || recIter.Recs[l].WakuMode == 30 || recIter.Recs[l].WakuMode == 8)
                                        {
                                            //ChildCountOyaを再番号つけ
                                            recIter.Recs[l].ChildCount = g;
                                            recIter.Recs[l].OyaNumber = wLastID;
                                            g++;
                                        }
                                    }
                                }

                                //OyaNumberの数字を変更する。
                                recIter.Recs[k].OyaNumber = wLastID;
                                wLastID++;
                            }
                        }

                        pictureBox1.Invalidate();
                        Data_Set(-1, -1);


                        break;

                    // Same steps as case 1, with H5_DeleteChild removing the children.
                    case 2:

                        //削除可能
                        recIter.Recs.RemoveAt((int)RecCnt);


                        RecCnt = H5_DeleteChild(OyaNumber);


                        //子枠が残らない前提で再度度調整
                        for (int k = 0; k < recIter.Recs.Count; k++)
                        {
                            recIter.Recs[k].RecCount = Rcnt;
                            Rcnt++;

                            recIter.Recs[k].ChildCount = Ccnt;
                            Ccnt++;
                        }

                        //親番号を1から振り直す
                        wLastID = 1;
                        for (int k = 0; k < recIter.Recs.Count; k++)
                        {
                            if (recIter.Recs[k].WakuMode == 1 || recIter.Recs[k].WakuMode == 2 || recIter.Recs[k].WakuMode == 5)
                            {
                                wOyaID = recIter.Recs[k].OyaNumber;

                                int g = 0;

                                for (int l = 0; l < recIter.Recs.Count; l++)
                                {
                                    if (wOyaID == recIter.Recs[l].OyaNumber)
                                    {
                                        if (recIter.Recs[l].WakuMode == 20 || recIter.Recs[l].WakuMode == 30 || recIter.Recs[l].WakuMode == 8)
                                        {
                                            //ChildCountOyaを再番号つけ
                                            recIter.Recs[l].ChildCount = g;
                                            recIter.Recs[l].OyaNumber = wLastID;
                                            g++;
                                        }
                                    }
                                }

                                //OyaNumberの数字を変更する。
                                recIter.Recs[k].OyaNumber = wLastID;
                                wLastID++;
                            }
                        }

                        pictureBox1.Invalidate();
                        Data_Set(-1, -1);


                        break;

                    // Mode 5 frames have no children, so only the numbering follows.
                    case 5:

                        //配下を持たない枠はそのまま削除
                        recIter.Recs.RemoveAt((int)RecCnt);


                        for (int k = 0; k < recIter.Recs.Count; k++)
                        {
                            recIter.Recs[k].RecCount = Rcnt;
                            Rcnt++;

                            recIter.Recs[k].ChildCount = Ccnt;
                            Ccnt++;
                        }

                        //親番号を1から振り直す
                        wLastID = 1;
                        for (int k = 0; k < recIter.Recs.Count; k++)
                        {
                            if (recIter.Recs[k].WakuMode == 1 || recIter.Recs[k].WakuMode == 2 || recIter.Recs[k].WakuMode == 5)
                            {
                                wOyaID = recIter.Recs[k].OyaNumber;

                                int g = 0;

                                for (int l = 0; l < recIter.Recs.Count; l++)
                                {
                                    if (wOyaID == recIter.Recs[l].OyaNumber)
                                    {
                                        if (recIter.Recs[l].WakuMode == 20 || recIter.Recs[l].WakuMode == 30 || recIter.Recs[l].WakuMode == 8)
                                        {
                                            recIter.Recs[l].ChildCount = g;
                                            recIter.Recs[l].OyaNumber = wLastID;
                                            g++;
                                        }
                                    }
                                }

                                recIter.Recs[k].OyaNumber = wLastID;
                                wLastID++;
                            }
                        }

                        pictureBox1.Invalidate();
                        Data_Set(-1, -1);


                        break;
                    default:
                        break;
                }
            }
        }
        #endregion

        #region "  リストコントロールクリック時　"

        private void dataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void dataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
        }

        #endregion

        #region "  フォームのボタン処理　"

        /// <summary>
        /// Reloads the _res.bmp image at its own size, applying neither the track bar nor the zoom.
        /// </summary>
        private void button3_Click(object sender, System.EventArgs e)
        {
            if (labelJpgFileName.Text == "")
            {
                return;
            }

            string wStr = this.labelJpgFileName.Text;
            wStr = wStr.Replace(".jpg", "_res.bmp");
            this.ImageRead(wStr);

        }
        private void button2_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// These handlers only preset textBoxX and textBoxY; the add command in this file reads
        /// textBox幅, textBox高さ and OCR_X/OCR_Y instead.
        /// </summary>
        private void radioButtonOMR_CheckedChanged(object sender, System.EventArgs e)
        {

            textBoxX.Text = "60";
            textBoxY.Text = "33";

        }

        private void radioButton1_CheckedChanged(object sender, System.EventArgs e)
        {

            textBoxX.Text = "49.8";
            textBoxY.Text = "27.9";

        }

        private void radioButtonOCR_CheckedChanged(object sender, System.EventArgs e)
        {

            textBoxX.Text = "50";
            textBoxY.Text = "50";
        }

        private void radioButtonGroup_CheckedChanged(object sender, System.EventArgs e)
        {

            textBoxX.Text = "50";
            textBoxY.Text = "50";

        }

        private void buttonSelect_Click(object sender, System.EventArgs e)
        {
            // The chosen file sets the label that DispZoom and button3 use and is shown at the
            // comboBox1 zoom. RecCnt -1 drops the selection, so mouse-up returns early.
            openFileDialog1.Filter = "BMPファイル|*.bmp|JPGファイル|*.jpg";
            openFileDialog1.FileName = "*.bmp";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                labelJpgFileName.Text = openFileDialog1.FileName;
                DispZoomFile(labelJpgFileName.Text);

                //選択も解除
                RecCnt = -1;
            }
        }

        /// <summary>
        /// Shows FileName scaled by the comboBox1 percentage: at 50, a 2000 by 3000 image becomes a
        /// 1000 by 1500 box and bitmap. The 2760 by 3660 size survives only when ImageRead fails,
        /// and that size is then scaled.
        /// </summary>
        public void DispZoomFile(string FileName)
        {
            //ファイル名よりusしてzoom表示


            double wx;
            double wy;
            double wo;

            string wFileName = FileName;

            if (FileName == "")
            {
                return;
            }

            pictureBox1.SizeMode = PictureBoxSizeMode.Normal;
            pictureBox1.Enabled = false;
            pictureBox1.Visible = false;

            pictureBox1.Width = 2760;
            pictureBox1.Height = 3660;


            this.ImageRead(wFileName);
            wx = (double)pictureBox1.Width / 1.0;
            wy = (double)pictureBox1.Height / 1.0;

            pictureBox1.SizeMode = PictureBoxSizeMode.Normal;

            // Zoom text that is not a number throws here, before the box is made visible again.
            wo = double.Parse(this.comboBox1.Text.ToString());
            wo = wo / 100.0;
            wx = wx * wo;
            wy = wy * wo;

            pictureBox1.Width = (int)wx;
            pictureBox1.Height = (int)wy;

            try
            {
                // A failed resize is swallowed; the box keeps its new size with the unscaled
                // image.
                Bitmap wc = new Bitmap((System.Drawing.Image)pictureBox1.Image, (int)wx, (int)wy);
                pictureBox1.Image = (Image)wc;
                Application.DoEvents();
            }
            catch { }

            pictureBox1.Invalidate();

            pictureBox1.Enabled = true;
            pictureBox1.Visible = true;
            Application.DoEvents();


        }

        private void button3_Click_1(object sender, System.EventArgs e)
        {
            // A bar value of 0 gives a factor of 1, so DispZoom redraws the image at its own size.
            trackBar1.Value = 0;
            DispZoom();
        }

        #endregion



    }
}
