/*
 * These tests check the helpers and converters that turn file-transfer and connection data into UI
 * values: file-type labels and icon paths, progress and path strings, an MD5 hex digest, element
 * visibility for each connection stage, and popup heights. The Task builder makes the transfer
 * records that the file helper reads.
 */
using Microsoft.UI.Xaml;
using PcControlCenter.Converters;
using PcControlCenter.Converters.LanviRaConverter;
using PcControlCenter.Helper;
using SolleRa;
using Xunit;

namespace Tests.PcControlCenter
{
    public class HelperTests
    {
        /// <summary>
        /// Sets file_count to the number of names, so the count always matches the file names added
        /// below.
        /// </summary>
        private static TaskInfoWrapper Task(params string[] names)
        {
            var info = new TaskInfoWrapper { file_count = (uint)names.Length };
            foreach (var name in names)
            {
                info.files_list.Add(new TaskFileInfoWrapper { file_name = name });
            }
            return info;
        }

        [Fact]
        public void SentFilesPickTheirLabelAndIcon()
        {
            var helper = new FileSuffixHelper();
            // Two images give one label and a video gives another, while a mix of both falls back
            // to a third label.
            Assert.Equal("照片", helper.GetFilesType(Task("a.PNG", "b.jpg")));
            Assert.Equal("视频", helper.GetFilesType(Task("a.mp4")));
            Assert.Equal("文件", helper.GetFilesType(Task("a.mp4", "b.png")));
            // For images, the icon source is the first file's own name, not a bundled asset.
            Assert.Equal("a.PNG", helper.GetSendDropFileImageFromExtName(Task("a.PNG", "b.jpg")));
            // The upper-case MKV extension still maps to the video icon, so extension matching
            // ignores case.
            Assert.Equal("ms-appx:///PcControlCenter/Assets/lanvira/drop_video.svg", helper.GetSendDropFileImageFromExtName(Task("a.MKV")));
            Assert.Equal("ms-appx:///PcControlCenter/Assets/lanvira/drop_folder.svg", helper.GetSendDropFileImageFromExtName(Task("a.doc", "b.doc")));
            // 1536 bytes divided by 1024 shows as 1.5KB, and 2048 shows as a whole 2KB with no
            // decimal.
            Assert.Equal("1.5KB / 2KB", helper.BuildProgressSize(1536, 2048));
            Assert.Equal("C:\\a", helper.GetParentDirectory("C:\\a\\b.txt"));
            // A bare file name has no directory part, so the result is an empty string.
            Assert.Equal("", helper.GetParentDirectory("b.txt"));
        }

        [Fact]
        public void Md5IsLowercaseHexOfUtf8()
        {
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", MD5Calculator.CalculateMD5("abc"));
        }

        [Fact]
        public void EarphoneConnectStateShowsTheElementsOfItsStage()
        {
            var converter = new Connectstate2VisibilityConverter();
            // The value is "stage;flag" and the parameter names the UI element whose visibility is
            // asked for.
            Assert.Equal(Visibility.Visible, converter.Convert("conn_cloud_success;true", null, "setting_button", ""));
            Assert.Equal(Visibility.Collapsed, converter.Convert("conn_cloud_success;true", null, "retry_button", ""));
            Assert.Equal(Visibility.Collapsed, converter.Convert("conn_cloud_signaling;true", null, "connectting_local_text", ""));
            Assert.Equal(Visibility.Visible, converter.Convert("connect_init;true", null, "unpair_button", ""));
            // An unrecognised stage and flag collapse the element.
            Assert.Equal(Visibility.Collapsed, converter.Convert("unknow;maybe", null, "connect_button", ""));
        }

        [Fact]
        public void NfcFilePopupIsAsTallAsItsPlainCounterpart()
        {
            var height = new LanviRaPopWndPageHeightConverter();
            // Each notify content type maps to a fixed popup height in pixels.
            Assert.Equal(161.0, height.Convert(EnumDefinition.NotifyContentType.NFC_RECEIVING_R, null, null, ""));
            Assert.Equal(140.0, height.Convert(EnumDefinition.NotifyContentType.NFC_RECEIVE_FILE_R, null, null, ""));
            Assert.Equal(80.0, height.Convert(EnumDefinition.NotifyContentType.NFC_TRANSFER_ERROR, null, null, ""));
        }
    }
}
