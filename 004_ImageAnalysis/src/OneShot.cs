/*
 * Prepares the mark-reading configuration for one analysis run and relays the final output event.
 * The constructor copies the given form definition to ConsoleApplication2.cfg beside the executing
 * assembly. When at least eight form-ID values are given, it appends four ID box lines to that
 * copy and sets mCheckFormId. An empty path instead sets mUnusable and copies nothing.
 * OnAnalyzeDone logs the output path and raises AnalyzeDone.
 */
using GeneralClass;
using OpenCvSharp;
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;

namespace ImageAnalysis
{
    /// <summary>
    /// Pairs a processed file name with the state it ended in.
    /// </summary>
    public struct AnalysisResult
    {
        public string filename;
        public TerminationState state;

        public AnalysisResult(string fName, TerminationState sts)
        {
            filename = fName;
            state = sts;
        }
    }

    public class OneShot
    {
        // 帳票定義ファイルが指定されず使用できない場合true
        private readonly bool mUnusable;

        /// <summary>
        /// Calls to this method are compiled out unless the DEBUG_PIXEL_WRITE_UP symbol is defined.
        /// </summary>
        [Conditional("DEBUG_PIXEL_WRITE_UP")]
        private void WriteMatFolderOneLevelUp(Mat matWrite, string fileName)
        {
            // Writes into the parent of the file's folder under the same name, so dir\sub\x.png
            // becomes dir\sub\..\x.png.
            string uppedFileName = System.IO.Path.GetDirectoryName(fileName) + @"\..\" + System.IO.Path.GetFileName(fileName);
            matWrite.ImWrite(uppedFileName);
        }

        /// <summary>
        /// 最終出力Event
        /// </summary>
        public event EventHandler<GenericEventArgs<string>> AnalyzeDone;

        /// <summary>
        /// Stays empty when the constructor returns early for a missing definition path.
        /// </summary>
        private readonly string mMarkTargetFname = "";

        private WorkerBee mBee = new WorkerBee() { SweepTheLeftover = false };

        /// <summary>コンストラクタ
        /// </summary>
        public OneShot(string omrcfgFullPath, ArrayList formId)
        {
            if (string.IsNullOrEmpty(omrcfgFullPath))
            {
                TraceTextWriter.TraceWithTimeStamp($"OneShot!!! ERROR " + omrcfgFullPath + " ファイルが存在しません。帳票定義(OMRCFGの設定)を確認して下さい。");
                mUnusable = true;
                return;
            }

            // 帳票定義ファイルを実行フォルダにコピーする
            string mExename = Assembly.GetExecutingAssembly().Location;
            mMarkTargetFname = Path.GetDirectoryName(mExename) + @"\ConsoleApplication2.cfg";
            // Any existing copy is deleted first because File.Copy without overwrite throws when
            // the target exists, while File.Delete does nothing when the file is absent.
            File.Delete(mMarkTargetFname);
            File.Copy(omrcfgFullPath, mMarkTargetFname);
            FileAttributes fileAttributes = File.GetAttributes(mMarkTargetFname);

            #region Attributes
            // Setting Normal clears attributes such as read-only that the copy carried over, so
            // the append below can open the file for writing.
            File.SetAttributes(mMarkTargetFname, FileAttributes.Normal);
            #endregion

            // With fewer than eight entries the copied definition stays unchanged and mCheckFormId
            // stays false.
            if (formId.Count >= 8)
            {
                // Appends to the copy in the system default encoding.
                using (StreamWriter sw = new StreamWriter(mMarkTargetFname, true, Encoding.Default))
                {
                    string line;

                    // Entry i is paired with entry i+4, so for formId {a0..a7} the lines run from
                    // a0,a4 to a3,a7, each followed by the fixed fields 41,28,B.
                    line = formId[0] + "," + formId[4] + ",41,28,B";
                    sw.WriteLine(line);
                    line = formId[1] + "," + formId[5] + ",41,28,B";
                    sw.WriteLine(line);
                    line = formId[2] + "," + formId[6] + ",41,28,B";
                    sw.WriteLine(line);
                    line = formId[3] + "," + formId[7] + ",41,28,B";
                    sw.WriteLine(line);

                    sw.Flush();
                }

                mCheckFormId = true;
            }
        }

        /// <summary>
        /// True only when the four form-ID lines were appended.
        /// </summary>
        private readonly bool mCheckFormId;

        /// <summary>
        /// Analyze資源を開放した段階で最終出力情報をアナウンスする。
        /// </summary>
        public void OnAnalyzeDone(object sender, GenericEventArgs<string> e)
        {
            TraceTextWriter.TraceWithTimeStamp($"Scan->Analyze Done: Output to {e.Value} Image Analyze END!  ");
            // Forwards the original sender rather than this OneShot.
            AnalyzeDone.Run(sender, e);
        }

        /// <summary>エラー時の処理対象ファイル名と結果文字列
        /// </summary>
        public class ErrorOneShot
        {
            /// <summary>処理対象ファイル名
            /// </summary>
            private string target;

            /// <summary>結果文字列
            /// </summary>
            private string resultTxt;

            /// <summary>
            /// コンストラクタ
            /// </summary>
            public ErrorOneShot(string fileName, string result)
            {
                target = fileName;
                resultTxt = result;
            }
        }
    }
}
