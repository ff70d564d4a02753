/*
 * Application settings saved as JSON next to the executable: the theme and the UI culture name,
 * which defaults to zh-cn.
 */
using System;
using HandyControl.Themes;

namespace Downloader.Data
{
    class AppConfig
    {
        public static readonly string SavePath = AppDomain.CurrentDomain.BaseDirectory + @"AppConfig.json";

        public ApplicationTheme Theme { get; set; }

        public string Lang { get; set; } = "zh-cn";
    }
}
