/*
 * View placed in the content region at startup; its code-behind only loads its XAML.
 */
using System.Windows.Controls;
using Downloader.ViewModels;


namespace Downloader.Views
{
    /// <summary>
    /// PanelMain.xaml 的交互逻辑
    /// </summary>
    public partial class PanelMain : UserControl
    {
        public PanelMain()
        {
            InitializeComponent();
        }
    }
}
