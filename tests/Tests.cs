/*
 * Exercises RtmAsyncHelper.Execute and FirstSyncTaskData with xUnit. Each Execute test blocks on a
 * ManualResetEventSlim with a ten-second timeout, so a callback that never arrives fails the test
 * instead of hanging it. The tests cover thread identity, result hand-off, null callbacks and null
 * actions, and check that a snapshot ignores later changes to its task.
 */
using System;
using System.Threading;
using IronCow;
using Xunit;

namespace Backend.Tests
{
    public class Tests
    {
        [Fact]
        public void Execute_RunsWorkThenCallbackOnOnePoolThreadNotTheCaller()
        {
            int worker = 0, callback = 0;
            bool onPool = false;
            var done = new ManualResetEventSlim();

            RtmAsyncHelper.Execute(
                () => { worker = Environment.CurrentManagedThreadId; },
                () => { callback = worker == 0 ? -1 : Environment.CurrentManagedThreadId; onPool = Thread.CurrentThread.IsThreadPoolThread; done.Set(); });

            Assert.True(done.Wait(10000));
            Assert.Equal(worker, callback);
            Assert.NotEqual(Environment.CurrentManagedThreadId, callback);
            Assert.True(onPool);
        }

        [Fact]
        public void ExecuteOfT_HandsResultToCallbackOnPoolThread()
        {
            int result = 0;
            bool onPool = false;
            var done = new ManualResetEventSlim();

            RtmAsyncHelper.Execute(() => 6 * 7, r => { result = r; onPool = Thread.CurrentThread.IsThreadPoolThread; done.Set(); });

            Assert.True(done.Wait(10000));
            Assert.Equal(42, result);
            Assert.True(onPool);
        }

        [Fact]
        public void NullCallback_StillRunsWork()
        {
            var ran = new ManualResetEventSlim();
            var ranOfT = new ManualResetEventSlim();

            RtmAsyncHelper.Execute(() => ran.Set(), null);
            RtmAsyncHelper.Execute<int>(() => { ranOfT.Set(); return 1; }, null);

            // Either event timing out fails the test.
            Assert.True(ran.Wait(10000) && ranOfT.Wait(10000));
        }

        [Fact]
        public void NullAction_ThrowsOnCaller()
        {
            // Assert.Throws only catches exceptions thrown during the call, so the null check must
            // fail on the calling thread and report the parameter as "action".
            Assert.Equal("action", Assert.Throws<ArgumentNullException>(() => RtmAsyncHelper.Execute(null, () => { })).ParamName);
            Assert.Equal("action", Assert.Throws<ArgumentNullException>(() => RtmAsyncHelper.Execute<int>(null, r => { })).ParamName);
        }

        [Fact]
        public void FirstSyncSnapshot_KeepsTagsAndNotesWhenTaskChanges()
        {
            var task = new Task();
            TaskNote first = new TaskNote(), second = new TaskNote();
            task.Tags.AddRange(new[] { "home", "urgent" });
            task.Notes.AddRange(new[] { first, second });

            var data = new FirstSyncTaskData(task);
            // Changing both lists after construction shows that the snapshot copied tags and notes
            // instead of keeping the task's lists.
            task.Tags.Add("later");
            task.Notes.Remove(first);

            Assert.Equal(new[] { "home", "urgent" }, data.Tags);
            Assert.Equal(new[] { first, second }, data.Notes);
        }
    }
}
