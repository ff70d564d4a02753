/*
 * Starts the application through Prism with a DryIoc container and uses MainWindow as the shell.
 * On startup it loads the saved language and theme from GlobalData and applies them. On exit it
 * writes them back. RegisterTypes sets up the UI dispatcher helper, the broadcast bus and the
 * saved connection parameters, then puts PanelMain into the content region.
 */
using System.Windows;
using SimbaClient.Core.Constant;
using SimbaClient.Language.Properties;
using SimbaClientCommon.Common.Common;
using SimbaClientCommon.Common.Utils;
using Downloader.Data;
using Downloader.Views;
using Downloader.Views.Config;
using HandyControl.Themes;
using HandyControl.Tools;
using Prism.DryIoc;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Regions;

namespace Downloader
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App
    {
        protected override Window CreateShell()
        {
            return Container.Resolve<MainWindow>();
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            // Prism's initialization runs inside base.OnStartup, including RegisterTypes and
            // CreateShell, so the window exists before GlobalData is loaded below.
            base.OnStartup(e);
            ShutdownMode = ShutdownMode.OnMainWindowClose;
            GlobalData.Init();

            ConfigHelper.Instance.SetLang(GlobalData.Config.Lang);
            LangProvider.Culture = new System.Globalization.CultureInfo(GlobalData.Config.Lang);
            // Light is treated as the theme already in effect, so only another theme triggers
            // UpdateSkin.
            if (GlobalData.Config.Theme != ApplicationTheme.Light)
            {
                UpdateSkin(GlobalData.Config.Theme);
            }
            ConfigHelper.Instance.SetWindowDefaultStyle(null);
            ConfigHelper.Instance.SetNavigationWindowDefaultStyle(null);
        }

        protected override void OnExit(ExitEventArgs e)
        {
            base.OnExit(e);
            GlobalData.Save();
        }

        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // The Execute.OnUiThread calls in PanelMainViewModel and PanelServerInfo rely on this
            // dispatcher set-up.
            Execute.InitializeWithDispatcher();
            Broadcast.Initialize();
            // Loads the saved connection parameters so LoadCommand on the main panel can refill
            // the form.
            ConfigData.Init();

            var regionManager = Container.Resolve<RegionManager>();
            regionManager.RegisterViewWithRegion(RegionNames.ContentRegion, typeof(PanelMain));
        }

        protected override void ConfigureModuleCatalog(IModuleCatalog moduleCatalog)
        {
        }

        internal void UpdateSkin(ApplicationTheme skin)
        {
            ThemeManager.Current.ApplicationTheme = skin;
            // Re-applying the template makes an already created window pick up the new theme; the
            // null check covers the case where no main window exists yet.
            Current.MainWindow?.OnApplyTemplate();
        }
    }
}
