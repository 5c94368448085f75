/*
 * Base for analysis result classes that report progress through static events typed by the step
 * enum. OnStep raises EvStep and then increments a shared counter. OnOver gives the final trace
 * line and the EvOver raise to mBee instead of raising them directly. The counter, both events,
 * IsDoubleSided and sk are static, so they are shared by every instance with the same TStep.
 * IsAllDone, deSkew, rc and mBee belong to each instance.
 */
using GeneralClass;
using ImageApi;
using System;
using System.Diagnostics;
using System.Threading;
#region Using Directives

using ms = System.Diagnostics.Debug;

#endregion Using Directives

namespace ImageAnalysis.Base
{
    public class ResulsBase<TStep> where TStep : struct
    {
        /// <summary>
        /// 全Stepが終わったらtrueにしておく。Markerロック解除を自分で制御しているため、強制クリアされてはならない。
        /// </summary>
        public bool IsAllDone;

        /// <summary>
        /// ここは完了をチェックするものではない。処理完了チェックは IsAllDone。
        /// このカウンタは、EvStepイベントの発火回数。
        /// 呼ばれた回数 = 処理完了回数 であるとは限らないことに注意。
        /// </summary>
        private static volatile int stepCount;

        /// <summary>
        /// イベントを発火させた回数
        /// </summary>
        public static int StepCount {
            get { return stepCount; }
            private set { stepCount = value; }
        }

        /// <summary>
        /// StepCount is static, so this restarts the count for every instance with the same TStep,
        /// not only this one.
        /// </summary>
        public void ClearFlagAndCount()
        {
            StepCount = 0;
            IsAllDone = false;
        }

        //リソース見直し、static指定
        public static bool IsDoubleSided = false;

        /// <summary>
        /// One SkewMarks layout (850×1200 sheet, InLine6H6V spacing) is shared, and deSkew and rc
        /// below are built from it, so every instance measures against the same geometry.
        /// </summary>
        internal static SkewMarks sk = new SkewMarks(DocSize.W850H1200, Spacings.InLine6H6V);

        internal DeSkew deSkew = new DeSkew(sk);
        internal RedComponent rc = new RedComponent(sk);

        #region 非同期メソッド

        //非同期メソッド

        /// <summary>
        /// 処理後イベントのために確保しておく。
        /// </summary>
        protected WorkerBee mBee = new WorkerBee() { SweepTheLeftover = false };

        protected ResulsBase()
        {
        }

        /// <summary>
        /// 指定処理が完了したことをクライアントへ通知するイベント。
        /// 制御の結合をしない。
        /// </summary>
        public static event EventHandler<GenericEventArgs<TStep>> EvStep;

        /// <summary>
        /// このイベントでアプリはコールバックされる。
        /// </summary>
        /// <param name="e"></param>
        protected void OnStep(GenericEventArgs<TStep> e)
        {
            EvStep.Run(this, e);
            // The count goes up only after EvStep.Run returns, so code running inside that call
            // still sees the value from before this step.
            StepCount++;
        }

        public static event EventHandler<GenericEventArgs<string>> EvOver;

        protected void OnOver(GenericEventArgs<string> e)
        {
            // The trace and the EvOver raise run inside the action handed to mBee.Add, so
            // WorkerBee decides when they happen, not the caller of OnOver.
            mBee.Add(() =>
            {
                TraceTextWriter.TraceWithTimeStamp("AnalyzeInParallel() Done! " + e.Value);
                EvOver.Run(this, e);
            });
        }

        /// <summary>
        /// 中断処理
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        private static bool CancelI(CancellationTokenSource state)
        {
            // Returns true only when a source was passed and Cancel was called on it; null gives
            // false and does nothing.
            bool ret = false;
            if (state != null)
            {
                CancellationTokenSource st = state;
                st.Cancel();
                ret = true;
            }
            return ret;
        }
        #endregion 非同期メソッド
    }
}
