/*
 * Checks that Flasher reports a failing controller through OnError and ends with false without
 * sending "end\r".
 */
using System;
using System.Threading;
using Xunit;

namespace PLC1x.Tests
{
    public class FlasherTests
    {
        [Theory]
        [InlineData("Bootloader PLC1x|*", "Контроллер не отвечает!")]
        [InlineData("Bootloader PLC1x|!Error(0): Неверные данные", "Неверный ответ контроллера: !Error(0): Неверные данные")]
        public void WriteReportsAControllerThatFails(string aLines, string aError)
        {
            // A 200-byte image is four blocks. In the first case the first block gets "*" and the
            // second times out; in the second case the first block is rejected.
            FakeProto aProto = new FakeProto(aLines.Split('|'));
            PLFlasher.Flasher aFlasher = new PLFlasher.Flasher();
            string aReported = null;
            bool? aResult = null;
            ManualResetEvent aDone = new ManualResetEvent(false);
            aFlasher.OnError += delegate(string Error) { aReported = Error; };
            aFlasher.OnComplete += delegate(bool result) { aResult = result; aDone.Set(); };
            aFlasher.SetProto(aProto);

            aFlasher.Write(new byte[200]);

            Assert.True(aDone.WaitOne(5000));
            Assert.False(aResult);
            Assert.Equal(aError, aReported);
            // Flasher connected the channel itself and leaves it open.
            Assert.True(aProto.Connected);
            Assert.Equal("boot\r", aProto.Sent[0]);
            Assert.DoesNotContain("end\r", aProto.Sent);
        }
    }
}
