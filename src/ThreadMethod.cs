/*
 * Creates background threads, which do not keep the process alive, to run either an action or a
 * function whose result goes to a callback. Each overload returns the Thread, and with start false
 * the caller must call Start itself.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace Services.PUBLIC
{
    public class ThreadMethod
    {
        public static Thread ThreadStart(Action action)
        {
            // The one-argument overload never starts the thread.
            return ThreadStart(action, false);
        }
        public static Thread ThreadStart(Action action, bool start)
        {
            Thread th = new Thread(new ThreadStart(action));
            th.IsBackground = true;
            if (start) th.Start();
            return th;
        }

        public static Thread ThreadStart(Func<object> func, Action<object> callBack, bool start)
        {
            Thread th = new Thread(new ThreadStart(() =>
            {
                object result = null;
                try
                {
                    // Any exception is caught and passed on as the result object, so the callback
                    // must check its type.
                    result = func();
                }
                catch (Exception ex)
                {
                    result = ex;
                }
                finally
                {
                    // callBack runs on the worker thread, not the UI thread, and receives the
                    // exception if func threw.
                    callBack(result);
                }
            }));
            th.IsBackground = true;
            if (start) th.Start();
            return th;
        }
    }
}
