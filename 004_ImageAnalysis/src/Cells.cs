/*
 * Builds a per-instance grid of answer-cell rectangles from a dpi and layout values that
 * MetaList.Extract returns for the given document size and spacing. Each cell keeps a center point
 * and a rectangle of mark width by mark height around it, both rounded to whole pixels. Row Y
 * positions come from spacing, or, when rotated marks are passed in, partly from those marks'
 * centers.
 */
using System;
using OpenCvSharp;

namespace ImageAnalysis {
    /// <summary>
    /// Cell positions live in a grid of each instance's own.
    /// </summary>
    public struct Cells  {
        readonly Answer[,] Grid;

        private struct Answer {
            
            internal Point2f mCenter;
            internal Rect2f mQuad;
            /// <summary>
            /// Rounds to the nearest pixel via floor(x + 0.5); e.g. center X 100 and width 25 give
            /// left floor(88) = 88 and width floor(25.5) = 25.
            /// </summary>
            public Answer( Point2f cent, double width, double height )  {
                mCenter = cent;
                var left = (float)Math.Floor( cent.X - width / 2.0 + 0.5 );
                var top  = (float)Math.Floor( cent.Y - height / 2.0 + 0.5 );
                mQuad =   new Rect2f ( left, top, (float)Math.Floor( width + 0.5 ), (float)Math.Floor( height + 0.5 ) );
            }
        }


        /// <summary>
        /// Indexed row first, then column, matching the grid's [GridY, GridX] layout.
        /// </summary>
        public Rect2f this[ int y, int x ] {
            get => Grid[ y, x ].mQuad;
            private set => Grid[ y, x ].mQuad = value;
        }
        public Point2f Center( int y, int x ) => Grid[ y, x ].mCenter;

        readonly double mCompleteRankPixels;
        public double CompleteRankPixels => mCompleteRankPixels;

        public Cells( int dpi, RotatedRect[] tmY = null, DocSize size = DocSize.W850H1200, Spacings space = Spacings.InLine6H6V ) {
            var meta        = MetaList.Extract( size, space );
            Grid            = new Answer[ meta.GridY, meta.GridX ];
            var rankX       = dpi * meta.LeftMarkOffset;
            var alignmentX  = meta.LeftAlignmentMarkCell * (dpi * meta.SpacingX);    // if LeftAlignmentMarkCell is negative, Alignment* is negative number, left is increased
            // When alignmentX is not below rankX, the unshifted offset is kept; e.g. rankX 60 and
            // alignmentX 30 give 30, while alignmentX 70 leaves 60.
            rankX           = (float)(rankX > alignmentX ? rankX - alignmentX : rankX);      // must rely on positive number
            var rankY       = dpi * meta.TopSkewMarkOffset;
            var width       = dpi * meta.MarkWidth;
            var tmHeight    = dpi * meta.TmHeight;
            
            // Half the unrounded area of one cell rectangle, in pixels.
            mCompleteRankPixels = (width / 2 ) * tmHeight;

            // Without marks, both coordinates of every cell come from the fixed offsets and
            // spacing.
            if( tmY == null || tmY.Length == 0 ) {
                for( var isq = 0; isq < meta.GridX; isq++ )
                    for( var zap = 0; zap < meta.GridY; zap++ )
                        Grid[ zap, isq ] = new Answer ( 
                                new Point2f(
                                      (float)Math.Floor( rankX + dpi * meta.SpacingX * isq + 0.5 )
                                    , (float)Math.Floor( rankY + dpi * meta.SpacingY * zap + 0.5 ) )
                            , width, tmHeight );
            } else {
                for( var isq = 0; isq < meta.GridX; isq++ )
                    for( var zap = 0; zap < meta.GridY; zap++ ) {
                        float fcy;
                        // X always comes from spacing. Row 0 and rows 2 up to tmY.Length - 1 take
                        // the mark's center Y. Row 1 and rows past the last mark use spacing.
                        // tmY[0] is safe to read because this branch runs only when the array is
                        // non-empty.
                        if      ( zap == 0 )        fcy = tmY[ 0 ].Center.Y;   //  y cordinates per tm
                        else if ( zap == 1          //  or beyond tmY   
                        ||        zap >= tmY.Length ) fcy = (float) Math.Floor( rankY + dpi * meta.SpacingY * zap + 0.5 );
                        else                            fcy = tmY[ zap ].Center.Y;   //  y cordinates per tm
                        Grid[ zap, isq ] = new Answer ( 
                                new Point2f(
                                      (float)Math.Floor( rankX + dpi * meta.SpacingX * isq + 0.5 )
                                    , fcy )
                            , width, tmHeight );
                    }
             }
        }
    }
}
