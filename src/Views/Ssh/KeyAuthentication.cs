/*
 * Builds a public-key ConnectionInfo from a private key file path and passes it to Authentication
 * to connect an SSH or SFTP client. The key file stream stays open until the method returns, which
 * is after the connection attempt. Opening and parsing the key happen outside Authentication's
 * try, so a missing file or an invalid key throws to the caller instead of giving null.
 */
using System.IO;
using Renci.SshNet;

namespace Downloader.Views.Ssh
{
    public class KeyAuthentication
    {
        public SshClient Ssh(string host, int port, string username, string key)
        {
            var auth = new Authentication();

            using FileStream fileStream = new FileStream(key, FileMode.Open, FileAccess.Read);
            PrivateKeyFile keyFile = new PrivateKeyFile(fileStream);
            PrivateKeyAuthenticationMethod method = new PrivateKeyAuthenticationMethod(username, new PrivateKeyFile[] { keyFile });
            ConnectionInfo connectionInfo = new ConnectionInfo(host, port, username, new AuthenticationMethod[] { method });
            
            return auth.Ssh(connectionInfo);
        }

        public SftpClient Sftp(string host, int port, string username, string key)
        {
            var auth = new Authentication();

            using FileStream fileStream = new FileStream(key, FileMode.Open, FileAccess.Read);
            PrivateKeyFile keyFile = new PrivateKeyFile(fileStream);
            PrivateKeyAuthenticationMethod method = new PrivateKeyAuthenticationMethod(username, new PrivateKeyFile[] { keyFile });
            ConnectionInfo connectionInfo = new ConnectionInfo(host, port, username, new AuthenticationMethod[] { method });

            return auth.Sftp(connectionInfo);
        }
    }
}
