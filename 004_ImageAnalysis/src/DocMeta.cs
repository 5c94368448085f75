/*
 * Holds the printed layout of a form, in inches, for one page size and one mark spacing: skew mark
 * positions and size, the logo area, timing mark size, grid pitch and counts, and four inner
 * corner points. The constructor first sets the values shared by every size, then takes the page
 * width and height from DocSize, then fills the spacing-dependent fields from Spacings. MetaList
 * builds one instance per supported pair, and SkewMarks multiplies the chosen one by the scan
 * resolution to get pixel values.
 */
using OpenCvSharp;

namespace ImageAnalysis
{
    /// <summary>
    /// All fields are readonly and are set only in the constructor.
    /// </summary>
    internal struct DocMeta
    {
        private static class Constants
        {
            /// <summary>
            /// Grid pitches in inches: OnePica gives six rows or columns per inch, PointTwo five
            /// per inch and Point125 eight per inch.
            /// </summary>
            public const double OnePica = 1.0 / 6.0; //1ピカ(≒1/6インチ
            public const double PointTwo = 0.2;
            public const double Point125 = 0.125;
        }

        public readonly float SkewWidth;
        public readonly float SkewHeight;

        public readonly float BottomSkewMarkOffset;
        public readonly float RightSkewMarkOffset;

        public readonly float LogoX;
        public readonly float LogoY;
        public readonly float LogoWidth;
        public readonly float LogoHeight;

        public readonly float Width;
        public readonly float Height;
        public readonly float TopSkewMarkOffset;
        public readonly float LeftSkewMarkOffset;

        /// <summary>
        /// Distances between opposite skew mark offsets; for 6H6V they are 11.5425 - 0.365 =
        /// 11.1775 and 8.1193 - 0.285 = 7.8343 inches.
        /// </summary>
        public readonly float BottomSkewMarkOffsetFromTopSkew;
        public readonly float RightSkewMarkOffsetFromLeftSkew;
        /// <summary>
        /// Inner corner rectangle in inches, inset 0.075 inch from the skew mark offsets; SkewMarks
        /// scales these into FourCornersInside, the target of the deskew warp.
        /// </summary>
        public readonly Point2f UpperLeft;
        public readonly Point2f UpperRight;
        public readonly Point2f LowerLeft;
        public readonly Point2f LowerRight;

        public readonly float TmHeight;
        public readonly float TmWidth;
        public readonly float LeftMarkOffset;
        public readonly float MarkWidth;
        public readonly float MarkHeight;

        public readonly int LeftAlignmentMarkCell;

        /// <summary>
        /// Grid pitch in inches per row (Y) and per column (X); GridY and GridX are the cell
        /// counts, and EndY and EndX are derived from them, for example EndX = 50 - 3 = 47.
        /// </summary>
        public readonly double SpacingY;
        public readonly double SpacingX;
        public readonly int GridY;
        public readonly int EndY;
        public readonly int GridX;
        public readonly int StartX;
        public readonly int EndX;


