/*
 * Handles pointer movement over pictureBox1 while the edit box is checked. A left drag resizes or
 * moves the record selected in recIter.Recs, depending on the current cursor shape. Any other
 * movement hit-tests the records under the pointer and reports the selection. Records of WakuMode
 * 1 and 2 are parents whose positions are snapped through Common helpers; after each change their
 * child records are removed by H6_DeleteChild or H5_DeleteChild, rebuilt by H6_AddChild or
 * H5_AddChild, and a WakuMode 8 record is added over the parent. The form fields RecCnt,
 * OyaNumber, OldPoint and CurrPoint carry the selection and the last pointer position from one
 * event to the next.
 */
using System.Windows.Forms;
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Collections;
using System.Collections.Concurrent;
using System.Drawing.Printing;

namespace Checkmates
{
    public partial class 帳票定義処理 : Form
    {
        /// <summary>
        /// comboBox1.Text is parsed as a zoom percentage each time it is used. Every exception
        /// inside the try is swallowed by the empty outer catch, including one from an unparsable
        /// zoom or size box, so a bad value makes the event do nothing instead of raising.
        /// </summary>
        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            double a = 0;
            double b = 0;
            int xs = 0;
            int ys = 0;

            int xsize = 0;
            int ysize = 0;

            long RecCnt1 = 0;

            int dgx1, dgx2, dgy1, dgy2;
            double dr;

            double q;
            double qq;


            int i;

            // Holds the parent numbers whose cells are rebuilt on a width drag; it is cleared
            // before each fill.
            ArrayList sListOYamaster=new ArrayList();


            // With edit mode off, the handler returns before even the coordinate read-out is
            // updated.
            if (checkBoxEDIT.Checked == false)
            {
                return;
            }


            // RecCnt of -1 means no frame is selected, and every branch below but the hover test
            // indexes recIter.Recs with it.
            if (RecCnt == -1 && e.Button == MouseButtons.Left)
            {
                return;
            }

