/*
 * Connects an SSH or SFTP client for a prepared ConnectionInfo. Each method returns the connected
 * client, which the caller then owns and must dispose. If Connect throws for any reason, the
 * client is disposed and null is returned.
 */
using Renci.SshNet;

namespace Downloader.Views.Ssh
{
    public class Authentication
    {
        public SshClient Ssh(ConnectionInfo connectionInfo)
        {
            SshClient ssh = new SshClient(connectionInfo);
            try
            {
                ssh.Connect();
                return ssh;
            }
            catch
            {
                ssh.Dispose();
                return null;
            }
        }
        public SftpClient Sftp(ConnectionInfo connectionInfo)
        {
            SftpClient sftp = new SftpClient(connectionInfo);
            try
            {
                sftp.Connect();
                return sftp;
            }
            catch
            {
                sftp.Dispose();
                return null;
            }
        }
    }
}
