/*
 * A Windows Forms front end for a serial-connected controller: it edits a text program, sends it
 * to the device line by line, stores it in controller memory or runs it, offers a command console,
 * hosts a parameter panel and writes bundled firmware images. Choosing a COM port calls Reconnect,
 * which builds an RS-232 protocol object, asks the device for its version, sets the device kind,
 * decides whether an update is offered and reads back the stored program. Every device exchange
 * goes through the single shared mComm Communicator. Program runs and console commands run on pool
 * threads through delegate BeginInvoke, and their results, progress and console text come back to
 * the UI thread through Control.Invoke. Leaving a tab is blocked by unsaved parameters, a running
 * program or a disabled update button, and the connected port and last tab are written to settings
 * on close.
 */
using System;
using System.ComponentModel;
using System.Runtime.Remoting.Messaging;
using System.Windows.Forms;
using System.IO.Ports;
using System.IO;
using System.Drawing;
using System.Text;
using PLC1x.Properties;
using PLC1x.Parameters;

namespace PLC1x
{
    public partial class FormPLC1x : Form
    {

        /// <summary>
        /// Device kind found by Reconnect from the version reply; it selects which bundled firmware
        /// image is compared and written.
        /// </summary>
        enum devTypes
        {
            devPLC1Xi,
            devPLD880i,
            /// <summary>
            /// Default state before and after a failed identification; no firmware image is chosen
            /// for it.
            /// </summary>
            devNotFound
        };
        /// <summary>
        /// Number of lines the console keeps; TerminalAddString trims older lines, and the
        /// constructor pads the console to this height.
        /// </summary>
        const int cTBLines = 31;
        const int cBaudRate = 57600;

        /// <summary>
        /// Base tab titles; the setters and ParamsChanged append "*" to them to mark unsaved
        /// changes.
        /// </summary>
        const string cTabPrgName="Программа";
        const string cTabPLCName="Контроллер";

        /// <summary>
        /// One Communicator for the whole form; Reconnect swaps its protocol, and the parameter
        /// panel receives the same instance in the constructor.
        /// </summary>
        Communicator mComm = new Communicator(null);

        /// <summary>
        /// The parameter panel hosted on the controller tab, seen through its interface for
        /// reading, storing and change tracking.
        /// </summary>
        PLC1x.Parameters.IParamBlock mParams;
        /// <summary>
        /// Current protocol object, replaced on every Reconnect and also handed to the firmware
        /// flasher.
        /// </summary>
        PLLib.IProto mProto;
        /// <summary>
        /// Port of the last successful identification; FormClosing stores it only while the
        /// communicator is connected.
        /// </summary>
        string mPortName;
        bool mPrgModified = false;
        /// <summary>
        /// When true, tabControl1_ChangeTab refuses to leave any tab; only the PrgExecuting setter
        /// changes it.
        /// </summary>
        bool mTabLocked=false;
        bool mPrgExecuting = false;
        /// <summary>
        /// Start and length of the line currently painted red by ShowProgress, kept so the next
        /// call or PrgExecCompleted can restore its colour.
        /// </summary>
        int mPrgSelStart = 0;
        int mPrgSelLen = 0;
        /// <summary>
        /// Console command history, filled on Return and read with the Up and Down keys.
        /// </summary>
        CmdHyst mHystory = new CmdHyst();
        devTypes mDeviceType=devTypes.devNotFound;
        /// <summary>
        /// Set when the latest Reconnect returned false; FormPLC1x_Load then opens the settings tab
        /// instead of the saved one.
        /// </summary>
        bool mConfigRequested = false;        

        /// <summary>
        /// Mirrors the editor's Modified flag into the program tab title, adding "*" while the text
        /// has unsaved edits.
        /// </summary>
        bool PrgModified {
            get { return mPrgModified;}
            set {       
                    mPrgModified=value;
                    if (mPrgModified) 
                        tabPrg.Text=cTabPrgName+"*";
                    else 
                        tabPrg.Text=cTabPrgName;
                }
        }

        /// <summary>
        /// Setting this also locks tab switching, so the user cannot leave the current tab while a
        /// program runs.
        /// </summary>
        bool PrgExecuting
        { 
            get { return mPrgExecuting; }
            set { mTabLocked=mPrgExecuting=value;}
        }


