/*
 * Runs queued Action delegates one at a time on a single thread-pool thread started in the
 * constructor. Add enqueues under a lock on the queue and signals a manual-reset event. The worker
 * loop waits on that event, dequeues one job under the same lock, resets the event once the queue
 * is empty, and invokes the job outside the lock. When SweepTheLeftover is true, each dequeue also
 * discards every job queued behind it. Dispose clears the running flag and signals the event so
 * the loop wakes and exits.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace GeneralClass
{
    /// <summary>
    /// 一種可以立即運作的工作者，我暱稱她為工蜂。她最愛的食物是「蜂王乳」，沒有蜂王乳，她就只會去睡覺了乖乖的待在蜂窩裡面充當工人。
    /// 不過要是給她蜂王乳，她就會工作到翅膀要斷掉，為止。
    /// </summary>
    public class WorkerBee : IDisposable
    {
        /// <summary>
        /// Shared by callers and the worker thread; every access locks on this queue.
        /// </summary>
        Queue<System.Action> mJobs = new Queue<Action>();
        /// <summary>
        /// Volatile so the worker sees the write from Dispose without taking the lock.
        /// </summary>
        volatile bool mIsRunning = true;
        /// <summary>
        /// The event is only reset under the queue lock after the queue is found empty or swept, so
        /// a job added concurrently still leaves it signalled.
        /// </summary>
        ManualResetEvent mEv = new ManualResetEvent(false);
        /// <summary>
        /// 這個值會決定 「工蜂」 是否可以把 「剩餘」 的工作都清空掉。 我暱稱這個動作為 「大掃除 」。
        /// </summary>
        public bool SweepTheLeftover { get; set; }
        /// <summary>
        /// 初始化類別的新執行個體。
        /// </summary>
        public WorkerBee()
        {
            this.SweepTheLeftover = false;
            System.Threading.ThreadPool.QueueUserWorkItem(this.Execute);
        }

        void Execute(object o)
        {
            while (mEv.WaitOne())
            {
                if (mIsRunning == false)
                {
                    break;
                }
                Action action = null;
                lock (mJobs)
                {
                    if (mJobs.Count > 0)
                    {
                        action = mJobs.Dequeue();
                        if (this.SweepTheLeftover)
                        {
                            if (mJobs.Count > 0)
                            {
                                mJobs.Clear();
                            }
                            // With the queue now empty, the worker goes back to waiting once this
                            // job has run.
                            mEv.Reset();
                        }
                    }
                    else
                    {
                        mEv.Reset();
                    }
                }
                if (action != null)
                {
                    try
                    {
                        // Runs outside the lock so Add and JobCount are not blocked by a long job;
                        // any exception is discarded and the loop continues.
                        action.Invoke();
                    }
                    catch
                    {

                    }
                }
            }
        }

        /// <summary>
        /// 添加新的工作到一個工作群列中。
        /// </summary>
        /// <param name="job">要交給工人的工作。</param>
        public void Add(Action job)
        {
            lock (mJobs)
            {
                mJobs.Enqueue(job);
                mEv.Set();
                // Yields the rest of the calling thread's time slice.
                Thread.Sleep(0);
            }
        }

        /// <summary>
        /// 目前仍然在排隊等待的工作數。
        /// </summary>
        public int JobCount
        {
            get
            {
                var cnt = 0;
                lock (mJobs)
                {
                    cnt = mJobs.Count;
                }
                return cnt;
            }
        }

        /// <summary>
        /// 執行「大掃除」，將目前所有排隊的工作全部清除。準備好以後，再去睡吧。
        /// </summary>
        public void ClearJobs()
        {
            lock (mJobs)
            {
                mJobs.Clear();
            }
        }

        #region IDisposable 成員

        /// <summary>
        /// 將工蜂發配到非洲。並且採取 「大掃除」執行動作。
        /// </summary>
        public void Dispose()
        {
            // The flag is set before the event, so the woken loop reads false and breaks; a job
            // already running finishes first.
            mIsRunning = false;
            mEv.Set();
            ClearJobs();
        }

        #endregion
    }
}
