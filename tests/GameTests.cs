/*
 * Each test writes a config file next to the executable, creates frmMain through
 * Program.CreateMainForm and then checks the board, the caption, the config file or the open
 * forms. Tap, Click and OpenForm reach the form the way a user would, while Mark and Count read
 * its TheBoard dictionary directly. Tests run one at a time because they share the config file,
 * Application.OpenForms and Console.Out.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TicTacToe.Tests
{
    /// <summary>
    /// Drives frmMain as Program creates it: taps through the form's mouse-down path, menus through
    /// their items' click path. MessageBox.Show is modal under Mono, so a timer reads and closes it.
    /// </summary>
    public class GameTests : IDisposable
    {
        static readonly string ConfigPath = Application.StartupPath + "/config.xml";
        /// <summary>
        /// Set by each test; Dispose clears it afterwards.
        /// </summary>
        frmMain form;

        public GameTests()
        {
            // Every test starts from two players, no vibration and a vibrate length of 100; a test
            // that needs other values rewrites the file before it creates the form.
            WriteConfig("Player", false, 100);
        }

        public void Dispose()
        {
            // Runs backwards because disposing a form removes it from OpenForms, and a forward
            // loop would skip entries.
            for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                Application.OpenForms[i].Dispose();
            // The main form is disposed as well, in case it was not among the open forms.
            if (form != null)
                form.Dispose();
        }

        static void WriteConfig(string playerType, bool vibrate, int vibrateTime)
        {
            // bool.ToString gives "True" or "False", so it is lowered to the "true" and "false"
            // that XML serialization reads for a bool.
            File.WriteAllText(ConfigPath, "<Configuration><Vibrate>" + vibrate.ToString().ToLower() + "</Vibrate><VibrateTime>"
                + vibrateTime + "</VibrateTime><PlayerType>" + playerType + "</PlayerType></Configuration>");
        }

        /// <summary>
        /// Taps each square (names such as "A1 B2") and returns the "caption: text" of the message
        /// box that a tap showed, or null.
        /// </summary>
        string Tap(string squares)
        {
            string message = null;
            MethodInfo onMouseDown = typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance);
            using (Timer closer = new Timer())
            {
                closer.Interval = 100;
                // Ticks while a modal box runs its own message loop. Only a form with a
                // msgbox_text field counts, so other open forms are passed over. If several boxes
                // are shown, each overwrites message, so the last one is returned.
                closer.Tick += delegate
                {
                    foreach (Form open in Application.OpenForms)
                    {
                        FieldInfo text = open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        if (text != null)
                        {
                            message = open.Text + ": " + text.GetValue(open);
                            open.Close();
                            return;
                        }
                    }
                };
                closer.Start();
                foreach (string name in squares.Split(' '))
                {
                    int square = (int)Enum.Parse(typeof(Quadrant), name);
                    // Aims at the middle of a square: the column is square % 3 and the row is
                    // square / 3. For B2 (value 4) on a 240-wide form, x = (2*1+1)*240/6 = 120,
                    // the centre. For A1 (value 0), x = 240/6 = 40.
                    int x = (2 * (square % 3) + 1) * form.Width / 6;
                    int y = (2 * (square / 3) + 1) * form.Height / 6;
                    // Goes through the protected OnMouseDown, so the form's own MouseDown handling
                    // runs as it would for a real tap.
                    onMouseDown.Invoke(form, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
                }
            }
            return message;
        }

        /// <summary>
        /// Searches the menu tree depth first. It clicks every item whose text matches and descends
        /// only into items that do not match.
        /// </summary>
        static void Click(Menu menu, string text)
        {
            foreach (MenuItem item in menu.MenuItems)
            {
                if (item.Text == text)
                    item.PerformClick();
                else
                    Click(item, text);
            }
        }

        static T OpenForm<T>() where T : Form
        {
            foreach (Form open in Application.OpenForms)
            {
                if (open is T)
                    return (T)open;
            }
            // null when no form of that type is open.
            return null;
        }

        Player Mark(Quadrant square)
        {
            return form.TheBoard[square].PlayerType;
        }

        int Count(Player mark)
        {
            int count = 0;
            foreach (Position square in form.TheBoard.Values)
            {
                // For X or O, a square counts only if it is also marked Placed; for None, only if
                // it is not. A result of 9 for None therefore means an empty board with no square
                // left marked as placed.
                if (square.PlayerType == mark && square.Placed == (mark != Player.None))
                    count++;
            }
            return count;
        }

        [Fact]
        public void StartWithAMalformedConfigWritesTheDefaultsAndShowsTheSplashThenAnEmptyBoard()
        {
            // A truncated document, so reading it fails and the form must fall back to its
            // defaults and write them back.
            File.WriteAllText(ConfigPath, "<Configuration><Vibrate>maybe");
            form = Program.CreateMainForm();

            string written = File.ReadAllText(ConfigPath);
            Assert.Contains("<Vibrate>false</Vibrate>", written);
            Assert.Contains("<VibrateTime>100</VibrateTime>", written);
            Assert.Contains("<PlayerType>Player</PlayerType>", written);
            Assert.Equal(PlayerTypes.Player, form.GameType);
            Assert.Equal(9, Count(Player.None));

            // The first control on the form is taken to be the splash.
            Control splash = form.Controls[0];
            bool shownAfterOneSecond = false;
            bool hiddenAfterFourSeconds = false;
            Timer watch = new Timer();
            watch.Interval = 1000;
            int ticks = 0;
            // Ticks inside Application.Run's loop. It checks the splash is visible at 1 s and
            // hidden at 4 s, then closes the form so that Run returns.
            watch.Tick += delegate
            {
                ticks++;
                if (ticks == 1)
                    shownAfterOneSecond = splash.Visible;
                if (ticks == 4)
                {
                    hiddenAfterFourSeconds = !splash.Visible;
                    watch.Stop();
                    form.Close();
                }
            };
            watch.Start();
            Application.Run(form);
            Assert.True(shownAfterOneSecond);
            Assert.True(hiddenAfterFourSeconds);
        }

        [Fact]
        public void TwoPlayersTakeTurnsAndATakenSquareIsIgnored()
        {
            form = Program.CreateMainForm();
            Tap("A1");
            Assert.Equal(Player.X, Mark(Quadrant.A1));
            Assert.Equal("O's Turn", form.Text);
            // A second tap on A1 changes neither the mark nor the caption, so the turn does not
            // pass.
            Tap("A1");
            Assert.Equal(Player.X, Mark(Quadrant.A1));
            Assert.Equal("O's Turn", form.Text);
            Tap("B2");
            Assert.Equal(Player.O, Mark(Quadrant.B2));
            Assert.Equal("X's Turn", form.Text);
        }

        /// <summary>
        /// The first case gives X the A column (A1 B1 C1), the second gives O the B row (B1 B2 B3)
        /// and the third gives X the diagonal A3 B2 C1.
        /// </summary>
        [Theory]
        [InlineData("A1 A2 B1 B2 C1", "X")]
        [InlineData("A1 B1 A2 B2 C3 B3", "O")]
        [InlineData("A3 A1 B2 A2 C1", "X")]
        public void ALineOfThreeWinsAndLaterTapsAreIgnored(string moves, string winner)
        {
            form = Program.CreateMainForm();
            Assert.Equal("Game Over: " + winner + " WON!!!!", Tap(moves));
            Assert.Equal("Game Over", form.Text);
            Tap("C2");
            Assert.Equal(Player.None, Mark(Quadrant.C2));
        }

        [Fact]
        public void NineMarksWithNoLineAreADraw()
        {
            form = Program.CreateMainForm();
            // A1 A2 A3 B2 B1 B3 C2 C1 C3 alternate X and O with no line of three. The box has an
            // empty caption, hence the leading ": ".
            Assert.Equal(": Cat Tails - No Winner", Tap("A1 A2 A3 B2 B1 B3 C2 C1 C3"));
            Assert.Equal("Game Over", form.Text);
        }

        [Fact]
        public void TheComputerAnswersEachTapOnAFreeSquareAndItsWinEndsTheGame()
        {
            WriteConfig("Computer", false, 100);
            form = Program.CreateMainForm();
            Tap("A1");
            Assert.Equal(Player.X, Mark(Quadrant.A1));
            // One O and seven empty squares show the computer answered with exactly one move.
            Assert.Equal(1, Count(Player.O));
            Assert.Equal(7, Count(Player.None));
            Assert.Equal("X's Turn", form.Text);

            // The computer picks at random: over new games its answer to A1 is sometimes C3, the
            // last free square, and some game ends in its win. New Game keeps whose turn it is.
            bool lastSquareTaken = false;
            bool computerWon = false;
            // Capped at 200 games so the test ends even if neither outcome turns up.
            for (int game = 0; game < 200 && !(lastSquareTaken && computerWon); game++)
            {
                Click(form.Menu, "New Game");
                Tap("A1");
                lastSquareTaken |= Mark(Quadrant.C3) != Player.None;
                // New Game keeps whose turn it is, so the player's mark on A1 may be O. The
                // computer plays the other mark.
                string computer = Mark(Quadrant.A1) == Player.X ? "O" : "X";
                // Taps the remaining squares in order. A tap on a square the computer already
                // holds is ignored.
                if (Tap("A2 A3 B1 B2 B3 C1 C2 C3") == "Game Over: " + computer + " WON!!!!")
                {
                    computerWon = true;
                    Assert.Equal("Game Over", form.Text);
                }
            }
            Assert.True(lastSquareTaken);
            Assert.True(computerWon);
        }

        [Fact]
        public void NewGameClearsTheBoardAndReadsTheConfigurationAgain()
        {
            form = Program.CreateMainForm();
            Tap("A1 B2");
            // Rewritten after the form has started, so the new values can only come from reading
            // the file again.
            WriteConfig("Player", true, 200);
            Click(form.Menu, "New Game");
            Assert.Equal(9, Count(Player.None));
            Assert.True(form.MyConfig.Vibrate);
            Assert.Equal(200, form.MyConfig.VibrateTime);
        }

        [Theory]
        [InlineData("rbComputer", PlayerTypes.Computer)]
        [InlineData("", PlayerTypes.Network)]
        public void ConfigureShowsTheFileAndItsCloseWritesItAndSwitchesTheGame(string check, PlayerTypes stored)
        {
            WriteConfig("Player", true, 300);
            form = Program.CreateMainForm();
            Tap("A1");
            Click(form.Menu, "Configure Game");
            frmConfigure settings = OpenForm<frmConfigure>();
            RadioButton twoPlayer = (RadioButton)settings.Controls.Find("rbTwoPlayer", true)[0];
            Assert.True(twoPlayer.Checked);
            Assert.Equal("Yes", settings.Controls.Find("cboVibrate", true)[0].Text);
            Assert.Equal(300, ((TrackBar)settings.Controls.Find("trackBar1", true)[0]).Value);

            twoPlayer.Checked = false;
            ((RadioButton)settings.Controls.Find("rbComputer", true)[0]).Checked = false;
            // An empty check leaves both radio buttons off, which the form stores as Network.
            if (check != "")
                ((RadioButton)settings.Controls.Find(check, true)[0]).Checked = true;
            Click(settings.Menu, "Close");
            Assert.True(settings.IsDisposed);
            Assert.Contains("<PlayerType>" + stored + "</PlayerType>", File.ReadAllText(ConfigPath));
            Assert.Equal(stored, form.GameType);
            // A1 was tapped before Configure, so an empty board shows that closing the settings
            // started a new game.
            Assert.Equal(9, Count(Player.None));
        }

        [Fact]
        public void AboutOpensTheAboutForm()
        {
            form = Program.CreateMainForm();
            Click(form.Menu, "About");
            Assert.True(OpenForm<frmAbout>().Visible);
        }

        [Fact]
        public void ExitClosesTheProgram()
        {
            form = Program.CreateMainForm();
            Click(form.Menu, "Exit");
            Assert.True(form.IsDisposed);
        }

        [Theory]
        [InlineData(true, "LED 1: On\nLED 1: Off\n")]
        [InlineData(false, "")]
        public void ATapRunsTheVibrationMotorForVibrateLengthOnlyWithVibrateYes(bool vibrate, string expected)
        {
            WriteConfig("Player", vibrate, 300);
            form = Program.CreateMainForm();
            // Console.Out is swapped for a StringWriter so the Led lines can be captured. NewLine
            // is "\n" so the expected text holds on every platform.
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            output.NewLine = "\n";
            Console.SetOut(output);
            Stopwatch watch = Stopwatch.StartNew();
            try
            {
                Tap("A1");
            }
            finally
            {
                // Restored in finally, so a failing tap does not leave the console redirected for
                // later tests.
                Console.SetOut(console);
            }
            Assert.Equal(expected, output.ToString());
            // With vibration on, the tap returns only after the 300 ms vibrate length has passed.
            Assert.True(!vibrate || watch.ElapsedMilliseconds >= 300);
            Assert.Equal(Player.X, Mark(Quadrant.A1));
        }
    }
}