        /// <summary>
        /// Both arguments default to the 8.5 by 12 inch page with 6H6V spacing, and any unlisted
        /// value of either enum falls through the default labels to those same choices.
        /// </summary>
        public DocMeta(DocSize size = DocSize.W850H1200, Spacings space = Spacings.InLine6H6V)
        {
            #region 8.5インチ共通
            var margin = 0.075f; //仕上がりサイズから0.075インチ内側の長方形を内側隅部作成に使用
            // These are set before either switch, so every page size shares the same skew mark
            // size, bottom and right mark offsets, and logo area.
            SkewWidth = 0.15f;
            SkewHeight = 0.15f;
            BottomSkewMarkOffset = 11.5425f;
            RightSkewMarkOffset = 8.1193f;
            LogoX = 2f;
            LogoY = 11.48f;
            LogoWidth = 1.1f;
            LogoHeight = 0.3f;
            #endregion
            switch (size)
            {
                case DocSize.W325H750:
                    Width = 3.25f;
                    Height = 7.5f;
                    break;
                case DocSize.W850H1200:
                default:
                    Width = 8.5f;
                    Height = 12f;
                    break;
                case DocSize.W900H1200:
                    Width = 9f;
                    Height = 12f;
                    break;
            }

            switch (space)
            {
                // Six rows and six columns per inch over 70 rows by 50 columns; only here does
                // EndY equal GridY, while the other cases use GridY - 1.
                case Spacings.InLine6H6V:
                default:
                    TopSkewMarkOffset = 0.365f; //0.365(段低L高速 6.2mm)
                    LeftSkewMarkOffset = 0.285f;//0.285(段低L-6H)
                    BottomSkewMarkOffsetFromTopSkew = BottomSkewMarkOffset - TopSkewMarkOffset;
                    RightSkewMarkOffsetFromLeftSkew = RightSkewMarkOffset - LeftSkewMarkOffset;

                    TmHeight = 0.05f; //6号ポイント
                    TmWidth = 0.17f;
                    LeftMarkOffset = 0.46f;
                    MarkWidth = 0.135f;
                    MarkHeight = 0.093f;

                    LeftAlignmentMarkCell = 2;

                    SpacingY = Constants.OnePica;
                    SpacingX = Constants.OnePica;
                    GridY = 70;
                    EndY = GridY;
                    GridX = 50;
                    StartX = 0;
                    EndX = GridX - 3;

                    // Each corner moves from the skew mark offsets toward the page center:
                    // UpperLeft is (0.285 + 0.075, 0.365 + 0.075) = (0.36, 0.44) inch and
                    // LowerRight is (8.0443, 11.4675) inch.
                    UpperLeft = new Point2f((float)(LeftSkewMarkOffset + margin), (float)(TopSkewMarkOffset + margin));
                    UpperRight = new Point2f((float)(RightSkewMarkOffset - margin), (float)(TopSkewMarkOffset + margin));
                    LowerLeft = new Point2f((float)(LeftSkewMarkOffset + margin), (float)(BottomSkewMarkOffset - margin));
                    LowerRight = new Point2f((float)(RightSkewMarkOffset - margin), (float)(BottomSkewMarkOffset - margin));
                    break;

                // Same as 6H6V except that the top mark sits at 0.35 inch and rows use a 0.2 inch
                // pitch over 66 rows, so UpperLeft becomes (0.36, 0.425) inch.
                case Spacings.InLine6H5V:
                    TopSkewMarkOffset = 0.35f;
                    LeftSkewMarkOffset = 0.285f;//0.285(段低L-6H)
                    BottomSkewMarkOffsetFromTopSkew = BottomSkewMarkOffset - TopSkewMarkOffset;
                    RightSkewMarkOffsetFromLeftSkew = RightSkewMarkOffset - LeftSkewMarkOffset;

                    TmHeight = 0.05f; //6号ポイント
                    TmWidth = 0.17f;
                    LeftMarkOffset = 0.46f;
                    MarkWidth = 0.135f;
                    MarkHeight = 0.093f;

                    LeftAlignmentMarkCell = 2;

                    SpacingY = Constants.PointTwo;
                    SpacingX = Constants.OnePica;
                    GridY = 66;
                    EndY = GridY - 1;
                    GridX = 50;
                    StartX = 0;
                    EndX = GridX - 3;

                    UpperLeft = new Point2f((float)(LeftSkewMarkOffset + margin), (float)(TopSkewMarkOffset + margin));
                    UpperRight = new Point2f((float)(RightSkewMarkOffset - margin), (float)(TopSkewMarkOffset + margin));
                    LowerLeft = new Point2f((float)(LeftSkewMarkOffset + margin), (float)(BottomSkewMarkOffset - margin));
                    LowerRight = new Point2f((float)(RightSkewMarkOffset - margin), (float)(BottomSkewMarkOffset - margin));
                    break;

                // Uses thinner timing and alignment marks (0.045 and 0.09 inch tall) than the
                // other spacings.
                case Spacings.InLine6H8V:
                    TopSkewMarkOffset = 0.365f;
                    LeftSkewMarkOffset = 0.285f;//0.285(段低L-6H)
                    BottomSkewMarkOffsetFromTopSkew = BottomSkewMarkOffset - TopSkewMarkOffset;
                    RightSkewMarkOffsetFromLeftSkew = RightSkewMarkOffset - LeftSkewMarkOffset;

                    TmHeight = 0.045f; //6号ポイント
                    TmWidth = 0.17f;
                    LeftMarkOffset = 0.46f;
                    MarkWidth = 0.135f;
                    MarkHeight = 0.09f;

                    LeftAlignmentMarkCell = 2;

                    // 0.2 / 8 * 5 = 0.125 inch, which gives eight rows per inch across 66 rows.
                    SpacingY = Constants.PointTwo / (double)8 * (double)5;
                    SpacingX = Constants.OnePica;
                    GridY = 66;
                    EndY = GridY - 1;
                    GridX = 50;
                    StartX = 0;
                    EndX = GridX - 3;

                    UpperLeft = new Point2f((float)(LeftSkewMarkOffset + margin), (float)(TopSkewMarkOffset + margin));
                    UpperRight = new Point2f((float)(RightSkewMarkOffset - margin), (float)(TopSkewMarkOffset + margin));
                    LowerLeft = new Point2f((float)(LeftSkewMarkOffset + margin), (float)(BottomSkewMarkOffset - margin));
                    LowerRight = new Point2f((float)(RightSkewMarkOffset - margin), (float)(BottomSkewMarkOffset - margin));
                    break;
            }
        }
    }
}
