/*
 * Code-behind for the main window. Once content is rendered, it registers the window as a dialog
 * host under a token and ignores Alt+F4. It also handles the settings popup, whose buttons carry a
 * culture name or an ApplicationTheme in their Tag. Choosing a language or skin closes the popup,
 * applies the choice at once and saves it through GlobalData; a choice equal to the current
 * setting changes nothing.
 */
using System;
using System.Globalization;
using System.Windows;
using SimbaClient.Language.Properties;
using Downloader.Data;
using HandyControl.Controls;
using HandyControl.Themes;
using HandyControl.Tools;
using Button = System.Windows.Controls.Button;
using Window = System.Windows.Window;


namespace Downloader.Views
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);

            // Dialogs shown with the "MainWindow" token are hosted in this window.
            Dialog.SetToken(this, "MainWindow");

            WindowAttach.SetIgnoreAltF4(this, true);
        }

        private void ButtonLangs_OnClick(object sender, RoutedEventArgs e)
        {
            // The click bubbles up from the popup's buttons; only a Button whose Tag is a string
            // counts as a language choice.
            if (e.OriginalSource is Button { Tag: string lang })
            {
                PopupConfig.IsOpen = false;
                if (lang.Equals(GlobalData.Config.Lang))
                {
                    return;
                }

                ConfigHelper.Instance.SetLang(lang);
                LangProvider.Culture = new CultureInfo(lang);
                GlobalData.Config.Lang = lang;
                GlobalData.Save();
            }
        }

        private void ButtonConfig_OnClick(object sender, RoutedEventArgs e) => PopupConfig.IsOpen = true;

        private void ButtonSkins_OnClick(object sender, RoutedEventArgs e)
        {
            // Same pattern for skins, except the Tag must hold an ApplicationTheme value.
            if (e.OriginalSource is Button { Tag: ApplicationTheme skin })
            {
                PopupConfig.IsOpen = false;
                if (skin.Equals(GlobalData.Config.Theme))
                {
                    return;
                }

                GlobalData.Config.Theme = skin;
                GlobalData.Save();
                ((App)Application.Current).UpdateSkin(skin);
            }
        }

    }
}
