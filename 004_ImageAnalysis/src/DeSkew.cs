#define DEBUG_PIXEL_WRITE_UP
using GeneralClass;
using ImageApi;
using ImageApi.Mark;
using OpenCvSharp;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ImageAnalysis
{
    class DeSkew
    {
        internal readonly int BlackThresh;
        internal DeSkew(SkewMarks sk)
        {
            var leftX = sk.SkewTopMarginStart;
            var rightX = sk.SkewBottomMarginEnd;
            var topY = sk.SkewLeftMarginStart;
            var bottomY = sk.SkewRightMarginEnd;

            var margin = sk.Margin * 2;
            var topYInner = leftX + margin;
            var bottomYInner = rightX - margin;
            var leftXInner = topY + margin;
            var rightXInner = bottomY - margin;
            mNormalBorfer = new Border(sk.Margin, leftX, rightX, topY, bottomY, topYInner, bottomYInner, leftXInner, rightXInner);

            this.BlackThresh = sk.GetBlackThresh();
            TraceTextWriter.TraceWithTimeStamp($"ImageAnalisys.DeSkew.BlackThresh:[ {BlackThresh} ]");
        }
        internal (Point2f[], bool) GetQuadrangleVertices3(SkewMarks sk, Mat gray)
        {
            var topY = 0.0;
            var bottomY = 0.0;
            var leftX = 0.0;
            var rightX = 0.0;
            Point2f[] rtn = null;
            var lyingDown = false;
            var posError = false;
            Point[][] squares = null;
            using (var gray2 = gray.Clone())
            {
                Cv2.Threshold(gray2, gray2, BlackThresh, 255, ThresholdTypes.BinaryInv);
                squares = gray2.FindContoursAsArray(RetrievalModes.External, ContourApproximationModes.ApproxSimple);
                if( gray2.Width > gray2.Height )
                {
                    lyingDown = true;
                }
            }
            if( lyingDown )
            {
                topY = sk.SkewLeftMarginStart;
                bottomY = sk.SkewRightMarginEnd;
                leftX = sk.SkewTopMarginStart;
                rightX = sk.SkewBottomMarginEnd;
            }
            else
            {
                topY = sk.SkewTopMarginStart;
                bottomY = sk.SkewBottomMarginEnd;
                leftX = sk.SkewLeftMarginStart;
                rightX = sk.SkewRightMarginEnd;
            }

            var skews = squares.Where(a => {
                var rc = Cv2.MinAreaRect(a);
                var size = rc.Size.Width * rc.Size.Height;
                if ( sk.AreaPoint08 < size && size < sk.AreaPoint13 &&
                    leftX < rc.Center.X && rc.Center.X < rightX && topY < rc.Center.Y && rc.Center.Y < bottomY)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }).Select(x => Cv2.MinAreaRect(x)).ToArray();


            var px0 = 9999.0f;
            var px1 = 0f;
            var py0 = 9999.0f;
            var py1 = 0f;
            foreach( var skp in skews )
            {
                if( skp.Center.Y < py0 )
                {
                    py0 = skp.Center.Y;
                }
                if ( skp.Center.Y > py1 )
                {
                    py1 = skp.Center.Y;
                }
                if ( skp.Center.X < px0 )
                {
                    px0 = skp.Center.X;
                }
                if (skp.Center.X > px1)
                {
                    px1 = skp.Center.X;
                }
            }

            // とりあえず 左右上下をきめる( px0 も py0も小さいことが保障されていない。)
            var tmpSkews = new RotatedRect[4];
            var skIndex = 0;
            var upper = 0;
            var upper2 = 0;
            var YUpperIndexThresh = (int)(py0 + sk.Height * 2);
            var YUpperIndexThresh2 = (int)(py1 - sk.Height * 2);
            var XUpperIndexThresh = (int)px1 / 2;
            foreach ( var skp in skews )
            {
                if ( skp.Center.Y < YUpperIndexThresh || skp.Center.Y > YUpperIndexThresh2 )
                {
                    // タイミングの誤検出を防ぐため
                    if (skp.Center.Y < YUpperIndexThresh && skp.Center.X < XUpperIndexThresh )
                    {
                        upper2 += 1;
                    }
                    skIndex = skp.Center.Y < YUpperIndexThresh ? 0 : 1;

                    if ( skp.Center.X < px0 + sk.Width * 2 )
                    {
                        tmpSkews[skIndex] = skp;
                        upper += 1;
                    }
                    else if ( skp.Center.X > px1 - sk.Width * 2 )
                    {
                        skIndex = skp.Center.Y > YUpperIndexThresh2 ? 2 : 3;
                        tmpSkews[skIndex] = skp;
                        upper += 1;
                    }
                }
            }

            // TMの検出
            var posErrorTm = false;
            if ( upper2 < 3 )
            {
                posError = true;

                // 集積辺の検出
                RotatedRect[] tmAry = null;
                if ( px1 < py1 )
                {
                    tmAry = squares.Where(a => {
                        var tmm = Cv2.MinAreaRect(a).Size.Width;
                        if ( tmm > sk.TmWidth08 )
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }).Select(a => Cv2.MinAreaRect(a)).ToArray();
                }
                else
                {
                    tmAry = squares.Where(a => {
                        var tmm = Cv2.MinAreaRect(a).Size.Height;
                        if (tmm > sk.TmWidth08)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }).Select(a => Cv2.MinAreaRect(a)).ToArray();
                }

                if ( tmAry.Count() > 10 )
                {
                    Func<RotatedRect[], int, RotatedRect[]> shift = (source , shiftVal) => {
                        if( shiftVal == 0 )
                        {
                            return source;
                        }
                        var tmpAry = new RotatedRect[4];
                        if( shiftVal > 0 )
                        {
                            for ( int i = 0; i < 4; i++)
                            {
                                tmpAry[(i + shiftVal) % 4] = source[i];
                            }
                        }
                        return tmpAry;
                    };

                    var maxAry = new int[4];
                    foreach ( var tm in tmAry )
                    {
                        if( tm.Center.Y < YUpperIndexThresh )
                        {
                            maxAry[1] += 1;
                        }
                        else if  ( tm.Center.X > px1 - sk.Width * 2 )
                        {
                            maxAry[2] += 1;
                        }
                        else if(tm.Center.Y > YUpperIndexThresh2)
                        {
                            maxAry[3] += 1;
                        }
                    }
                    var max = maxAry.Select(( val, idx) => new { V = val, I = idx }).Aggregate((max, working) => (max.V > working.V) ? max : working).I;
                    if ( max > 0 && max < 4)
                    {
                        tmpSkews = shift(tmpSkews, max);
                    }
                    else
                    {
                        posErrorTm = true;
                        TraceTextWriter.TraceWithTimeStamp("Deskew!!! ERROR Timing Mark検出：集積辺を検出に失敗。");
                    }
                }
                else
                {
                    posErrorTm = true;
                    TraceTextWriter.TraceWithTimeStamp("Deskew!!! ERROR Timing Mark検出：TMが10個以上検出出来ない。");
                }
            }

            if (upper != 4 || tmpSkews.Any(s => s.Size.Width == 0))
            {
                TraceTextWriter.TraceWithTimeStamp("Deskew!!! ERROR Skew Mark検出：4隅が検出出来ない。");
            }
            else if (upper == 4 && !posErrorTm )
            {
                rtn = new Point2f[4];
                for (int i = 0; i < 4; i++)
                {
                    rtn[i] = tmpSkews[i].Center;
                }
            }

            return (rtn, posError);
        }

#if DEBUG_PIXEL_WRITE_UP
        public (List<Point[]>,List<Point[]>,bool) PicupFinderAndTm(OpenCvSharp.Mat bgr, SkewMarks sk, string debugFname = null)
        {
            var lyingDown = (bgr.Width > bgr.Height) ? true : false;
            var br = GetBorder(sk, lyingDown);
            var resultFinder = new List<Point[]>();
            var resultTm = new List<Point[]>();

            var CFinderDoublePix = CFinderPix * CFinderPix * 1.1;
            var CFinderDoublePixR = (CFinderDoublePix * 0.6);
            var CTmDoublePix = sk.TmWidth * sk.TmHeight * 1.1;
            var CTmDoublePixR = sk.TmWidth * sk.TmHeight * 0.25;

            using (var gray = bgr.CvtColor(ColorConversionCodes.RGB2GRAY))
            using (var m = gray.AdaptiveThreshold(100, AdaptiveThresholdTypes.GaussianC, ThresholdTypes.BinaryInv, 19, 1))
            {
                var squareContours = m.FindContoursAsArray(RetrievalModes.External, ContourApproximationModes.ApproxSimple);

                var lstCenters = new List<double>();
                var lstRectCenters = new List<withCenter>();
                var tmEvent = new Func<Point[], List<double>, withCenter>((app, lst) =>
                {
                    var M = Cv2.Moments(app);
                    var center = new Point((int)(M.M10 / M.M00), (int)(M.M01 / M.M00));
                    var lOrW = lyingDown ? center.Y : center.X;
                    lst.Add(lOrW);
                    return new withCenter(lOrW, app);
                });

                var lstCentersFinder0 = new List<double>();
                var lstCentersFinder1 = new List<double>();
                var lstRectCentersFinder = new List<withCenter>();
                var finderEvent = new Func<Point[], withCenter>(app =>
                {
                    var M = Cv2.Moments(app);
                    var center = new Point((int)(M.M10 / M.M00), (int)(M.M01 / M.M00));
                    var lOrW = lyingDown ? center.Y : center.X;
                    var half = lyingDown ? sk.FormPixY / 2 : sk.FormPixX / 2;
                    new Action<double, double>((c, threshold) =>
                    {
                        if (c < threshold)
                        {
                            lstCentersFinder0.Add(c);
                        }
                        else
                        {
                            lstCentersFinder1.Add(c);
                        }
                    })(lOrW, half);
                    return new withCenter(lOrW, app);
                });

                foreach (var squareP in squareContours)
                {
                    var squareApprox = Cv2.ApproxPolyDP(squareP, Cv2.ArcLength(squareP, true) * 0.04, true);
                    if (squareApprox.Length != 4 || !Cv2.IsContourConvex(squareApprox))
                    {
                        continue;
                    }
                    float maxCosine = 0;
                    for (int i = 2; i < 5; i++)
                    {
                        var cosine = Math.Abs(ImageApi.Mark.Squares.angle(squareApprox[i % 4], squareApprox[i - 2], squareApprox[i - 1]));
                        maxCosine = Math.Max(maxCosine, cosine);
                    }
                    if (maxCosine >= 0.3)
                    {
                        continue;
                    }
                    var rcTm = Cv2.BoundingRect(squareApprox);
                    if (br.rect.Contains(rcTm))
                    {
                        continue;
                    }
                    var shape = ImageApi.Mark.Squares.GetShape(squareApprox);
                    var area = Math.Abs(Cv2.ContourArea(squareApprox));
                    if (shape == "rectangle" && area > CTmDoublePixR && area <= CTmDoublePix)
                    {
                        lstRectCenters.Add(tmEvent(squareApprox, lstCenters));
                    }
                    else if (shape == "square" && area > CFinderDoublePixR && area <= CFinderDoublePix)
                    {
                        lstRectCentersFinder.Add(finderEvent(squareApprox));
                    }
                }

                var getListForDraw = new Func<double, List<double>, List<withCenter>, List<Point[]>>((distance, lstCenter, lstRc) =>
                {
                    var centerMin = LinQCustomMethods.Median(lstCenter) - distance;
                    var centerMax = centerMin + distance * 2;
                    return lstRc.Where(e => centerMin < e.center && e.center < centerMax).Select(e => e.approx).ToList();
                });
                resultTm = getListForDraw(sk.TmWidth * 0.8, lstCenters, lstRectCenters);

                var dFinderPix = CFinderPix * 0.8;
                resultFinder = getListForDraw(dFinderPix, lstCentersFinder0, lstRectCentersFinder);
                resultFinder.AddRange(getListForDraw(dFinderPix, lstCentersFinder1, lstRectCentersFinder));
            }

            #region デバッグ用書き込み
            if ( debugFname != null)
            {
                var mat = new Mat(debugFname, ImreadModes.Color);
                Cv2.DrawContours(mat, resultFinder, -1, new Scalar(0, 0, 255), 1);
                Cv2.DrawContours(mat, resultTm, -1, new Scalar(0, 0, 255), 1);
                ImTools.WriteMatUnderBar(mat, debugFname);
            }
            #endregion デバッグ用書き込み

            return (resultFinder, resultTm, lyingDown);
        }

        public Point2f[] GetQuadrangleForTransform(List<Point[]> finder, List<Point[]> tm, bool lyingDown)
        {
            var rtn = new Point2f[4];
            var finderMin = finder.Min(e => Cv2.BoundingRect(e).Y);
            var finderMax = finder.Max(e => Cv2.BoundingRect(e).Y);
            var finderMin2 = finder.Min(e => Cv2.BoundingRect(e).X);
            var finderMax2 = finder.Max(e => Cv2.BoundingRect(e).X);
            var finderMax3 = tm.Max(e => Cv2.BoundingRect(e).Y);
            var finderMax4 = tm.Max(e => Cv2.BoundingRect(e).X);
            var sel = 0;

            if( lyingDown )
            {
                if( finderMax < finderMax3 )
                {
                    foreach ( var P in finder )
                    {
                        Cv2.MinEnclosingCircle(P, out var rPoint, out var rR);
                        if( !(rPoint.X > (finderMin2 + 200) && rPoint.X < (finderMax2 - 200)) )
                        {
                            if( rPoint.Y < (finderMin + 100))
                            {
                                if ( rPoint.X > finderMax2 - 200 )
                                {
                                    rtn[2] = rPoint;
                                    sel++;
                                    continue;
                                }
                                else
                                {
                                    rtn[3] = rPoint;
                                    sel++;
                                    continue;
                                }
                            }
                            else
                            {
                                if ( rPoint.X < finderMin2 + 200)
                                {
                                    rtn[0] = rPoint;
                                    sel++;
                                }
                                else
                                {
                                    rtn[1] = rPoint;
                                    sel++;
                                }
                            }
                        }
                    }
                    
                }
                else
                {
                    foreach (var P in finder)
                    {
                        Cv2.MinEnclosingCircle(P, out var rPoint, out var rR);
                        if (!(rPoint.X > (finderMin2 + 200) && rPoint.X < (finderMax2 - 200)))
                        {
                            if (rPoint.Y < (finderMin + 100))
                            {
                                if (rPoint.X > finderMax2 - 200)
                                {
                                    rtn[0] = rPoint;
                                    sel++;
                                    continue;
                                }
                                else
                                {
                                    rtn[1] = rPoint;
                                    sel++;
                                    continue;
                                }
                            }
                            else
                            {
                                if (rPoint.X < finderMin2 + 200)
                                {
                                    rtn[2] = rPoint;
                                    sel++;
                                }
                                else
                                {
                                    rtn[3] = rPoint;
                                    sel++;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                if( finderMax2 < finderMax4)
                {
                    foreach (var P in finder)
                    {
                        Cv2.MinEnclosingCircle(P, out var rPoint, out var rR);
                        if (!(rPoint.Y > (finderMin + 200) && rPoint.Y < (finderMax - 200)))
                        {
                            if ( rPoint.Y > finderMax - 100)
                            {
                                if( rPoint.X > finderMax2 - 200 )
                                {
                                    rtn[0] = rPoint;
                                    sel++;
                                }
                                else
                                {
                                    rtn[3] = rPoint;
                                    sel++;
                                }
                            }
                            else
                            {
                                if ( rPoint.X < finderMin2 + 200)
                                {
                                    rtn[2] = rPoint;
                                    sel++;
                                }
                                else
                                {
                                    rtn[1] = rPoint;
                                    sel++;
                                }
                            }
                        }
                    }
                }
                else
                {
                    foreach (var P in finder)
                    {
                        Cv2.MinEnclosingCircle(P, out var rPoint, out var rR);
                        if (!(rPoint.Y > (finderMin + 200) && rPoint.Y < (finderMax - 200)))
                        {
                            if (rPoint.Y > finderMax - 100)
                            {
                                if (rPoint.X > finderMax2 - 200)
                                {
                                    rtn[2] = rPoint;
                                    sel++;
                                }
                                else
                                {
                                    rtn[1] = rPoint;
                                    sel++;
                                }
                            }
                            else
                            {
                                if ( rPoint.X < finderMin2 + 200 )
                                {
                                    rtn[0] = rPoint;
                                    sel++;
                                }
                                else
                                {
                                    rtn[3] = rPoint;
                                    sel++;
                                }
                            }
                        }
                    }
                }
            }

            if ( sel != 4 )
            {
                rtn = null;
            }
            return rtn;
        }
#endif

        private Border GetBorder(SkewMarks sk, bool lyingDown)
        {
            double topY;
            double bottomY;
            double leftX;
            double rightX;
            if (lyingDown)
            {
                topY = sk.SkewLeftMarginStart;
                bottomY = sk.SkewRightMarginEnd;
                leftX = sk.SkewTopMarginStart;
                rightX = sk.SkewBottomMarginEnd;
            }
            else
            {
                topY = sk.SkewTopMarginStart;
                bottomY = sk.SkewBottomMarginEnd;
                leftX = sk.SkewLeftMarginStart;
                rightX = sk.SkewRightMarginEnd;
            }

            var margin = sk.Margin * 2;
            var topYInner = topY + margin;
            var bottomYInner = bottomY - margin;
            var leftXInner = leftX + margin;
            var rightXInner = rightX - margin;
            return new Border( sk.Margin, topY, bottomY, leftX, rightX, topYInner, bottomYInner, leftXInner, rightXInner);
        }

        private void DumpCoordinate( RotatedRect[] skewsAndFormid, Border br )
        {
            var i = 1;
            TraceTextWriter.TraceWithTimeStamp($" Checked Boundary : Top[{br.topY:#,0}-{br.topYInner:#,0}]:Bottom[{br.bottomYInner:#,0}-{br.bottomY:#,0}]:Left[{br.leftX:#,0}-{br.leftXInner:#,0}]:Right[{br.rightXInner:#,0}-{br.rightX:#,0}]");
            foreach ( var p in skewsAndFormid )
            {
                TraceTextWriter.TraceWithTimeStamp($" Dump List No.[{i}] Width:[{p.Size.Width:#,0}] Height:[{p.Size.Height:#,0}] X:[{p.Center.X:#,0}] Y[{p.Center.Y:#,0}]");
                i++;
            }
        }

        private readonly int CFinderPix = 40;
        private Border  mNormalBorfer;

        internal (Rect[], Border) GetFormIdFromRectangle( SkewMarks sk, Mat bgr)
        {
            var lyingDown = (bgr.Width > bgr.Height) ? true : false;
            var br = GetBorder(sk, lyingDown);
            using (Mat gray = bgr.CvtColor(ColorConversionCodes.RGB2GRAY))
            {
                Cv2.Threshold(gray, gray, BlackThresh, 255, ThresholdTypes.BinaryInv);

                Cv2.MorphologyEx(gray, gray, MorphTypes.Close, Cv2.GetStructuringElement(MorphShapes.Rect, new Size(4, 4)));

                var squares = gray.Clone().FindContoursAsArray(RetrievalModes.External, ContourApproximationModes.ApproxSimple, new Point(0, 0));
                var formIdRectTmp = squares
                    .Where(square => (Cv2.ApproxPolyDP(square, 10, true).Count() == 4)).Select(x => Cv2.BoundingRect(x))
                    .ToArray();
                var TmWidth20 = sk.TmWidth * 2;
                var maxHight = bgr.Height - 7;
                var formIdRect = formIdRectTmp
                    .Where(rc => rc.Width < TmWidth20 && rc.Height < TmWidth20 && rc.Y < maxHight && rc.Y > 5 ).ToArray()
                    .Where(a =>
                    {
                        if (sk.IsItPossibleToBeSmOrTmFromRect(lyingDown, a) && !IsItInsideBorderInner(br, a))   // フィルターする。
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }).ToArray();
                return (formIdRect, br);
            }
        }
        internal (Point2f[], bool) GetQuadrangleVerticesTmInside(SkewMarks sk, Mat bgr)
        {
            var returnVal = false;
            var rtn = (Point2f[])null;
            using (var tbgr = bgr.Clone())
            {
                var (skewsAndFormidRasu, br) = GetFormIdFromRectangle(sk, tbgr);

                // 1. X,Y のMINとMAXを取得します。
                var mRx0 = 9999.0f;
                var mRx1 = 0f;
                var mRy0 = 9999.0f;
                var mRy1 = 0f;
                foreach (var rr in skewsAndFormidRasu)
                {
                    if (rr.Y < mRy0) mRy0 = rr.Y;
                    if (rr.Y > mRy1) mRy1 = rr.Y;
                    if (rr.X < mRx0) mRx0 = rr.X;
                    if (rr.X > mRx1) mRx1 = rr.X;
                }

                // 2. MIN,MAX から、左右上下を特定するための閾値をきめて、スキューマークを取得する。
                var tmp = new Rect[4];
                var roop = 0;       // 取得数
                var upper = 0;
                var yTh0 = (int)(mRy0 + sk.Height * 2);
                var yTh1 = (int)(mRy1 - sk.Height * 3);
                var xTh = (int)mRx1 / 2;
                foreach (var skp in skewsAndFormidRasu)
                {
                    if (skp.Height < sk.TmHeight13 || skp.Width < sk.TmHeight13)
                    {
                        continue;
                    }
                    if (skp.Y < yTh0 || skp.Y > yTh1)
                    {
                        // タイミングの誤検出を防ぐため
                        if (skp.Y < yTh0 && skp.X < xTh)
                        {
                            upper++;
                        }
                        var T = skp.Y < yTh0 ? 0 : 1;

                        // 左の座標が最も近い座標はどれか
                        if (skp.X < mRx0 + sk.Width * 2)
                        {
                            var old = tmp[T].X;
                            var rr = br.leftXInner - br.margin;
                            if (old == 0)
                            {
                                roop++;
                                tmp[T] = skp;
                            }
                            else if (Math.Abs(old - rr) > Math.Abs(skp.X - rr))
                            {
                                tmp[T] = skp;
                            }
                        }
                        // 右の座標が最も近い座標はどれか
                        else if (skp.X > mRx1 - sk.Width * 2)
                        {
                            var T2 = skp.Y > yTh1 ? 2 : 3;
                            var old = tmp[T2].X;
                            var rr = br.rightXInner + br.margin;
                            if (old == 0)
                            {
                                roop++;
                                tmp[T2] = skp;
                            }
                            else if (Math.Abs(old - rr) > Math.Abs(skp.X - rr))
                            {
                                tmp[T2] = skp;
                            }
                        }
                    }
                }
                if (roop < 4)
                {
                    TraceTextWriter.TraceWithTimeStamp($"Deskew!!! ERROR Skew Mark検出異常：4隅が特定出来ません。");
                    TraceTextWriter.TraceWithTimeStamp($" Skew Markが[ {skewsAndFormidRasu.Count()} ]個。検出されました。");
                    if (roop > 4)
                    {
                        TraceTextWriter.TraceWithTimeStamp($"Detail:SkewMark検出過多。下の Dump List を確認してください。");
                    }
                    else
                    {
                        TraceTextWriter.TraceWithTimeStamp($"Detail:SkewMark検出過少。下の Dump List を確認してください。");
                    }
                    DumpCoordinate(skewsAndFormidRasu, br);
                }
                else
                {
                    rtn = new Point2f[4];
                    for (int i = 0; i < 4; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                rtn[i] = tmp[i].BottomRight;
                                break;
                            case 1:
                                rtn[i] = new Point2f((float)tmp[i].Right, (float)tmp[i].Top);
                                break;
                            case 2:
                                rtn[i] = tmp[i].TopLeft;
                                break;
                            case 3:
                                rtn[i] = new Point2f((float)tmp[i].Left, (float)tmp[i].Bottom);
                                break;
                            default:
                                break;
                        }
                    }
                    returnVal = true;

                    // 集積辺検出
                    Rect[] maybeTm = null;
                    if (mRx1 < mRy1)
                    {
                        maybeTm = skewsAndFormidRasu.Where(a => sk.IsItPossibleToBeSmOrTmFromRect(false, a)).ToArray();
                    }
                    else
                    {
                        maybeTm = skewsAndFormidRasu.Where(a => sk.IsItPossibleToBeSmOrTmFromRect(true, a)).ToArray();
                    }
                    if (maybeTm.Count() > 10)
                    {
                        var maybeA = new int[4];
                        foreach (var jp in maybeTm)
                        {
                            if (jp.Y < yTh0)
                            {
                                maybeA[1]++;
                            }
                            else if (jp.X > mRx1 - sk.Width * 2)
                            {
                                maybeA[2]++;
                            }
                            else if (jp.Y > yTh1)
                            {
                                maybeA[3]++;
                            }
                            else if (jp.X < xTh)
                            {
                                maybeA[0]++;
                            }
                        }
                        if (maybeA.Distinct().Count() > 1)
                        {
                            var max = maybeA.Select((val, idx) => new { V = val, I = idx }).Aggregate((max, working) => (max.V > working.V) ? max : working).I;

                            Func<Point2f[], int, Point2f[]> shift = (source, shiftVal) => {
                                if (shiftVal == 0)
                                {
                                    return source;
                                }
                                var tmpAry = new Point2f[4];
                                if (shiftVal > 0)
                                {
                                    for (int i = 0; i < 4; i++)
                                    {
                                        tmpAry[(i + shiftVal) % 4] = source[i];
                                    }
                                }
                                return tmpAry;
                            };

                            if ( max > 0 )
                            {
                                rtn = shift(rtn, max);
                            }
                            else
                            {
                                returnVal = false;
                            }

                        }
                        else
                        {
                            TraceTextWriter.TraceWithTimeStamp($"Deskew!!! ERROR TM検出異常：TM検出数:{maybeTm.Count()} ");
                            TraceTextWriter.TraceWithTimeStamp($"Detail:集積辺検出に失敗。");
                        }
                    }
                    else
                    {
                        TraceTextWriter.TraceWithTimeStamp($"Deskew!!! ERROR TM検出異常：TM検出数:{maybeTm.Count()} ");
                        TraceTextWriter.TraceWithTimeStamp($"Detail:TMが10個以上検出出来ない。");
                    }
                }
            }
            return (rtn, returnVal);
        }

        internal (Point2f[], bool) GetQuadrangleVerticesTm(SkewMarks sk, Mat bgr)
        {
            var returnVal = false;
            var rtn = (Point2f[])null;
            using (var tbgr = bgr.Clone())
            {
                Point[][] rectangleAndSquareContoursRasu = null;

                var darkThreshold = GetFormIdFromRectangleOld(sk, tbgr);
                var (rsContours, skewsAndFormidRasu, br) = GetContourAndSkewFormIdRotatedRectTm(sk, tbgr);
                rectangleAndSquareContoursRasu = rsContours;

                // 4隅検出
                // 1. X,Y のMINとMAXを取得します。
                var mRx0 = 9999.0f;
                var mRx1 = 0f;
                var mRy0 = 9999.0f;
                var mRy1 = 0f;
                foreach (var rr in skewsAndFormidRasu)
                {
                    if (rr.Center.Y < mRy0) mRy0 = rr.Center.Y;
                    if (rr.Center.Y > mRy1) mRy1 = rr.Center.Y;
                    if (rr.Center.X < mRx0) mRx0 = rr.Center.X;
                    if (rr.Center.X > mRx1) mRx1 = rr.Center.X;
                }

                // 2. MIN,MAX から、左右上下を特定するための閾値をきめて、スキューマークを取得する。
                var tmp = new RotatedRect[4];
                var roop = 0;       // 取得数
                var upper = 0;
                var yTh = (int)(mRy0 + sk.Height * 2);
                var yTh2 = (int)(mRy1 - sk.Height * 2);
                var xTh = (int)mRx1 / 2;
                var tmpBorderLeft = br.leftXInner - br.margin;
                var tmpBorderRight = br.rightXInner + br.margin;
                foreach (var skp in skewsAndFormidRasu)
                {
                    if (skp.Center.Y < yTh || skp.Center.Y > yTh2)
                    {
                        // タイミングの誤検出を防ぐため
                        if (skp.Center.Y < yTh && skp.Center.X < xTh)
                        {
                            upper++;
                        }
                        var T = skp.Center.Y < yTh ? 0 : 1;

                        // 左の座標が最も近い座標はどれか
                        if (skp.Center.X < mRx0 + sk.Width * 2)
                        {
                            var old = tmp[T].Center.X;
                            if (old == 0)
                            {
                                roop++;
                                tmp[T] = skp;
                            }
                            else if (Math.Abs(old - tmpBorderLeft) > Math.Abs(skp.Center.X - tmpBorderLeft))
                            {
                                tmp[T] = skp;
                            }
                        }
                        // 右の座標が最も近い座標はどれか
                        else if (skp.Center.X > mRx1 - sk.Width * 2)
                        {
                            var T2 = skp.Center.Y > yTh2 ? 2 : 3;
                            var old = tmp[T2].Center.X;
                            if (old == 0)
                            {
                                roop++;
                                tmp[T2] = skp;
                            }
                            else if (Math.Abs(old - tmpBorderRight) > Math.Abs(skp.Center.X - tmpBorderRight))
                            {
                                tmp[T2] = skp;
                            }
                        }
                    }
                }
                if (roop != 4)
                {
                    TraceTextWriter.TraceWithTimeStamp($"Deskew!!! ERROR Skew Mark検出異常：4隅が特定出来ません。");
                    TraceTextWriter.TraceWithTimeStamp($" Skew Markが[ {skewsAndFormidRasu.Count()} ]個。検出されました。");
                    if (roop > 4)
                    {
                        TraceTextWriter.TraceWithTimeStamp($"Detail:SkewMark検出過多。下の Dump List を確認してください。");
                    }
                    else
                    {
                        TraceTextWriter.TraceWithTimeStamp($"Detail:SkewMark検出過少。下の Dump List を確認してください。");
                    }
                    DumpCoordinate(skewsAndFormidRasu, br);
                }
                else
                {
                    var posError = false;

                    // TMの検出
                    if (upper < 3)
                    {
                        returnVal = true;

                        // 集積辺の検出
                        RotatedRect[] maybeTm = null;
                        if (mRx1 < mRy1)
                        {
                            maybeTm = rectangleAndSquareContoursRasu.Where(a =>
                            {
                                var rc = Cv2.MinAreaRect(a);
                                if (rc.Size.Width > sk.TmWidth08)
                                {
                                    return true;
                                }
                                else
                                {
                                    return false;
                                }
                            }).Select(a => Cv2.MinAreaRect(a)).ToArray();
                        }
                        else
                        {
                            maybeTm = rectangleAndSquareContoursRasu.Where(a =>
                            {
                                var rc = Cv2.MinAreaRect(a);
                                if (rc.Size.Height > sk.TmWidth08)
                                {
                                    return true;
                                }
                                else
                                {
                                    return false;
                                }
                            }).Select(a => Cv2.MinAreaRect(a)).ToArray();
                        }


                        if (maybeTm.Count() > 10)
                        {
                            Func<RotatedRect[], int, RotatedRect[]> shift = (source, shiftVal) =>
                            {
                                if (shiftVal == 0)
                                {
                                    return source;
                                }
                                var tmpAry = new RotatedRect[4];
                                if (shiftVal > 0)
                                {
                                    for (int i = 0; i < 4; i++)
                                    {
                                        tmpAry[(i + shiftVal) % 4] = source[i];
                                    }
                                }
                                return tmpAry;
                            };

                            var maybeA = new int[4];
                            foreach (var jp in maybeTm)
                            {
                                if (jp.Center.Y < yTh)
                                {
                                    maybeA[1]++;
                                }
                                else if (jp.Center.X > mRx1 - sk.Width * 2)
                                {
                                    maybeA[2]++;
                                }
                                else if (jp.Center.Y > yTh2)
                                {
                                    maybeA[3]++;
                                }
                                else if (jp.Center.X < xTh)
                                {
                                    maybeA[0]++;
                                }
                            }
                            var max = maybeA.Select((val, idx) => new { V = val, I = idx }).Aggregate((max, working) => (max.V > working.V) ? max : working).I;
                            if (max > 0 && max < 4)
                            {
                                tmp = shift(tmp, max);
                            }
                            else if (max == 0)
                            {
                                returnVal = false;
                            }
                            else
                            {
                                posError = true;
                                TraceTextWriter.TraceWithTimeStamp($"Deskew!!! ERROR TM検出異常：TM検出数:{maybeTm.Count()} ");
                                TraceTextWriter.TraceWithTimeStamp($"Detail:集積辺検出に失敗。");
                            }

                        }
                        else
                        {
                            posError = true;
                            TraceTextWriter.TraceWithTimeStamp($"Deskew!!! ERROR TM検出異常：TM検出数:{maybeTm.Count()} ");
                            TraceTextWriter.TraceWithTimeStamp($"Detail:TMが10個以上検出出来ない。");
                        }


                    }
                    if (roop == 4 && !posError)
                    {
                        rtn = new Point2f[4];
                        for (int i = 0; i < 4; i++)
                        {
                            rtn[i] = tmp[i].Center;
                        }
                    }
                }
            }
            return (rtn, returnVal);
        }
        internal (Point[][], Rect[]) GetContourAndSkewFormIdRectAfterDeskewTmInside(SkewMarks sk, Mat rgb)
        {
            Point[][] squares = null;

            using (var gray = rgb.CvtColor(ColorConversionCodes.RGB2GRAY))
            {
                Cv2.Threshold(gray, gray, BlackThresh, 255, ThresholdTypes.BinaryInv);
                squares = gray.FindContoursAsArray(RetrievalModes.External, ContourApproximationModes.ApproxSimple, new Point(0, 0));
            }
            Border br =  mNormalBorfer;
            var skewsAndFormid = squares
                .Where(a =>
                {
                    var rnd = Cv2.MinAreaRect(a);
                    if (sk.ItIsSkewMarkFromSize(rnd.Size) && br.leftX < rnd.Center.X && rnd.Center.X < br.rightX && br.topY < rnd.Center.Y && rnd.Center.Y < br.bottomY &&
                        ((br.leftX < rnd.Center.X && rnd.Center.X < br.leftXInner) ||
                        (br.rightXInner < rnd.Center.X && rnd.Center.X < br.rightX) ||
                        (br.topY < rnd.Center.Y && rnd.Center.Y < br.topYInner) ||
                        (br.bottomYInner < rnd.Center.Y && rnd.Center.Y < br.bottomY)))   // フィルターする。
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }).Select(x => Cv2.BoundingRect(x)).ToArray();

            TraceTextWriter.TraceWithTimeStamp($"In Deskew Rect SkewAndFormid [ {skewsAndFormid.Count()} ]");

            return (squares, skewsAndFormid);
        }

        private void DumpCoordinate(Rect[] skewsAndFormid, Border br)
        {
            var i = 1;
            TraceTextWriter.TraceWithTimeStamp($" Checked Boundary : Top[{br.topY:#,0}-{br.topYInner:#,0}]:Bottom[{br.bottomYInner:#,0}-{br.bottomY:#,0}]:Left[{br.leftX:#,0}-{br.leftXInner:#,0}]:Right[{br.rightXInner:#,0}-{br.rightX:#,0}]");
            foreach (var p in skewsAndFormid)
            {
                TraceTextWriter.TraceWithTimeStamp($" Dump List No.[{i}] Width:[{p.Size.Width:#,0}] Height:[{p.Size.Height:#,0}] X:[{p.X:#,0}] Y[{p.Y:#,0}]");
                i++;
            }
        }

        private bool IsItInsideBorderInner(Border br, Rect rc)
        {
            var rtn = false;
            if (br.leftXInner < rc.X && rc.X < br.rightXInner && br.topYInner < rc.Y && rc.Y < br.bottomYInner)
            {
                rtn = true;
            }
            return rtn;
        }


        private RotatedRect[] FindAndGetSkewsAndFormidTm(SkewMarks sk, Point[][] contourAr, Border br)
        {
            return contourAr.Where(a =>
            {
                var rc = Cv2.MinAreaRect(a);
                if (sk.ItIsSkewMarkFromSize(rc.Size) && br.leftX < rc.Center.X && rc.Center.X < br.rightX && br.topY < rc.Center.Y && rc.Center.Y < br.bottomY &&
                    ((br.leftX < rc.Center.X && rc.Center.X < br.leftXInner) ||
                    (br.rightXInner < rc.Center.X && rc.Center.X < br.rightX) ||
                    (br.topY < rc.Center.Y && rc.Center.Y < br.topYInner) ||
                    (br.bottomYInner < rc.Center.Y && rc.Center.Y < br.bottomY)))   // フィルターする。
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }).Select(x => Cv2.MinAreaRect(x)).ToArray();
        }
        private (Point[][], RotatedRect[], Border) GetContourAndSkewFormIdRotatedRectTm(SkewMarks sk, Mat bgr)
        {
            Point[][] squares = null;
            RedComponent.RedToWhite(bgr);
            using (var gray = bgr.CvtColor(ColorConversionCodes.RGB2GRAY))
            {
                Cv2.Threshold(gray, gray, BlackThresh, 255, ThresholdTypes.BinaryInv);
                Cv2.MorphologyEx(gray, gray, MorphTypes.Open, Cv2.GetStructuringElement(MorphShapes.Rect, new Size(4, 4)));
                squares = gray.FindContoursAsArray(RetrievalModes.External, ContourApproximationModes.ApproxSimple, new Point(0, 0));
            }

            var lyingDown = (bgr.Width > bgr.Height) ? true : false;
            var br = GetBorder(sk, lyingDown);

            var skewsAndFormid = FindAndGetSkewsAndFormidTm(sk, squares, br);
            TraceTextWriter.TraceWithTimeStamp($"In Deskew RotatedRect SkewAndFormid [ {skewsAndFormid.Count()} ]");
            return (squares, skewsAndFormid, br);
        }

        private Rect[] GetFormIdFromRectangleOld(SkewMarks sk, Mat bgr)
        {
            var lyingDown = (bgr.Width > bgr.Height) ? true : false;
            var br = GetBorder(sk, lyingDown);

            using (var gray = bgr.CvtColor(ColorConversionCodes.RGB2GRAY))
            {
                Cv2.Threshold(gray, gray, BlackThresh, 255, ThresholdTypes.BinaryInv);
                Cv2.MorphologyEx(gray, gray, MorphTypes.Close, Cv2.GetStructuringElement(MorphShapes.Rect, new Size(4, 4)));
                var squares = gray.Clone().FindContoursAsArray(RetrievalModes.External, ContourApproximationModes.ApproxSimple, new Point(0, 0));
                return squares
                    .Where(square => (Cv2.ApproxPolyDP(square, 10, true).Count() == 4)).Select(x => Cv2.BoundingRect(x))
                    .Where(a =>
                    {
                        if (sk.IsItPossibleToBeSmOrTmFromRect(lyingDown, a) && !IsItInsideBorderInner(br, a))   // フィルターする。
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }).ToArray();
            }
        }

        public struct Border
        {
            // 仕様書（デジタル複合機動作仕様書_BⅢ 7.3.2.2 スキューマーク印刷範囲）上で定義されているスキューマーク検出ボーダー値
            internal double margin;
            internal double topY;
            internal double bottomY;
            internal double leftX;
            internal double rightX;

            // 更に、ポジズレだけを検出して良い範囲
            internal double topYInner;
            internal double bottomYInner;
            internal double leftXInner;
            internal double rightXInner;

            internal Border(double marginToCenter, double top, double bottom, double left, double right, double topInner, double bottomInner, double leftInner, double rightInner)
            {
                margin = marginToCenter;
                topY = top;
                bottomY = bottom;
                leftX = left;
                rightX = right;
                topYInner = topInner;
                bottomYInner = bottomInner;
                leftXInner = leftInner;
                rightXInner = rightInner;
                rect = new Rect((int)leftXInner, (int)topYInner, (int)(rightXInner - leftXInner), (int)(bottomYInner - topYInner));
            }
            internal Rect rect;
        }

        private struct withCenter
        {
            internal double center;
            internal Point[] approx;

            internal withCenter(double cp, Point[] app)
            {
                center = cp;
                approx = app;
            }
        }

    }
}
