/*
 * Runs the SSH code against a live server. Its host, port, account, password and key file path
 * come from DL_SSH_* environment variables. Port is parsed in a static initializer, so an unset
 * variable fails every test in the class. The tests cover password and key login for SFTP and SSH,
 * the remote command helper, and PanelMainViewModel's connect flow. That flow reports failures
 * only as Growl text written to Trace, which GrowlLog collects.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Downloader.ViewModels;
using Downloader.Views.Ssh;
using Renci.SshNet;
using Xunit;

namespace Downloader.Tests
{
    /// <summary>
    /// Against the OpenSSH server that tests/run.sh starts; it hands the server and the account
    /// over in DL_SSH_* variables.
    /// </summary>
    public class SshTests
    {
        private static readonly string Host = Environment.GetEnvironmentVariable("DL_SSH_HOST");
        private static readonly int Port = int.Parse(Environment.GetEnvironmentVariable("DL_SSH_PORT"));
        private static readonly string User = Environment.GetEnvironmentVariable("DL_SSH_USER");
        private static readonly string Password = Environment.GetEnvironmentVariable("DL_SSH_PASSWORD");
        private static readonly string Key = Environment.GetEnvironmentVariable("DL_SSH_KEY");

        [Fact]
        public void PasswordLoginDownloadsHomeFilesAsDoTaskDoes()
        {
            using SftpClient sftp = new PasswordAuthentication().Sftp(Host, Port, User, Password);
            Assert.True(sftp.IsConnected);
            // The account's home directory must hold a.log and b.log with exactly these contents.
            foreach (var (name, content) in new[] { ("a.log", "first log\n"), ("b.log", "second log\n") })
            {
                // The Guid prefix keeps each download away from any leftover file of the same
                // name.
                string localPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + name);
                FileStream fileStream = File.Create(localPath);
                sftp.DownloadFile($"/home/{User}/{name}", fileStream);
                // The stream is closed before the file is read back, as in DoTask's download;
                // reading first could miss unwritten bytes.
                fileStream.Close();
                Assert.Equal(content, File.ReadAllText(localPath));
                File.Delete(localPath);
            }
        }

        [Fact]
        public void WrongPasswordOrMissingFieldLeavesTheFormUnconnected()
        {
            // A rejected login gives null from Sftp rather than an exception.
            Assert.Null(new PasswordAuthentication().Sftp(Host, Port, User, Password + "x"));

            var growl = new GrowlLog();
            Trace.Listeners.Add(growl);
            try
            {
                var viewModel = new PanelMainViewModel { Ip = Host, Port = Port, Username = User, Password = Password + "x", Path = "/home" };
                viewModel.ConnectCommand.Execute();
                // After a failed attempt, the button keeps its unconnected text.
                Assert.Equal("连接", viewModel.BtnText);
                // Contains rather than Equal, because the Trace category is prefixed to each line.
                Assert.Contains($"失败! {User} 不能连接上 {Host}:{Port}", growl.Text.ToString());

                growl.Text.Clear();
                // A missing field fails validation, so no connection is tried and only the
                // validation message appears.
                viewModel.Password = null;
                viewModel.ConnectCommand.Execute();
                Assert.Equal("连接", viewModel.BtnText);
                Assert.Contains("参数校验失败！", growl.Text.ToString());
                Assert.DoesNotContain("不能连接上", growl.Text.ToString());
            }
            finally
            {
                Trace.Listeners.Remove(growl);
            }
        }

        [Fact]
        public void KeyLoginRunsCommandsAndConnectsSftp()
        {
            var auth = new KeyAuthentication();
            using SshClient ssh = auth.Ssh(Host, Port, User, Key);
            Assert.Equal("hello\n", ExecuteCommand.Command(ssh, "echo hello"));

            using SftpClient sftp = auth.Sftp(Host, Port, User, Key);
            Assert.True(sftp.IsConnected);

            // A key file that does not exist surfaces as FileNotFoundException from Ssh, not as a
            // null client.
            Assert.Throws<FileNotFoundException>(() => auth.Ssh(Host, Port, User, Key + ".missing"));
        }

        [Fact]
        public void CommandOnUnconnectedClientReturnsFailureText()
        {
            // The client is never connected. Command returns its failure text instead of throwing.
            using var client = new SshClient(Host, Port, User, Password);
            Assert.Equal("[!] Failed! can not execute echo hello", ExecuteCommand.Command(client, "echo hello"));
        }

        /// <summary>
        /// Collects what Growl writes to Trace.
        /// </summary>
        private sealed class GrowlLog : TraceListener
        {
            public StringBuilder Text { get; } = new StringBuilder();

            public override void Write(string message) => Text.Append(message);

            /// <summary>
            /// TraceListener's overloads that take a category call this method with the category
            /// prefixed, so Text holds lines such as "Error: " followed by the message.
            /// </summary>
            public override void WriteLine(string message) => Text.AppendLine(message);
        }
    }
}