        /// <summary>
        /// Builds the controls, sets the title from the newer of the two bundled firmware images,
        /// hosts the parameter panel and prepares the console.
        /// </summary>
        public FormPLC1x()
        {            
            InitializeComponent();

            uint aAppVer = VerParse(PLC1xRes.resFlashImage);
            uint aDevVer = VerParse(PLD880iRes.resFlashImage);

            // Both images are compared by their packed version numbers, so the title shows the
            // higher of the two.
            if (aDevVer > aAppVer)
                this.Text = "MelriTo PLC1x " + VerString(PLD880iRes.resFlashImage);
            else
                this.Text = "MelriTo PLC1x " + VerString(PLC1xRes.resFlashImage);			

            // The panel is added as a control and also used through IParamBlock; its change event
            // drives the controller tab's "*".
            Control aUserControl = new ParBlockJog();
            mParams = aUserControl as IParamBlock;
            mParams.SetCommunicator(mComm);
            tabPLCSetup.Controls.Add(aUserControl);
            mParams.OnChange += ParamsChanged;

            txtTerminal.Text = "";
            // Writes cTBLines-1 empty lines and then the prompt, so the prompt starts on the
            // bottom line of a full console (30 newlines give 31 lines).
            for (int i = 0; i < (cTBLines - 1); i++)
                txtTerminal.Text += Environment.NewLine;
            txtTerminal.Text += "> ";

            // The communicator reports execution positions during a run; ShowProgress highlights
            // the matching program line.
            mComm.OnExecute += ShowProgress;
        }
        
        /// <summary>
        /// Fills the port list, which already triggers a connection attempt on the first port, then
        /// reselects the saved port, which reconnects again.
        /// </summary>
        private void FormPLC1x_Load(object sender, EventArgs e)
        {
            RenewPorts();
            try
            {
                // Choosing the saved port fires cbPorts_SelectedIndexChanged, so mConfigRequested
                // reflects that port's result afterwards.
                if (cbPorts.Items.Contains(Settings.Default.sPortName))
                    cbPorts.SelectedItem=Settings.Default.sPortName;
            }
            catch { }

            // Index 3 is the settings tab, the fourth page added to tabControl1.
            if (mConfigRequested) //connect-request from settings to lost controller
                tabControl1.SelectedIndex = 3;
            else
            {
                try
                {
                    // A saved index outside the tab range throws and is ignored, leaving the
                    // current tab shown.
                    tabControl1.SelectedIndex=Settings.Default.sLastPage;
                }
                catch { }
            }
        }

        private void FormPLC1x_Activated(object sender, EventArgs e)
        {
            // The version label starts with "Нет" only after Reconnect failed, so the port list is
            // opened for the user when no device answered.
            if ((tabControl1.SelectedTab == tabSetup) && (labVersion.Text.StartsWith("Нет")))
            { //show port droplist if nothing connected
                cbPorts.Focus();
                cbPorts.DroppedDown = true;
                tabControl1.Cursor = Cursors.Arrow;
            }
            // Reuses the tab-change handler to give focus to the main control of the current tab
            // each time the form is activated.
            tabControl1_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Opens aPortName, identifies the device and its firmware, shows whether an update is
        /// offered and loads the stored program. Returns true only when a known device runs
        /// firmware at least as new as the bundled image.
        /// </summary>
        bool Reconnect(string aPortName)
        {
            uint aDevFirm;
            mDeviceType = devTypes.devNotFound;
            // A new protocol object is built on every call, and the shared communicator is
            // switched to it before connecting.
            mProto = new PLLib.ProtoRS232();
            (mProto as PLLib.ProtoRS232).SetPortName(aPortName);
            (mProto as PLLib.ProtoRS232).SetBaudRate(cBaudRate);
            mComm.SetProto(mProto);
            bool rres = false;
            try
            {
                mComm.Connect();
                string aVerStr;
                // A successful "V" reply means running firmware; the version text follows the
                // first ':' in the reply.
                if (mComm.Execute("V", out aVerStr) == Communicator.TresCodes.resSuccess)
                {
                    string aVer = aVerStr.Substring(aVerStr.IndexOf(':') + 1);
                    // A trailing 'D' is dropped before the version is parsed or displayed.
                    if (aVer[aVer.Length - 1] == 'D')
                        aVer = aVer.Substring(0, aVer.Length - 1);

                    // The reply prefix picks the device kind; a reply matching neither leaves
                    // devNotFound.
                    if (aVerStr.StartsWith("MelriTo PLC1x"))
                    {
                        labVersion.Text = "Версия контроллера PLC1Xi: " + aVer;
                        mDeviceType = devTypes.devPLC1Xi;
                    }

                    if (aVerStr.StartsWith("MelriTo PLD880i"))
                    {
                        labVersion.Text = "Версия контроллера PLD880i: " + aVer;
                        mDeviceType = devTypes.devPLD880i;
                    }

                    try
                    {
                        // An unparsable version gives 0, which later differs from any non-zero
                        // bundled version and so offers an update.
                        aDevFirm = VerParse(aVer);
                    }
                    catch
                    {
                        aDevFirm = 0;
                    }
                    // Reads the program kept in controller memory into the editor once the device
                    // is known to be running firmware.
                    PrgFlashLoad();
                }
                else
                {
                    aDevFirm = 0;
                    // Matching "ootloader" accepts the word with either capitalisation of its
                    // first letter. A device in this state has no running firmware, so its version
                    // is 0 and an update is offered.
                    if (aVerStr.IndexOf("ootloader") >= 0)
                    {
                        labVersion.Text = "В контроллере отсутствует прошивка";

                        if (aVerStr.IndexOf("PLC1x") >= 0)
                            mDeviceType = devTypes.devPLC1Xi;

                        if (aVerStr.IndexOf("PLD880i") >= 0)
                            mDeviceType = devTypes.devPLD880i;
                    }
                    else
                        throw new ECommunication("Неизветсный ответ контроллера");
                }

                mPortName = aPortName;
            }
            catch (ECommunication)
            {
                // This label text is what FormPLC1x_Activated tests to open the port list.
                labVersion.Text = "Нет связи с контроллером";
                labUpdateInfo.Visible=false;
                bUpdateFlash.Visible = false;
                return rres;
            }
            byte[] aNewFirm = null;

            switch (mDeviceType)
            { 
                case devTypes.devPLD880i:
                    aNewFirm=PLD880iRes.resFlashImage;
                    break;
                case devTypes.devPLC1Xi:
                    aNewFirm = PLC1xRes.resFlashImage;
                    break;
            }

            uint aNewVer;

            try
            {
                // Bundled version read from the last four bytes of the matching image; a failed
                // read counts as 0.
                aNewVer = VerParse(aNewFirm);
            }
            catch 
            {
                aNewVer = 0;
            }

            // An update is offered when the versions differ in either direction, or when bit 16,
            // the lowest bit of the device version's second field, is set. With a device at
            // 0x03010014 and the same bundled version, no update is offered.
            if ((aNewVer != aDevFirm) || ((aDevFirm & 0x00010000) != 0))
            {
                labUpdateInfo.Text="Доступно обновление до версии " + VerString(aNewFirm);
                labUpdateInfo.Visible=true;
                bUpdateFlash.Visible = true;
            }

            // Only a known device can report success; the result is false when the bundled image
            // is newer than the device firmware.
            if (mDeviceType != devTypes.devNotFound)            
                rres = (aNewVer <= aDevFirm);
            
            return rres;
        }

        /// <summary>
        /// Appends the system's serial port names to the list and selects the first, which fires
        /// the selection handler and so a Reconnect. With no ports the selection throws, is
        /// ignored, and null is returned.
        /// </summary>
        string RenewPorts()
        {
            foreach (string p in SerialPort.GetPortNames())
                cbPorts.Items.Add(p);
            try
            {

                cbPorts.SelectedIndex = 0;
            }
            catch (ArgumentOutOfRangeException) { }
            return (string)cbPorts.SelectedItem;
        }

        private void cbPorts_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every port choice reconnects at once; a failed or outdated result marks that the
            // settings tab should be shown.
            mConfigRequested = !Reconnect((string)cbPorts.SelectedItem);            
        }

