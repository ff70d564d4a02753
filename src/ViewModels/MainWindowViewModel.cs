/*
 * Exposes the window title and version text for binding. The constructor replaces the fixed
 * default with the version of the executing assembly.
 */
using System;
using System.Reflection;
using Prism.Mvvm;

namespace Downloader.ViewModels
{
    public class MainWindowViewModel : BindableBase
    {
        private string _title = "日志下载工具";
        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        private string _versionInfo = "V 1.0.0";
        public string VersionInfo
        {
            get => _versionInfo;
            set => SetProperty(ref _versionInfo, value);
        }

        public MainWindowViewModel()
        {
            VersionInfo = Assembly.GetExecutingAssembly().GetName().Version?.ToString();
        }
    }
}
