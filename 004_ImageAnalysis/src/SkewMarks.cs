/*
 * Converts one DocMeta layout into pixel measurements for the scan resolution set in
 * configuration, and provides size tests for candidate marks. The constructor reads the
 * resolution, the search margin and the allowed timing-mark width ratio from app settings, fetches
 * the layout from MetaList, and multiplies each inch value by the resolution. The results are
 * read-only search windows, corner sets, area bounds and the page size; CalibrationDeskew passes
 * FourCornersInside and FormPixX/FormPixY to its perspective warp. The worked values below use 200
 * dpi with the default 8.5 by 12 inch page and 6H6V spacing.
 */
using OpenCvSharp;
using System;
using System.Configuration;

namespace ImageAnalysis
{
    public class SkewMarks
    {
        #region readonly
        /// <summary>
        /// The constructor replaces this with the ScanResolution setting; 200 is also used when the
        /// setting is missing or is not an integer.
        /// </summary>
        public readonly int ScanResolution = 200; // .NET UI guiが判定、DLL判定 Ver.5.7

        public readonly Rect LogoRoi;

        /// <summary>
        /// Fixed inch positions multiplied by the resolution, the same for every page size and
        /// spacing, at 200 dpi (92.2, 106.34) to (1592, 2273).
        /// </summary>
        public readonly Point2f[] FinderCorners = new Point2f[4]; // ファインダー検定結果の4隅

        /// <summary>
        /// Static and shared by every instance; GetBlackThresh reads it, so it must be set before
        /// that call.
        /// </summary>
        public static int RankF_Brightness = 0;
        private const int blackThresholdRatio = 4;// どれだけ白を黒で塗りつぶすか 4より大きくすると画像が白くなり黒点を見つけにくくなる 20161201
        internal int GetBlackThresh()
        {
            // Multiplies the brightness by 4 and clamps the result to 64..100: brightness 20 gives
            // 80, 30 gives 120 cut to 100, and 10 gives 40 raised to 64.
            int sikihikuti = SkewMarks.RankF_Brightness * SkewMarks.blackThresholdRatio;
            sikihikuti = (100 < sikihikuti) ? 100 : sikihikuti;// 採取量が少ない時は100まで
            sikihikuti = (sikihikuti < 64) ? 64 : sikihikuti;// 64(0.25)が2値画像のしきい値下限
            return sikihikuti;
        }
        //-----------------------------------------------------------
        // 歪み補正用4隅 DeSkewで補正
        public readonly Point2f[] FourCorners = new Point2f[4];
        // 内側の四隅　
        public readonly Point2f[] FourCornersInside = new Point2f[4];

        /// <summary>
        /// Skew mark offsets in pixels: at 200 dpi Left = 57, Top = 73, Right ≈ 1623.9 and Bottom =
        /// 2308.5.
        /// </summary>
        public readonly double SkewLeft;
        public readonly double SkewRight;
        public readonly double SkewTop;
        public readonly double SkewBottom;

        /// <summary>
        /// Offsets widened by half a timing mark, for example SkewLeftEdge = 57 - 34 / 2 = 40; the
        /// left and top values are floored at 0.1 inch (20 px).
        /// </summary>
        public readonly double SkewLeftEdge;
        public readonly double SkewRightEdge;
        public readonly double SkewTopEdge;
        public readonly double SkewBottomEdge;

        public readonly double TmHeight;
        public readonly double TmWidth;
        /// <summary>
        /// TmMinimumWidth = TmWidth * AllowableWidthTM; at 200 dpi with the 0.7 default this is 34
        /// * 0.7 = 23.8 px.
        /// </summary>
        public readonly double TmMinimumWidth;
        public readonly double TmPoint09;
        public readonly double TmWidth08;
        public readonly double TmHeight06;
        public readonly double TmHeight13;

        public readonly int MinimumAreaOfTm;
        public readonly double AllowableWidthTM;

        /// <summary>
        /// After the constructor runs this holds the margin in pixels, not the inch value from the
        /// setting.
        /// </summary>
        public readonly double Margin;
        public readonly double SkewLeftMarginStart;
        public readonly double SkewLeftMarginEnd;
        public readonly double SkewRightMarginStart;
        public readonly double SkewRightMarginEnd;
        public readonly double SkewTopMarginStart;
        public readonly double SkewTopMarginEnd;
        public readonly double SkewBottomMarginStart;
        public readonly double SkewBottomMarginEnd;

        private readonly Rect2f SkewRect2f;
        private readonly Rect2f AnswerRect2f;
        public readonly Rect AnswerRect;

        public readonly double Area;
        public readonly double AreaPoint06;
        public readonly double AreaPoint07;
        public readonly double AreaPoint08;
        public readonly double AreaPoint13;
        public readonly double AreaPoint14;
        public readonly double AreaPoint15;

