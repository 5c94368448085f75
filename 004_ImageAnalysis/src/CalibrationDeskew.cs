/*
 * Deskews a calibration scan in place. The image at the given path is loaded as 8-bit
 * three-channel color, and DeSkew finds a four-point quadrangle from the skew marks. A perspective
 * warp then maps that quadrangle onto SkewMarks' inner corner points on a page-sized white canvas,
 * and the result overwrites the input file. SkewMarks is built with its default size and spacing,
 * so the output is FormPixX by FormPixY pixels, which is 1700 by 2400 at 200 dpi. The method
 * returns true only when the warped image is written; a wrong image type, no quadrangle or a
 * failed write returns false.
 */
using System;using System.Collections.Generic;
using GeneralClass;
using OpenCvSharp;

namespace ImageAnalysis
{
    public class CalibrationDeskew
    {
        //=====================================================================================
        // Deskew Main
        //=====================================================================================
        public static bool DeskewCalibration(string fileNmae)
        {
            TraceTextWriter.TraceWithTimeStamp("============ Calibration Deskew Start !!! [" + fileNmae + "]");
            SkewMarks skewMarks = new SkewMarks();
            DeSkew deSkew = new DeSkew(skewMarks);
            RedComponent redComponent = new RedComponent(skewMarks);

            // Failure flag: true means no deskewed image was written, and it is inverted into the
            // return value at the end.
            bool benriTuuchiGami = false;
            Func<bool> makeNgBenriTuuchiGami = () =>
            {
                TraceTextWriter.TraceWithTimeStamp("Analyze!!! ERROR 画像種別異常：");
                TraceTextWriter.TraceWithTimeStamp(" 24bitカラー画像ではありません。ファイル名:[ " + fileNmae + " ]");
                System.Threading.Thread.Sleep(30); //DPRAMに反映する時間を作る
                return true;
            };

            using (Mat img = new Mat(fileNmae, ImreadModes.Color))
            {
                if (img.Type() != MatType.CV_8UC3)
                {
                    benriTuuchiGami = makeNgBenriTuuchiGami();
                }
                else
                {
                    // GetPerspectiveTransform pairs the quadrangle's points with FourCornersInside
                    // by index, so they must come in the same order: upper-left, lower-left,
                    // lower-right, upper-right. The flip flag only changes which log message is
                    // written below.
                    var (deskewQuadrangle, flipVer0180) = deSkew.GetQuadrangleVerticesTmInside(skewMarks, img);
                    if (deskewQuadrangle != null)
                    {
                        Size pageSize = new Size(skewMarks.FormPixX, skewMarks.FormPixY);
                        using (Mat transform = Cv2.GetPerspectiveTransform(deskewQuadrangle, skewMarks.FourCornersInside))
                        using (Mat result = new Mat(pageSize, MatType.CV_8UC3))
                        {
                            // Output pixels that map to points outside the source image are filled
                            // with white.
                            Cv2.WarpPerspective(img, result, transform, pageSize, InterpolationFlags.Linear, BorderTypes.Constant, new Scalar(255, 255, 255));
                            // Writes over the source file; ImWrite returning false marks the run
                            // as failed.
                            benriTuuchiGami = !result.ImWrite(fileNmae);
                            if (flipVer0180)
                            {
                                TraceTextWriter.TraceWithTimeStamp("============ Calibration Deskew Flipped !!! [" + fileNmae + "]");
                            }
                            else
                            {
                                TraceTextWriter.TraceWithTimeStamp("============ Calibration Deskew Normal(No Flip) End !!! [" + fileNmae + "]");
                            }
                        }
                    }
                    else
                    {
                        TraceTextWriter.TraceWithTimeStamp("============ Calibration Deskew NG NG NG !!! [" + fileNmae + "]");
                        benriTuuchiGami = true;
                    }
                }
            }

            bool returnValue = !(benriTuuchiGami);
            return returnValue;
        }
    }
}
