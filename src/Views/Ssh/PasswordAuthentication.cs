/*
 * Builds a password-based ConnectionInfo for the host, port and username and connects through
 * Authentication. The result is the connected SSH or SFTP client, or null on failure;
 * PanelMainViewModel uses the SFTP variant for its sessions.
 */
using Renci.SshNet;

namespace Downloader.Views.Ssh
{
    public class PasswordAuthentication
    {
        public SshClient Ssh(string host, int port, string username, string password)
        {
            var auth = new Authentication();

            PasswordAuthenticationMethod pam = new PasswordAuthenticationMethod(username, password);
            // The password is the only authentication method offered to the server.
            ConnectionInfo connectionInfo = new ConnectionInfo(host, port, username, pam);

            return auth.Ssh(connectionInfo);
        }

        public SftpClient Sftp(string host, int port, string username, string password)
        {
            var auth = new Authentication();

            PasswordAuthenticationMethod pam = new PasswordAuthenticationMethod(username, password);
            ConnectionInfo connectionInfo = new ConnectionInfo(host, port, username, pam);

            return auth.Sftp(connectionInfo);
        }
    }
}