        private float widthPoint08;
        private float widthPoint12;
        private float heightPoint08;
        private float heightPoint12;
        public readonly int FormPixY;
        public readonly int FormPixX;
        public readonly int StartX;
        public readonly int EndX;
        public readonly float Width;
        public readonly float Height;
        #endregion
        public SkewMarks(DocSize size = DocSize.W850H1200, Spacings space = Spacings.InLine6H6V)
        {
            int rslt;
            if (Int32.TryParse(ConfigurationManager.AppSettings[("ScanResolution")] ?? "200", out rslt))
            {
                ScanResolution = rslt;
            }
            else
            {
                ScanResolution = 200;
            }

            // A missing setting gives 0.3 inch; a value that fails to parse leaves margin at 0.
            Double.TryParse(ConfigurationManager.AppSettings["SkewMargin(inchi)"] ?? "0.3", out var margin);

            Margin = margin;
            // A missing setting gives 0.7; a value that fails to parse gives 0, which makes
            // TmMinimumWidth 0.
            Double.TryParse(ConfigurationManager.AppSettings["AllowableWidthTM(Minimum:0.5)"] ?? "0.7", out var AllowableWidthTM);

            this.AllowableWidthTM = AllowableWidthTM;

            var meta = MetaList.Extract(size, space);

            var resolution = ScanResolution; // サイズに関わらない<----------
            // At 200 dpi the logo region is x 400, y 2296, width 220, height 60; each cast
            // truncates toward zero.
            LogoRoi = new Rect(
                (int)(resolution * meta.LogoX),
                (int)(resolution * meta.LogoY),
                (int)(resolution * meta.LogoWidth),
                (int)(resolution * meta.LogoHeight));
            TmHeight = resolution * meta.TmHeight;
            TmHeight13 = TmHeight * 1.3;
            TmWidth = resolution * meta.TmWidth;
            TmMinimumWidth = TmWidth * AllowableWidthTM;
            TmPoint09 = TmHeight * TmWidth * 0.9;
            TmWidth08 = TmWidth * 0.8;
            TmHeight06 = TmHeight * 0.6;
            // Bounds of ±20% around the 0.15 inch skew mark side, 24 to 36 px at 200 dpi, used by
            // ItIsSkewMarkFromSize.
            widthPoint08 = (float)(resolution * meta.SkewWidth * 0.8);
            widthPoint12 = (float)(resolution * meta.SkewWidth * 1.2);
            heightPoint08 = (float)(resolution * meta.SkewHeight * 0.8);
            heightPoint12 = (float)(resolution * meta.SkewHeight * 1.2);
            SkewLeft = resolution * meta.LeftSkewMarkOffset;
            SkewRight = resolution * meta.RightSkewMarkOffset;
            SkewTop = resolution * meta.TopSkewMarkOffset;
            SkewBottom = resolution * meta.BottomSkewMarkOffset;
            SkewLeftEdge = SkewLeft - resolution * meta.TmWidth / 2;
            SkewLeftEdge = (SkewLeftEdge > resolution * 0.1) ? SkewLeftEdge : resolution * 0.1;
            SkewRightEdge = SkewRight + resolution * meta.TmWidth / 2;
            SkewTopEdge = SkewTop - resolution * meta.TmHeight / 2;
            SkewTopEdge = (SkewTopEdge > resolution * 0.1) ? SkewTopEdge : resolution * 0.1;
            SkewBottomEdge = SkewBottom + resolution * meta.TmHeight / 2;

            var marginL = resolution * margin; //マージン

            Margin = marginL;
            // Each window spans offset ± margin; with a 60 px margin, left 57 - 60 = -3 and top 73
            // - 60 = 13 are both raised to 20, while the right and bottom windows have no floor.
            SkewLeftMarginStart = SkewLeft - marginL > resolution * 0.1 ? SkewLeft - marginL : resolution * 0.1;
            SkewLeftMarginEnd = SkewLeft + marginL;
            SkewRightMarginStart = SkewRight - marginL;
            SkewRightMarginEnd = SkewRight + marginL;
            SkewTopMarginStart = SkewTop - marginL > resolution * 0.1 ? SkewTop - marginL : resolution * 0.1;
            SkewTopMarginEnd = SkewTop + marginL;
            SkewBottomMarginStart = SkewBottom - marginL;
            SkewBottomMarginEnd = SkewBottom + marginL;

            FinderCorners[0].X = (float)(resolution * (0.461));
            FinderCorners[0].Y = (float)(resolution * (0.5317));
            FinderCorners[1].X = FinderCorners[0].X;
            FinderCorners[1].Y = (float)(resolution * (11.365));
            FinderCorners[2].X = (float)(resolution * (7.96));
            FinderCorners[2].Y = FinderCorners[1].Y;
            FinderCorners[3].X = FinderCorners[2].X;
            FinderCorners[3].Y = FinderCorners[0].Y;

            // Corner order is upper-left, lower-left, lower-right, upper-right, the same order as
            // FourCornersInside and FinderCorners.
            FourCorners[0].X = (float)SkewLeft;
            FourCorners[0].Y = (float)SkewTop;
            FourCorners[1].X = FourCorners[0].X;
            FourCorners[1].Y = (float)SkewBottom;
            FourCorners[2].X = (float)SkewRight;
            FourCorners[2].Y = FourCorners[1].Y;
            FourCorners[3].X = FourCorners[2].X;
            FourCorners[3].Y = FourCorners[0].Y;

            // Target points of the deskew warp: at 200 dpi upper-left is (72, 88) and lower-right
            // is about (1608.9, 2293.5).
            FourCornersInside[0] = new Point2f(
                resolution * meta.UpperLeft.X,
                resolution * meta.UpperLeft.Y);
            FourCornersInside[1] = new Point2f(
                resolution * meta.LowerLeft.X,
                resolution * meta.LowerLeft.Y);
            FourCornersInside[2] = new Point2f(
                resolution * meta.LowerRight.X,
                resolution * meta.LowerRight.Y);
            FourCornersInside[3] = new Point2f(
                resolution * meta.UpperRight.X,
                resolution * meta.UpperRight.Y);

            SkewRect2f = new Rect2f(
            resolution * meta.LeftSkewMarkOffset,
            resolution * meta.TopSkewMarkOffset,
            resolution * (meta.RightSkewMarkOffset - meta.LeftSkewMarkOffset),
            resolution * (meta.BottomSkewMarkOffset - meta.TopSkewMarkOffset));

            // The answer area is the skew rectangle shrunk by one skew mark size on each side:
            // (57, 73, ≈1566.9, 2235.5) becomes (87, 103, ≈1506.9, 2175.5), and rounding half up
            // gives (87, 103, 1507, 2176).
            AnswerRect2f = SkewRect2f;
            AnswerRect2f.Inflate((-(resolution * meta.SkewWidth * 1.0f)), (-(resolution * meta.SkewHeight * 1.0f))); // の内側方向

            AnswerRect = new Rect((int)Math.Floor(AnswerRect2f.X + 0.5), (int)Math.Floor(AnswerRect2f.Y + 0.5),
                (int)Math.Floor(AnswerRect2f.Width + 0.5), (int)Math.Floor(AnswerRect2f.Height + 0.5));

            // Nominal skew mark area is 30 * 30 = 900 px² at 200 dpi, so the scaled bounds run
            // from 540 to 1350.
            Area = resolution * meta.SkewWidth * (resolution * meta.SkewHeight);
            AreaPoint06 = Area * 0.6;
            AreaPoint07 = Area * 0.7;
            AreaPoint08 = Area * 0.8;
            AreaPoint13 = Area * 1.3;
            AreaPoint14 = Area * 1.4;
            AreaPoint15 = Area * 1.5;

            FormPixX = (int)(resolution * meta.Width);
            FormPixY = (int)(resolution * meta.Height);
            StartX = meta.StartX;
            EndX = meta.EndX;
            Width = resolution * meta.SkewWidth;
            Height = resolution * meta.SkewHeight;
            // Because the timing mark is wider than tall (0.05 ≤ 0.17), the minimum area is
            // TmHeight², 10 * 10 = 100 px; otherwise it is (TmWidth * 0.8)².
            MinimumAreaOfTm = (int)((meta.TmHeight <= meta.TmWidth) ? TmHeight * TmHeight : TmWidth08 * TmWidth08);
        }
        /// <summary>
        /// Both bounds are strict, so at 200 dpi a side of exactly 24 or 36 px is rejected; width
        /// and height are tested separately.
        /// </summary>
        internal bool ItIsSkewMarkFromSize(Size2f sz)
        {//サイズが0.15*0.15±20%だ。
            bool returnValue = false;
            if ((widthPoint08 < sz.Width && sz.Width < widthPoint12) && (heightPoint08 < sz.Height && sz.Height < heightPoint12))
                returnValue = true;
            return returnValue;
        }

        /// <summary>
        /// lyingDown swaps the axes: upright needs height ≥ TmHeight06 (6 px) and width ≥
        /// TmMinimumWidth (23.8 px), and lying down checks the same values against the other sides.
        /// </summary>
        internal bool IsItPossibleToBeSmOrTmFromRect(bool lyingDown, Rect cont)//0621
        {   // cont: 調べる輪郭
            var returnValue = false;
            if (lyingDown)
            {   //横倒しの方形の時
                if ((cont.Size.Height >= TmMinimumWidth) && (cont.Size.Width >= TmHeight06))
                {
                    returnValue = true;
                }
            }
            else
            {
                if ((cont.Size.Height >= TmHeight06) && (cont.Size.Width >= TmMinimumWidth))
                {
                    returnValue = true;
                }
            }
            return returnValue;
        }
    }
}