        /// <summary>
        /// Gives keyboard focus to the main control of whichever tab is now selected.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {            
            if (tabControl1.SelectedTab == tabTerminal)
                txtCmdLine.Focus();

            if (tabControl1.SelectedTab == tabPrg)
                tbProgram.Focus();

            if (tabControl1.SelectedTab == tabSetup)
                cbPorts.Focus();

            if (tabControl1.SelectedTab == tabPLCSetup) 
                mParams.NeedFocus();
        }

        /// <summary>
        /// Wired to both Selecting and Deselecting, but only Deselecting can cancel a switch.
        /// </summary>
        private void tabControl1_ChangeTab(object sender, TabControlCancelEventArgs e)
        {
            e.Cancel = false;
            switch (e.Action)
            { 
                case TabControlAction.Deselecting:
                    // Leaving is refused when the parameter tab has unsaved changes the user did
                    // not resolve, when the settings tab's update button is disabled, or while a
                    // program runs.
                    if (((e.TabPage == tabPLCSetup) && (!CanLeaveParamsTab())) ||
                        ((e.TabPage == tabSetup) && (!bUpdateFlash.Enabled)) || mTabLocked)
                    {
                        e.Cancel = true;
                        e.TabPage.Select();
                    }
                    break;
            }
        }

        /// <summary>
        /// Closing is cancelled like leaving the parameter tab; otherwise the connected port and
        /// the current tab index are saved before the communicator is disposed.
        /// </summary>
        private void FormPLC1x_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!CanLeaveParamsTab()) {
                e.Cancel = true;
                return;
            }
            
            if (mComm.Connected)
                Settings.Default.sPortName = mPortName;
            Settings.Default.sLastPage = tabControl1.SelectedIndex;
            Settings.Default.Save();

            mComm.Dispose();
        }

        /// <summary>
        /// Delegate types for running PrgExec on a pool thread with BeginInvoke and for the
        /// completion callback that ends it.
        /// </summary>
        delegate Communicator.TresCodes PrgExecDelegate();
        delegate void PrgCompletedDelegate(IAsyncResult result);

        /// <summary>
        /// Runs on a pool thread and blocks until the device answers "start"; the timeout argument
        /// is -1, as for console commands.
        /// </summary>
        Communicator.TresCodes PrgExec()
        {
            string Result;
            return mComm.Execute("start", out Result, -1);
        }

        /// <summary>
        /// Sends "stop" without waiting for a reply; the pending "start" call then returns and
        /// PrgExecCompleted restores the editor.
        /// </summary>
        void PrgStop()
        {
            mComm.SendCommand("stop");
        }

        /// <summary>
        /// Completion callback of the run started in bStart_Click. It first hops to the UI thread,
        /// then ends the asynchronous call to get the result code or the exception thrown on the
        /// pool thread.
        /// </summary>
        void PrgExecCompleted(IAsyncResult Result)
        {                    
            if (tbProgram.InvokeRequired)
            {
                tbProgram.Invoke(new PrgCompletedDelegate(PrgExecCompleted), Result);
                return;
            }

            try
            {
                // The delegate to end is recovered from the AsyncResult, since BeginInvoke was
                // given no state object.
                Communicator.TresCodes aRes = ((PrgExecDelegate)((AsyncResult)Result).AsyncDelegate).EndInvoke(Result);
                switch (aRes)
                {
                    case Communicator.TresCodes.resError:
                        labPrgErr.Text = "Ошибка!";
                        break;
                    case Communicator.TresCodes.resBusy:
                        labPrgErr.Text = "Контроллер занят";
                        break;
                }
            }
            catch (ECommunication ex)
            {
                MessageBox.Show(ex.Message);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Whatever the outcome, the run button, editor, tab lock and cursor are restored,
                // and the red highlight left by ShowProgress is reset to normal text colour.
                tbStart.Image = global::PLC1x.Properties.Resources.imgRun;
                tbProgram.ReadOnly = false;
                PrgExecuting = false;
                tbProgram.SelectionStart = mPrgSelStart;
                tbProgram.SelectionLength = mPrgSelLen;
                tbProgram.SelectionColor = SystemColors.WindowText;
                tbProgram.SelectionLength = 0;
                tabControl1.Cursor = Cursors.Default;
            }            
        }

        /// <summary>
        /// Replaces the editor text with the device's "show" reply; on any other result the editor
        /// is left unchanged.
        /// </summary>
        void PrgRead()
        {
            string aResult;
            // Lines end in "\n" alone, as .NET's RichTextBox keeps them; Mono's would keep "\r\n".
            if (mComm.Execute("show", out aResult) == Communicator.TresCodes.resSuccess)
                tbProgram.Text = aResult.Replace("\r\n", "\n");
        }

        /// <summary>
        /// Sends the editor program and, only if that succeeds, asks the device to store it,
        /// waiting up to 2000 for the reply. Clearing Modified on success also removes the "*" from
        /// the tab title through tbProgram_ModifiedChanged. An unexpected code throws
        /// ECommunication, which bSave_Click shows.
        /// </summary>
        void PrgFlashSave()
        {
            if (PrgDownload())
            {
                string Result;
                switch (mComm.Execute("save", out Result, 2000))
                {
                    case Communicator.TresCodes.resSuccess:
                        tbProgram.Modified = false;
                        break;
                    case Communicator.TresCodes.resError:
                        // The error text follows "):" plus the separator characters. A reply
                        // without a position is shown whole.
                        int aTextPos = Result.IndexOf("):");
                        labPrgErr.Text = (aTextPos >= 0) ? Result.Substring(aTextPos + 3) : Result;
                        break;
                    default:
                        throw new ECommunication("Неверный ответ контроллера");
                }
            }
        }

        /// <summary>
        /// Asks the device to load its stored program and, if it succeeds, reads the text back into
        /// the editor.
        /// </summary>
        void PrgFlashLoad()
        {
            if (mComm.Execute("load") == Communicator.TresCodes.resSuccess)            
                PrgRead();            
        }

        /// <summary>
        /// Sends the editor text between "Beginp" and "endp", one line per command, and returns
        /// false when the device refuses to begin or reports an error. Only resError marks the
        /// result as failed; on error the caret is moved to the reported position and the error
        /// text is shown under the editor.
        /// </summary>
        bool PrgDownload()
        {
            bool rres = true;
            Communicator.TresCodes aCmdRes;
            string aErr="";
            // Tracks the text offset of the line being sent. This offset is used only when the
            // error reply carries no parsable position. For the lines "ab","cd", it is 0 while
            // "ab" is sent and 3 while "cd" is sent.
            int aErrOfs=-1;

            // The device must answer "Beginp" with resGoOn; each line is sent only while the
            // previous reply is still resGoOn.
            if ((aCmdRes = mComm.Execute("Beginp")) == Communicator.TresCodes.resGoOn)
            {
                string aPrg = tbProgram.Text;
                string aCmd = "";
                int aEndLine;
                while ((aPrg != "") && (aCmdRes == Communicator.TresCodes.resGoOn))
                {
                    // Lines are split on "\n" alone, matching the normalised line ends written by
                    // PrgRead and LoadPrgFromFile, so offsets stay valid positions in the editor.
                    aEndLine = aPrg.IndexOf("\n");
                    aErrOfs += aCmd.Length + 1;
                    if (aEndLine >= 0)
                    {
                        aCmd = aPrg.Substring(0, aEndLine);
                        aPrg = aPrg.Substring(aEndLine + 1);
                    }
                    else
                    {
                        aCmd = aPrg;
                        aPrg = "";
                    }
                    aCmdRes = mComm.Execute(aCmd, out aErr);
                }

                string aResult;
                // "endp" is sent even after a failed line, so the device always leaves
                // program-input mode; its reply is not checked.
                mComm.Execute("endp", out aResult, 500);
                tbProgram.Focus();

                labPrgErr.Text = "";
                if (aCmdRes == Communicator.TresCodes.resError)
                {
                    int aErrChar;
                    // The position is read from "rror(N)" in the reply. For "Error(12): text" the
                    // caret goes to offset 12; if no number can be parsed, the start of the
                    // failing line is used.
                    int so = aErr.IndexOf("rror(") + 5;
                    try
                    {
                        aErrChar = UInt16.Parse(aErr.Substring(so, aErr.IndexOf(")") - so));
                    }
                    catch
                    {
                        aErrChar = aErrOfs;
                    }

                    tbProgram.SelectionStart = aErrChar;
                    tbProgram.SelectionLength = 0;

                    int aTextPos = aErr.IndexOf("):");
                    // Text after "):" and the separator characters; a reply without "):" is shown
                    // whole.
                    labPrgErr.Text = (aTextPos >= 0) ? aErr.Substring(aTextPos + 3) : aErr;
                    rres = false;
                }
            }
            else
                rres = false;
            return rres;
        }

        /// <summary>
        /// display control point.
        /// </summary>
        /// <param name="aOfs">[in] ofset in text</param>
        void ShowProgress(int aOfs)
        {
            // Execution progress arrives from the communicator during a run, so the call is moved
            // to the UI thread first.
            if (tbProgram.InvokeRequired)
            { 
                tbProgram.Invoke(new Communicator.ExecProgressDelegate(ShowProgress),aOfs);
                return;
            }
            // Restores the normal colour of the line highlighted by the previous call.
            tbProgram.SelectionStart = mPrgSelStart;
            tbProgram.SelectionLength = mPrgSelLen;
            tbProgram.SelectionColor = SystemColors.WindowText;

            tbProgram.SelectionStart = mPrgSelStart = aOfs;

            // The highlighted line runs from aOfs to the next "\n" or to the end of the text. In
            // "ab\ncd", offset 0 gives length 2, and offset 3 finds no newline and gives 5-3 = 2.
            int aNL = tbProgram.Text.IndexOf('\n', aOfs);

            if (aNL >= 0)
                tbProgram.SelectionLength = aNL - aOfs;
            else
                tbProgram.SelectionLength = tbProgram.Text.Length - aOfs;

            mPrgSelLen = tbProgram.SelectionLength;
            tbProgram.SelectionColor = Color.Red;
            // Dropping the selection length leaves the caret at the line start without a visible
            // selection, while the red colour stays.
            tbProgram.SelectionLength = 0;
        }

        /// <summary>
        /// Reads a text file chosen by the user in the system's default encoding and normalises
        /// line ends to "\n" for PrgDownload and ShowProgress. Cancelling the dialog changes
        /// nothing; a read error shows a message and keeps the current text.
        /// </summary>
        private void LoadPrgFromFile()
        {
            if (dlgOpen.ShowDialog() != DialogResult.OK) return;

            try
            {
                using (StreamReader Reader=new StreamReader(dlgOpen.FileName, Encoding.Default))
                {
                    tbProgram.Text=Reader.ReadToEnd().Replace("\r\n", "\n");
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Ошибка чтения файла " + dlgOpen.FileName, "Ошибка!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Writes the editor text as it is, with "\n" line ends, in the default encoding,
        /// overwriting any existing file; errors are shown in a message box.
        /// </summary>
        private void SavePrgToFile()
        {
            if (dlgSave.ShowDialog() != DialogResult.OK) return;

            try
            {
                using (StreamWriter Writer = new StreamWriter(dlgSave.FileName, false, Encoding.Default))
                {
                    Writer.Write(tbProgram.Text);                    
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Ошибка записи в файл " + dlgSave.FileName, "Ошибка!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Keeps the "*" in the program tab title in step with the editor's Modified flag.
        /// </summary>
        private void tbProgram_ModifiedChanged(object sender, EventArgs e)
        {
            PrgModified=tbProgram.Modified;
        }

    #region копипаста
        /// <summary>
        /// меню
        /// </summary>
        private void contextMenuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The menu is closed first so it is gone before any dialog opened below appears.
            this.contextMenuStrip1.Close();
            // Items are dispatched by their designer names, so renaming a menu item breaks its
            // action here.
            switch (e.ClickedItem.Name)
            {
                case "ClearText":
                    if (MessageBox.Show("Вы действительно хотите стереть программу?", 
                                                 "Удалить?",
                                                 MessageBoxButtons.YesNo, 
                                                 MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        this.tbProgram.Text = "";
                    }
                    break;
                case "Copy":
                    this.tbProgram.Copy();
                    break;
                case "Cut":
                    this.tbProgram.Cut();
                    break;
                case "Paste":
                    this.tbProgram.Paste();
                    break;
                case "LoadFile":
                    this.LoadPrgFromFile();
                    break;
                case "SaveFile":
                    this.SavePrgToFile();
                    break;
                case "LoadFlash":
                    // Unlike tbLoadPLC_Click, this call is not wrapped in a handler for
                    // ECommunication.
                    PrgFlashLoad();
                    break;
            }          
        }

        private void tbLoadPLC_Click(object sender, EventArgs e)
        {
            try
            {
                PrgFlashLoad();
            }
            catch (ECommunication ex)
            {
                MessageBox.Show(ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void bSave_Click(object sender, EventArgs e)
        {
            try
            {
                PrgFlashSave();
            }
            catch (ECommunication ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// The run button toggles: while a program runs it only sends "stop". Otherwise it sends
        /// the program and, if that succeeds, locks the editor and tabs and starts PrgExec on a
        /// pool thread.
        /// </summary>
        private void bStart_Click(object sender, EventArgs e)
        {
            if (PrgExecuting)
            {
                PrgStop();
                return;
            }
            try
            {
                if (PrgDownload())
                {
                    tbStart.Image = global::PLC1x.Properties.Resources.imgStop;
                    tbProgram.ReadOnly = true;
                    tabControl1.Cursor = Cursors.WaitCursor;
                    PrgExecuting = true;                                   
                    PrgExecDelegate d = new PrgExecDelegate(PrgExec);
                    // PrgExecCompleted is the callback that ends this call and unlocks the UI.
                    d.BeginInvoke(new AsyncCallback(PrgExecCompleted), null);
                }
            }
            catch (ECommunication ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void tbSaveFile_Click(object sender, EventArgs e)
        {
            SavePrgToFile();
        }

        private void tbLoadFile_Click(object sender, EventArgs e)
        {
            LoadPrgFromFile();
        }

        private void tbPaste_Click(object sender, EventArgs e)
        {
            tbProgram.Paste();
        }

        private void tbCopy_Click(object sender, EventArgs e)
        {
            tbProgram.Copy();
        }

        private void tbCut_Click(object sender, EventArgs e)
        {
            tbProgram.Cut();
        }

        /// <summary>
        /// Delegate for running CmdExec on a pool thread with BeginInvoke.
        /// </summary>
        delegate void CommandExecDelegate(string aCmd);

        /// <summary>
        /// Выполняется в отдельном потоке
        /// </summary>
        void CmdExec(string aCmd)
        {
            try
            {
                string aResult;
                // Sends the console line as typed and passes the reply to ParseAnswer;
                // communication errors are printed in the console instead.
                Communicator.TresCodes aResCode = mComm.Execute(aCmd, out aResult, -1);
                ParseAnswer(aResult, aResCode);
            }
            catch (ECommunication e)
            {
                TerminalAddString(e.Message + Environment.NewLine);
            }
        }

        /// <summary>
        /// Разборка ответа, Отсылка данных в консоль
        /// </summary>        
        void ParseAnswer(string aResult, Communicator.TresCodes aResCode)
        {
            // Each branch writes its text through TerminalAddString, so the call works from the
            // pool thread; a fresh prompt is always appended at the end.
            switch (aResCode)
            {
                case Communicator.TresCodes.resBusy:
                    TerminalAddString("Контроллер занят" + Environment.NewLine);
                    break;
                case Communicator.TresCodes.resError:
                    {
                        // Finds the position in "rror(N)"; the caret line is only built when "("
                        // follows directly.
                        int anErrAddrOfs = aResult.IndexOf("rror") + 4;
                        if (aResult[anErrAddrOfs] == '(')
                        {
                            string anError = "";
                            try
                            {
                                string anErrAddrStr = aResult.Substring(anErrAddrOfs + 1,
                                                               aResult.IndexOf(')') - anErrAddrOfs - 1);
                                // The width N+3 right-aligns "^" so it sits under character N of
                                // the echoed "> command" line. For N = 0 the field "  ^" puts the
                                // caret under the first command character, after the two-character
                                // prompt.
                                int aErrAddr = Convert.ToInt32(anErrAddrStr) + 3;

                                anError = String.Format("{0," + aErrAddr.ToString() + "}", '^');
                            }
                            catch { }
                            TerminalAddString(anError + Environment.NewLine);
                        }
                        // The message part after the first ':' is shown behind an " (!)" marker.
                        TerminalAddString(" (!)" + aResult.Substring(aResult.IndexOf(':') + 1) + Environment.NewLine);
                    }
                    break;
                case Communicator.TresCodes.resSuccess:
                    if (aResult != "")
                        TerminalAddString(aResult + Environment.NewLine);
                    break;
            }
            TerminalAddString("> ");
        }

        delegate void AddStringDelegate(string aStr);

        /// <summary>
        /// Добавить строчку в консоль
        /// </summary>        
        void TerminalAddString(string aStr)
        {
            // Console text is written from both the UI thread and CmdExec's pool thread, so calls
            // from other threads are moved to the UI thread.
            if (txtTerminal.InvokeRequired)
            {
                txtTerminal.Invoke(new AddStringDelegate(TerminalAddString), aStr);
                return;
            }

            txtTerminal.Text += aStr;
            int aLinesOfs = txtTerminal.Lines.Length - cTBLines;
            if (aLinesOfs > 0)
            {
                int aStrOfs = txtTerminal.GetFirstCharIndexFromLine(aLinesOfs);
                txtTerminal.Text = txtTerminal.Text.Substring(aStrOfs);
            }
        }

        /// <summary>
        /// Also wired to the console output box, so Return there sends the current command line as
        /// well.
        /// </summary>
        private void txtCmdLine_KeyDown(object sender, KeyEventArgs e)
        {            
            switch (e.KeyCode)
            {
                case Keys.Return:
                    // Echoes the command after the existing prompt, giving the "> command" line
                    // that ParseAnswer's caret is aligned to.
                    TerminalAddString(txtCmdLine.Text + Environment.NewLine);
                    if (mComm.Connected)
                    {
                        CommandExecDelegate d = new CommandExecDelegate(CmdExec);
                        // The command runs on a pool thread without a callback; CmdExec writes its
                        // own reply and prompt.
                        d.BeginInvoke(txtCmdLine.Text, null, null);
                    }
                    else
                        TerminalAddString("> ");
                    // Every submitted line, empty ones included, is added to the history.
                    mHystory.Add(txtCmdLine.Text);
                    txtCmdLine.Text = "";
                    e.Handled = true;
                    break;
                case Keys.Down:
                    txtCmdLine.Text = mHystory.GetFwd();
                    txtCmdLine.SelectionStart = txtCmdLine.Text.Length;
                    e.Handled = true;
                    break;
                case Keys.Up:
                    txtCmdLine.Text = mHystory.GetBack();
                    txtCmdLine.SelectionStart = txtCmdLine.Text.Length;
                    e.Handled = true;
                    break;
                case Keys.Right:
                    break;
            }
        }

        /// <summary>
        /// The output box is read-only, so a typed key moves focus to the command line, with the
        /// caret placed at its start.
        /// </summary>
        private void txtTerminal_KeyPress(object sender, KeyPressEventArgs e)
        {
            txtCmdLine.Focus();
            txtCmdLine.Select(0, 0);
        }

        /// <summary>
        /// Parameters are read from the device each time the controller tab is entered.
        /// </summary>
        private void tabPLC_Enter(object sender, EventArgs e)
        {
            try{
                mParams.ReadParameters();        
            }catch{}//query after controller load firmware hole
        }

        /// <summary>
        /// Shows "*" on the controller tab while the parameter panel reports unsaved changes.
        /// </summary>
        void ParamsChanged(bool aModified)
        {            
            if (!aModified)
                tabPLCSetup.Text = cTabPLCName;
            else
                tabPLCSetup.Text = cTabPLCName+"*";
        }
        

        /// <summary>
        /// Returns false when leaving must be stopped: the user cancels, or saving the parameters
        /// fails. Answering No clears the change flag, so the question is not asked again until the
        /// next edit.
        /// </summary>
        bool CanLeaveParamsTab()
        {
            bool rres = true;
            if (mParams.Changed)
            {
                DialogResult aRes;                               
                aRes = MessageBox.Show("Параметры были изменены! Сохранить?"
                    , "Сохранить изменения?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                switch (aRes)
                { 
                    case DialogResult.Yes:
                        try
                        {
                            mParams.StoreParameters();
                        }
                        catch (ECommunication e)
                        {
                            MessageBox.Show(e.Message, "Ошибка!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            rres = false;
                            return rres;
                        }
                        break;
                    case DialogResult.Cancel:
                        rres = false;
                        break;
                    case DialogResult.No:
                        mParams.Changed = false;
                        break;
                }
            }
            return rres;
        }

        /// <summary>
        /// Flash progress arrives off the UI thread. Value is the number of bytes already written:
        /// with 1000 total and 250 left, the bar shows 750 of 1000.
        /// </summary>
        void flashProgressHandler(int TotalBytes, int Left)
        {
            if (pbFlasher.InvokeRequired)
            {
                pbFlasher.Invoke(new PLFlasher.Flasher.FlashingProgress(flashProgressHandler), TotalBytes, Left);
                return;
            }
            pbFlasher.Maximum = TotalBytes;
            pbFlasher.Value = TotalBytes - Left;
        }

        /// <summary>
        /// Restores the update controls after a flash. The update offer is hidden only on success,
        /// and Reconnect then identifies the device again and reshows the offer if the versions
        /// still call for it.
        /// </summary>
        void flashCompletedHandler(bool result)
        {
            if (bUpdateFlash.InvokeRequired)
            {
                bUpdateFlash.Invoke(new PLFlasher.Flasher.OpCompletedDelegate(flashCompletedHandler), result);
                return;
            }
            pbFlasher.Visible = false;
            bUpdateFlash.Visible = true;
            tabControl1.UseWaitCursor = false;
            if (result)
            {
                labUpdateInfo.Visible = false;
                bUpdateFlash.Visible = false;
            }
            Reconnect(cbPorts.SelectedItem.ToString());
        }

        /// <summary>
        /// Restores the update button and cursor and shows the error; unlike the completion
        /// handler, it does not reconnect.
        /// </summary>
        void flashErrorHandler(string Error)
        {
            if (bUpdateFlash.InvokeRequired)
            {
                bUpdateFlash.Invoke(new PLFlasher.Flasher.ErrorHandler(flashErrorHandler), Error);
                return;
            }
            pbFlasher.Visible = false;
            bUpdateFlash.Visible = true;
            tabControl1.UseWaitCursor = false;
            MessageBox.Show(Error, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        /// <summary>
        /// Starts writing the bundled image that matches the identified device through the current
        /// protocol, with progress, completion and error reported through the handlers above. The
        /// handlers are attached before Write so that no report is missed.
        /// </summary>
        private void bUpdateFlash_Click(object sender, EventArgs e)
        {
            PLFlasher.Flasher f = new PLFlasher.Flasher();
            f.SetProto(mProto);
            pbFlasher.Visible = true;            
            bUpdateFlash.Visible = false;
            tabControl1.UseWaitCursor = true;
            labUpdateInfo.Visible = false;
            f.OnComplete += new PLFlasher.Flasher.OpCompletedDelegate(flashCompletedHandler);
            f.OnError += new PLFlasher.Flasher.ErrorHandler(flashErrorHandler);
            f.OnFlashProgress += new PLFlasher.Flasher.FlashingProgress(flashProgressHandler);
            switch (mDeviceType)
            { 
                case devTypes.devPLC1Xi:
                    labVersion.Text="Выполняется обновление до версии " + VerString(PLC1xRes.resFlashImage);
                    f.Write(PLC1xRes.resFlashImage);
                    break;
                case devTypes.devPLD880i:
                    labVersion.Text = "Выполняется обновление до версии " + VerString(PLD880iRes.resFlashImage);
                    f.Write(PLD880iRes.resFlashImage);
                    break;
            }
               
            
        }

        /// <summary>
        /// String to uint conversion
        /// </summary>
        uint VerParse(string Version)
        {
            uint v1, v2, v3;
            int start;
            start = Version.IndexOf('.');
            v1 = UInt32.Parse(Version.Substring(0, Version.IndexOf('.')));
            Version = Version.Substring(start + 1);
            start = Version.IndexOf('.');
            v2 = UInt32.Parse(Version.Substring(0, Version.IndexOf('.')));
            v3 = UInt32.Parse(Version.Substring(start + 1));
            return (v1 << 24) | (v2 << 16) | v3;
        }

        /// <summary>
        /// Set of bytes (firmware header) to uint conversion
        /// </summary>
        uint VerParse(byte[] Image)
        {
            return (uint)Image[Image.Length - 4] +
                ((uint)Image[Image.Length - 3] << 8) +
                ((uint)Image[Image.Length - 2] << 16) +
                ((uint)Image[Image.Length - 1] << 24);
        }

        /// <summary>
        /// Set of bytes (firmware header) to string conversion
        /// </summary>
        string VerString(byte[] Image)
        {
            VerParse(Image);
            return String.Format("{0}.{1}.{2}", Image[Image.Length - 1],
                                                Image[Image.Length - 2],
                                                (((uint)Image[Image.Length - 3] << 8) +
                                                (uint)Image[Image.Length - 4]));
        }


    #endregion
    }
}
