/*
 * Empty view model for the log panel; the panel's behaviour is in its code-behind.
 */
using Prism.Mvvm;

namespace Downloader.ViewModels
{
    public class PanelServerInfoViewModel : BindableBase
    {
        public PanelServerInfoViewModel()
        {
        }
    }
}
