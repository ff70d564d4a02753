/*
 * Connection parameters entered on the main panel. ConfigData stores them as JSON with the
 * password encrypted on disk.
 */
namespace Downloader.Views.Common
{
    public class AppParams
    {
        public string Ip { get; set; }

        public int Port { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }
        public string Path { get; set; }
    }
}
