using System;
using System.Threading;

namespace IronCow
{
    /// <summary>
    /// Queues work on the thread pool and returns at once; completion is signalled only by the
    /// optional callback, which runs on the same pool thread, not the caller's.
    /// </summary>
    public static class RtmAsyncHelper
    {
        public static void Execute(Action action, Action callback)
        {
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            // Null is checked here because a null action would otherwise fail later on a pool
            // thread, away from the caller.
            ThreadPool.QueueUserWorkItem(ExecuteActionCallback0, new ExecuteState0(action, callback));
        }

        public static void Execute<T>(Func<T> action, Action<T> callback)
        {
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            ThreadPool.QueueUserWorkItem(ExecuteActionCallback1<T>, new ExecuteState1<T>(action, callback));
        }

        private class ExecuteState0
        {
            public Action Action { get; private set; }

            public Action Callback { get; private set; }

            public ExecuteState0(Action action, Action callback)
            {
                Action = action;

                Callback = callback;
            }
        }

        private class ExecuteState1<T>
        {
            public Func<T> Action { get; private set; }

            public Action<T> Callback { get; private set; }

            public ExecuteState1(Func<T> action, Action<T> callback)
            {
                Action = action;

                Callback = callback;
            }
        }

        private static void ExecuteActionCallback0(object state)
        {
            ExecuteState0 action = (ExecuteState0)state;

            // An exception here skips the callback and is unhandled on a pool thread, which ends
            // the process.
            action.Action.Invoke();

            // A null callback is allowed; the work still runs and the result is dropped.
            if (action.Callback != null)
            {
                action.Callback.Invoke();
            }
        }

        private static void ExecuteActionCallback1<T>(object state)
        {
            ExecuteState1<T> action = (ExecuteState1<T>)state;

            T result = action.Action.Invoke();

            if (action.Callback != null)
            {
                action.Callback.Invoke(result);
            }
        }
    }
}
