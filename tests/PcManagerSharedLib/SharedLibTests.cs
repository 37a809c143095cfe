/*
 * Checks that StringConverter.Utf8ToUtf16 turns UTF-8 bytes held one per char into the text they
 * encode, and leaves text that is already decoded as it is.
 */
using PcManagerSharedLib;
using Xunit;

namespace Tests.PcManagerSharedLib
{
    public class SharedLibTests
    {
        [Fact]
        public void Utf8BytesBecomeTextAndTextStays()
        {
            // Latin1 maps each byte to the char of the same value, so this string carries the raw
            // UTF-8 bytes of the text, one char per byte.
            string bytesAsChars = System.Text.Encoding.Latin1.GetString(System.Text.Encoding.UTF8.GetBytes("会议 ok"));
            Assert.Equal("会议 ok", StringConverter.Utf8ToUtf16(bytesAsChars));
            Assert.Equal("会议 ok", StringConverter.Utf8ToUtf16("会议 ok"));
        }
    }
}
