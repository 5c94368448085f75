/*
 * Deskews each .jpg under a folder into a new form-sized image, checks for a red logo and ranks
 * marked cells. Files are taken one at a time under mlockCnt by progressCount inside Parallel.For.
 * Each read is warped into a separate white-bordered Mat that replaces the source file. On a red
 * logo, the form-ID regions found on that image go to LeaveBlack, and the gray result is ranked
 * into a .txt beside the image using ConsoleApplication2.cfg. OnDone gets the index on success,
 * the index plus ErroeFlagNumber on failure, and -1 at the end.
 */
using System;
using System.IO;
using System.Threading;
using GeneralClass;
using OpenCvSharp;
using System.Diagnostics;
#pragma warning disable

namespace ImageAnalysis
{
    public class ImageAnalysis6 : ImageAnalysis
    {
        public override void Analyze(string[] args)
        {
            mCanceled = false;
            mCts = new CancellationTokenSource(); mParaOp.CancellationToken = mCts.Token;
            if (Directory.Exists(args[0]) == false)
            {
                OnDone(GenericEventArgs.Create(-1)); return;
            }

            var files = Directory.GetFiles(args[0], "*.jpg", SearchOption.AllDirectories);

            TraceTextWriter.TraceWithTimeStamp("============ Image Analysis Files Start");
            Stopwatch sw = new Stopwatch();
            sw.Start();

            Mat img = new Mat();

            var releaseMat = new Action(() => {
                img.Release();
            });

            int progressCount = 0;
            string fname = "";

            var sk = new SkewMarks(DocSize.W850H1200, Spacings.InLine6H6V);
            var deSkew = new DeSkew(sk);
            var rc = new RedComponent(sk);
            try
            {
                System.Threading.Tasks.Parallel.For(0, (int) files.Length, mParaOp, idx =>
                {
                    lock (mlockCnt) {
                        // Reads the shared fname when called. It serves both the pixel-type test
                        // and the red check, so both report the same message and the index plus
                        // ErroeFlagNumber.
                        var writeLog = new Action<int>(count => {
                            TraceTextWriter.TraceWithTimeStamp("Analyze!!! ERROR 画像種別異常：");
                            TraceTextWriter.TraceWithTimeStamp(" 24bitカラー画像ではありません。ファイル名:[ " + fname + " ]");
                            OnDone(GenericEventArgs.Create(count + ErroeFlagNumber));
                            Thread.Sleep(30);
                        });

                        // The lock serialises every iteration, so progressCount, not idx, selects
                        // the file.
                        fname = files[progressCount];

                        releaseMat();
                        // AnyColor keeps a gray-scale file single-channel, so such files fail the
                        // CV_8UC3 test and go to writeLog, as do files that fail to load and come
                        // back empty.
                        img = Cv2.ImRead(fname, ImreadModes.AnyColor);

                        if (img.Type() != MatType.CV_8UC3)
                        {
                            writeLog(progressCount);
                        }
                        else
                        {
                            (var p, var bHitRed) = deSkew.GetQuadrangleVerticesTmInside(sk, img);

                            if (p != null)
                            {
                                var boundSize = new OpenCvSharp.Size(sk.FormPixX, sk.FormPixY);
                                using (var h = Cv2.GetPerspectiveTransform(p, sk.FourCornersInside))
                                {
                                    // The warp goes into a separate form-sized three-channel Mat.
                                    // img therefore keeps the original scan until the next file or
                                    // finally, imgR is disposed when this file is done, and the
                                    // area outside the source is filled white.
                                    using (var imgR = new Mat(boundSize, MatType.CV_8UC3))
                                    {
                                        Cv2.WarpPerspective(img, imgR, h, boundSize, OpenCvSharp.InterpolationFlags.Linear, OpenCvSharp.BorderTypes.Constant, new OpenCvSharp.Scalar(255.0, 255.0, 255.0));
                                        // The deskewed image replaces the source .jpg before the
                                        // red check, so the file is rewritten even if that check
                                        // fails.
                                        imgR.ImWrite(fname);

                                        // 赤色存在チェック
                                        if (rc.IsLogoRed(new OpenCvSharp.Mat(imgR, sk.LogoRoi)) == false)
                                        {
                                            writeLog(progressCount);
                                        }
                                        else
                                        {
                                            var markTarget = Path.GetDirectoryName(mExename) + @"\ConsoleApplication2.cfg";
                                            var resultTxt = fname.Substring(0, fname.Length - 3) + "txt";

                                            (var relRois, var border) = deSkew.GetFormIdFromRectangle(sk, imgR);

                                            Mat gray = null;
                                            gray = rc.LeaveBlack(imgR, relRois).CvtColor(ColorConversionCodes.RGB2GRAY);
                                            // Each file gets its own holder, centred on what
                                            // GetTMCenter finds in the gray image.
                                            var ranks = new CellsRankHolder(new Cells(sk.ScanResolution, rc.GetTMCenter(gray), DocSize.W850H1200, Spacings.InLine6H6V), sk);

                                            {
                                                // Lines with at least two comma fields pass field 1
                                                // and then field 0, so "3,7" gives
                                                // IdentifyRankOfCellAndStore3(gray, 7, 3). A
                                                // non-numeric field throws and ends the whole run
                                                // through the general catch. Without the cfg file,
                                                // no .txt is written, yet success is still reported.
                                                var f = new Action<Mat>(gray_ =>
                                                {
                                                    if (File.Exists(markTarget))
                                                    {
                                                        using (StreamReader br = new StreamReader(markTarget))
                                                        {
                                                            string line = null;
                                                            while ((line = br.ReadLine()) != null)
                                                            {
                                                                string[] a = line.Split(',');
                                                                if (a.Length >= 2)// テキストの後に','だけ残った行を読み飛ばすため
                                                                {
                                                                    ranks.IdentifyRankOfCellAndStore3(gray_, int.Parse(a[1]), int.Parse(a[0]));
                                                                }
                                                            }
                                                            ranks.OutputToTextFileAndClearRank(resultTxt);
                                                        }
                                                    }
                                                });

                                                f(gray);
                                                OnDone(GenericEventArgs.Create(progressCount));

                                                gray.Dispose();
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                OnDone(GenericEventArgs.Create(progressCount + ErroeFlagNumber));
                                Thread.Sleep(30);
                            }
                        }
                        // One increment after every path keeps the next file in order.
                        progressCount++;
                    } // end lock
                });
                Thread.Sleep(5);
                OnDone(GenericEventArgs.Create(-1));
            }
            catch (OperationCanceledException ex) // キャンセルはある程度の確率で必ず発生する。
            {
                Thread.Sleep(1);
                mBee.ClearJobs();
                OnDone(GenericEventArgs.Create(-1));
                Trace.WriteLine(string.Format("$$$ CanceledEx cnt : {0} {1}", progressCount, ex.Message));
            }
            catch (Exception ex)
            {
                TraceTextWriter.TraceWithExStack(ex, "Abnormal END");
                OnDone(GenericEventArgs.Create(-1));
            }
            finally
            {
                sw.Stop();
                var ts = sw.Elapsed;
                // The count logged is progressCount + 1, so it shows 4 after three files.
                TraceTextWriter.TraceWithTimeStamp(string.Format("ImageAnalisys.Analyze()Done 枚数: {0}  所要時間: {1}:{2}:{3}.{4}", progressCount + 1, ts.Hours, ts.Minutes, ts.Seconds, ts.Milliseconds));
                TraceTextWriter.TraceWithTimeStamp("============ Image Analysis Done");
                mCts.Dispose(); mCts = null;
                // Only img needs releasing here, because each imgR is disposed by its using block.
                releaseMat();
            }
        }
    }
}
