/*
 * Runs Communicator and CmdHyst against FakeProto, whose reply lines are given up front and which
 * times out once they run out. The tests cover how each kind of reply maps to a code and text, and
 * how a timeout or port failure becomes an ECommunication and frees the line. They also check that
 * a lock held by another thread makes Execute report busy without sending.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Xunit;

namespace PLC1x.Tests
{
    public class CommunicatorTests
    {
        [Theory]
        [InlineData("a|b|>", Communicator.TresCodes.resSuccess, "a\r\nb")]
        [InlineData("*", Communicator.TresCodes.resGoOn, "")]
        [InlineData("!Error(3): Неизвестная команда", Communicator.TresCodes.resError, "!Error(3): Неизвестная команда")]
        [InlineData("- Занят", Communicator.TresCodes.resBusy, "")]
        [InlineData("-1|>", Communicator.TresCodes.resSuccess, "-1")]
        [InlineData("@4|@x|>", Communicator.TresCodes.resSuccess, "")]
        public void ExecuteReadsEachKindOfReply(string aLines, Communicator.TresCodes aCode, string aText)
        {
            // FakeProto adds "\r\n" to each piece, so "a|b|>" becomes three reply lines.
            FakeProto aProto = new FakeProto(aLines.Split('|'));
            Communicator aComm = new Communicator(aProto);
            List<int> aProgress = new List<int>();
            aComm.OnExecute += aProgress.Add;
            string aResult;

            Assert.Equal(aCode, aComm.Execute("cmd", out aResult));
            Assert.Equal(aText, aResult);
            Assert.Equal(new[] { "cmd\r" }, aProto.Sent);
            Assert.Equal(aLines.StartsWith("@") ? new[] { 4 } : new int[0], aProgress);
        }

        [Fact]
        public void ExecuteTimesOutOrFindsTheBootloader()
        {
            // A greeting from the bootloader ends Execute with resBootloader and returns the raw
            // line, CRLF included.
            Communicator aComm = new Communicator(new FakeProto("Bootloader PLC1x"));
            string aResult;
            Assert.Equal(Communicator.TresCodes.resBootloader, aComm.Execute("V", out aResult));
            Assert.Equal("Bootloader PLC1x\r\n", aResult);

            // Silence is an error, and the lock is free again for the next command.
            ECommunication e = Assert.Throws<ECommunication>(() => aComm.Execute("V"));
            Assert.Equal("Контроллер не отвечает!", e.Message);
            aComm.SetProto(new FakeProto(">"));
            Assert.Equal(Communicator.TresCodes.resSuccess, aComm.Execute("V"));
        }

        [Fact]
        public void ExecuteFreesTheLineAfterAPortError()
        {
            // With a null channel, Execute fails as a port error. The next call runs on another
            // thread, which proves the lock was really released rather than re-entered by the same
            // thread.
            Communicator aComm = new Communicator(null);
            ECommunication e = Assert.Throws<ECommunication>(() => aComm.Execute("V"));
            Assert.Equal("Ошибка доступа к порту ввода-вывода!", e.Message);

            aComm.SetProto(new FakeProto(">"));
            Communicator.TresCodes aCode = Communicator.TresCodes.resUnknown;
            Thread aConsole = new Thread(() => aCode = aComm.Execute("V"));
            aConsole.Start();
            aConsole.Join();
            Assert.Equal(Communicator.TresCodes.resSuccess, aCode);
        }

        [Fact]
        public void ExecuteIsBusyWhileAnotherThreadHoldsTheLine()
        {
            FakeProto aProto = new FakeProto(">");
            Communicator aComm = new Communicator(aProto);
            ManualResetEvent aLocked = new ManualResetEvent(false), aDone = new ManualResetEvent(false);
            // The other thread holds the lock until aDone is set, so Execute meets a taken line.
            Thread aOther = new Thread(() => { aComm.Lock(0); aLocked.Set(); aDone.WaitOne(); aComm.Unlock(); });
            aOther.Start();
            aLocked.WaitOne();

            Assert.Equal(Communicator.TresCodes.resBusy, aComm.Execute("V"));
            Assert.Empty(aProto.Sent);

            aDone.Set();
            aOther.Join();
            Assert.Equal(Communicator.TresCodes.resSuccess, aComm.Execute("V"));
        }

        [Fact]
        public void HistoryWalksBackAndForward()
        {
            // GetBack stops at the oldest entry, and GetFwd past the newest gives "" and stays
            // there.
            CmdHyst aHistory = new CmdHyst();
            Assert.Equal("", aHistory.GetBack());
            aHistory.Add("a");
            aHistory.Add("b");
            Assert.Equal("b", aHistory.GetBack());
            Assert.Equal("a", aHistory.GetBack());
            Assert.Equal("a", aHistory.GetBack());
            Assert.Equal("b", aHistory.GetFwd());
            Assert.Equal("", aHistory.GetFwd());
            Assert.Equal("", aHistory.GetFwd());
            Assert.Equal("b", aHistory.GetBack());
        }
    }
}
