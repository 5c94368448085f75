/*
 * Per-pixel colour filters and mark finders for BGR OpenCV images, using thresholds from the
 * SkewMarks layout passed in at construction. The static *ToWhite and DropBgr methods walk raw
 * pixel pointers and overwrite matching pixels with white in place. LeaveBlack keeps only pixels
 * inside a colour range, paints form marks outside the answer area near-black through SkewBlack,
 * then whitens near-zero channels with BlackToWhite. GetTMCenter finds mark candidates in a
 * grayscale image using BlackThresh, and IsLogoRed compares mean channel values in a logo region.
 */
using OpenCvSharp;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ImageAnalysis
{
    class RedComponent
    {
        /// <summary>
        /// この値でdeskewする。
        /// </summary>
        internal readonly int BlackThresh;
        private readonly SkewMarks mSk;
        /// <summary>
        /// R_MIN, G_MIN and B_MIN have no initializer and the constructor never sets them, so they
        /// stay 0 and the lower bound in LeaveBlack is (0,0,0).
        /// </summary>
        internal readonly int R_MIN;
        internal readonly int G_MIN;
        internal readonly int B_MIN;
        internal readonly int R_MAX = 220;
        internal readonly int G_MAX = 225;
        internal readonly int B_MAX = 225;
        /// <summary>
        /// 赤機能を含む。黒コンポーネント処理も取り込む.Step1=>BlackThresh
        /// </summary>
        /// <param name="sk"></param>
        public RedComponent(SkewMarks sk)
        {
            mSk = sk;
            // BlackThresh is read once here; GetTMCenter later uses it as its binarisation level.
            BlackThresh = sk.GetBlackThresh();
        }
        /// <summary>
        /// Black to white.
        /// </summary>
        /// <param name="trg"></param>
        private unsafe void BlackToWhite(Mat trg)
        {
            int width = trg.Cols;
            int height = trg.Rows;
            int elemSize = (int)trg.ElemSize();
            // The pointer moves by elemSize per pixel with no row stride, so trg must be
            // continuous with at least three 8-bit channels; a fourth channel is skipped
            // untouched.
            byte* pB = trg.DataPointer;

            // RGBそれぞれに対する値。
            int thresh = 3;

            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    // Each channel is tested on its own: (2,100,100) becomes (255,100,100), and
                    // only (0..3,0..3,0..3) turns fully white.
                    if (pB[0] <= thresh)
                    {
                        pB[0] = 255;
                    }
                    if (pB[1] <= thresh)
                    {
                        pB[1] = 255;
                    }
                    if (pB[2] <= thresh)
                    {
                        pB[2] = 255;
                    }

                    pB += elemSize;
                }
            }
        }
        /// <summary>
        /// 黒い部分を残して、彩色部分をWhiteにする。
        /// </summary>
        /// <param name="trg"></param>
        static internal unsafe void DropBgr(Mat trg)
        {
            int width = trg.Cols;
            int height = trg.Rows;
            int elemSize = (int)trg.ElemSize();
            byte* p = trg.DataPointer;

            //p[0]B:p[1]G:p[2]R
            //明らかに黒ならは黒。判断に迷ったら白。
            //いらないものを白にしていくほうが効率がいいため。

            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    // Byte values are promoted to int, so negative differences just fail the test.
                    // Example: B=200,G=170,R=160 gives B−R=40≥25 and goes white, while neutral
                    // (60,60,60) has no difference and stays. The G−B limit of 10 is stricter than
                    // the others, so even a slight green tint is removed.
                    if (
                       p[0] - p[2] >= 25
                    || p[0] - p[1] >= 25
                    || p[1] - p[2] >= 20
                    || p[1] - p[0] >= 10
                    || p[2] - p[0] >= 25
                    || p[2] - p[1] >= 25
                    )
                    {
                        p[0] = 255;
                        p[1] = 255;
                        p[2] = 255;
                    }

                    p += elemSize;
                }
            }
        }
        /// <summary>
        /// 赤を白にする。
        /// </summary>
        /// <param name="trg"></param>
        static internal unsafe void RedToWhite(Mat trg)
        {
            int width = trg.Cols;
            int height = trg.Rows;
            int elemSize = (int)trg.ElemSize();
            byte* p = trg.DataPointer;

            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    // Example: (100,100,130) has R−B=30≥25 and becomes white; (100,100,120) stays.
                    if (
                        p[2] - p[0] >= 25
                    || p[2] - p[1] >= 25
                    )
                    {
                        p[0] = 255;
                        p[1] = 255;
                        p[2] = 255;
                    }
                    p += elemSize;
                }
            }
        }
        /// <summary>
        /// 青を白にする。
        /// </summary>
        /// <param name="trg"></param>
        static internal unsafe void BlueToWhite(Mat trg)
        {
            int width = trg.Cols;
            int height = trg.Rows;
            int elemSize = (int)trg.ElemSize();
            byte* p = trg.DataPointer;

            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    // A pixel is whitened when blue exceeds red or green by 25 or more, e.g.
                    // (140,110,110).
                    if (p[0] - p[2] >= 25 || p[0] - p[1] >= 25)
                    {
                        p[0] = 255;
                        p[1] = 255;
                        p[2] = 255;
                    }
                    p += elemSize;
                }
            }
        }
        /// <summary>
        /// 緑を白にする。
        /// </summary>
        /// <param name="trg"></param>
        static internal unsafe void GreenToWhite(Mat trg)
        {
            int width = trg.Cols;
            int height = trg.Rows;
            int elemSize = (int)trg.ElemSize();
            byte* p = trg.DataPointer;

            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    // A pixel is whitened when green exceeds red or blue by 25 or more, e.g.
                    // (100,130,100).
                    if (p[1] - p[2] >= 25 || p[1] - p[0] >= 25)
                    {
                        p[0] = 255;
                        p[1] = 255;
                        p[2] = 255;
                    }
                    p += elemSize;
                }
            }
        }
        /// <summary>
        /// ロゴの丸を含むROI限定。
        /// </summary>
        /// <param name="logoRoi"></param>
        /// <returns></returns>
        internal unsafe bool IsLogoRed(Mat logoRoi)
        {
            bool ret = false;


            using (Mat dest = new Mat(
                        mSk.LogoRoi.Width,
                        mSk.LogoRoi.Height,
                        MatType.CV_8UC3))
            {
                // CopyTo reallocates dest to logoRoi's size and type when they differ, so the loop
                // below runs over logoRoi's own dimensions.
                logoRoi.CopyTo(dest);
                int width = dest.Cols;
                int height = dest.Rows;
                int elemSize = (int)dest.ElemSize();
                int[] colorSum = { 0, 0, 0 };
                byte* p = dest.DataPointer;
                for (int y = 0; y < height; y++)
                {
                    for (int x = 0; x < width; x++)
                    {
                        colorSum[0] += p[0];
                        colorSum[1] += p[1];
                        colorSum[2] += p[2];

                        p += elemSize;
                    }
                }
                double area = width * height;
                // colorSum[2] / area divides an int by a double, so these are true means. Example:
                // means B 80, G 90, R 150 give true; if red ties with either other mean, the
                // result is false.
                double f = (double)(colorSum[2] / area);
                // 赤の平均が緑・青の平均より大きければ赤
                if (f > (double)(colorSum[1] / area) && f > (double)(colorSum[0] / area))
                {
                    ret = true;
                }
            }

            return ret;
        }
        //斜線と定型枠はクリア。
        private void SkewBlack(Mat bgr, Rect[] rects)
        {
            //定型枠＋余白を除外するための区域
            Rect ans = mSk.AnswerRect;
            //回答領域内に中心がある矩形は対象外
            Func<Rect, bool> notSutable = (r) =>
            {
                bool ret = false;
                // Integer division halves the size, so a rect at (10,20) of 8×6 has centre
                // (14,23).
                Point2f c = new Point2f(r.Left + r.Width / 2, r.Top + r.Height / 2);
                // The comparisons are strict, so a centre lying exactly on the AnswerRect border
                // counts as outside and its rect is filled.
                if (c.Y > ans.Top && c.Y < ans.Bottom && c.X > ans.Left && c.X < ans.Right)
                {
                    ret = true;
                }
                return ret;
            };

            //矩形の範囲内を、塗りつぶす
            foreach (Rect r in rects)
            {
                if (notSutable(r)) continue;

                // Thickness −1 fills the whole rect. The value 5 is above BlackToWhite's threshold
                // of 3, so these areas stay dark after that pass.
                Cv2.Rectangle(bgr, r, new Scalar(5, 5, 5), -1);
            }
        }
        /// <summary>
        /// Leave関数は、特定値をのぞいて白にしていく。
        /// 黒は、黒になるべき囲み線以外にも現れてしまうので、その対策が必要。
        /// </summary>
        /// <param name="bgr"></param>
        /// <param name="skewsAndFormid"></param>
        /// <param name="res"></param>
        internal Mat LeaveBlack(Mat bgr, Rect[] skewsAndFormid)
        {
            LeaveBlack(bgr, skewsAndFormid, out var res);
            return res;
        }

        internal void LeaveBlack(Mat bgr, Rect[] skewsAndFormid,
            out Mat res)
        {
            res = new Mat();

            Scalar lower = new Scalar(B_MIN, G_MIN, R_MIN);
            Scalar upper = new Scalar(B_MAX, G_MAX, R_MAX);

            using (Mat mask = new Mat())
            {
                //InRangeにはOutputArray　=== ref Mat dst。
                Cv2.InRange(bgr, lower, upper, mask);

                //ノイズ対策
                Cv2.MorphologyEx(mask, mask, MorphTypes.Open, Cv2.GetStructuringElement(MorphShapes.Rect, new OpenCvSharp.Size(4, 4)));
                // The 4×4 opening removes small specks from the mask, and the 3×3 erosion then
                // trims the kept regions further.
                Cv2.Erode(mask, mask, Cv2.GetStructuringElement(MorphShapes.Rect, new OpenCvSharp.Size(3, 3)));

                // With a mask, CopyTo allocates res fresh and zero-fills it, so pixels outside the
                // mask become 0 here and BlackToWhite later turns them white.
                bgr.CopyTo(res, mask);

                //回答欄内で囲み線の内側が黒のときに（内側に黒が存在すると）事故になる。
                SkewBlack(res, skewsAndFormid);

                // This must run after SkewBlack: doing it earlier would leave the masked-out zero
                // background black.
                BlackToWhite(res);
            }
        }
        /// <summary>
        /// .Step1
        /// </summary>
        /// <param name="grayDeskewed"></param>
        /// <returns></returns>
        internal RotatedRect[] GetTMCenter(Mat grayDeskewed)
        {
            float tmLeftLimit;
            RotatedRect[] ret = null;

            // Any image that is not single-channel 8-bit returns null, not an empty array.
            if (grayDeskewed.Type() == MatType.CV_8UC1)
            {
                Point[][] contours = null;
                using (Mat t = grayDeskewed.Clone())
                {
                    // BinaryInv sets pixels at or below BlackThresh to 255, so dark marks become
                    // the foreground and FindContours picks them up; External keeps only outer
                    // outlines.
                    Cv2.Threshold(t, t, BlackThresh, 255, ThresholdTypes.BinaryInv);
                    contours = t.FindContoursAsArray(RetrievalModes.External, ContourApproximationModes.ApproxTC89KCOS);
                }

                // Centres must lie right of SkewLeftEdge and left of SkewLeft + Width + 0.5, which
                // limits hits to a band near the left edge.
                tmLeftLimit = (float)(mSk.SkewLeft + mSk.Width + 0.5);

                // MinAreaRect is computed once in the filter and again in Select. The results are
                // ordered by centre Y, so index 0 is the topmost mark.
                ret = contours.Where(a =>
                {
                    RotatedRect r = Cv2.MinAreaRect(a);
                    float area = r.Size.Width * r.Size.Height;
                    // The area comes from the rotated bounding box; the lower bound is inclusive
                    // and AreaPoint13 is exclusive.
                    if (mSk.MinimumAreaOfTm <= area && area < mSk.AreaPoint13
                    && mSk.SkewTopMarginStart < r.Center.Y //最上部左右
                    && mSk.SkewLeftEdge < r.Center.X
                    && r.Center.X < tmLeftLimit)
                    {
                        return true;
                    }
                    return false;
                })
                .Select(a => Cv2.MinAreaRect(a))
                .OrderBy(o => o.Center.Y)
                .ToArray();
            }

            return ret;
        }

        /// <summary>
        /// このロジックだと濃いめの青色（白書中画像）も消えてしまう。
        /// </summary>
        /// <param name="bgr"></param>
        /// <returns></returns>
        internal Mat LeaveBlackXX(Mat bgr)
        {
            Mat ret = new Mat();

            // im is an all-zero single-channel plane that blanks the channels not being kept in
            // each merge.
            var im = new Mat(bgr.Size(), MatType.CV_8UC1, Scalar.Black);

            //オリジナルカラーに対して、
            Mat[] planes = bgr.Split();

            //青部分だけ取り出したカラー画像
            Mat[] mp1 = { planes[0], im, im };
            Cv2.Merge(mp1, ret);

            //緑部分だけ取り出したカラー画像
            mp1[0] = im;
            mp1[1] = planes[1];
            mp1[2] = im;
            Cv2.Merge(mp1, ret);

            //赤部分だけ取り出したカラー画像
            mp1[0] = im;
            mp1[1] = im;
            mp1[2] = planes[2];
            Cv2.Merge(mp1, ret);

            using (var destMinus = new Mat())
            {
                ret.Dispose();
                ret = (Scalar)255 - destMinus;
            }
            im.Dispose();
            // Split returns new Mats, so the planes and im are released here; the caller owns the
            // returned ret.
            foreach (var plane in planes) plane.Dispose();

            return ret;
        }

        //OpenCv universityから

        /// <summary>
        /// 画像の修復。
        /// </summary>
        public void Inpaint()
        {
            using (var src = new Mat("building.jpg", ImreadModes.Color))
            using (var mask = new Mat("building_mask.bmp", ImreadModes.Grayscale))
            using (var dst = new Mat(src.Size(), src.Type()))
            {
                // Navier–Stokes inpainting with radius 3: nonzero mask pixels mark the areas
                // rebuilt from their surroundings. The images are read by relative path from the
                // working directory, and dst is disposed without being returned.
                Cv2.Inpaint(src, mask, dst, 3.0, InpaintTypes.NS);
            }
        }

        /// <summary>
        /// 文字領域の矩形を取得する。
        /// </summary>
        /// <param name="inFile"></param>
        /// <returns></returns>
        private static List<Rect> RunTextRecog(string inFile)
        {
            List<Rect> ret = new List<Rect>();


            using (Mat src = new Mat(inFile, ImreadModes.Color))
            using (Mat gray = new Mat())
            using (Mat sobel = new Mat())
            using (Mat threshold2 = new Mat())
            {
                Cv2.CvtColor(src, gray, ColorConversionCodes.BGR2GRAY);
                // The first-order x derivative brings out the vertical strokes of characters.
                Cv2.Sobel(gray, sobel, MatType.CV_8U, 1, 0, 3, 1, 0, BorderTypes.Reflect101);
                // With Otsu the given threshold of 0 is ignored and the level is chosen from the
                // histogram.
                Cv2.Threshold(sobel, threshold2, 0.0, 255.0, ThresholdTypes.Otsu | ThresholdTypes.Binary);
                using (Mat elem = Cv2.GetStructuringElement(MorphShapes.Rect, new OpenCvSharp.Size(10, 15)))
                {
                    // Closing with a 10×15 rectangle joins nearby strokes into blocks, so each
                    // text block gives one contour.
                    Cv2.MorphologyEx(threshold2, threshold2, MorphTypes.Close, elem);

                    Point[][] contours = threshold2.Clone().FindContoursAsArray(RetrievalModes.External, ContourApproximationModes.ApproxNone);
                    foreach (Point[] p in contours)
                    {
                        // Epsilon 17 simplifies each outline coarsely before its bounding box is
                        // taken; each external contour adds exactly one Rect.
                        var a = Cv2.ApproxPolyDP(p, 17, true);
                        Rect r = Cv2.BoundingRect(a);
                        ret.Add(r);
                    }
                }
            }
            return ret;
        }
    }
}
