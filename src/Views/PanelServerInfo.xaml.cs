/*
 * Log panel that receives lines from the ServerInfoBroadcast channel and picks a colour from the
 * level name. It appends each line as a bold paragraph to a rich text box and scrolls to the end.
 * A line count makes the box empty itself once it reaches 1000 lines, and a clear button empties
 * it by hand. The subscription is made in the constructor, and document updates are sent to the UI
 * thread because senders run on pool threads.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Downloader.Views.Common;
using SimbaClientCommon.Common.Common;
using SimbaClientCommon.Common.Utils;

namespace Downloader.Views
{
    /// <summary>
    /// PanelServerInfo.xaml 的交互逻辑
    /// </summary>
    public partial class PanelServerInfo : UserControl
    {
        public const int FontLogSize = 12;
        public PanelServerInfo()
        {
            InitializeComponent();

            // Starts the log empty, whatever the document contained at load.
            RtxDocument.Document.Blocks.Clear();
            InitBroadcast();
        }

        private void InitBroadcast()
        {
            Broadcast.RegisterBroadcast<BroadcastEntity<string>>(BroadcastDefine.ServerInfoBroadcast,
                entity =>
                {
                    // Blue is the colour for any level name not matched below.
                    var brush = Brushes.Blue;

                    if (entity.MethodName == "success")
                    {
                        brush = Brushes.Green;
                    }
                    else if (entity.MethodName == "fail")
                    {
                        brush = Brushes.DarkRed;
                    }
                    else if (entity.MethodName == "error")
                    {
                        brush = Brushes.Red;
                    }
                    else if (entity.MethodName == "warn")
                    {
                        brush = Brushes.DarkOrange;
                    }
                    // The brush is chosen on the sender's thread; only the document update runs on
                    // the UI thread.
                    Execute.OnUiThread(() =>
                    {
                        DoLogInfo(entity.MethodParams, brush);
                    });
                });
        }

        private int logLineCount = 0;
        private const int MaxLogLine = 1000;
        private void DoLogInfo(string info, Brush brush)
        {
            if (logLineCount >= MaxLogLine)
            {
                RtxDocument.Document.Blocks.Clear();
                logLineCount = 0;
            }

            logLineCount++;
            var run = new Run(info) { Foreground = brush, FontSize = FontLogSize, FontWeight = FontWeights.Bold };
            var paragraph = new Paragraph();
            paragraph.Inlines.Add(run);
            RtxDocument.Document.Blocks.Add(paragraph);
            RtxDocument.ScrollToEnd();
        }
        
        private void BtnClear_OnClick(object sender, RoutedEventArgs e)
        {
            RtxDocument.Document.Blocks.Clear();
            logLineCount = 0;
        }

    }
}
