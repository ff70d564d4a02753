/*
 * Runs one command over a connected SshClient and returns its output text; any exception is turned
 * into a fixed message naming the command.
 */
using Renci.SshNet;

namespace Downloader.Views.Ssh
{
    public class ExecuteCommand
    {
        public static string Command(SshClient client, string command)
        {
            try
            {
                using SshCommand cmd = client.CreateCommand(command);
                return cmd.Execute();
            }
            catch
            {
                return "[!] Failed! can not execute " + command;
            }
        }
    }
}
