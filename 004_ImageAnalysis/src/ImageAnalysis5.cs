/*
 * Deskews each .jpg under a folder, checks for a red logo and ranks marked cells. Files are taken
 * one at a time under mlockCnt by progressCount inside Parallel.For. Each is read in colour, its
 * corners found by DeSkew, warped to the form size and written back over the source. If the logo
 * area passes RedComponent's red check, the form-ID regions go to LeaveBlack and the result is
 * turned gray. The cells listed in ConsoleApplication2.cfg are then ranked into a .txt beside the
 * image. OnDone gets the index on success, the index plus ErroeFlagNumber on any failure, and -1
 * at the end.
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
    public class ImageAnalysis5 : ImageAnalysis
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
                        // Reads the shared fname when called, so it names the current file. Both a
                        // wrong pixel type and a failed red check go through it, so both log the
                        // same message and report the index plus ErroeFlagNumber, then pause 30
                        // ms.
                        var writeLog = new Action<int>(count =>
                        {
                            TraceTextWriter.TraceWithTimeStamp("Analyze!!! ERROR 画像種別異常：");
                            TraceTextWriter.TraceWithTimeStamp(" 24bitカラー画像ではありません。ファイル名:[ " + fname + " ]");
                            OnDone(GenericEventArgs.Create(count + ErroeFlagNumber));
                            Thread.Sleep(30);
                        });

                        // The whole body runs under mlockCnt, so files go in list order by
                        // progressCount, one at a time, and idx only sets how many iterations run.
                        fname = files[progressCount];

                        releaseMat();
                        img = Cv2.ImRead(fname,ImreadModes.Color);

                        // With ImreadModes.Color, a decodable file always comes back as CV_8UC3.
                        // This branch therefore catches files that fail to load, which return an
                        // empty Mat of type CV_8UC1.
                        if (img.Type() != MatType.CV_8UC3)
                        {
                            writeLog(progressCount);
                        }
                        else
                        {
                            (var p, var b)= deSkew.GetQuadrangleVerticesTmInside(sk, img);

                            if (p != null)
                            {
                                var boundSize = new OpenCvSharp.Size(sk.FormPixX, sk.FormPixY);
                                using (var h = Cv2.GetPerspectiveTransform(p, sk.FourCornersInside))
                                {
                                    // Warps in place, mapping p onto sk.FourCornersInside at
                                    // FormPixX by FormPixY. BorderTypes.Default is used, so no
                                    // fill colour is given. The source .jpg is then overwritten
                                    // before the red check, even if that check fails.
                                    Cv2.WarpPerspective(img, img, h, boundSize, OpenCvSharp.InterpolationFlags.Linear, OpenCvSharp.BorderTypes.Default);
                                    img.ImWrite(fname); // これが本体

                                    // 赤色存在チェック
                                    if (rc.IsLogoRed(new OpenCvSharp.Mat(img, sk.LogoRoi)) == false)
                                    {
                                        writeLog(progressCount);
                                    }
                                    else
                                    {
                                        var markTarget  = Path.GetDirectoryName(mExename) + @"\ConsoleApplication2.cfg";
                                        var resultTxt   = fname.Substring(0, fname.Length - 3) + "txt";

                                        var rectRois = deSkew.GetContourAndSkewFormIdRectAfterDeskewTmInside(sk, img).Item2;

                                        Mat gray = null;
                                        gray = rc.LeaveBlack(img, rectRois).CvtColor(ColorConversionCodes.RGB2GRAY);
                                        // A new holder is made for each file, centred on what
                                        // GetTMCenter finds in the gray image, unlike the single
                                        // holder shared across files in ImageAnalysis4.
                                        var ranks = new CellsRankHolder(new Cells(sk.ScanResolution, rc.GetTMCenter(gray), DocSize.W850H1200, Spacings.InLine6H6V), sk);

                                        {
                                            // Lines with at least two comma fields pass field 1
                                            // and then field 0, so "3,7" gives
                                            // IdentifyRankOfCellAndStore3(gray, 7, 3). A bad
                                            // number throws and ends the run.
                                            new Action<Mat>(gray_ =>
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
                                            })(gray);

                                            OnDone(GenericEventArgs.Create(progressCount));
                                            gray.Dispose();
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
                        
                        // This single increment covers the success, type, deskew and red-check
                        // paths, so the next lock holder takes the next file.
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
                // The logged figure is progressCount + 1, so it shows 4 after three files.
                TraceTextWriter.TraceWithTimeStamp(string.Format("ImageAnalisys.Analyze()Done 枚数: {0}  所要時間: {1}:{2}:{3}.{4}", progressCount + 1, ts.Hours, ts.Minutes, ts.Seconds, ts.Milliseconds));
                TraceTextWriter.TraceWithTimeStamp("============ Image Analysis Done");
                mCts.Dispose(); mCts = null;
                releaseMat();
            }
        }
    }


    /// <summary>
    /// Holds a rank-judging mode and a damping table. The constructor's mode defaults to
    /// Horizontal.
    /// </summary>
    class SilkRolls  // ### 使われてない
    {
        internal enum ModeToJudgeRank { Horizontal, Area };
        /// <summary>
        /// Seventeen values, index 0 to 16, that never decrease from 0.000 up to 1.000.
        /// </summary>
        internal readonly double[] DampingSteps = { 0.000, 0.010, 0.600, 0.600, 0.600, 0.600, 0.600, 0.700, 0.700, 0.800, 0.900, 1.000, 1.000, 1.000, 1.000, 1.000, 1.000 };
        
        public SilkRolls(ModeToJudgeRank mode = ModeToJudgeRank.Horizontal)
        {
        }
    }

}
