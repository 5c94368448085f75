/*
 * Keeps an ordered list of rectangular frames (RecObj) and adds, hit-tests, selects, moves,
 * resizes, deletes and draws them. The init overloads build a frame for a given frame mode. For
 * some modes they pass its corner through Common's position helpers according to Common.ReadFlag,
 * and every frame they add gets a RecCount equal to its list index. Most other methods find frames
 * by that RecCount, and Delete renumbers it after a removal so it keeps matching the index. Draw
 * copies the iterator's zoom, display flags and Main into every frame before each frame draws
 * itself. Waku draws a dashed reference grid and refills 行 and 列 with converted row and column
 * positions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Checkmates
    {
    /// <summary>
    /// Frames are addressed by RecCount, their current list index. Serial keeps the index a frame
    /// had when init created it.
    /// </summary>
    class RecObjIterator
        {
        /// <summary>
        /// Index handed out by the latest init call. Every init overwrites it with the list length,
        /// so a value set by Clear lasts only until the next init.
        /// </summary>
        public long RecCount;
        /// <summary>
        /// Handed to every frame by Draw just before that frame draws.
        /// </summary>
        public 帳票定義処理 Main;
        /// <summary>
        /// List order is also drawing order and hit-test order: later frames paint over earlier
        /// ones, and the earliest frame that matches wins in SelectByMouse and Selected.
        /// </summary>
        List<RecObj> recs;
        public List<RecObj> Recs { get { return this.recs; } }
        /// <summary>
        /// Refilled by each Waku call with one string per horizontal grid line, top to bottom,
        /// converted through Common.Get_Ystart_*_sayuu.
        /// </summary>
        public ArrayList 行 = new ArrayList();
        /// <summary>
        /// Refilled by each Waku call with one string per vertical grid line, left to right,
        /// converted through Common.Get_Xstart_*_sayuu.
        /// </summary>
        public ArrayList 列 = new ArrayList();
        /// <summary>
        /// Display flags that Draw copies into each frame on every call.
        /// </summary>
        public int OMR表示 = 1;
        public int OCR表示 = 1;
        public int プレビュー表示 = 1;
        /// <summary>
        /// Zoom in percent. Draw copies it into frames, and Waku scales by 拡大率/100, so 100 draws at
        /// 1:1 and 150 at 1.5 times.
        /// </summary>
        public int 拡大率 = 100;
        public RecObjIterator()
            {
            recs = new List<RecObj>();
            }
        /// <summary>
        /// Only the counter is reset; the frames in the list stay.
        /// </summary>
        public void Clear()
            {
            RecCount = 0;
            }
        /// <summary>
        /// Builds one frame, appends it and returns its index, which is also written to Number.
        /// Modes 0, 1, 2, 5, 8, 20 and 30 are accepted. RetX, RetY, RetXSize and RetYSize are
        /// written only for modes 1 and 2. Any other mode adds nothing, returns 0 and leaves Number
        /// and the Ret outputs as they were.
        /// </summary>
        public long init(double xstart, double ystart, double xsize, double ysize, int WakuMode, ref long Number,long OyaNumber ,int int拡大率, Boolean 右から左, Boolean 上から下,ref int RetX,ref int RetY, ref int RetXSize,ref int RetYSize,int GridMode = 0)
            {
            RecObj RecItem = new RecObj();

            RecItem.DeleteFlag = false;
            RecItem.WakuMode = WakuMode;
            RecItem.拡大率 = int拡大率;
            RecItem.左右 = 右から左;
            RecItem.上下 = 上から下;
            RecItem.Grid_Mode = GridMode;
            // The new frame's number is the list length before it is added, so the first frame is
            // 0 and each add takes the next index. Delete renumbers the frames left, so the number
            // stays free.
            RecCount = Recs.Count;

            double retX;
            double retY;
            switch (WakuMode)
                {
                case 0:  // なし
                    // Casting to int truncates toward zero, so a start of 12.9 is stored as 12.
                    RecItem.Rec = new Rectangle((int)xstart, (int)ystart, (int)xsize, (int)ysize);
                    RecItem.RecCount = RecCount;
                    RecItem.OyaNumber = OyaNumber;
                    Number = RecCount;
                    // Delete later renumbers RecCount but not Serial, so after a deletion the two
                    // can differ.
                    RecItem.Serial = RecCount;
                    Recs.Add(RecItem);
                    return RecCount;
                case 1:  // OMR 投函口とOMR記入
                    RecItem.OyaNumber = OyaNumber;
                    // ReadFlag 1 and 2 pass 1 for both axes, while ReadFlag 0 passes 0 for the X
                    // helper only. Any other ReadFlag leaves xstart and ystart as given.
                    if (Common.ReadFlag == 1)
                        {
                        xstart = Common.Get_Xstart_6H(xstart,1);
                        ystart = Common.Get_Ystart_6H(ystart,1);
                        }
                    if (Common.ReadFlag == 0)
                        {
                        xstart = Common.Get_Xstart_6H(xstart,0);
                        ystart = Common.Get_Ystart_6H(ystart,1);
                        }
                    if(Common.ReadFlag== 2)
                        {
                        xstart = Common.Get_Xstart_6H(xstart,1);
                        ystart = Common.Get_Ystart_6H(ystart,1);
                        }

                    // Default size: the constant times Common.xDPI divided by 2.54, with xDPI used
                    // for both axes. At xDPI 300 this gives 102.87/2.54 = 40.5, cast to width 40,
                    // and 70.866/2.54 = 27.9, cast to height 27.
                    retX = (float)(0.34290000000000004 * Common.xDPI) / 2.54f;
                    retY = (float)(0.23622 * Common.xDPI) / 2.54f;
                    // With ReadFlag 1 or 2 the caller's size replaces the default, so the default
                    // applies only for other ReadFlag values, including 0.
                    if ((Common.ReadFlag == 1)||(Common.ReadFlag == 2))
                        {
                        retX = xsize;
                        retY = ysize;
                        }
                    RecItem.Rec = new Rectangle((int)xstart, (int)ystart, (int)retX, (int)retY);
                    RecItem.RecCount = RecCount;
                    Number = RecCount;
                    RecItem.Serial = RecCount;
                    Recs.Add(RecItem);
                    // The adjusted corner and final size are reported back because they can differ
                    // from what the caller passed.
                    RetX = (int)xstart;
                    RetY = (int)ystart;
                    RetXSize =(int)retX;
                    RetYSize =(int)retY;
                    return RecCount;
                case 2:  // OMR記入欄 
                    RecItem.OyaNumber = OyaNumber;
                    if (Common.ReadFlag == 1)
                        {
                        // Same steps as mode 1, but through the 5H helpers and with their own
                        // default size.
                        xstart = Common.Get_Xstart_5H(xstart,1);
                        ystart = Common.Get_Ystart_5H(ystart,1);
                        }
                    if (Common.ReadFlag == 0)
                        {
                        xstart = Common.Get_Xstart_5H(xstart,0);
                        ystart = Common.Get_Ystart_5H(ystart,1);
                        }
                    if(Common.ReadFlag == 2)
                        {
                        xstart = Common.Get_Xstart_5H(xstart,1);
                        ystart = Common.Get_Ystart_5H(ystart,1);
                        }


                    // At xDPI 300 the default width is 125.73/2.54 = 49.5, cast to 49.
                    retX = (float)(0.41910000000000003 * Common.xDPI) / 2.54f;
                    retY = (float)(0.2794 * Common.xDPI) / 2.54f;
                    if ((Common.ReadFlag == 1)||(Common.ReadFlag == 2)) 
                        {
                        retX = xsize;
                        retY = ysize;
                        }
                    RecItem.Rec = new Rectangle((int)xstart, (int)ystart, (int)retX, (int)retY);
                    RecItem.RecCount = RecCount;
                    Number = RecCount;
                    RecItem.Serial = RecCount;
                    Recs.Add(RecItem);
                    RetX = (int)xstart;
                    RetY = (int)ystart;
                    RetXSize =(int)retX;
                    RetYSize =(int)retY;
                    return RecCount;
                // Modes 20 and 30 take position and size as given, with no ReadFlag adjustment and
                // no Ret outputs.
                case 20:  // OMR記入欄 
                    RecItem.OyaNumber = OyaNumber;
                    retX = xsize;
                    retY = ysize;
                    RecItem.Rec = new Rectangle((int)xstart, (int)ystart, (int)retX, (int)retY);
                    RecItem.RecCount = RecCount;
                    Number = RecCount;
                    RecItem.Serial = RecCount;
                    Recs.Add(RecItem);
                    return RecCount;
                case 30:  // OMR記入欄 
                    retX = xsize;
                    retY = ysize;

                    RecItem.OyaNumber = OyaNumber;

                    RecItem.Rec = new Rectangle((int)xstart, (int)ystart, (int)retX, (int)retY);
                    RecItem.RecCount = RecCount;
                    Number = RecCount;
                    RecItem.Serial = RecCount;
                    Recs.Add(RecItem);


                    return RecCount;
                case 5:  // OCR記入欄
                    // Modes 5 and 8 store the caller's rectangle unchanged.
                    RecItem.Rec = new Rectangle((int)xstart, (int)ystart, (int)xsize, (int)ysize);
                    RecItem.OyaNumber = OyaNumber;
                    Number = RecCount;
                    RecItem.RecCount = RecCount;
                    RecItem.Serial = RecCount;
                    Recs.Add(RecItem);
                    return RecCount;
                case 8:  // 帳票タイプID
                    RecItem.Rec = new Rectangle((int)xstart, (int)ystart, (int)xsize, (int)ysize);
                    RecItem.OyaNumber = OyaNumber;
                    Number = RecCount;
                    RecItem.RecCount = RecCount;
                    RecItem.Serial = RecCount;
                    Recs.Add(RecItem);
                    return RecCount;
                // Nothing is added and Number keeps its old value.
                default:
                    return 0;

                }

            }
        /// <summary>
        /// Works like the other overload for modes 1 and 2 only. It also stores MarkMode and the
        /// 幅/高さ strings on the frame. Modes such as 0, 5 or 8 fall to the default branch here and
        /// are not added.
        /// </summary>
        public long init(double xstart, double ystart, double xsize, double ysize, int WakuMode, ref long Number, long OyaNumber,string MarkMode,string 幅,string 高さ ,int int拡大率, Boolean 右から左, Boolean 上から下, ref int RetX, ref int RetY, ref int RetXSize, ref int RetYSize, int GridMode = 0)
            {
            RecObj RecItem = new RecObj();

            RecItem.DeleteFlag = false;
            RecItem.WakuMode = WakuMode;
            RecItem.拡大率 = int拡大率;
            RecItem.左右 = 右から左;
            RecItem.上下 = 上から下;
            RecItem.Grid_Mode = GridMode;
            // These strings are kept as text and are not used to size the rectangle; the size
            // comes from xsize/ysize or the default, as in the other overload.
            RecItem.幅 = 幅;
            RecItem.高さ = 高さ;

            RecCount = Recs.Count;
            double retX;
            double retY;
            switch (WakuMode)
            {
                case 1:  // OMR 投函口とOMR記入
                    RecItem.OyaNumber = OyaNumber;
                    RecItem.Mark種別 = MarkMode;
                    if (Common.ReadFlag == 1)
                    {
                        xstart = Common.Get_Xstart_6H(xstart, 1);
                        ystart = Common.Get_Ystart_6H(ystart, 1);
                    }
                    if (Common.ReadFlag == 0)
                    {
                        xstart = Common.Get_Xstart_6H(xstart, 0);
                        ystart = Common.Get_Ystart_6H(ystart, 1);
                    }
                    if (Common.ReadFlag == 2)
                    {
                        xstart = Common.Get_Xstart_6H(xstart, 1);
                        ystart = Common.Get_Ystart_6H(ystart, 1);
                    }

                    retX = (float)(0.34290000000000004 * Common.xDPI) / 2.54f;
                    retY = (float)(0.23622 * Common.xDPI) / 2.54f;
                    if ((Common.ReadFlag == 1) || (Common.ReadFlag == 2))
                    {
                        retX = xsize;
                        retY = ysize;
                    }
                    RecItem.Rec = new Rectangle((int)xstart, (int)ystart, (int)retX, (int)retY);
                    RecItem.RecCount = RecCount;
                    Number = RecCount;
                    RecItem.Serial = RecCount;
                    Recs.Add(RecItem);
                    RetX = (int)xstart;
                    RetY = (int)ystart;
                    RetXSize = (int)retX;
                    RetYSize = (int)retY;
                    return RecCount;
                case 2:  // OMR記入欄 
                    RecItem.OyaNumber = OyaNumber;
                    RecItem.Mark種別 = MarkMode;
                    if (Common.ReadFlag == 1)
                    {
                        xstart = Common.Get_Xstart_5H(xstart, 1);
                        ystart = Common.Get_Ystart_5H(ystart, 1);
                    }
                    if (Common.ReadFlag == 0)
                    {
                        xstart = Common.Get_Xstart_5H(xstart, 0);
                        ystart = Common.Get_Ystart_5H(ystart, 1);
                    }
                    if (Common.ReadFlag == 2)
                    {
                        xstart = Common.Get_Xstart_5H(xstart, 1);
                        ystart = Common.Get_Ystart_5H(ystart, 1);
                    }

                    retX = (float)(0.41910000000000003 * Common.xDPI) / 2.54f;
                    retY = (float)(0.2794 * Common.xDPI) / 2.54f;
                    if ((Common.ReadFlag == 1) || (Common.ReadFlag == 2))
                    {
                        retX = xsize;
                        retY = ysize;
                    }
                    RecItem.Rec = new Rectangle((int)xstart, (int)ystart, (int)retX, (int)retY);
                    RecItem.RecCount = RecCount;
                    Number = RecCount;
                    RecItem.Serial = RecCount;
                    Recs.Add(RecItem);
                    RetX = (int)xstart;
                    RetY = (int)ystart;
                    RetXSize = (int)retX;
                    RetYSize = (int)retY;
                    return RecCount;
                default:
                    // Any mode other than 1 or 2 ends here with 0 and nothing added.
                    return 0;

            }

        }
        /// <summary>
        /// Appends the frame as it is. RecCount and Serial are not assigned here, so methods that
        /// look frames up by RecCount find it only by whatever value the caller set.
        /// </summary>
        public void Add(RecObj rec)
            {
            recs.Add(rec);
            }
        /// <summary>
        /// Clears the 濃 flag as well, which Selected濃 and SetCount set.
        /// </summary>
        public void UnSelectObj()
            {
            //枠選択をクリアする
            foreach (RecObj RecItem in Recs)
                {
                RecItem.isSelect = false;
                RecItem.isSelect濃 = false;
                }

            }
        /// <summary>
        /// Hit-tests a screen point against the frames, honouring only the categories whose flag is
        /// true: OMR covers modes 1 and 2, OCR covers mode 5 and SEISA covers mode 8. Modes 0, 20
        /// and 30 are never hit here. On a hit it marks the frame selected, returns its bounds,
        /// RecCount, OyaNumber and mode through the refs, and adds one "Serial,RecCount" string,
        /// such as "4,2", to the list. Earlier selections are not cleared.
        /// </summary>
        public ArrayList SelectByMouse(Point mouse1,ref int x2,ref int y2,ref long RecCnt, ref int x1, ref int y1, ref long Oya, ref int wMode,bool OMR,bool OCR,bool SEISA,int i拡大率)
            {
            ArrayList Selected_Rec = new ArrayList();
            // -1 means no hit; it stays -1, and the other refs stay unchanged, if nothing matches.
            RecCnt = -1;
            Selected_Rec.Clear();
            Point mouse=new Point();
            double dRet;
            double xx;
            double yy;
            xx = (double)mouse1.X;
            yy = (double)mouse1.Y;
            // Converts the screen point to unzoomed frame coordinates. At i拡大率 200 a click at
            // (300,150) is tested as (150,75).
            dRet = (double)100 / (double)i拡大率;
            xx = xx * dRet;
            yy = yy * dRet;
            mouse = mouse1;
            mouse.X=(int)xx;
            mouse.Y=(int)yy;
            foreach (RecObj RecItem in Recs)
                {
                // Only frames visited before the hit get the new zoom, because the loop stops at
                // the first match.
                RecItem.拡大率 = i拡大率;
                if (OMR)
                    {
                    if (RecItem.Rec.Contains(mouse))
                        {
                        if ((RecItem.WakuMode == 1) || (RecItem.WakuMode == 2))
                            {
                            RecCnt = RecItem.RecCount;
                            Oya = RecItem.OyaNumber;
                            wMode = RecItem.WakuMode;
                            RecItem.isSelect = true;
                            // x2/y2 are Left+Width and Top+Height, the first pixel past the right
                            // and bottom edges.
                            x2 = RecItem.Rec.Left + RecItem.Rec.Width;
                            y2 = RecItem.Rec.Top + RecItem.Rec.Height;
                            x1 = RecItem.Rec.Left;
                            y1 = RecItem.Rec.Top;
                            Selected_Rec.Add(RecItem.Serial.ToString() + "," + RecItem.RecCount.ToString());
                            // break leaves the foreach itself, so the earliest matching frame in
                            // list order wins and the returned list holds at most one entry.
                            break;
                            }
                        }
                    }
                if (OCR)
                    {
                    if (RecItem.Rec.Contains(mouse))
                        {
                        if (RecItem.WakuMode == 5)
                            {
                            RecCnt = RecItem.RecCount;
                            Oya = RecItem.OyaNumber;
                            wMode = RecItem.WakuMode;
                            RecItem.isSelect = true;
                            x2 = RecItem.Rec.Left + RecItem.Rec.Width;
                            y2 = RecItem.Rec.Top + RecItem.Rec.Height;
                            x1 = RecItem.Rec.Left;
                            y1 = RecItem.Rec.Top;
                            Selected_Rec.Add(RecItem.Serial.ToString() + "," + RecItem.RecCount.ToString());
                            break;
                            }
                        }
                    }
                if (SEISA)
                    {
                    if (RecItem.Rec.Contains(mouse))
                        {
                        if (RecItem.WakuMode == 8)
                            {
                            RecCnt = RecItem.RecCount;
                            Oya = RecItem.OyaNumber;
                            wMode = RecItem.WakuMode;
                            RecItem.isSelect = true;
                            x2 = RecItem.Rec.Left + RecItem.Rec.Width;
                            y2 = RecItem.Rec.Top + RecItem.Rec.Height;
                            x1 = RecItem.Rec.Left;
                            y1 = RecItem.Rec.Top;
                            Selected_Rec.Add(RecItem.Serial.ToString() + "," + RecItem.RecCount.ToString());
                            break;
                            }
                        }
                    }
                }
            return Selected_Rec;
            }
        /// <summary>
        /// Marks every frame whose RecCount equals RecCnt without clearing other selections. It
        /// does nothing if none matches.
        /// </summary>
        public void SelectByMouse(long RecCnt)
            {
            foreach (RecObj RecItem in Recs)
                {
                if (RecItem.RecCount== RecCnt)
                    {
                    RecItem.isSelect = true;
                    }
                }
            }
        /// <summary>
        /// Draws a dashed black grid scaled by the 拡大率 field, labels each line with its unzoomed
        /// position in orange and numbers rows and columns in blue. It refills 行 and 列 with the
        /// converted line positions. Mode 0 uses the 6H helpers and Mode 1 the 5H helpers; any
        /// other Mode draws nothing and leaves 行 and 列 empty.
        /// </summary>
        public void Waku(System.Drawing.Graphics gra,int Mode)
            {
            Pen RedPen = new Pen(Color.Black, 1);
            RedPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

            行.Clear();
            列.Clear();

            float Lcut, Lcutmax, tiku, tikuMax;
            float Lineahead, yokoahead, Linebefore;
            float tikuahead, tikuStep, yokoStep;
            int i;
            int retx;
            int rety;
            Font DrawFont = new Font("Arial", 10);
            float rate;
            // Positions are computed unzoomed and multiplied by rate only for drawing, so the
            // labels and 行/列 values do not change with zoom.
            rate = (float)拡大率 / 100.0f;
            float ldrate, ludrate, ltrate, lddrate;

            switch (Mode)
                {
                case 0:
                    // Lcut/Lcutmax are the left and right x of the grid and tiku/tikuMax the top
                    // and bottom y, each being the constant times xDPI divided by 2.54.
                    Lcut = (float)(1.1684 * Common.xDPI) / 2.54f;
                    Lcutmax = (float)(22.8600 * Common.xDPI) / 2.54f;
                    tiku = (float)(0.9271 * Common.xDPI) / 2.54f;
                    tikuMax = (float)(30.48 * Common.xDPI) / 2.54f;
                    ldrate= Lcut * rate;
                    ludrate= Lcutmax * rate;
                    Linebefore = tiku * rate;
                    ltrate = tikuMax * rate;
                    gra.DrawLine(RedPen, ldrate,Linebefore, ludrate,Linebefore); //横線
                    // The top line's converted position is the first 行 entry, ahead of the inner
                    // lines added in the loop below.
                    i = (int)Common.Get_Ystart_6H_sayuu(tiku);
                    行.Add(i.ToString());
                    retx = (int)tiku;
                    // The top label is truncated, while the loop labels below round by adding 0.5,
                    // so 53.6 shows as 54 there but would show as 53 here.
                    gra.DrawString(retx.ToString(), DrawFont, System.Drawing.Brushes.Orange, ldrate - 35.0f * rate, Linebefore-5 * rate);
                    tikuahead = (float)(1.350264 * Common.xDPI) / 2.54f;
                    tikuStep = (float)(0.423164 * Common.xDPI) / 2.54f;
                    // Lines continue while the position is below tikuMax, so the count depends on
                    // xDPI; a line landing exactly on tikuMax is not drawn.
                    while (tikuahead < tikuMax)
                        {
                        ldrate= Lcut * rate;
                        ludrate = Lcutmax * rate;
                        lddrate = tikuahead * rate;
                        ltrate = tikuahead * rate;
                       
                        gra.DrawLine(RedPen, ldrate, lddrate, ludrate, ltrate);
                        retx = (int)(tikuahead + 0.5);
                        gra.DrawString(retx.ToString(), DrawFont, System.Drawing.Brushes.Orange, ldrate - 35.0f * rate, lddrate - 5 * rate);
                        rety = (int)Common.Get_Ystart_6H_sayuu(tikuahead);
                        行.Add(rety.ToString());
                        tikuahead = tikuahead + tikuStep;
                        }
                    // Vertical lines start at the grid's left edge (Lineahead equals Lcut) and run
                    // from tiku to tikuMax.
                    Lineahead = (float)(1.1684 * Common.xDPI) / 2.54f;
                    yokoStep = (float)(0.423164 * Common.xDPI) / 2.54f;
                    yokoahead = Lineahead;
                    while (yokoahead < Lcutmax)
                        {
                        ldrate= yokoahead * rate;
                        ludrate = yokoahead * rate;
                        lddrate = tiku * rate;
                        ltrate = tikuMax * rate;

                        gra.DrawLine(RedPen, ldrate, lddrate, ludrate, ltrate);
                        retx = (int)(yokoahead + 0.5);
                        gra.DrawString(retx.ToString(), DrawFont, System.Drawing.Brushes.Orange, ldrate - 10f * rate, lddrate  - 20f * rate);

                        i = (int)Common.Get_Xstart_6H_sayuu(yokoahead);
                        列.Add(i.ToString());
                        yokoahead = yokoahead + yokoStep;
                        }
                        //////// 1 ,2 の文字を書く
                    retx = 1;
                    // Blue row numbers: label 1 sits at the top line, and label 2 skips one extra
                    // step. The first inner line starts one tikuStep below tiku, so it gets no
                    // number, and each label n from 2 up sits n steps below tiku.
                    tikuahead = tiku;
                    while (tikuahead < tikuMax)
                        {
                        if (retx == 2)
                            {
                            tikuahead = tikuahead + tikuStep;
                            }
                        ldrate= Lcut * rate;
                        ltrate= tikuahead * rate;
                        gra.DrawString(retx.ToString(), DrawFont, System.Drawing.Brushes.Blue, ldrate + 15f * rate, ltrate - 7 * rate);
                        retx++;
                        tikuahead = tikuahead + tikuStep;
                        }
                    retx = 1;
                    // Starting one step left of Lineahead puts column label 1 one step left of the
                    // first vertical line and label n on the (n-1)th line.
                    yokoahead = Lineahead - yokoStep;
                    while (yokoahead < Lcutmax)
                        {
                        ldrate = yokoahead * rate;
                        ltrate = tiku * rate;
                        gra.DrawString(retx.ToString(), DrawFont, System.Drawing.Brushes.Blue, ldrate - 7f * rate, ltrate  + 15f * rate);
                        retx++;
                        yokoahead = yokoahead + yokoStep;
                        }
                    break;

                case 1:
                    // Same layout as Mode 0 with Mode 1's own edges and steps, converted through
                    // the 5H helpers.
                    Lcut = (float)(1.27 * Common.xDPI) / 2.54f;
                    Lcutmax = (float)(22.8600 * Common.xDPI) / 2.54f;
                    tiku = (float)(0.74168 * Common.xDPI) / 2.54f;
                    tikuMax = (float)(30.48 * Common.xDPI) / 2.54f;
                    ldrate = Lcut * rate;
                    ludrate = Lcutmax * rate;
                    Linebefore = tiku  * rate;
                    ltrate = tikuMax  * rate;
                    gra.DrawLine(RedPen, ldrate, Linebefore, ludrate, Linebefore); //横線
                    i = (int)Common.Get_Ystart_5H_sayuu(tiku);
                    行.Add(i.ToString());
                    retx = (int)tiku;
                    gra.DrawString(retx.ToString(), DrawFont, System.Drawing.Brushes.Orange, ldrate - 35.0f * rate, Linebefore - 5 * rate);
                    // Here too the first inner line is exactly one tikuStep below tiku, so the
                    // row-number skip below behaves as in Mode 0.
                    tikuahead = (float)(1.1649964 * Common.xDPI) / 2.54f;
                    tikuStep = (float)(0.42331640000000004 * Common.xDPI) / 2.54f;
                    while (tikuahead < tikuMax)
                        {
                        ldrate = Lcut * rate;
                        ludrate = Lcutmax * rate;
                        lddrate = tikuahead * rate;
                        ltrate = tikuahead * rate;

                        gra.DrawLine(RedPen, ldrate, lddrate, ludrate, lddrate);
                        retx = (int)(tikuahead + 0.5);
                        gra.DrawString(retx.ToString(), DrawFont, System.Drawing.Brushes.Orange, ldrate - 35.0f * rate, lddrate - 5 * rate);
                        rety = (int)Common.Get_Ystart_5H_sayuu(tikuahead);
                        行.Add(rety.ToString());
                        tikuahead = tikuahead + tikuStep;
                        }
                    Lineahead= (float)(1.27 * Common.xDPI) / 2.54f;
                    yokoStep= (float)(0.508 * Common.xDPI) / 2.54f;
                    yokoahead = Lineahead;
                    while (yokoahead < Lcutmax)
                        {
                        ldrate = yokoahead * rate;
                        ludrate = yokoahead * rate;
                        lddrate = tiku * rate;
                        ltrate = tikuMax * rate;

                        gra.DrawLine(RedPen, ldrate, lddrate, ludrate, ltrate);
                        retx = (int)(yokoahead + 0.5);
                        gra.DrawString(retx.ToString(), DrawFont, System.Drawing.Brushes.Orange, ldrate - 10f * rate, lddrate - 20f * rate);

                        i = (int)Common.Get_Xstart_5H_sayuu(yokoahead);
                        列.Add(i.ToString());
                        yokoahead = yokoahead + yokoStep;
                        }
                    ///////// 1 ,2 の文字を書く
                    retx = 1;
                    tikuahead = tiku;
                    while (tikuahead < tikuMax)
                        {
                        if (retx == 2)
                            {
                            tikuahead = tikuahead + tikuStep;
                            }
                        ldrate = Lcut * rate;
                        ltrate = tikuahead * rate;
                        gra.DrawString(retx.ToString(), DrawFont, System.Drawing.Brushes.Blue, ldrate + 15f * rate, ltrate - 7 * rate);
                        retx++;
                        tikuahead = tikuahead + tikuStep;
                        }
                    retx = 1;
                    yokoahead = Lineahead - yokoStep;
                    while (yokoahead < Lcutmax)
                        {
                        ldrate = yokoahead * rate;
                        ltrate = tiku * rate;
                        gra.DrawString(retx.ToString(), DrawFont, System.Drawing.Brushes.Blue, ldrate - 7f * rate, ltrate + 15f * rate);
                        retx++;
                        yokoahead = yokoahead + yokoStep;
                        }
                    break;

                }
            // The pen and font are created for each call and released here.
            RedPen.Dispose();
            DrawFont.Dispose();
            }
        /// <summary>
        /// Pushes Main, zoom and the display flags into each frame first, so a change to these
        /// fields shows up on the next Draw without touching the frames.
        /// </summary>
        public void Draw(Graphics gra, Pen Select, Pen OMR, Pen OCR, Pen GROUP, Pen SEISA, Pen OMR_CHILD)
            {
            foreach (RecObj RecItem in Recs)
                {
                RecItem.Main = Main;
                RecItem.拡大率 = 拡大率;
                RecItem.OMR表示 = OMR表示;
                RecItem.OCR表示 = OCR表示;
                RecItem.プレビュー表示 = プレビュー表示;
                RecItem.Draw(gra,Select, OMR, OCR, GROUP, SEISA, OMR_CHILD);
                }
            }
        /// <summary>
        /// Moves every frame in the list, selected or not, by the same from/to pair.
        /// </summary>
        public void MoveSelected(Point from, Point to,long cnt)
            {
            foreach (RecObj RecItem in Recs)
                {
                    RecItem.Move(from, to);
                }
            }
        /// <summary>
        /// Moves only frames whose isSelect is set, each by the same from/to pair.
        /// </summary>
        public void MoveSelected(Point mouse, Point from, Point to)
            {
            int n = 0;
            foreach (RecObj RecItem in Recs)
                {
                if (RecItem.isSelect)
                    {
                    RecItem.Move(from, to);
                    n++;
                    }
                }
            }

        /// <summary>
        /// The frame's zoom is set before its MoveAbsolute runs, so the frame holds the caller's
        /// zoom when it moves. Every frame with that RecCount is moved.
        /// </summary>
        public void MoveAbsolute(Point Current, long cnt, int int拡大率)
            {
            foreach (RecObj RecItem in Recs)
                {
                 if (RecItem.RecCount==cnt)
                    {
                    RecItem.拡大率 = int拡大率;
                    RecItem.MoveAbsolute(Current);
                    }
                }
            }
        /// <summary>
        /// Uses the point as given, with no zoom scaling, and marks only the first frame of any
        /// mode that contains it.
        /// </summary>
        public void Selected(Point mouse)
            {
            foreach (RecObj RecItem in Recs)
                {
                if (RecItem.Rec.Contains(mouse))
                    {
                    RecItem.isSelect = true;
                    break;
                    }
                }
            }
        /// <summary>
        /// Unlike Selected, this marks every frame that contains the point, not just the first.
        /// </summary>
        public void Selected濃(Point mouse)
            {
            foreach (RecObj RecItem in Recs)
                {
                if (RecItem.Rec.Contains(mouse))
                    {
                    RecItem.isSelect濃 = true;
                    }
                }
            }
        /// <summary>
        /// Marks with the 濃 flag only frames matching both RecCount and mode, so the same index
        /// under another mode is ignored.
        /// </summary>
        public void SetCount(long Count,int Mode)
            {
            foreach (RecObj RecItem in Recs)
                {
                if ((RecItem.RecCount == Count)&&(Mode==RecItem.WakuMode))
                    {
                    RecItem.isSelect濃 = true;
                    }
                }
            }

        /// <summary>
        /// Grows or shrinks the width by xsize and, unless MinWidth is -1, keeps it at least
        /// MinWidth. A width of 30 with xsize -25 and MinWidth 10 gives 5, raised to 10. With -1
        /// the width can reach zero or below.
        /// </summary>
        public void xResize(long RecCnt, int xsize, int MinWidth)
            {
            foreach (RecObj RecItem in Recs)
                {
                if (RecItem.RecCount == RecCnt)
                    {
                    // Rectangle is a struct, so the width is changed on a copy and the copy is
                    // assigned back to Rec.
                    Rectangle rect = RecItem.Rec;
                    rect.Width = rect.Width + xsize;
                    if (MinWidth != -1)
                       {
                       if (rect.Width<MinWidth)
                            {
                            rect.Width = MinWidth;
                            }
                       }
                    RecItem.Rec = rect;
                    }
                }
            }
        /// <summary>
        /// Height counterpart of xResize: with MinHeight -1 there is no lower bound, otherwise the
        /// height is raised to at least MinHeight.
        /// </summary>
        public void yResize(long RecCnt, int ysize , int MinHeight)
            {
            foreach (RecObj RecItem in Recs)
                {
                if (RecItem.RecCount == RecCnt)
                    {
                    Rectangle rect = RecItem.Rec;
                    rect.Height = rect.Height + ysize;
                    if (MinHeight != -1)
                        {
                        if (rect.Height < MinHeight)
                            {
                            rect.Height = MinHeight;
                            }
                        }
                    RecItem.Rec = rect;
                    }
                }
            }

        /// <summary>
        /// Removes the first frame with RecCnt, then renumbers RecCount to match list positions.
        /// Deleting 1 from 0,1,2,3 leaves 0,1,2, with the old 2 and 3 becoming 1 and 2. Serial is
        /// left as it was. When nothing matches, nothing is removed but the renumbering still runs.
        /// </summary>
        public void Delete(long RecCnt)
            {
            int n = 0;
            foreach (RecObj RecItem in Recs)
                {
                if (RecItem.RecCount == RecCnt)
                    {
                    RecItem.DeleteFlag = true;
                    // The break must follow RemoveAt, because List<T> throws on the next iteration
                    // of a foreach once the list has been modified.
                    Recs.RemoveAt(n);
                    break;
                    }
                n++;
                }
            for (n = 0; n < Recs.Count; n++)
                {
                Recs[n].RecCount = n;
                }
            }

        /// <summary>
        /// Sets Timing to 1 on frames whose RecCount matches and 0 on all others, and returns the
        /// matching frame's corner. If nothing matches, xx and yy are left unchanged.
        /// </summary>
        public void Timing(long RecCnt,ref int xx, ref int yy)
            {
            foreach (RecObj RecItem in Recs)
                {
                RecItem.Timing = 0;
                if (RecItem.RecCount == RecCnt)
                    {
                    RecItem.Timing = 1;
                    xx = RecItem.Rec.X ;
                    yy = RecItem.Rec.Y;
                    }
                }
            }
        /// <summary>
        /// Copies the matching frame's position and size into the refs. If several frames match,
        /// the last one wins; if none matches, the refs keep their values.
        /// </summary>
        public void GetData(long RecCnt, ref int x, ref int y, ref int xsize, ref int ysize)
            {
            foreach (RecObj RecItem in Recs)
                {
                if (RecItem.RecCount == RecCnt)
                    {
                    x = RecItem.Rec.X;
                    y = RecItem.Rec.Y ;
                    xsize = RecItem.Rec.Width;
                    ysize = RecItem.Rec.Height;
                    }
                }
            }

        }
    }
