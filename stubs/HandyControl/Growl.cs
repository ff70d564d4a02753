// Stand-in for HandyControl's Growl, which the package registry here does not serve: the messages
// go to System.Diagnostics.Trace instead of pop-ups, and no WPF type is touched, so view models
// that call it run without WPF too.
using System.Diagnostics;

namespace HandyControl.Controls
{
    public static class Growl
    {
        public static void Success(string message, string token) => Trace.WriteLine(message, nameof(Success));

        public static void Error(string message, string token) => Trace.WriteLine(message, nameof(Error));

        public static void Warning(string message, string token) => Trace.WriteLine(message, nameof(Warning));
    }
}
