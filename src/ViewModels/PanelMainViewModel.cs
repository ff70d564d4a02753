/*
 * Drives the download panel. ConnectCommand opens or closes a single password-authenticated SFTP
 * session, and on success it saves the entered parameters through ConfigData. LoadCommand refills
 * the form from those saved parameters. DoCommand queues a download run on the thread pool: the
 * run splits Path on commas, asks on the UI thread where to save each remote file, and streams
 * that file into the chosen local file. Results of the run go to the log panel through the
 * broadcast bus, while connection messages appear as Growl notices.
 */
using System;
using System.Globalization;
using System.IO;
using Prism.Commands;
using Prism.Mvvm;
using Renci.SshNet;
using HandyControl.Controls;
using System.Threading;
using Downloader.Views.Config;
using Downloader.Views.Common;
using Downloader.Views.Ssh;
using Microsoft.Win32;
using SimbaClientCommon.Common.Utils;

namespace Downloader.ViewModels
{
    public class PanelMainViewModel : BindableBase
    {
        /// <summary>
        /// True while a download run is active; it is read and written from thread pool threads.
        /// </summary>
        private bool _isActionDo = false;
        /// <summary>
        /// The open session, null when not connected. It is shared between ConnectCommand on the UI
        /// thread and DoTask on pool threads.
        /// </summary>
        SftpClient _sftp;

        private string _ip;
        public string Ip
        {
            get => _ip;
            set => SetProperty(ref _ip, value);
        }

        private int _port;
        public int Port
        {
            get => _port;
            set => SetProperty(ref _port, value);
        }

        private string _username;
        public string Username
        {
            get => _username;
            set => SetProperty(ref _username, value);
        }

        private string _password;
        public string Password
        {
            get => _password;
            set => SetProperty(ref _password, value);
        }

        private string _path;
        /// <summary>
        /// One or more remote file paths separated by commas, e.g. "/home/u/a.log,/home/u/b.log".
        /// </summary>
        public string Path
        {
            get => _path;
            set => SetProperty(ref _path, value);
        }

        /// <summary>
        /// Caption of the connect button; it switches between the connect and disconnect labels as
        /// the session opens and closes.
        /// </summary>
        private string _btnText;
        public string BtnText
        {
            get => _btnText;
            set => SetProperty(ref _btnText, value);
        }


        public PanelMainViewModel()
        {
            // Standard SSH port as the starting value.
            Port = 22;
            BtnText = "连接";
        }

        private DelegateCommand _connectCommand;
        public DelegateCommand ConnectCommand =>
            _connectCommand ?? (_connectCommand = new DelegateCommand(OnConnectCommand));

        /// <summary>
        /// Works as a toggle: a connected session is closed, otherwise a new one is opened with the
        /// form values.
        /// </summary>
        void OnConnectCommand()
        {
            if (_sftp != null && _sftp.IsConnected)
            {
                _sftp.Disconnect();
                _sftp.Dispose();
                _sftp = null;
                BtnText = "连接";
                Growl.Warning("已断开连接!", "");
                return;
            }

            // Empty strings pass this check; only fields that were never set (null) are rejected.
            if (Ip == null || Username == null || Password == null || Path == null)
            {
                Growl.Error("参数校验失败！", "");
                return;
            }
            var auth = new PasswordAuthentication();
            // A session that still exists but has dropped is disposed before it is replaced.
            _sftp?.Dispose();
            // Sftp returns null on a failed connection or login instead of throwing, which is why
            // the result is null-checked below.
            _sftp = auth.Sftp(Ip, Port, Username, Password);

            if (_sftp == null || !_sftp.IsConnected)
            {
                Growl.Error($"失败! {Username} 不能连接上 {Ip}:{Port}", "");
            }
            else
            {
                BtnText = "断开";
                // Parameters are saved from here only after the connection succeeds.
                ConfigData.Configs = new AppParams
                {
                    Ip = Ip,
                    Port = Port,
                    Username = Username,
                    Password = Password,
                    Path = Path
                };

                // Save encrypts the password in the stored copy; Configs keeps the plain text.
                ConfigData.Save();
                Growl.Success("登录成功!", "");
            }
        }

        private DelegateCommand _doCommand;
        public DelegateCommand DoCommand =>
            _doCommand ?? (_doCommand = new DelegateCommand(OnDoCommand));

