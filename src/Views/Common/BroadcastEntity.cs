/*
 * Payload sent on a broadcast channel; for log lines, MethodName holds the level and MethodParams
 * the text.
 */
namespace Downloader.Views.Common
{
    public class BroadcastEntity<T>
    {
        public string MethodName { get; set; }

        public T MethodParams { get; set; }

        public BroadcastEntity(string name, T param)
        {
            MethodName = name;

            MethodParams = param;
        }
    }
}
