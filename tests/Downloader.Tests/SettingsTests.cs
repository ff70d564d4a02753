/*
 * Round-trips settings through the JSON files beside the test assembly. GlobalData saves and
 * reloads the theme and language, and falls back to Light and zh-cn when AppConfig holds malformed
 * JSON. ConfigData reads AppParams.json with its password as written and yields empty values when
 * the file is gone. PanelMainViewModel's LoadCommand copies ConfigData.Configs into its form
 * fields.
 */
using System;
using System.IO;
using Downloader.Data;
using Downloader.ViewModels;
using Downloader.Views.Common;
using Downloader.Views.Config;
using HandyControl.Themes;
using Xunit;

// The settings tests share AppConfig.json and AppParams.json beside the test assembly.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Downloader.Tests
{
    public class SettingsTests
    {
        private static readonly string AppParamsPath = AppDomain.CurrentDomain.BaseDirectory + "AppParams.json";

        [Fact]
        public void GlobalDataKeepsThemeAndLangAndFallsBackToDefaults()
        {
            GlobalData.Config = new AppConfig { Theme = ApplicationTheme.Dark, Lang = "en" };
            GlobalData.Save();
            // Clearing Config first makes the asserts read what Init loaded from the file, not the
            // object that was just saved.
            GlobalData.Config = null;
            GlobalData.Init();
            Assert.Equal(ApplicationTheme.Dark, GlobalData.Config.Theme);
            Assert.Equal("en", GlobalData.Config.Lang);

            // A file that exists but does not parse drives the fallback to defaults.
            File.WriteAllText(AppConfig.SavePath, "{ not json");
            GlobalData.Init();
            Assert.Equal(ApplicationTheme.Light, GlobalData.Config.Theme);
            Assert.Equal("zh-cn", GlobalData.Config.Lang);
            // Removes the file so that no saved config carries over into a later test or run.
            File.Delete(AppConfig.SavePath);
        }

        [Fact]
        public void ConfigDataKeepsPlainPasswordAndGivesEmptySettingsWithoutFile()
        {
            // The password is not protected data, and the test expects it to come back exactly as
            // written.
            File.WriteAllText(AppParamsPath,
                "{\"Ip\":\"server\",\"Port\":2222,\"Username\":\"u\",\"Password\":\"not dpapi!\",\"Path\":\"/home/u/a.log\"}");
            ConfigData.Init();
            Assert.Equal("server", ConfigData.Configs.Ip);
            Assert.Equal(2222, ConfigData.Configs.Port);
            Assert.Equal("not dpapi!", ConfigData.Configs.Password);

            File.Delete(AppParamsPath);
            ConfigData.Init();
            // Without the file, Configs is still an object, with null strings and port 0.
            Assert.Null(ConfigData.Configs.Ip);
            Assert.Null(ConfigData.Configs.Password);
            Assert.Equal(0, ConfigData.Configs.Port);
        }

        [Fact]
        public void LoadCommandFillsTheFormFromSavedSettings()
        {
            // Path joins several remote files with commas; the form keeps the joined text
            // unchanged.
            ConfigData.Configs = new AppParams
            {
                Ip = "server", Port = 2222, Username = "u", Password = "p", Path = "/home/u/a.log,/home/u/b.log"
            };
            var viewModel = new PanelMainViewModel();
            viewModel.LoadCommand.Execute();
            Assert.Equal("server", viewModel.Ip);
            Assert.Equal(2222, viewModel.Port);
            Assert.Equal("u", viewModel.Username);
            Assert.Equal("p", viewModel.Password);
            Assert.Equal("/home/u/a.log,/home/u/b.log", viewModel.Path);
        }
    }
}
