/*
 * Runs queued delegates on a fixed number of dedicated threads. EnqueueTask adds a delegate to a
 * shared queue and signals an AutoResetEvent. A woken thread drains the queue through PopTask,
 * logs and skips any task that throws, and then waits again. _syncRoot guards both the queue and
 * the closing of the event. Nothing runs until Start has been called. Stop discards pending tasks
 * and closes the event, and each thread exits after finishing its current task.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Com.Obberex.Prometheus.Foundation.Logger;
using Com.Obberex.Prometheus.Foundation.Utils;

namespace Com.Garnolix.Pos.Concurrency
{
    public sealed class BackgroundConcurrencyWorker
    {
        #region Delegations

        public delegate void TaskProc();

        #endregion

        #region Properties

        /// <summary>
        /// Raised on a worker thread whenever a wait lasts WaitTimeSpan without a signal. It
        /// therefore fires repeatedly while the worker is idle, once per waiting thread.
        /// </summary>
        public event TaskProc OnWaitTimeout;

        /// <summary>
        /// Read on every wait, so a new value applies from the next wait.
        /// </summary>
        public TimeSpan WaitTimeSpan { get; set; } = TimeSpan.FromSeconds(10);

        public string Name { get; }

        #endregion

        #region Fields

        private readonly object _syncRoot = new object();
        /// <summary>
        /// Created signaled, so the first thread to wait passes at once and drains anything
        /// enqueued before Start.
        /// </summary>
        private readonly AutoResetEvent _autoResetEvent = new AutoResetEvent(true);
        private Thread[] _threads;
        private readonly int _concurrency;
        private bool _done = false;
        private bool _started = false;
        private readonly bool _isBackground = false;

        private readonly Queue<TaskProc> _tasks = new Queue<TaskProc>();

        #endregion

        #region Initialize

        public BackgroundConcurrencyWorker(int concurrency = 1,
            bool immediateStartup = false, string name = "", bool isBackground = false)
        {
            _concurrency = concurrency;
            _isBackground = isBackground;

            if (immediateStartup)
            {
                Start();
            }
            
            // A blank name is replaced by a random six-character string.
            Name = string.IsNullOrEmpty(name)
                ? RandomStringUtil.NewRandomString(6)
                : name;
        }

        #endregion

        #region Control

        public void Start()
        {
            // Repeated calls do nothing while the worker is running, so callers may call Start
            // before each use.
            if (_started) return;
            _started = true;

            _threads = new Thread[_concurrency];
            // Starts one thread per unit of concurrency. A concurrency of 0 starts none, and
            // queued tasks then never run.
            for (var i = 0; i != _concurrency; ++i)
            {
                _threads[i] = new Thread(ThreadProc) {IsBackground = _isBackground};
                _threads[i].Start();
            }
        }

        public void Stop()
        {
            if (!_started) return;
            _done = true;
            ClearAllTasks();
            _started = false;
            lock (_syncRoot)
            {
                _autoResetEvent.Close();
            }
        }

        private void ThreadProc()
        {
            while (!_done)
            {
                try
                {
                    // Each Set releases one waiting thread, and that thread drains every queued
                    // task. With several threads, work is spread only when signals arrive while
                    // other threads are busy.
                    if (!_autoResetEvent.WaitOne(WaitTimeSpan))
                    {
                        OnWaitTimeout?.Invoke();
                        continue;
                    }
                }
                catch (ObjectDisposedException)
                {
                    // Stop closed the event between the _done check and the wait
                    break;
                }

                // The lock is held only while dequeuing, so tasks run outside it and may enqueue
                // further tasks without deadlocking.
                while (PopTask(out var task))
                {
                    try
                    {
                        task();
                    }
                    catch (Exception e)
                    {
                        // Logged as a warning, after which the loop moves on to the next task.
                        ProLogger.Instance.Warning($"执行任务时发生异常，{e}，本次异常将忽略");
                    }
                }
            }
        }

        #endregion

        #region Task control

        public void EnqueueTask(TaskProc proc)
        {
            lock (_syncRoot)
            {
                // after Stop the event is closed and no thread is left to run the task
                if (_done) return;
                _tasks.Enqueue(proc);
                _autoResetEvent.Set();
            }
        }

        private bool PopTask(out TaskProc proc)
        {
            lock (_syncRoot)
            {
                if (_tasks.Count == 0)
                {
                    proc = null;
                    return false;
                }

                proc = _tasks.Dequeue();
                return true;
            }
        }

        /// <summary>
        /// Public, so pending tasks can be dropped without stopping the threads.
        /// </summary>
        public void ClearAllTasks()
        {
            lock (_syncRoot)
            {
                _tasks.Clear();
            }
        }

        #endregion
    }
}
