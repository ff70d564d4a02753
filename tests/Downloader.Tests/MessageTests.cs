/*
 * Checks the two message paths the views rely on. Broadcast must deliver a pushed entity only to
 * handlers of the same channel name. LangProvider must switch its text with Culture and raise one
 * PropertyChanged per set. The second test needs Mainwindow.Theme in both the Chinese resources
 * and an English culture.
 */
using System.Collections.Generic;
using System.Globalization;
using Downloader.Views.Common;
using SimbaClient.Language.Properties;
using SimbaClientCommon.Common.Utils;
using Xunit;

namespace Downloader.Tests
{
    public class MessageTests
    {
        [Fact]
        public void ServerInfoMessageReachesOnlyItsOwnChannel()
        {
            // Initialize resets the channels, so handlers that other tests registered do not
            // receive this push.
            Broadcast.Initialize();
            var received = new List<BroadcastEntity<string>>();
            var elsewhere = new List<BroadcastEntity<string>>();
            Broadcast.RegisterBroadcast<BroadcastEntity<string>>(BroadcastDefine.ServerInfoBroadcast, received.Add);
            Broadcast.RegisterBroadcast<BroadcastEntity<string>>("OtherBroadcast", elsewhere.Add);

            Broadcast.PushBroadcast(BroadcastDefine.ServerInfoBroadcast, new BroadcastEntity<string>("warn", "skipped"));

            var entity = Assert.Single(received);
            Assert.Equal("warn", entity.MethodName);
            Assert.Equal("skipped", entity.MethodParams);
            Assert.Empty(elsewhere);
        }

        [Fact]
        public void LangProviderFollowsCultureAndTellsBindings()
        {
            int changes = 0;
            LangProvider.Instance.PropertyChanged += (sender, e) => changes++;

            LangProvider.Culture = new CultureInfo("zh-cn");
            Assert.Equal("主题", LangProvider.Instance["Mainwindow.Theme"]);
            LangProvider.Culture = new CultureInfo("en");
            Assert.Equal("Theme", LangProvider.Instance["Mainwindow.Theme"]);
            // There are two Culture sets, so there are two notifications. The counting handler
            // stays subscribed to the shared Instance after the test.
            Assert.Equal(2, changes);
        }
    }
}
