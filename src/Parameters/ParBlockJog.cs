/*
 * A panel for jog speed and acceleration. ReadParameters sends "jog" through the Communicator set
 * by SetCommunicator and fills the boxes from the reply. StoreParameters sends the edited values
 * back. Editing either box sets Changed, a successful read or store clears it, and OnChange fires
 * only when the flag flips.
 */
using System;
using System.Windows.Forms;

namespace PLC1x.Parameters
{
    /// <summary>
    /// Параметры ручного перемещения (jog)
    /// </summary>
    public partial class ParBlockJog : UserControl, IParamBlock
    {
        Communicator mComm;
        bool mChanged = false;

        public event ParamsChangedDelegate OnChange;

        public ParBlockJog()
        {
            InitializeComponent();
        }

        public bool Changed
        {
            get { return mChanged; }
            set
            {
                // Because setting the same value returns early, a run of keystrokes raises
                // OnChange once.
                if (mChanged == value)
                    return;
                mChanged = value;
                if (OnChange != null)
                    OnChange(mChanged);
            }
        }

        public void SetCommunicator(Communicator aComm)
        {
            mComm = aComm;
        }

        public void NeedFocus()
        {
            txtSpeed.Focus();
        }

        public void ReadParameters()
        {
            string aResult;
            // On any code other than resSuccess, the boxes and Changed are left as they were.
            if (mComm.Execute("jog", out aResult) != Communicator.TresCodes.resSuccess)
                return;
            foreach (string aLine in aResult.Split('\n'))
            {
                string aStr = aLine.Trim();
                // Both prefixes are six characters long, so "speed=1000" gives "1000"; other lines
                // are ignored.
                if (aStr.StartsWith("speed="))
                    txtSpeed.Text = aStr.Substring(6);
                if (aStr.StartsWith("accel="))
                    txtAccel.Text = aStr.Substring(6);
            }
            // Filling the boxes above sets Changed through TextChanged, so it has to be cleared
            // after them.
            Changed = false;
        }

        public void StoreParameters()
        {
            string aResult;
            int aTextPos;
            switch (mComm.Execute("jog speed=" + txtSpeed.Text + " accel=" + txtAccel.Text, out aResult))
            {
                case Communicator.TresCodes.resSuccess:
                    Changed = false;
                    break;
                case Communicator.TresCodes.resError:
                    // For "!Error(3): Неизвестная команда", the text after "): " is "Неизвестная
                    // команда", and the full reply is passed along as well.
                    aTextPos = aResult.IndexOf("):");
                    throw new ECommunication((aTextPos >= 0) ? aResult.Substring(aTextPos + 3) : aResult, aResult);
                default:
                    throw new ECommunication("Неверный ответ контроллера");
            }
        }

        private void txtParam_TextChanged(object sender, EventArgs e)
        {
            Changed = true;
        }
    }
}
