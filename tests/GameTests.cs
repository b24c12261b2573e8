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
        frmMain form;
        string message;
        Timer messageCloser = new Timer();

        public GameTests()
        {
            WriteConfig("Player", false, 100);
            messageCloser.Interval = 100;
            messageCloser.Tick += delegate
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
            messageCloser.Start();
        }

        public void Dispose()
        {
            messageCloser.Dispose();
            for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                Application.OpenForms[i].Dispose();
            if (form != null)
                form.Dispose();
        }

        static void WriteConfig(string playerType, bool vibrate, int vibrateTime)
        {
            File.WriteAllText(ConfigPath, "<Configuration><Vibrate>" + vibrate.ToString().ToLower() + "</Vibrate><VibrateTime>"
                + vibrateTime + "</VibrateTime><PlayerType>" + playerType + "</PlayerType></Configuration>");
        }

        void Tap(params Quadrant[] squares)
        {
            MethodInfo onMouseDown = typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (Quadrant square in squares)
            {
                int x = (2 * ((int)square % 3) + 1) * form.Width / 6;
                int y = (2 * ((int)square / 3) + 1) * form.Height / 6;
                onMouseDown.Invoke(form, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
            }
        }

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
            return null;
        }

        Player Mark(Quadrant square)
        {
            return form.TheBoard[square].PlayerType;
        }

        int FreeSquares()
        {
            int free = 0;
            foreach (Position square in form.TheBoard.Values)
            {
                if (!square.Placed && square.PlayerType == Player.None)
                    free++;
            }
            return free;
        }

        [Fact]
        public void StartWithAMalformedConfigWritesTheDefaultsAndShowsTheSplashThenAnEmptyBoard()
        {
            File.WriteAllText(ConfigPath, "<Configuration><Vibrate>maybe");
            form = Program.CreateMainForm();

            string written = File.ReadAllText(ConfigPath);
            Assert.Contains("<Vibrate>false</Vibrate>", written);
            Assert.Contains("<VibrateTime>100</VibrateTime>", written);
            Assert.Contains("<PlayerType>Player</PlayerType>", written);
            Assert.Equal(PlayerTypes.Player, form.GameType);
            Assert.Equal(9, FreeSquares());

            Control splash = form.Controls[0];
            bool shownAfterOneSecond = false;
            bool hiddenAfterFourSeconds = false;
            Timer watch = new Timer();
            watch.Interval = 1000;
            int ticks = 0;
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

        [Theory]
        [InlineData(true, "LED 1: On\nLED 1: Off\n")]
        [InlineData(false, "")]
        public void ATapRunsTheVibrationMotorForVibrateLengthOnlyWithVibrateYes(bool vibrate, string expected)
        {
            WriteConfig("Player", vibrate, 300);
            form = Program.CreateMainForm();
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            output.NewLine = "\n";
            Console.SetOut(output);
            Stopwatch watch = Stopwatch.StartNew();
            try
            {
                Tap(Quadrant.A1);
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Equal(expected, output.ToString());
            Assert.True(!vibrate || watch.ElapsedMilliseconds >= 300);
            Assert.Equal(Player.X, Mark(Quadrant.A1));
        }
    }
}
