/*
 * Base for image analysis jobs. It holds the executing assembly's path, the calibration file path
 * beside it, and a cancellation source wired into ParallelOptions capped at 8 parallel tasks.
 * CancelImageAnalysis sets the shared static mCanceled flag, cancels the token and waits for the
 * given worker thread. OnDone hands an optional garbage collection and the EventDone raise to a
 * WorkerBee instead of running them directly.
 */
using GeneralClass;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace ImageAnalysis
{
    /// <summary>
    /// 画像解析処理の基底クラス。
    /// </summary>
    public class ImageAnalysis
    {
        // 画像解析実行ファイル名
        private protected readonly string mExename;

        // オフセット数値取得用ファイル名
        private protected readonly string mCali;

        /// <summary>
        /// Static, so one cancel request affects every instance, and each new instance's
        /// constructor clears it again.
        /// </summary>
        protected static volatile bool mCanceled;

        // 画像解析した結果、FatalErrorだったテキスト行にこの大きな数値が整数で足されている。
        public const int ErroeFlagNumber = 1000000;

        protected CancellationTokenSource mCts = new CancellationTokenSource();
        protected ParallelOptions mParaOp = new ParallelOptions();
        protected WorkerBee mBee = new WorkerBee() { SweepTheLeftover = false };

        // カウンタ更新用のロックオブジェクト
        protected readonly object mlockCnt = new object();

        protected readonly double mWinr = 3000.0;
        protected readonly double mWinl = 1000.0;
        protected readonly double mLefr = 850.0;
        protected readonly double mLefl = 300.0;

        public ImageAnalysis()
        {
            mCanceled = false;
            mExename = Assembly.GetExecutingAssembly().Location;
            // calibration.inf is expected in the same folder as this assembly.
            mCali = Path.GetDirectoryName(mExename) + "\\" + "calibration.inf";

            mParaOp.CancellationToken = mCts.Token;
            mParaOp.MaxDegreeOfParallelism = 8;   // 最大同時並行実行数
        }

        /// <summary>
        /// 派生クラスで実装する解析処理
        /// </summary>
        public virtual void Analyze(string[] args)
        {
            Trace.WriteLine("Base ImageAnalysis.Analyze");
        }

        /// <summary>
        /// 外部から中断をリクエストする
        /// </summary>
        public void CancelImageAnalysis(Thread thr)
        {
            // Only the first request acts; later calls return at once until a new instance resets
            // the flag.
            if (!mCanceled)
            {
                mCanceled = true;
                mCts?.Cancel();
                // Tries up to ten one-second joins with a 10 ms pause after each failure, about
                // 10.1 s at most, then returns whether or not the thread has ended.
                for (int i = 0; i < 10; i++)
                {
                    if (thr.Join(1000))
                    {
                        TraceTextWriter.TraceWithTimeStamp($">>>>> Join$$$ OK Count:{i + 1} Image Analysis Canceled !!");
                        break;
                    }
                    else
                    {
                        TraceTextWriter.TraceWithTimeStamp($">>>>> Join$$$ NG TimeUp Count:{i + 1}! $$$ Image Analysis Canceled !!");
                        Thread.Sleep(10);
                    }
                }
            }
        }

        #region EventDriven Managers' Job

        public event EventHandler<GenericEventArgs<int>> EventWIP;

        public void OnWIP(GenericEventArgs<int> e)
        {
            EventWIP.Run(this, e);
        }

        public event EventHandler<GenericEventArgs<int>> EventDone;

        public void OnDone(GenericEventArgs<int> e,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string filePath = "",
            [CallerLineNumber] int lineNumber = -1)
        {
            // 一定件数ごとにGCを実行する
            if (e.Value != -1 && e.Value % 13 == 0)
            {
                // Index values 0, 13, 26 and so on queue a collection before that item's EventDone
                // is queued; -1 never does.
                mBee.Add(() =>
                {
                    GC.Collect();
                });
            }

            mBee.Add(() =>
            {
                // lineNumber is the caller's line, filled in by the compiler, and appears only in
                // the trace text.
                TraceTextWriter.TraceWithTimeStamp($" Raise EventDone@Line:" + $" [{lineNumber}] Index: {e.Value}");
                EventDone.Run(this, e);
            });
        }

        #endregion EventDriven Managers' Job
    }
}
