using System;
using System.Windows.Threading;

namespace SimbaClientCommon.Common.Utils
{
    /// <summary>
    /// Runs actions on the UI thread, whose dispatcher InitializeWithDispatcher records.
    /// </summary>
    public static class Execute
    {
        private static Dispatcher _dispatcher;

        public static void InitializeWithDispatcher()
        {
            _dispatcher = Dispatcher.CurrentDispatcher;
        }

        /// <summary>
        /// Runs at once on the UI thread; from another thread, waits until the UI thread has run it.
        /// </summary>
        public static void OnUiThread(Action action)
        {
            _dispatcher.Invoke(action);
        }
    }
}
