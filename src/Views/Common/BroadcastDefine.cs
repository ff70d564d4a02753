/*
 * Name of the channel shared by the download log sender and the log panel that receives it.
 */
using SimbaClientCommon.Common.Common;

namespace Downloader.Views.Common
{
    public class BroadcastDefine
    {
        public static string ServerInfoBroadcast = "ServerInfoBroadcast";
    }
}