            try{

                
            // The read-out shows raw screen pixels, before any zoom scaling.
            textBoxXPosition.Text = x.Text= textBoxXPosition.Text = e.X.ToString();
            textBoxYPosition.Text = e.Y.ToString();

            // The RecCnt test matters for hover events, which get past the guard above with no
            // selection. Only parents of WakuMode 1 and 2 get CurrPoint in record coordinates,
            // scaled by 100/zoom in double arithmetic; at zoom 50 a pointer at (120, 80) gives
            // (240, 160).
            if (RecCnt != -1 && (recIter.Recs[(int)RecCnt].WakuMode == 2 || recIter.Recs[(int)RecCnt].WakuMode == 1))
                {
                    qq = (e.X * (100 / double.Parse(comboBox1.Text)));
                    q  = (e.Y * (100 / double.Parse(comboBox1.Text)));
                    CurrPoint.X = (int)qq;
                    CurrPoint.Y = (int)q;
                }
                else
                {
                    // Other records keep raw pixels. A negative position, which occurs while
                    // dragging past the left or top edge, is clamped to 0, and OldPoint is reset
                    // with it so the next delta is measured from that edge.
                    CurrPoint.X = e.X;
                    CurrPoint.Y = e.Y;

                    if (CurrPoint.X < 0)
                    {
                        CurrPoint.X = 0;
                        OldPoint.X = 0;
                    }
                    if (CurrPoint.Y < 0)
                    {
                        CurrPoint.Y = 0;
                        OldPoint.Y = 0;
                    }
                }


            // A non-numeric size box makes int.Parse throw here, which ends the event through the
            // outer catch before any drag is applied.
            xsize = int.Parse(textBoxX.Text);
            ysize = int.Parse(textBoxY.Text);

            // A left drag acts on the record at RecCnt, chosen by the hover branch on earlier
            // events. This handler reads this.Cursor but never sets it; the cursor shape decides
            // between resizing and moving.
            if (e.Button == MouseButtons.Left)
            {
                if (recIter.Recs.Count == 0) return;

                // Vertical resize. The raw pixel delta put into ysize here is used only by the
                // default case.
                if (this.Cursor == Cursors.SizeNS)
                {
                    ysize = (e.Y - OldPoint.Y);

                    switch (recIter.Recs[(int)RecCnt].WakuMode)
                    {
                        // The new edge is the pointer in record coordinates, snapped by
                        // Common.Get_Ystart_5H_sayuu, and the size change is the snapped value
                        // minus OldPoint.Y. A change of 20 or less is not applied, yet OldPoint.Y
                        // still moves to the snapped value, so the next event measures from there.
                        case 2: //5H
                            a = (e.Y * (100.0 / double.Parse(comboBox1.Text)) + 0);
                            b = a;
                            b = Common.Get_Ystart_5H_sayuu((double)b);
                            ysize = (int)((double)b - (double)OldPoint.Y + (double)0);
                            if (Math.Abs(ysize) > 20)
                            {
                                recIter.yResize(RecCnt, ysize, int.Parse(textBox高さ.Text));
                            }
                            OldPoint.Y = (int)(b);

                            // The parent number is read before H5_DeleteChild reshuffles the list,
                            // because RecCnt no longer indexes the same record after the removals.
                            // The index that H5_DeleteChild returns is what H5_AddChild and the
                            // new WakuMode 8 record use.
                            OyaNumber = recIter.Recs[(int)RecCnt].OyaNumber;
                            recIter.Recs[(int)RecCnt].RectData.Clear();

                            RecCnt = H5_DeleteChild(OyaNumber);
                            H5_AddChild(OyaNumber, (int)RecCnt, 0);
                             // The WakuMode 8 record takes the parent's rectangle after the
                             // rebuild. init writes its index to RecCnt1, and xs, ys, xx and yy
                             // are passed by ref as well, so init may change them.
                             xs = recIter.Recs[(int)RecCnt].Rec.X;
                             ys = recIter.Recs[(int)RecCnt].Rec.Y;
                            int xx = recIter.Recs[(int)RecCnt].Rec.Width;
                            int yy = recIter.Recs[(int)RecCnt].Rec.Height;
                            recIter.init(xs, ys, xx, yy, 8, ref RecCnt1, OyaNumber, int.Parse(comboBox1.Text),
                (radioButton右から左.Checked == true) ? true : false,
                (radioButton上から下.Checked == true) ? true : false, ref xs, ref ys, ref xx, ref yy, 0);
                            pictureBox1.Invalidate();
                            break;
                        // Same sequence as the previous case, using the 6H snapping helper,
                        // H6_DeleteChild and H6_AddChild.
                        case 1://6H
                              a = (e.Y * (100.0 / double.Parse(comboBox1.Text)) + 0);
                            b = a;
                            b = Common.Get_Ystart_6H_sayuu((double)b);
                            ysize = (int)((double)b - (double)OldPoint.Y + (double)0);
                            if (Math.Abs(ysize) > 20)
                            {
                                recIter.yResize(RecCnt, ysize, int.Parse(textBox高さ.Text));
                            }
                            OldPoint.Y = (int)(b);

                            OyaNumber = recIter.Recs[(int)RecCnt].OyaNumber;
                            recIter.Recs[(int)RecCnt].RectData.Clear();
                            RecCnt = H6_DeleteChild(OyaNumber);
                            H6_AddChild(OyaNumber, (int)RecCnt, 0);
                            xs = recIter.Recs[(int)RecCnt].Rec.X;
                            ys = recIter.Recs[(int)RecCnt].Rec.Y;
                            int xxw = recIter.Recs[(int)RecCnt].Rec.Width;
                            int yys = recIter.Recs[(int)RecCnt].Rec.Height;
                            recIter.init(xs, ys, xxw, yys, 8, ref RecCnt1, OyaNumber, int.Parse(comboBox1.Text),
            (radioButton右から左.Checked == true) ? true : false,
            (radioButton上から下.Checked == true) ? true : false, ref xs, ref ys, ref xxw, ref yys, 0);
                            pictureBox1.Invalidate();
                            break;


                        // Other modes resize by the raw pixel delta, with -1 in place of a size
                        // box value, and show the new width and height in OCR_X and OCR_Y.
                        default:
                            recIter.yResize(RecCnt, ysize, -1);
                            OldPoint.X = e.X;
                            OldPoint.Y = e.Y;
                            OCR_X.Text = recIter.Recs[(int)RecCnt].Rec.Width.ToString();
                            OCR_Y.Text = recIter.Recs[(int)RecCnt].Rec.Height.ToString();
                            break;

                    }


                }
                // Horizontal resize. Modes 3 and 4 are left unchanged by this drag.
                if (this.Cursor == Cursors.SizeWE)
                {
                    switch (recIter.Recs[(int)RecCnt].WakuMode)
                    {
                        case 3://5N
                        case 4://6N
                            break;

                        // Unlike the vertical case, a change under 30 breaks out without moving
                        // OldPoint.X. Slow drags therefore accumulate until the snapped edge is at
                        // least 30 from the last applied position. A change of exactly 30 fails
                        // both tests: nothing is resized, but OldPoint.X still moves and the cells
                        // are still rebuilt.
                        case 2://5H
                            qq = (e.X * (100 / double.Parse(comboBox1.Text)));
                            a = qq;
                            a = Common.Get_Xstart_5H_sayuu((double)a);

                            xsize = (int)((double)a - (double)OldPoint.X + (double)0);
                            if (Math.Abs(xsize) < 30) break;
                            if (Math.Abs(xsize) > 30)
                            {
                                recIter.xResize(RecCnt, xsize, int.Parse(textBox幅.Text));
                            }
                            OldPoint.X = (int)(a);

                            OyaNumber = recIter.Recs[(int)RecCnt].OyaNumber;

                            // A width change rebuilds the cells of the dragged parent only. RecCnt
                            // is reassigned from H5_DeleteChild, and the WakuMode 8 record below
                            // uses that index and OyaNumber.
                            sListOYamaster.Clear();
                            // The list gets this OyaNumber once for each WakuMode 2 record that
                            // carries it, so a number shared by several such records is rebuilt
                            // that many times.
                            for (i = 0; i < recIter.Recs.Count; i++)
                            {
                                if (recIter.Recs[i].WakuMode == 2 && recIter.Recs[i].OyaNumber == OyaNumber)
                                    sListOYamaster.Add(recIter.Recs[i].OyaNumber);
                            }

                            // Each entry goes back through a string into OyaNumber. After the
                            // loop, OyaNumber and RecCnt hold the values of the last parent
                            // rebuilt.
                            for (i = 0; i < sListOYamaster.Count; i++)
                            {
                                OyaNumber = -1;
                                Int64.TryParse(sListOYamaster[i].ToString(), out OyaNumber);
                                if (OyaNumber != -1)
                                {

                                    RecCnt = H5_DeleteChild(OyaNumber);
                                    H5_AddChild(OyaNumber, (int)RecCnt, 0);
                                }
                            }

                            // The WakuMode 8 record is created only after the rebuild, so it takes
                            // the parent's final rectangle.
                            pictureBox1.Invalidate();
                            xs = recIter.Recs[(int)RecCnt].Rec.X;
                            ys = recIter.Recs[(int)RecCnt].Rec.Y;
                            int xxx = recIter.Recs[(int)RecCnt].Rec.Width;
                            int yyy = recIter.Recs[(int)RecCnt].Rec.Height;
                            recIter.init(xs, ys, xxx, yyy, 8, ref RecCnt1, OyaNumber, int.Parse(comboBox1.Text),
            (radioButton右から左.Checked == true) ? true : false,
            (radioButton上から下.Checked == true) ? true : false, ref xs, ref ys, ref xxx, ref yyy, 0);
                            pictureBox1.Invalidate();

                            break;
                        // Same steps as the previous case, using the 6H helpers and WakuMode 1
                        // parents.
                        case 1://6H
                            qq = (e.X * (100 / double.Parse(comboBox1.Text)));
                            a = qq;
                            a = Common.Get_Xstart_6H_sayuu((double)a);

                            xsize = (int)((double)a - (double)OldPoint.X + (double)0);
                            if (Math.Abs(xsize) < 30) break;
                            if (Math.Abs(xsize) > 30)
                            {
                                recIter.xResize(RecCnt, xsize, int.Parse(textBox幅.Text));
                            }
                            OldPoint.X = (int)(a);

                            OyaNumber = recIter.Recs[(int)RecCnt].OyaNumber;


                            sListOYamaster.Clear();
                            for (i = 0; i < recIter.Recs.Count; i++)
                            {
                                if (recIter.Recs[i].WakuMode == 1 && recIter.Recs[i].OyaNumber == OyaNumber)
                                    sListOYamaster.Add(recIter.Recs[i].OyaNumber);
                            }

                            for (i = 0; i < sListOYamaster.Count; i++)
                            {
                                OyaNumber = -1;
                                Int64.TryParse(sListOYamaster[i].ToString(), out OyaNumber);
                                if (OyaNumber != -1)
                                {
                                    RecCnt = H6_DeleteChild(OyaNumber);
                                    H6_AddChild(OyaNumber, (int)RecCnt, 0);
                                }
                            }

                            pictureBox1.Invalidate();
                            xs = recIter.Recs[(int)RecCnt].Rec.X;
                            ys = recIter.Recs[(int)RecCnt].Rec.Y;
                            int xxxw = recIter.Recs[(int)RecCnt].Rec.Width;
                            int yyys = recIter.Recs[(int)RecCnt].Rec.Height;
                            recIter.init(xs, ys, xxxw, yyys, 8, ref RecCnt1, OyaNumber, int.Parse(comboBox1.Text),
            (radioButton右から左.Checked == true) ? true : false,
            (radioButton上から下.Checked == true) ? true : false, ref xs, ref ys, ref xxxw, ref yyys, 0);
                            pictureBox1.Invalidate();

                            break;

                        // Modes 5 and 8 follow the pointer pixel for pixel, with no threshold or
                        // snapping, and OldPoint takes the raw position.
                        case 5:

                            xsize = (e.X - OldPoint.X);
                            recIter.xResize(RecCnt, xsize, -1);
                            OldPoint.X = e.X;
                            OldPoint.Y = e.Y;
                            OCR_X.Text = recIter.Recs[(int)RecCnt].Rec.Width.ToString();
                            OCR_Y.Text = recIter.Recs[(int)RecCnt].Rec.Height.ToString();
                            pictureBox1.Invalidate();
                            break;


                        case 8:
                            xsize = (e.X - OldPoint.X);
                            recIter.xResize(RecCnt, xsize, -1);

                            OldPoint.X = e.X;
                            OldPoint.Y = e.Y;
                            OCR_X.Text = recIter.Recs[(int)RecCnt].Rec.Width.ToString();
                            OCR_Y.Text = recIter.Recs[(int)RecCnt].Rec.Height.ToString();
                            pictureBox1.Invalidate();
                            break;

                        default:
                            break;

                    }
                }
                // Corner resize applies both axes. For parents each axis has its own threshold, 30
                // for width and 20 for height, and there is no early break, so OldPoint moves to
                // the snapped values even when neither change is applied.
                if (this.Cursor == Cursors.SizeNWSE)
                {

                    switch (recIter.Recs[(int)RecCnt].WakuMode)
                    {
                        case 3://5N
                        case 4://6N
                            break;
                        case 2://5H
                            qq = (e.X * (100 / double.Parse(comboBox1.Text)));
                            a = qq;
                            a = Common.Get_Xstart_5H_sayuu((double)a);
                            xsize = (int)((double)a - (double)OldPoint.X + (double)0);
                            if (Math.Abs(xsize) > 30)
                            {
                                recIter.xResize(RecCnt, xsize, int.Parse(textBox幅.Text));
                            }

                            q = (e.Y * (100 / double.Parse(comboBox1.Text)));
                            b = q;
                            b = Common.Get_Ystart_5H_sayuu((double)b);
                            ysize = (int)((double)b - (double)OldPoint.Y + (double)0);
                            if (Math.Abs(ysize) > 20)
                            {
                                recIter.yResize(RecCnt, ysize, int.Parse(textBox高さ.Text));
                            }
                            OldPoint.X = (int)(a);
                            OldPoint.Y = (int)(b);
                            OyaNumber = recIter.Recs[(int)RecCnt].OyaNumber;
                            // RectData of the parent is cleared while RecCnt still indexes it,
                            // before the removals shift the indexes.
                            recIter.Recs[(int)RecCnt].RectData.Clear();
                            RecCnt = H5_DeleteChild(OyaNumber);
                            H5_AddChild(OyaNumber, (int)RecCnt, 0);

                            xs = recIter.Recs[(int)RecCnt].Rec.X;
                            ys = recIter.Recs[(int)RecCnt].Rec.Y;
                            int xxxx = recIter.Recs[(int)RecCnt].Rec.Width;
                            int yyyy = recIter.Recs[(int)RecCnt].Rec.Height;
                            recIter.init(xs, ys, xxxx, yyyy, 8, ref RecCnt1, OyaNumber, int.Parse(comboBox1.Text),
            (radioButton右から左.Checked == true) ? true : false,
            (radioButton上から下.Checked == true) ? true : false, ref xs, ref ys, ref xxxx, ref yyyy, 0);
                            pictureBox1.Invalidate();
                            break;
                        // 6H counterpart of the corner resize, with the same thresholds and
                        // rebuild order.
                        case 1://6H

                            qq = (e.X * (100 / double.Parse(comboBox1.Text)));
                            a = qq;
                            a = Common.Get_Xstart_6H_sayuu((double)a);

                            xsize = (int)((double)a - (double)OldPoint.X + (double)0);
                            if (Math.Abs(xsize) > 30)
                            {
                                recIter.xResize(RecCnt, xsize, int.Parse(textBox幅.Text));
                            }

                            q = (e.Y * (100 / double.Parse(comboBox1.Text)));
                            b = q;
                            b = Common.Get_Ystart_6H_sayuu((double)b);
                            ysize = (int)((double)b - (double)OldPoint.Y + (double)0);
                            if (Math.Abs(ysize) > 20)
                            {
                                recIter.yResize(RecCnt, ysize, int.Parse(textBox高さ.Text));
                            }
                            OldPoint.X = (int)(a);
                            OldPoint.Y = (int)(b);
                            OyaNumber = recIter.Recs[(int)RecCnt].OyaNumber;
                            recIter.Recs[(int)RecCnt].RectData.Clear();
                            RecCnt = H6_DeleteChild(OyaNumber);
                            H6_AddChild(OyaNumber, (int)RecCnt, 0);
                            pictureBox1.Invalidate();
                            xs = recIter.Recs[(int)RecCnt].Rec.X;
                            ys = recIter.Recs[(int)RecCnt].Rec.Y;
                            int xxxxw = recIter.Recs[(int)RecCnt].Rec.Width;
                            int yyyys = recIter.Recs[(int)RecCnt].Rec.Height;
                            recIter.init(xs, ys, xxxxw, yyyys, 8, ref RecCnt1, OyaNumber, int.Parse(comboBox1.Text),
            (radioButton右から左.Checked == true) ? true : false,
            (radioButton上から下.Checked == true) ? true : false, ref xs, ref ys, ref xxxxw, ref yyyys, 0);
                            pictureBox1.Invalidate();
                            break;

                        case 5:

                            xsize = (e.X - OldPoint.X);
                            recIter.xResize(RecCnt, xsize, -1);
                            ysize = (e.Y - OldPoint.Y);
                            recIter.yResize(RecCnt, ysize, -1);
                            OldPoint.X = e.X;
                            OldPoint.Y = e.Y;
                            OCR_X.Text = recIter.Recs[(int)RecCnt].Rec.Width.ToString();
                            OCR_Y.Text = recIter.Recs[(int)RecCnt].Rec.Height.ToString();
                            pictureBox1.Invalidate();
                            break;

                        // Unlike mode 5, mode 8 does not refresh OCR_X and OCR_Y here.
                        case 8:
                            xsize = (e.X - OldPoint.X);
                            recIter.xResize(RecCnt, xsize, -1);
                            ysize = (e.Y - OldPoint.Y);
                            recIter.yResize(RecCnt, ysize, -1);

                            OldPoint.X = e.X;
                            OldPoint.Y = e.Y;
                            pictureBox1.Invalidate();
                            break;
                        default:
                            break;

                    }
                }

                dr = 0.0;

                // Move. RecCnt is never -1 at this point, because a left button with no selection
                // already returned at the top.
                if (this.Cursor == Cursors.Hand)
                {
                    if (RecCnt != -1)
                    {
                        switch (recIter.Recs[(int)RecCnt].WakuMode)
                        {
                            // The parent only jumps once the pointer leaves its rectangle. The
                            // record rectangle is scaled to the screen by zoom/100; at zoom 200, a
                            // record at X 100 with width 50 covers screen x 200 to 300. While the
                            // pointer is inside, the event returns without updating OldPoint or
                            // calling Data_Set.
                            case 2://5H
                                dgx1 = recIter.Recs[(int)RecCnt].Rec.X;
                                dgx2 = dgx1 + recIter.Recs[(int)RecCnt].Rec.Width;
                                dgy1 = recIter.Recs[(int)RecCnt].Rec.Y;
                                dgy2 = dgy1 + recIter.Recs[(int)RecCnt].Rec.Height;

                                dr = (double.Parse(comboBox1.Text) / 100.0);

                                if (e.X >= dgx1 * dr &&
                                    e.X <= dgx2 * dr &&
                                    e.Y >= dgy1 * dr &&
                                    e.Y <= dgy2 * dr) return;



                                // Outside the rectangle, the pointer is scaled back by 100/zoom
                                // and snapped with Common.Get_Xstart_5H and Get_Ystart_5H, and
                                // MoveAbsolute puts the parent there. The children are deleted
                                // before the move and rebuilt after it, so the cells are built
                                // from the moved rectangle.
                                OyaNumber = recIter.Recs[(int)RecCnt].OyaNumber;
                                recIter.Recs[(int)RecCnt].RectData.Clear();
                                RecCnt = H5_DeleteChild(OyaNumber);
                                dr = 100 / double.Parse(comboBox1.Text);
                                a = e.X;
                                a *= dr;
                                a = Common.Get_Xstart_5H((double)a, 1);
                                b = e.Y;
                                b *= dr;
                                b = Common.Get_Ystart_5H((double)b, 1);
                                CurrPoint.X = (int)a;
                                CurrPoint.Y = (int)b;
                                recIter.MoveAbsolute(CurrPoint, RecCnt, int.Parse(comboBox1.Text));
                                H5_AddChild(OyaNumber, (int)RecCnt, 0);
                                xs = recIter.Recs[(int)RecCnt].Rec.X;
                                ys = recIter.Recs[(int)RecCnt].Rec.Y;
                                int xxxxx = recIter.Recs[(int)RecCnt].Rec.Width;
                                int yyyyy = recIter.Recs[(int)RecCnt].Rec.Height;
                                recIter.init(xs, ys, xxxxx, yyyyy, 8, ref RecCnt1, OyaNumber, int.Parse(comboBox1.Text),
                (radioButton右から左.Checked == true) ? true : false,
                (radioButton上から下.Checked == true) ? true : false, ref xs, ref ys, ref xxxxx, ref yyyyy, 0);
                                pictureBox1.Invalidate();

                                break;

                            case 1://6H

                                dgx1 = recIter.Recs[(int)RecCnt].Rec.X;
                                dgx2 = dgx1 + recIter.Recs[(int)RecCnt].Rec.Width;
                                dgy1 = recIter.Recs[(int)RecCnt].Rec.Y;
                                dgy2 = dgy1 + recIter.Recs[(int)RecCnt].Rec.Height;

                                dr = (double.Parse(comboBox1.Text) / 100.0);

                                if (e.X >= dgx1 * dr &&
                                    e.X <= dgx2 * dr &&
                                    e.Y >= dgy1 * dr &&
                                    e.Y <= dgy2 * dr) return;



                                OyaNumber = recIter.Recs[(int)RecCnt].OyaNumber;
                                recIter.Recs[(int)RecCnt].RectData.Clear();
                                RecCnt = H6_DeleteChild(OyaNumber);
                                dr = 100 / double.Parse(comboBox1.Text);
                                a = e.X;
                                a *= dr;
                                a = Common.Get_Xstart_6H((double)a, 1);
                                b = e.Y;
                                b *= dr;
                                b = Common.Get_Ystart_6H((double)b, 1);
                                CurrPoint.X = (int)a;
                                CurrPoint.Y = (int)b;
                                recIter.MoveAbsolute(CurrPoint, RecCnt, int.Parse(comboBox1.Text));
                                H6_AddChild(OyaNumber, (int)RecCnt, 0);
                                xs = recIter.Recs[(int)RecCnt].Rec.X;
                                ys = recIter.Recs[(int)RecCnt].Rec.Y;
                                int xxxxxw = recIter.Recs[(int)RecCnt].Rec.Width;
                                int yyyyys = recIter.Recs[(int)RecCnt].Rec.Height;
                                recIter.init(xs, ys, xxxxxw, yyyyys, 8, ref RecCnt1, OyaNumber, int.Parse(comboBox1.Text),
                (radioButton右から左.Checked == true) ? true : false,
                (radioButton上から下.Checked == true) ? true : false, ref xs, ref ys, ref xxxxxw, ref yyyyys, 0);
                                pictureBox1.Invalidate();

                                break;

                            // These records move by the difference between OldPoint and CurrPoint,
                            // both raw pixels for these modes. SelPoint here is the form member;
                            // the local of that name exists only in the hover branch.
                            case 5:
                                recIter.MoveSelected(SelPoint, OldPoint, CurrPoint);
                                OyaNumber = recIter.Recs[(int)RecCnt].OyaNumber;

                                break;

                            case 8:
                                recIter.MoveSelected(SelPoint, OldPoint, CurrPoint);
                                break;
                            default:
                                recIter.MoveSelected(SelPoint, OldPoint, CurrPoint);
                                break;


                        }


                    }


                    // Data_Set receives the parent number and index left by the case above. For
                    // mode 8 and the default case, OyaNumber keeps whatever value the form field
                    // already held.
                    pictureBox1.Invalidate();
                    Data_Set(OyaNumber, RecCnt);

                    // OldPoint takes the raw pointer position, which MoveSelected compares against
                    // on the next event.
                    OldPoint.X = e.X;
                    OldPoint.Y = e.Y;
                }
            }
            else
            {
                // With no left button, including while another button is held, the handler
                // hit-tests instead of editing. The DoEvents calls let pending window messages be
                // processed between the steps.
                dataGridViewOMR.ClearSelection();
                Application.DoEvents();

                Point SelPoint = new Point(e.X, e.Y);

                Application.DoEvents();
                recIter.UnSelectObj();
                Application.DoEvents();

                int minX = 0, maxX = 0;
                int minY = 0, maxY = 0;
                int Wwidth = 0;
                long OyaNumer = 0;

                // RecCnt is set to -1 first. Unless SelectByMouse writes a record index into it,
                // along with the bounds, parent number and frame width, a following left drag
                // returns at the top of the handler.
                RecCnt = -1;
                selData = recIter.SelectByMouse(SelPoint, ref maxX, ref maxY, ref RecCnt, ref minX, ref minY, ref OyaNumer, ref Wwidth, checkBox1.Checked, checkBox2.Checked, checkBox3.Checked, int.Parse(comboBox1.Text));
                Application.DoEvents();


                // An empty result drops the tooltips and disables the delete item. Otherwise the
                // item is enabled, and gXsize and gYsize take the selection's size, for example
                // 120 by 40 for bounds 30..150 and 60..100.
                if (selData.Count == 0)
                {
                    toolTip1.RemoveAll();
                    削除DToolStripMenuItem.Enabled = false;
                }
                else
                {
                    削除DToolStripMenuItem.Enabled = true;

                    // The title is reset on every hit. It only shows the record number, parent,
                    // frame width and bounds while checkBoxWaku is checked.
                    this.Text = "帳票定義";

                    if (checkBoxWaku.Checked == true)
                    {
                        try
                        {
                            this.Text = "帳票定義 No=【" + RecCnt.ToString() + "】親=" + OyaNumer.ToString() + " 枠=" + Wwidth.ToString() + " X1=" + minX.ToString() + " Y1=" + minY.ToString() + " 幅=" + (maxX - minX).ToString() + " 高さ=" + (maxY - minY).ToString();
                        }
                        catch
                        {
                        }
                    }
                    gXsize = (maxX - minX);
                    gYsize = maxY - minY;


                }


                pictureBox1.Invalidate();

                Application.DoEvents();
            }
            }
            catch { }


        }