        void OnDoCommand()
        {
            // Runs off the UI thread so the transfer doesn't block the window; the items are
            // downloaded one after another.
            ThreadPool.QueueUserWorkItem(DoTask);
        }

        void DoTask(object state)
        {
            // _isActionDo rejects a second run while one is active; it is checked and set in one
            // step. Every early return clears it, and so does the end of the loop.
            if (Interlocked.Exchange(ref _isActionDo, true))
            {
                Growl.Error("操作正在进行", "");
                return;
            }

            if (_sftp == null || !_sftp.IsConnected)
            {
                _isActionDo = false;
                Growl.Error("未连接服务器!", "");
                return;
            }

            // A null or empty path list stops the run before anything is split.
            string filePath = Path;
            if (filePath == null || filePath == "")
            {
                _isActionDo = false;
                Growl.Error("下载路径不能为空!", "");
                return;
            }

            string[] paths = Path.Split(",");
            foreach (var item in paths)
            {
                // Timed per item. The reported duration also includes the time the save dialog was
                // open.
                DateTime start = DateTime.Now;
                // Only paths that begin with /home are downloaded. Any other path is logged as a
                // warning and skipped.
                if (!item.StartsWith("/home"))
                {
                    Notify("禁止下载home目录以外的文件: "+item, "warn");
                    continue;
                }

                // The text after the last slash becomes the suggested local name, e.g.
                // "/home/u/logs/app.log" gives "app.log".
                int lastIndex = item.LastIndexOf('/');
                string fileName = item.Substring(lastIndex + 1);
                // The dialog needs the UI thread; this loop runs on a thread pool thread.
                string localPath = "";
                Execute.OnUiThread(() => localPath = SaveFile(fileName));

                // A cancelled dialog gives an empty string, which skips this item without a
                // message.
                if (localPath == null || localPath=="")
                {
                    continue;
                }

                try
                {
                    using FileStream fileStream = File.Create(localPath);
                    // Streams the remote file directly into the local file.
                    _sftp.DownloadFile(item, fileStream);
                    fileStream.Close();
                    DateTime end = DateTime.Now;
                    // Seconds use invariant formatting, e.g. 2.5 seconds prints as "2.5S".
                    Notify("下载 [" + item + "] 已完成! 耗时："+end.Subtract(start).TotalSeconds.ToString(CultureInfo.InvariantCulture)+"S", "success");
                }
                catch (Exception e)
                {
                    // A failure ends only this item; the loop goes on with the next path.
                    Notify("下载 [" + item + "] 时发生错误: " + e.Message, "error");
                }
            }
            _isActionDo = false;
        }

        /// <summary>
        /// Shows a save dialog that opens on the desktop with the suggested name. It returns the
        /// chosen full path, or an empty string when the user cancels or the dialog throws.
        /// </summary>
        string SaveFile(string fileName)
        {
            try
            {
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.RestoreDirectory = true;
                sfd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                sfd.FileName = fileName;
                bool? result = sfd.ShowDialog();
                if (result == true)
                {
                    string path = sfd.FileName;
                    if (path.Equals(""))
                    {
                        Growl.Error("选择路径不能为空!", "");
                        return "";
                    }
                    return path;
                }
            }
            catch (Exception e)
            {
                Growl.Error("文件发生异常:" + e.Message, "");
            }
            return "";
        }

        private DelegateCommand _loadCommand;
        public DelegateCommand LoadCommand =>
            _loadCommand ?? (_loadCommand = new DelegateCommand(OnLoadCommand));

        /// <summary>
        /// Copies the saved parameters into the form fields. ConfigData.Init has already decrypted
        /// the password. The null check covers a call made before Init.
        /// </summary>
        void OnLoadCommand()
        {
            AppParams config = ConfigData.Configs;
            if (config == null)
            {
                return;
            }

            Ip = config.Ip;
            Port = config.Port;
            Username = config.Username;
            Password = config.Password;
            Path = config.Path;
        }

        /// <summary>
        /// level picks the line colour in PanelServerInfo ("success", "warn", "error"); info is the
        /// text of the line.
        /// </summary>
        void Notify(string info, string level)
        {
            Broadcast.PushBroadcast(BroadcastDefine.ServerInfoBroadcast, new BroadcastEntity<string>(level, info));
        }

    }
}
