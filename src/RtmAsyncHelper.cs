/*
 * Runs a caller's work on a thread-pool thread and then, if given, a callback on that same thread;
 * the generic form passes the work's return value to the callback. Execute checks the action,
 * packs both delegates into a state object, queues it and returns at once. The matching
 * ExecuteActionCallback unpacks the state and runs the action, then the callback. If the action
 * throws, the callback is never reached.
 */
using System;
using System.Threading;

namespace IronCow
{
    public static class RtmAsyncHelper
    {
        public static void Execute(Action action, Action callback)
        {
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            // The state object carries both delegates because QueueUserWorkItem hands its worker a
            // single object argument.
            ThreadPool.QueueUserWorkItem(ExecuteActionCallback, new ExecuteState(action, callback));
        }

        public static void Execute<T>(Func<T> action, Action<T> callback)
        {
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            ThreadPool.QueueUserWorkItem(ExecuteActionCallback<T>, new ExecuteState<T>(action, callback));
        }

        private class ExecuteState
        {
            public Action Action { get; private set; }

            public Action Callback { get; private set; }

            public ExecuteState(Action action, Action callback)
            {
                Action = action;

                Callback = callback;
            }
        }

        private class ExecuteState<T>
        {
            public Func<T> Action { get; private set; }

            public Action<T> Callback { get; private set; }

            public ExecuteState(Func<T> action, Action<T> callback)
            {
                Action = action;

                Callback = callback;
            }
        }

        private static void ExecuteActionCallback(object state)
        {
            ExecuteState executeState = (ExecuteState)state;

            executeState.Action.Invoke();

            // A null callback is allowed; the action still runs and nothing follows it.
            if (executeState.Callback != null)
            {
                executeState.Callback.Invoke();
            }
        }

        /// <summary>
        /// This runs on the pool thread, so the callback receives the result there, not on the
        /// thread that called Execute.
        /// </summary>
        private static void ExecuteActionCallback<T>(object state)
        {
            ExecuteState<T> executeState = (ExecuteState<T>)state;

            T result = executeState.Action.Invoke();

            if (executeState.Callback != null)
            {
                executeState.Callback.Invoke(result);
            }
        }
    }
}