        /// <summary>
        /// Removes the WakuMode 20 and WakuMode 8 records of the given parent, renumbers the list,
        /// and returns the index of the last record that still carries the parent number. When no
        /// record carries it, the return is 0, which is also the first record's index. Callers use
        /// the result as the parent's new index, since removals before the parent shift it down.
        /// </summary>
        private long H6_DeleteChild(long OyaNumber)
        {
            int i;
            int j;
            int ct;
            long RecCnt;


            int find;

            // RemoveAt(i) moves the next record into slot i, which the for loop then steps past,
            // so adjacent matches can survive one pass. The do loop repeats until a scan finds no
            // WakuMode 20 record of this parent. With three adjacent cells, the first pass removes
            // the first and third and the second pass removes the one left.
            do{

            for (i = 0; i < recIter.Recs.Count; i++)
            {
                if (recIter.Recs[i].WakuMode == 20 && recIter.Recs[(int)i].OyaNumber == OyaNumber)
                {
                    recIter.Recs.RemoveAt(i);
                }
 
            }

            for (i = 0; i < recIter.Recs.Count; i++)
            {
                if (recIter.Recs[i].WakuMode == 8 && recIter.Recs[(int)i].OyaNumber == OyaNumber)
                {
                    recIter.Recs.RemoveAt(i);
                }
            }


            find = 0;
            for (i = 0; i < recIter.Recs.Count; i++)
            {
                    if (recIter.Recs[(int)i].WakuMode == 20 && recIter.Recs[(int)i].OyaNumber == OyaNumber)
                    {
                        find = 1;
                    }
            }

         } while(find!=0);


            // RecCount and ChildCount are both set to the list position here, unlike H6_AddChild,
            // whose ChildCount counts only non-parent records.
            ct = 0;

            j = 0;

            for (i = 0; i < recIter.Recs.Count; i++)
            {
                recIter.Recs[i].RecCount = ct;
                ct++;

                recIter.Recs[i].ChildCount = j;
                j++;

            }

            // The last record with this parent number wins, and its RecCount now equals its list
            // position.
            RecCnt = 0;
            for (i = 0; i < recIter.Recs.Count; i++)
            {
                if (recIter.Recs[(int)i].OyaNumber == OyaNumber)
                    RecCnt = recIter.Recs[(int)i].RecCount;
            }


            return RecCnt;

        }
        /// <summary>
        /// Builds the WakuMode 20 cells of the parent at RecCnt, one at each chosen crossing of a
        /// column line from recIter.列 and a row line from recIter.行 that lies inside the parent's
        /// rectangle widened by 1 on each side. listBox1 and listBox2 serve as the working lists
        /// and hold the matching lines as text in the form position, index, edge, edge. In Mode 0,
        /// l1 and l2 are also rebuilt with one entry per column and per row used. RecCnt must index
        /// the parent, because its edges are read before any record is added.
        /// </summary>
        private void H6_AddChild(long OyaNumber, int RecCnt, int Mode = 0)
        {
            int i, j;
            long RecCnt1 = 0;
            long RecCnt2 = 0;
            float x;
            float y;
            int xs;
            int ys;

            double wid;

            double left;
            double right;
            double top;
            double bottom;
            double num;

            int 横数;
            int 縦数;
            int w = 0;
            int h = 0;
            int rx = 0;
            int ry = 0;
            int rw = 0;
            int rh = 0;

            left = recIter.Recs[(int)RecCnt].Rec.Left;
            right = recIter.Recs[(int)RecCnt].Rec.Right;
            top = recIter.Recs[(int)RecCnt].Rec.Top;
            bottom = recIter.Recs[(int)RecCnt].Rec.Bottom;

            listBox1.Items.Clear();
            listBox2.Items.Clear();
            listBox3.Items.Clear();


            if (radioButton右から左.Checked == true)
            {
                for (i = 0; i < recIter.列.Count; i++)
                {
                    num = double.Parse(recIter.列[i].ToString());

                    if (num >= left - 1 && num <= right + 1)
                    {
                        listBox1.Items.Add(num.ToString() + "," + i.ToString() + "," + left.ToString() + "," + right.ToString());
                    }

                }
            }
            else
            {
                for (i = recIter.列.Count - 1; i >= 0; i--)
                {
                    num = double.Parse(recIter.列[i].ToString());

                    if (num >= left - 1 && num <= right + 1)
                    {
                        listBox1.Items.Add(num.ToString() + "," + i.ToString() + "," + left.ToString() + "," + right.ToString());
                    }

                }
            }
            // Row lines follow the same rule with the 上から下 radio and 縦数. With the default step of
            // 2 and rows 0..5 inside, checked keeps 0, 2 and 4, while unchecked keeps 5, 3 and 1.
            if (radioButton上から下.Checked == true)
            {
                for (i = 0; i < recIter.行.Count; i++)
                {
                    num = double.Parse(recIter.行[i].ToString());

                    if (num >= top - 1 && num <= bottom + 1)
                    {
                        listBox2.Items.Add(num.ToString() + "," + i.ToString() + "," + top.ToString() + "," + bottom.ToString());
                    }

                }
            }
            else
            {
                for (i = recIter.行.Count - 1; i >= 0; i--)
                {
                    num = double.Parse(recIter.行[i].ToString());

                    if (num >= top - 1 && num <= bottom + 1)
                    {
                        listBox2.Items.Add(num.ToString() + "," + i.ToString() + "," + top.ToString() + "," + bottom.ToString());
                    }

                }
            }

            // The default step takes every column and every second row line. An empty,
            // non-numeric or non-positive interval box keeps these defaults.
            横数 = 1;
            縦数 = 2;

            if (textBox横間隔.Text != "")
            {
                try
                {
                    横数 = int.Parse(textBox横間隔.Text);
                }
                catch
                {

                }
            }

            if (textBox縦間隔.Text != "")
            {
                try
                {
                    縦数 = int.Parse(textBox縦間隔.Text);
                }
                catch
                {

                }
            }
            // A step below 1 would never move on, so it keeps the default too.
            if (横数 < 1) 横数 = 1;
            if (縦数 < 1) 縦数 = 2;

            // Mode 0 starts l1 and l2 empty; any other Mode appends to their current content.
            if (Mode == 0)
            {
                l1.Items.Clear();
                l2.Items.Clear();
            }

            int lxs = 0;
            int lys = 0;

            for (i = 0; i < listBox1.Items.Count; i += 横数)
            {
                for (j = 0; j < listBox2.Items.Count; j += 縦数)
                {
                    // The position text must be a whole number for int.Parse, so a fractional line
                    // position throws out of this method.
                    string[] stlist1 = listBox1.Items[i].ToString().Split(',');
                    string[] stlist2 = listBox2.Items[j].ToString().Split(',');
                    xs = int.Parse(stlist1[0].ToString());
                    ys = int.Parse(stlist2[0].ToString());

                    w = 41;
                    h = 28;

                    lxs = (int)xs;

                    lys = (int)ys;

                    // l2 gets one entry per row line, taken on the first column only, spanning
                    // lys-29 to lys+2; a line at 300 gives 271,302,41,28.
                    if (Mode == 0 && i == 0)
                    {
                        l2.Items.Add((lys - h - 1).ToString() + "," + (lys + 2).ToString() + ",41,28");
                    }

                    // Both offsets scale with Common.xDPI. At an xDPI of 100, x is 13.5 and y is
                    // 9.3. A crossing at (500, 300) then gives a cell at (490, 294), sized 34 by
                    // 21 after the +4 shift and the 7-pixel trim.
                    y = (float)(23.622 / 100.0 * Common.xDPI) / 2.54f;

                    x = (float)(34.29 / 100.0 * Common.xDPI) / 2.54f;

                    xs = (int)(xs - x);
                    ys = (int)(ys - y);

                    xs += 4;
                    ys += 4;

                    w -= 7;
                    h -= 7;

                    // Each cell is a WakuMode 20 record of this parent. init writes the cell's
                    // index to RecCnt1, which the next lines use to tag it. RectData gets RecCnt2
                    // as text, and RecCnt2 stays 0 in this method.
                    recIter.init(xs, ys, w, h, 20, ref RecCnt1, OyaNumber, int.Parse(comboBox1.Text),
            (radioButton右から左.Checked == true) ? true : false,
            (radioButton上から下.Checked == true) ? true : false, ref rx, ref ry, ref rw, ref rh, 0);

                    recIter.Recs[(int)RecCnt1].RectData.Add(RecCnt2.ToString());

                    wid = 0;

                    // OMR_列 is the column line's index in 列 plus 2, and OMR_行 is the row line's
                    // index unchanged; a crossing of column 3 and row 5 gives 5 and 5.
                    wid = (int.Parse(stlist1[1].ToString())  + 2);

                    recIter.Recs[(int)RecCnt1].OMR_列 = (int)wid;

                    wid = int.Parse(stlist2[1].ToString());
                    recIter.Recs[(int)RecCnt1].OMR_行 = (int)wid;

                }
                // l1 gets one entry per column once its rows are done. At that point w holds the
                // trimmed 34 from the last cell, or 0 when no row line fell inside; a line at 500
                // gives 465,502,41,28.
                if (Mode == 0)
                {
                    l1.Items.Add((lxs - w - 1).ToString() + "," + (lxs + 2).ToString() + ",41,28");
                }
            }

            // RecCount is set to the list position. ChildCount counts the records before it that
            // are not WakuMode 1 or 2; for modes 1, 20, 20, 1, 20 the ChildCount values are 0, 0,
            // 1, 2, 2.
            RecCnt1 = 0;
            int jj = 0;
            for (i = 0; i < recIter.Recs.Count; i++)
            {
                recIter.Recs[i].RecCount = (int)RecCnt1;
                RecCnt1++;

                recIter.Recs[i].ChildCount = (int)jj;

                if (recIter.Recs[i].WakuMode != 1 && recIter.Recs[i].WakuMode != 2)
                    jj++;
            }

        }   
        /// <summary>
        /// Same removal and renumbering as H6_DeleteChild, but for WakuMode 30 cells together with
        /// WakuMode 8 records. The do loop repeats until no WakuMode 30 record of the parent is
        /// left. The return is the index of the last remaining record with that number, or 0 if
        /// there is none.
        /// </summary>
        private long H5_DeleteChild(long OyaNumber)
        {
            int i;
            int j;
            int ct;
            long RecCnt;


            int find;


            do
            {

                for (i = 0; i < recIter.Recs.Count; i++)
                {
                    if (recIter.Recs[i].WakuMode == 30 && recIter.Recs[(int)i].OyaNumber == OyaNumber)
                    {
                        recIter.Recs.RemoveAt(i);
                    }

                }

                for (i = 0; i < recIter.Recs.Count; i++)
                {
                    if (recIter.Recs[i].WakuMode == 8 && recIter.Recs[(int)i].OyaNumber == OyaNumber)
                    {
                        recIter.Recs.RemoveAt(i);
                    }
                }


                find = 0;
                for (i = 0; i < recIter.Recs.Count; i++)
                {
                    if (recIter.Recs[(int)i].WakuMode == 30 && recIter.Recs[(int)i].OyaNumber == OyaNumber)
                    {
                        find = 1;
                    }
                }

            } while (find != 0);




            // After this loop, both counters equal the list position.
            ct = 0;

            j = 0;

            for (i = 0; i < recIter.Recs.Count; i++)
            {
                recIter.Recs[i].RecCount = ct;
                ct++;

                recIter.Recs[i].ChildCount = j;
                j++;

            }

            RecCnt = 0;
            for (i = 0; i < recIter.Recs.Count; i++)
            {
                if (recIter.Recs[(int)i].OyaNumber == OyaNumber)
                    RecCnt = recIter.Recs[(int)i].RecCount;
            }


            return RecCnt;

        }   
    }
}
