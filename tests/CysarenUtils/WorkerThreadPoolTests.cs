/*
 * Tests WorkerThreadPool, which runs queued delegates and BasicWorkItem objects on its worker
 * threads. It raises an item's WorkDone after running it, or Terminated for an item cancelled
 * beforehand. A worker keeps going after a delegate throws, and the pool records the exception in
 * LastException.
 */
using System;
using System.Threading;
using Cysaren.Shell;
using Xunit;

namespace Cysaren.Tests.CysarenUtils
{
    public class WorkerThreadPoolTests
    {
        private sealed class CountingItem : BasicWorkItem
        {
            /// <summary>
            /// Incremented with Interlocked because DoWork runs on a pool thread while the test
            /// thread reads the count.
            /// </summary>
            public int Runs;

            public override void DoWork()
            {
                Interlocked.Increment(ref Runs);
            }
        }

        [Fact]
        public void QueuedItemsRunConcurrently()
        {
            var vPool = new WorkerThreadPool(4);
            // The pool has four workers and the barrier three parties, so the barrier opens only
            // if three items run at the same time.
            var vBarrier = new Barrier(3);
            int vPassed = 0;
            using (var vDone = new CountdownEvent(3))
            {
                for (int i = 0; i < 3; i++)
                    vPool.QueueUserWorkItem(state =>
                    {
                        // all three must run at once to pass the barrier
                        if (vBarrier.SignalAndWait(TimeSpan.FromSeconds(10)))
                            Interlocked.Increment(ref vPassed);
                        vDone.Signal();
                    });
                // Waits for all three signals. Each delegate signals even when its SignalAndWait
                // times out, so this wait cannot hang on a failed barrier.
                Assert.True(vDone.Wait(TimeSpan.FromSeconds(20)));
            }
            Assert.Equal(3, vPassed);
        }

        [Fact]
        public void WorkItemRaisesWorkDoneAndATerminatedOneDoesNotRun()
        {
            // With one worker, the terminated item is taken before vItem.
            var vPool = new WorkerThreadPool(1);
            var vItem = new CountingItem();
            var vTerminated = new CountingItem();
            // The item is terminated before it is queued, so the pool must skip its DoWork and
            // raise Terminated instead.
            vTerminated.Terminate();
            using (var vDone = new ManualResetEventSlim())
            using (var vCancelled = new ManualResetEventSlim())
            {
                vItem.WorkDone += (s, e) => vDone.Set();
                vTerminated.Terminated += (s, e) => vCancelled.Set();
                vPool.AddWorkItem(vTerminated);
                vPool.AddWorkItem(vItem);
                Assert.True(vDone.Wait(TimeSpan.FromSeconds(10)));
                Assert.True(vCancelled.Wait(TimeSpan.FromSeconds(10)));
            }
            Assert.Equal(1, vItem.Runs);
            Assert.Equal(0, vTerminated.Runs);
        }

        [Fact]
        public void AFailingItemDoesNotStopTheWorker()
        {
            var vPool = new WorkerThreadPool(1);
            // This delegate throws on the only worker; the next item then shows whether that
            // worker survived.
            vPool.QueueUserWorkItem(state => { throw new InvalidOperationException("fails"); });
            using (var vDone = new ManualResetEventSlim())
            {
                vPool.QueueUserWorkItem(state => vDone.Set());
                Assert.True(vDone.Wait(TimeSpan.FromSeconds(10)));
            }
            Assert.IsType<InvalidOperationException>(vPool.LastException);
        }
    }
}
