using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

namespace Cysaren.Shell
{
    /// <summary>
    /// A unit of work for the <see cref="WorkerThreadPool"/>.
    /// </summary>
    public interface IWorkItem
    {
        /// <summary>Does the work; called on a worker thread.</summary>
        void DoWork();

        /// <summary>Asks the item not to run (or to stop as soon as it looks at <see cref="IsTerminated"/>).</summary>
        void Terminate();

        bool IsTerminated { get; }

        /// <summary>Raised after <see cref="DoWork"/> has returned (or thrown).</summary>
        event EventHandler WorkDone;

        /// <summary>Raised when the item was terminated before it ran.</summary>
        event EventHandler Terminated;

        /// <summary>Called by the pool: runs the item and raises its events.</summary>
        void Run();
    }

    /// <summary>
    /// Base of work items: runs <see cref="DoWork"/> and raises <see cref="WorkDone"/>, or <see cref="Terminated"/> when terminated before it ran.
    /// </summary>
    public abstract class BasicWorkItem : IWorkItem
    {
        private volatile bool m_Terminated;

        public event EventHandler WorkDone;

        public event EventHandler Terminated;

        public bool IsTerminated
        {
            get { return m_Terminated; }
        }

        public abstract void DoWork();

        public virtual void Terminate()
        {
            m_Terminated = true;
        }

        public void Run()
        {
            if (m_Terminated)
            {
                Terminated?.Invoke(this, EventArgs.Empty);
                return;
            }
            try
            {
                DoWork();
            }
            finally
            {
                WorkDone?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// A work item that calls a delegate with its state.
    /// </summary>
    internal sealed class DelegateWorkItem<T> : BasicWorkItem
    {
        private readonly Action<T> m_Action;
        private readonly T m_State;

        public DelegateWorkItem(Action<T> pAction, T pState)
        {
            m_Action = pAction;
            m_State = pState;
        }

        public override void DoWork()
        {
            m_Action(m_State);
        }

        public override string ToString()
        {
            return m_Action.Method.DeclaringType + "." + m_Action.Method.Name;
        }
    }

    /// <summary>
    /// A pool of background worker threads that run queued work items in order. Threads are started as the queue needs them,
    /// up to <see cref="MaximumThreads"/>, and end after they have been idle for <see cref="IdleTimeout"/>.
    /// An exception of an item is caught and kept in <see cref="LastException"/>; it does not stop the worker.
    /// </summary>
    public class WorkerThreadPool
    {
        private static readonly Lazy<WorkerThreadPool> cInstance = new Lazy<WorkerThreadPool>(() => new WorkerThreadPool(Math.Max(4, Environment.ProcessorCount * 4)));

        private readonly Queue<IWorkItem> m_Queue = new Queue<IWorkItem>();
        private readonly List<IWorkItem> m_Running = new List<IWorkItem>();
        private readonly object m_Lock = new object();
        private int m_Threads;
        private int m_Idle;

        public WorkerThreadPool(int pMaximumThreads)
        {
            if (pMaximumThreads < 1)
                throw new ArgumentOutOfRangeException("pMaximumThreads");
            MaximumThreads = pMaximumThreads;
            IdleTimeout = TimeSpan.FromSeconds(30);
        }

        /// <summary>
        /// The shared pool.
        /// </summary>
        public static WorkerThreadPool Instance
        {
            get { return cInstance.Value; }
        }

        public int MaximumThreads { get; private set; }

        public TimeSpan IdleTimeout { get; set; }

        /// <summary>
        /// The last exception thrown by a work item.
        /// </summary>
        public Exception LastException { get; private set; }

        /// <summary>
        /// Number of items waiting.
        /// </summary>
        public int QueuedCount
        {
            get { lock (m_Lock) return m_Queue.Count; }
        }

        /// <summary>
        /// Number of items running.
        /// </summary>
        public int RunningCount
        {
            get { lock (m_Lock) return m_Running.Count; }
        }

        /// <summary>
        /// Queues a work item.
        /// </summary>
        public IWorkItem AddWorkItem(IWorkItem pItem)
        {
            if (pItem == null)
                throw new ArgumentNullException("pItem");
            lock (m_Lock)
            {
                m_Queue.Enqueue(pItem);
                Monitor.PulseAll(m_Lock);
                // threads that run no item will take the queued ones; start another when they are fewer
                if (m_Threads - m_Running.Count < m_Queue.Count && m_Threads < MaximumThreads)
                {
                    m_Threads++;
                    var vThread = new Thread(Work) { IsBackground = true, Name = "WorkerThreadPool #" + m_Threads };
                    vThread.Start();
                }
            }
            return pItem;
        }

        /// <summary>
        /// Queues a callback; it is called with a null state.
        /// </summary>
        public IWorkItem QueueUserWorkItem(WaitCallback pCallback)
        {
            if (pCallback == null)
                throw new ArgumentNullException("pCallback");
            return AddWorkItem(new DelegateWorkItem<object>(new Action<object>(pCallback), null));
        }

        /// <summary>
        /// Queues an action that is called with the given state.
        /// </summary>
        public IWorkItem QueueUserWorkItem<T>(Action<T> pAction, T pState = default(T))
        {
            if (pAction == null)
                throw new ArgumentNullException("pAction");
            return AddWorkItem(new DelegateWorkItem<T>(pAction, pState));
        }

        private void Work()
        {
            while (true)
            {
                IWorkItem vItem;
                lock (m_Lock)
                {
                    while (m_Queue.Count == 0)
                    {
                        m_Idle++;
                        bool vSignalled = Monitor.Wait(m_Lock, IdleTimeout);
                        m_Idle--;
                        if (!vSignalled && m_Queue.Count == 0 && m_Threads - m_Running.Count > m_Queue.Count)
                        {
                            m_Threads--;
                            return;
                        }
                    }
                    vItem = m_Queue.Dequeue();
                    m_Running.Add(vItem);
                }
                try
                {
                    vItem.Run();
                }
                catch (Exception vException)
                {
                    LastException = vException;
                }
                finally
                {
                    lock (m_Lock)
                        m_Running.Remove(vItem);
                }
            }
        }

        /// <summary>
        /// The state of the pool: threads, running and waiting items.
        /// </summary>
        public override string ToString()
        {
            lock (m_Lock)
            {
                var vText = new StringBuilder();
                vText.AppendFormat("WorkerThreadPool: {0} of {1} threads, {2} idle, {3} running, {4} queued", m_Threads, MaximumThreads, m_Idle, m_Running.Count, m_Queue.Count);
                foreach (var vItem in m_Running)
                    vText.Append(Environment.NewLine).Append("running: ").Append(vItem);
                foreach (var vItem in m_Queue)
                    vText.Append(Environment.NewLine).Append("queued: ").Append(vItem);
                return vText.ToString();
            }
        }
    }
}
