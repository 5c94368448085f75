/*
 * Deskews every .jpg under a folder and ranks marked cells on each one. Analyze first reads mark
 * thresholds from app settings into CellsRankHolder's static fields. It then takes the files one
 * at a time under mlockCnt inside Parallel.For, picking each by progressCount. Each image is read,
 * turned gray, has its four corners found by DeSkew and is warped to the form size. The cells
 * listed in ConsoleApplication2.cfg beside the executable are then ranked into a .txt next to the
 * image. OnDone gets the index on success, the index plus ErroeFlagNumber on a failed deskew, and
 * -1 when the run ends.
 */
#define DEBUG_PIXEL_WRITE_UP
using System;
using System.IO;
using System.Threading;
using GeneralClass;
using OpenCvSharp;
using System.Diagnostics;
#pragma warning disable

namespace ImageAnalysis
{
    public class ImageAnalysis4 : ImageAnalysis
    {
        /// <summary>
        /// Because of the Conditional attribute, calls to this method are compiled only where
        /// DEBUG_PIXEL_WRITE_UP is defined, which the #define at the top of this file does. The
        /// image goes to the parent of the file's folder under the same name: C:\scan\a\x.jpg is
        /// written as C:\scan\a\..\x.jpg, that is C:\scan\x.jpg.
        /// </summary>
        [Conditional("DEBUG_PIXEL_WRITE_UP")]
        void WriteMatFolderOneLevelUp(Mat matWrite, string fileName)
        {
            var saveFile = Path.GetDirectoryName(fileName) + @"\..\" + Path.GetFileName(fileName);
            matWrite.ImWrite(saveFile);
        }

