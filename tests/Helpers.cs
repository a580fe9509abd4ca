using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PLC1x.Tests
{
    /// <summary>
    /// IProto that answers from a list of lines and times out when they run out.
    /// </summary>
    class FakeProto : PLLib.IProto
    {
        public Queue<string> Replies = new Queue<string>();
        public List<string> Sent = new List<string>();
        bool mConnected;

        public FakeProto(params string[] aReplies)
        {
            foreach (string aReply in aReplies)
                Replies.Enqueue(aReply + "\r\n");
        }
        public bool Connected { get { return mConnected; } }
        public void Connect() { mConnected = true; }
        public void Disconnect() { mConnected = false; }
        public void Dispose() { }
        public void Send(string aStr) { Sent.Add(aStr); }
        public bool Read(ref string aStr)
        {
            if (Replies.Count == 0)
                throw new TimeoutException();
            aStr = Replies.Dequeue();
            return true;
        }
        public void Flush() { }
        public void SetTimeOut(int aTimeOut) { }
    }

    /// <summary>
    /// stubs/controller.py on a pseudo-terminal linked at cPort.
    /// </summary>
    class StandIn : IDisposable
    {
        public const string cPort = "/dev/ttyACM7";
        Process mProcess;

        public StandIn(string aArgs = "")
        {
            string aRoot = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(aRoot, "stubs")))
                aRoot = Path.GetDirectoryName(aRoot.TrimEnd('/'));
            ProcessStartInfo aInfo = new ProcessStartInfo("python3",
                Path.Combine(aRoot, "stubs", "controller.py") + " --link " + cPort + " " + aArgs);
            aInfo.UseShellExecute = false;
            aInfo.RedirectStandardOutput = true;
            mProcess = Process.Start(aInfo);
            // The stand-in prints its line once the port is linked.
            mProcess.StandardOutput.ReadLine();
        }

        public void Dispose()
        {
            Process.Start("kill", mProcess.Id.ToString()).WaitForExit();
            mProcess.WaitForExit();
        }
    }

    static class Ui
    {
        const BindingFlags cAny = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        public static T Get<T>(object aObject, string aName)
        {
            return (T)aObject.GetType().GetField(aName, cAny).GetValue(aObject);
        }

        /// <summary>
        /// Raises a control's protected On... event method, as a user's action would.
        /// </summary>
        public static void Raise(object aObject, string aMethod, EventArgs aArgs)
        {
            aObject.GetType().GetMethod(aMethod, cAny, null, new Type[] { aArgs.GetType() }, null)
                .Invoke(aObject, new object[] { aArgs });
        }

        /// <summary>
        /// Processes window messages until aCondition holds; false when aMs ran out first.
        /// </summary>
        public static bool WaitFor(Func<bool> aCondition, int aMs = 5000)
        {
            Stopwatch aWatch = Stopwatch.StartNew();
            while (!aCondition())
            {
                if (aWatch.ElapsedMilliseconds > aMs)
                    return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>
        /// Runs aAction, answers the message boxes it shows with aAnswers in turn and returns the
        /// text of the last one.
        /// </summary>
        public static string Answer(Action aAction, params DialogResult[] aAnswers)
        {
            string aText = null;
            List<Form> aAnswered = new List<Form>();
            System.Windows.Forms.Timer aTimer = new System.Windows.Forms.Timer();
            aTimer.Interval = 50;
            aTimer.Tick += delegate
            {
                foreach (Form aForm in Application.OpenForms.Cast<Form>().ToList())
                    if (aForm.Modal && !aAnswered.Contains(aForm) && aAnswered.Count < aAnswers.Length)
                    {
                        aText = Get<string>(aForm, "msgbox_text");
                        aForm.DialogResult = aAnswers[aAnswered.Count];
                        aAnswered.Add(aForm);
                    }
            };
            aTimer.Start();
            aAction();
            WaitFor(() => aAnswered.Count == aAnswers.Length);
            aTimer.Dispose();
            return aText;
        }
    }
}
