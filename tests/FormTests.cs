/*
 * Runs the whole form over ProtoRS232 against the Python script started by StandIn on cPort,
 * reading private fields and raising protected events by reflection through Ui. The saved port and
 * tab in Settings.Default are written before each form starts, and each test's Dispose closes the
 * form and kills the script.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PLC1x.Properties;
using Xunit;

namespace PLC1x.Tests
{
    /// <summary>
    /// The program's jobs through FormPLC1x, over ProtoRS232 to the controller stand-in.
    /// </summary>
    public class FormTests : IDisposable
    {
        StandIn mStandIn;
        FormPLC1x mForm;

        /// <summary>
        /// The script must be linked before the form is built, and the settings must be written
        /// before that too, because the form picks its port and tab on start. DoEvents runs the
        /// messages queued by Show.
        /// </summary>
        void Start(string aStandInArgs, string aSavedPort, int aSavedPage)
        {
            mStandIn = new StandIn(aStandInArgs);
            Settings.Default.sPortName = aSavedPort;
            Settings.Default.sLastPage = aSavedPage;
            mForm = new FormPLC1x();
            mForm.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            if (mForm != null && !mForm.IsDisposed)
            {
                // Leftover edits in the parameter block are cleared, so closing does not meet an
                // unsaved change.
                Get<Parameters.IParamBlock>("mParams").Changed = false;
                mForm.Close();
            }
            mStandIn.Dispose();
        }

        T Get<T>(string aName)
        {
            return Ui.Get<T>(mForm, aName);
        }

        RichTextBox Program { get { return Get<RichTextBox>("tbProgram"); } }

        void Click(string aButton)
        {
            Get<ToolStripItem>(aButton).PerformClick();
        }

        /// <summary>
        /// Without an expected answer, the click is raised directly; otherwise Ui.Answer closes the
        /// message box with aAnswer and returns its text.
        /// </summary>
        string Menu(string aItem, DialogResult aAnswer = DialogResult.None)
        {
            ContextMenuStrip aMenu = Get<ContextMenuStrip>("contextMenuStrip1");
            ToolStripItemClickedEventArgs aArgs = new ToolStripItemClickedEventArgs(aMenu.Items[aItem]);
            if (aAnswer == DialogResult.None)
            {
                Ui.Raise(aMenu, "OnItemClicked", aArgs);
                return null;
            }
            return Ui.Answer(() => Ui.Raise(aMenu, "OnItemClicked", aArgs), aAnswer);
        }

        /// <summary>
        /// Types the command, presses Return and waits until the terminal has changed and ends with
        /// the "&gt; " prompt again.
        /// </summary>
        string Console(string aCommand)
        {
            TextBox aTerminal = Get<TextBox>("txtTerminal");
            string aBefore = aTerminal.Text;
            Get<TextBox>("txtCmdLine").Text = aCommand;
            Ui.Raise(Get<TextBox>("txtCmdLine"), "OnKeyDown", new KeyEventArgs(Keys.Return));
            Assert.True(Ui.WaitFor(() => aTerminal.Text != aBefore && aTerminal.Text.EndsWith("> ")));
            // Line breaks read as "|".
            return aTerminal.Text.Replace("\r\n", "|").Replace("\n", "|");
        }

        [Fact]
        public void StartConnectsToTheFirstPortAndOffersTheUpdate()
        {
            // With an empty saved port, the form takes cPort. The script reports 2.4.3 by default,
            // which is below 2.4.7, so the update is offered.
            Start("", "", 0);

            Assert.Equal("MelriTo PLC1x 2.4.7", mForm.Text);
            Assert.Equal(new[] { "Программа", "Консоль", "Контроллер", "Настройки" },
                Get<TabControl>("tabControl1").TabPages.Cast<TabPage>().Select(p => p.Text));
            Assert.All(Get<ToolStrip>("toolStrip2").Items.OfType<ToolStripButton>(), b => Assert.NotNull(b.Image));
            Assert.Equal(StandIn.cPort, Get<ComboBox>("cbPorts").SelectedItem);
            Assert.Equal("Версия контроллера PLC1Xi: 2.4.3", Get<Label>("labVersion").Text);
            Assert.Equal("Доступно обновление до версии 2.4.7", Get<Label>("labUpdateInfo").Text);
            Assert.True(Get<Button>("bUpdateFlash").Visible);
            // An outdated controller opens Настройки; its stored program is in the editor.
            Assert.Same(Get<TabPage>("tabSetup"), Get<TabControl>("tabControl1").SelectedTab);
            Assert.Equal("speed 100\nmove 1000\nwait 500\nmove 0", Program.Text);
        }

        [Fact]
        public void TabAndPortComeBackAtTheNextStart()
        {
            Start("--version 2.4.7", "", 0);
            Get<TabControl>("tabControl1").SelectedIndex = 1;
            // Reload reads the values back from storage, which shows Close really saved them.
            mForm.Close();
            Settings.Default.Reload();

            Assert.Equal(StandIn.cPort, Settings.Default.sPortName);
            Assert.Equal(1, Settings.Default.sLastPage);
            mForm = new FormPLC1x();
            mForm.Show();
            Assert.Equal(1, Get<TabControl>("tabControl1").SelectedIndex);
            Assert.Equal(StandIn.cPort, Get<ComboBox>("cbPorts").SelectedItem);
            Assert.False(Get<Button>("bUpdateFlash").Visible);
        }

        [Fact]
        public void EditorCutsCopiesPastesAndClears()
        {
            Start("--version 2.4.7", "", 0);
            Program.Text = "move 1\nmove 2";

            // The first seven characters are "move 1\n", and cutting them marks the tab title with
            // "*".
            Program.Select(0, 7);
            Click("tbCut");
            Assert.Equal("move 2", Program.Text);
            Assert.Equal("Программа*", Get<TabPage>("tabPrg").Text);
            // The caret sits at the end of "move 2", so the paste gives "move 2move 1\n".
            Program.Select(6, 0);
            Click("tbPaste");
            Assert.Equal("move 2move 1\n", Program.Text);
            Program.Select(0, 6);
            Click("tbCopy");
            Program.Select(Program.TextLength, 0);
            Click("tbPaste");
            Assert.Equal("move 2move 1\nmove 2", Program.Text);

            // No keeps the text; Yes clears it.
            Assert.Equal("Вы действительно хотите стереть программу?", Menu("ClearText", DialogResult.No));
            Assert.Equal("move 2move 1\nmove 2", Program.Text);
            Menu("ClearText", DialogResult.Yes);
            Assert.Equal("", Program.Text);
        }

        [Fact]
        public void ProgramIsStoredInTheControllerAndReadBack()
        {
            Start("--version 2.4.7", "", 0);
            // The empty middle line has to survive the store and the read back.
            Program.Text = "out 1\n\nwait 10";
            Click("tbSavePLC");
            Assert.Equal("", Get<Label>("labPrgErr").Text);

            Program.Text = "";
            Menu("LoadFlash");
            Assert.Equal("out 1\n\nwait 10", Program.Text);
        }

        [Fact]
        public void ProgramWithAnUnknownCommandIsNotStored()
        {
            Start("--version 2.4.7", "", 0);
            Program.Text = "out 1\nfly 2\nout 3";
            Click("tbSavePLC");

            Assert.Equal("Неизвестная команда", Get<Label>("labPrgErr").Text);
            // "out 1\n" is six characters, so 6 is the start of the rejected line "fly 2".
            Assert.Equal(6, Program.SelectionStart);
            // Loading back the default program shows that nothing from the rejected text was
            // stored.
            Click("tbLoadPLC");
            Assert.Equal("speed 100\nmove 1000\nwait 500\nmove 0", Program.Text);

            // An error with no position puts the caret at the line that was sent.
            Get<Communicator>("mComm").SetProto(new FakeProto("*", "!Ошибка", ">"));
            // The caret is set away from 0, so moving it to 0 can be seen.
            Program.Select(12, 0);
            Click("tbSavePLC");
            Assert.Equal(0, Program.SelectionStart);
            Assert.Equal("!Ошибка", Get<Label>("labPrgErr").Text);
        }

        [Fact]
        public void RunMarksTheRunningLineAndASecondClickStops()
        {
            Start("--version 2.4.7", "", 0);
            // "wait 5000" keeps the run on the second line, which starts at 6 and is nine
            // characters long.
            Program.Text = "out 1\nwait 5000\nout 2";
            Click("tbStart");

            Assert.True(Ui.WaitFor(() => Get<int>("mPrgSelStart") == 6));
            Assert.True(Program.ReadOnly);
            Program.Select(6, 9);
            Assert.Equal(Color.Red, Program.SelectionColor);

            // The second click stops the run; within 1000 ms the editor is writable and the line
            // is back to the normal text colour.
            Click("tbStart");
            Assert.True(Ui.WaitFor(() => !Program.ReadOnly, 1000));
            Program.Select(6, 9);
            Assert.Equal(SystemColors.WindowText, Program.SelectionColor);
        }

        [Fact]
        public void ConsoleShowsAnswersErrorsAndHistory()
        {
            Start("--version 2.4.7", "", 0);

            Assert.EndsWith("> V|MelriTo PLC1x ver:2.4.7|> ", Console("V"));
            Assert.EndsWith("> out 5|> ", Console("out 5"));
            // The command is echoed with its two leading spaces, so after "> " the "f" is in
            // column 4, which is where the "^" line points.
            Assert.EndsWith(">   fly 1|    ^| (!) Неизвестная команда|> ", Console("  fly 1"));

            TextBox aCmdLine = Get<TextBox>("txtCmdLine");
            // The first Up gives the newest command, "  fly 1", the second gives "out 5", and Down
            // steps forward again.
            Ui.Raise(aCmdLine, "OnKeyDown", new KeyEventArgs(Keys.Up));
            Ui.Raise(aCmdLine, "OnKeyDown", new KeyEventArgs(Keys.Up));
            Assert.Equal("out 5", aCmdLine.Text);
            Ui.Raise(aCmdLine, "OnKeyDown", new KeyEventArgs(Keys.Down));
            Assert.Equal("  fly 1", aCmdLine.Text);
        }

        [Fact]
        public void JogParametersAreReadChangedAndStored()
        {
            Start("--version 2.4.7", "", 0);
            TabControl aTabs = Get<TabControl>("tabControl1");
            TabPage aTab = Get<TabPage>("tabPLCSetup");
            // The jog block is the tab's first control, and selecting the tab makes it read 1000
            // and 500 from the controller.
            Control aJog = aTab.Controls[0];
            aTabs.SelectedTab = aTab;
            Assert.True(Ui.WaitFor(() => aJog.Controls["txtSpeed"].Text == "1000"));
            Assert.Equal("500", aJog.Controls["txtAccel"].Text);
            Assert.Equal("Контроллер", aTab.Text);

            aJog.Controls["txtSpeed"].Text = "1500";
            Assert.Equal("Контроллер*", aTab.Text);
            // Yes stores the values, lets the switch go ahead and clears the "*"; the console then
            // shows what the controller holds.
            Assert.Equal("Параметры были изменены! Сохранить?",
                Ui.Answer(() => aTabs.SelectedIndex = 1, DialogResult.Yes));
            Assert.Equal(1, aTabs.SelectedIndex);
            Assert.Equal("Контроллер", aTab.Text);
            Assert.Contains("speed=1500|accel=500", Console("jog"));
        }

        [Fact]
        public void RejectedOrDroppedJogParametersKeepTheTabRight()
        {
            // Saved page 2 opens the controller tab at start, so the parameters are read without
            // selecting it.
            Start("--version 2.4.7", "", 2);
            TabControl aTabs = Get<TabControl>("tabControl1");
            TabPage aTab = Get<TabPage>("tabPLCSetup");
            Control aJog = aTab.Controls[0];
            Assert.True(Ui.WaitFor(() => aJog.Controls["txtSpeed"].Text == "1000"));

            aJog.Controls["txtSpeed"].Text = "abc";
            // The first answer says Yes to saving, and the second closes the error box; its text
            // is what Answer returns, and the tab and its "*" both stay.
            Assert.Equal("Недопустимое значение",
                Ui.Answer(() => aTabs.SelectedIndex = 0, DialogResult.Yes, DialogResult.OK));
            Assert.Same(aTab, aTabs.SelectedTab);
            Assert.Equal("Контроллер*", aTab.Text);

            // Cancel keeps the tab; No drops the edit, switches tab, and leaves the controller at
            // 1000.
            Ui.Answer(() => aTabs.SelectedIndex = 0, DialogResult.Cancel);
            Assert.Same(aTab, aTabs.SelectedTab);
            Ui.Answer(() => aTabs.SelectedIndex = 0, DialogResult.No);
            Assert.Equal(0, aTabs.SelectedIndex);
            Assert.Equal("Контроллер", aTab.Text);
            Assert.Contains("speed=1000|accel=500", Console("jog"));
        }

        [Fact]
        public void UpdateWritesTheFirmwareIntoABootloaderOnlyController()
        {
            // With --no-firmware, only the bootloader answers, yet an update is still offered.
            Start("--no-firmware", "", 0);
            Assert.Equal("В контроллере отсутствует прошивка", Get<Label>("labVersion").Text);
            Assert.Equal("Доступно обновление до версии 2.4.7", Get<Label>("labUpdateInfo").Text);

            ProgressBar aBar = Get<ProgressBar>("pbFlasher");
            Get<Button>("bUpdateFlash").PerformClick();
            // The bar has to be seen part-way through, and the new version has to show within 10
            // s.
            Assert.True(Ui.WaitFor(() => aBar.Value > 0 && aBar.Value < aBar.Maximum));
            Assert.True(Ui.WaitFor(() => Get<Label>("labVersion").Text == "Версия контроллера PLC1Xi: 2.4.7", 10000));
            Assert.Equal(1024, aBar.Maximum);
            Assert.False(aBar.Visible);
            // After a successful write, the bar, the update note and the button are hidden.
            Assert.False(Get<Label>("labUpdateInfo").Visible);
            Assert.False(Get<Button>("bUpdateFlash").Visible);
        }
    }
}
