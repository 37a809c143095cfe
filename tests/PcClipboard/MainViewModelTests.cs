/*
 * Checks that the clipboard main view model takes its reminder flag from LocalSettingsHelper and
 * writes a dismissal back there. It also checks that a text item's DeviceName label is picked from
 * its data source and copy source.
 */
using PcClipboard.Helper;
using PcClipboard.Models;
using PcClipboard.ViewModels;
using PcCSharpIPC.IPCDataProtocol;
using Xunit;

namespace Tests.PcClipboard
{
    public class MainViewModelTests
    {
        [Fact]
        public void DismissedReminderStaysHiddenAfterRestart()
        {
            // The setting outlives the view model, so its value is saved here and put back in
            // finally.
            var before = LocalSettingsHelper.RemindVisible;
            try
            {
                LocalSettingsHelper.RemindVisible = true;
                var viewModel = new MainViewModel();
                Assert.True(viewModel.RemindVisible);

                viewModel.HideMessageCommand.Execute(null);

                Assert.False(viewModel.RemindVisible);
                // A fresh view model reads false, showing the hide was written to the setting and
                // not only to the instance.
                Assert.False(new MainViewModel().RemindVisible);
            }
            finally
            {
                LocalSettingsHelper.RemindVisible = before;
            }
        }

        [Theory]
        [InlineData(ClipboardSyncDataSource.Tv, CopySource.Remote, "来自电视")]
        [InlineData(ClipboardSyncDataSource.MobilPhone, CopySource.Remote, "来自手机")]
        [InlineData(ClipboardSyncDataSource.Computer, CopySource.NO_TYPE, "")]
        public void ItemShowsTheDeviceItWasCopiedOn(ClipboardSyncDataSource source, CopySource copySource, string label)
        {
            var model = new TextModel { DataSource = source, CopySource = copySource, DeviceName = "Redmi" };

            // The getter ignores the stored "Redmi": remote items get their source's label, and a
            // Computer item with NO_TYPE gets an empty string.
            Assert.Equal(label, model.DeviceName);
        }
    }
}