        public override void Analyze(string[] args)
        {
            mCanceled = false;
            // A fresh token source is made for each run and its token is set on the shared mParaOp
            // before the loop, so cancelling mCts stops new iterations.
            mCts = new CancellationTokenSource(); mParaOp.CancellationToken = mCts.Token;
            var sk = new SkewMarks(DocSize.W850H1200, Spacings.InLine6H6V);

            CellsRankHolder.InitializeBrightnessRank(mCali, sk.StartX, sk.EndX);
            var ranks = new CellsRankHolder(new Cells(sk.ScanResolution, null, DocSize.W850H1200, Spacings.InLine6H6V), sk);
            int markratio;
            int markrank;
            int markrankhigher;
            // A missing key falls back to "1". Only a non-numeric MarkRatio aborts the run. If
            // MarkRank fails, && skips MarkRankHigher, none of the three fields is set and the run
            // goes on. For example, MarkRatio "5" with MarkRank "x" leaves the earlier values.
            if (int.TryParse(System.Configuration.ConfigurationManager.AppSettings[@"MarkRatio(%)"]    ?? "1", out markratio))
            {
                if (int.TryParse(System.Configuration.ConfigurationManager.AppSettings[@"MarkRank(0-15)"]  ?? "1", out markrank)
                &&  int.TryParse(System.Configuration.ConfigurationManager.AppSettings[@"MarkRankHigher(0-15)"] ?? "1", out markrankhigher))
                {
                    CellsRankHolder.MarkRatio = markratio;
                    CellsRankHolder.MarkRank = markrank;
                    CellsRankHolder.MarkRankHigher = markrankhigher;
                }
            }
            else
            {
                OnDone(GenericEventArgs.Create(-1));
                return;
            }

            string[] files = null;

            if (Directory.Exists(args[0]))
            {
                files = Directory.GetFiles(args[0], "*.jpg", SearchOption.AllDirectories);
            }
            else
            {
                OnDone(GenericEventArgs.Create(-1));
                return;
            }

            Stopwatch sw = new Stopwatch();
            sw.Start();
            Mat img = new Mat();
            Mat imGray = new Mat();
            // The lambda captures the variables img and imGray, not the Mats they hold now. Each
            // call therefore releases whatever they currently reference, before each reassignment
            // and again in finally.
            var releaseMat = new Action(()=> {
                img.Release();
                imGray.Release();
            });

            int progressCount = 0;
            TraceTextWriter.TraceWithTimeStamp("============ Image Analysis Files Start");

            var deSkew = new DeSkew(sk);
            try
            {
                System.Threading.Tasks.Parallel.For(0, (int)files.Length, mParaOp, idx =>
                {
                    lock (mlockCnt)
                    {
                        string fname = "";
                        // Indexing by progressCount only works because the lock serialises the
                        // iterations. The count is bumped for every file, whether it succeeds or
                        // not, so each file is read once.
                        fname = files[progressCount];

                        // The colour Mat and gray Mat of the previous file are released before
                        // they are replaced; the last pair is released in finally.
                        releaseMat();
                        img = Cv2.ImRead(fname, ImreadModes.Color);
                        imGray = img.CvtColor(ColorConversionCodes.BGR2GRAY);

                        (var p, var isC) = deSkew.GetQuadrangleVertices3(sk, imGray);
                        if (p != null)
                        {
                            var boundSize = new OpenCvSharp.Size(sk.FormPixX, sk.FormPixY);

                            // The homography maps the detected corners p onto sk.FourCorners. The
                            // gray image is warped in place to FormPixX by FormPixY, and the area
                            // outside the source is filled white.
                            using (var h = Cv2.GetPerspectiveTransform(p, sk.FourCorners)){
                                Cv2.WarpPerspective(imGray, imGray, h, boundSize, OpenCvSharp.InterpolationFlags.Linear, OpenCvSharp.BorderTypes.Constant, Scalar.White);
                                // When isC is true, the source .jpg is overwritten by the deskewed
                                // colour image.
                                if (isC)
                                {
                                    using (var outpicTest = new Mat(img.Size(), MatType.CV_8UC3, Scalar.White))
                                    {
                                        Cv2.WarpPerspective(img, outpicTest, h, boundSize, OpenCvSharp.InterpolationFlags.Linear, OpenCvSharp.BorderTypes.Constant, Scalar.White);
                                        outpicTest.ImWrite(fname);
                                    }
                                }
                            }

                            WriteMatFolderOneLevelUp(imGray, fname);
                            var markTarget = Path.GetDirectoryName(mExename) + @"\ConsoleApplication2.cfg";
                            // Swaps the three-letter extension, so x.jpg gives x.txt.
                            var resultTxt = fname.Substring(0, fname.Length - 3) + "txt";
                            // Built and called at once with imGray. The second field of each cfg
                            // line is passed before the first, so "3,7" calls
                            // IdentifyRankOfCellAndStore(gray, 7, 3). A non-numeric field makes
                            // int.Parse throw, which ends the whole run through the general catch.
                            // If the cfg file is absent, no .txt is written, but the file is still
                            // reported as done.
                            new Action<Mat>(gray =>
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
                                                ranks.IdentifyRankOfCellAndStore(gray, int.Parse(a[1]), int.Parse(a[0]));
                                            }
                                        }
                                        ranks.OutputToTextFileAndClearRank(resultTxt);
                                    }
                                }
                            })(imGray);

                            // The index is reported before it is bumped, so the first file reports
                            // 0.
                            OnDone(GenericEventArgs.Create(progressCount));
                            progressCount++;
                            return;
                        }
                        // A failed deskew reports its index plus ErroeFlagNumber.
                        OnDone(GenericEventArgs.Create(progressCount + ErroeFlagNumber));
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
                // progressCount is the number of files taken, so the figure logged is one more: 4
                // after three files.
                TraceTextWriter.TraceWithTimeStamp(string.Format("ImageAnalisys.Analyze()Done 枚数: {0}  所要時間: {1}:{2}:{3}.{4}", progressCount + 1, ts.Hours, ts.Minutes, ts.Seconds, ts.Milliseconds));
                TraceTextWriter.TraceWithTimeStamp("============ Image Analysis Done");
                // The last file's Mats are released here, because no later iteration will do it.
                mCts.Dispose(); mCts = null;
                releaseMat();
            }
        }
    }
}
