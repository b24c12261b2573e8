/*
 * Main game form that maps each tap to one of nine squares by splitting the form's width and
 * height into thirds, stores the mark in TheBoard, and after each move checks for three in a row
 * or a full board. In computer mode, a random free square is taken for the other side right after
 * each tap. TheBoard is the shared state read by DoWeHaveAWinner, GameOver and PlayComputer and
 * handed to TheGameBoard for painting. New Game and a saved configuration both rebuild it through
 * InitializeTheBoard.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;


namespace TicTacToe
{
    public class frmMain : BaseClass
    {
        private MainMenu mainMenu1;
        private MenuItem menuItem1;
        /// <summary>
        /// Drawing object built from the form size and TheBoard. It is rebuilt together with
        /// TheBoard so both refer to the same dictionary.
        /// </summary>
        public TheGameBoard GameBoard;
        /// <summary>
        /// Maps each square to its Position. It holds all nine keys once InitializeTheBoard has
        /// run, and moves replace values rather than add keys.
        /// </summary>
        public Dictionary<Quadrant, Position> TheBoard;
        /// <summary>
        /// True while X is to move. It starts at X and flips after each placed mark, including the
        /// computer's.
        /// </summary>
        private bool _xTurn = true;
        private PlayerTypes _gameType;
        private MenuItem menuItem2;
        private MenuItem menuItem4;
        private MenuItem menuItem3;
        public delegate void ShowMyData();
        private Panel pnlSplash;
        private Label label2;
        private Label label1;
        private Label label3;
        private MenuItem menuItem5;
        /// <summary>
        /// X1 and X2 are column borders at one and two thirds of the whole form's width, and Y1 and
        /// Y2 do the same for height. A form 240 wide gives X1 = 80 and X2 = 160.
        /// </summary>
        public int X1
        {
            get { return this.Width / 3; }
        }

        public int X2
        {
            get { return 2 * this.Width / 3; }
        }

        public int Y1
        {
            get { return this.Height / 3; }
        }

        public int Y2
        {
            get { return 2 * this.Height / 3;}
        }

        public bool XTurn
        {
            get { return _xTurn; }
            set { _xTurn = value; }
        }

        public PlayerTypes GameType
        {
            get { return _gameType; }
            set { _gameType = value; }
        }

        private System.ComponentModel.IContainer components = null;

        #region Constructor/Destructor

        /// <summary>
        /// Configuration must be loaded before GameType is read from it, and InitializeComponent
        /// runs first so the form size used by InitializeTheBoard is set.
        /// </summary>
        public frmMain()
        {
            InitializeComponent();
            this.LoadConfiguration();
            GameType = MyConfig.PlayerType;
            InitializeTheBoard();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null ) 
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        public void ShowSplash(bool bShow)
        {
            pnlSplash.Visible = bShow; 
        }

        /// <summary>
        /// Runs on the worker thread started in frmMain_Load. The panel is shown and hidden through
        /// Invoke so controls are touched only on the UI thread. The 2.5 s Sleep blocks the worker,
        /// not the UI. Called on the UI thread, it does nothing. A form closed before the splash
        /// hides makes Invoke throw, and the thread then ends quietly.
        /// </summary>
        private void ShowWhosBoss()
        {
            ShowMyData one;
            ShowMyData two;
            if (this.InvokeRequired)
            {
                one = new ShowMyData(() => { ShowSplash(true); });
                two = new ShowMyData(() => { ShowSplash(false); });
                try
                {
                    this.Invoke(one);
                    System.Threading.Thread.Sleep(2500);
                    this.Invoke(two);
                }
                catch (InvalidOperationException)
                {
                }
            }
        }

        /// <summary>
        /// Builds a fresh dictionary with every square empty and unowned, rereads the
        /// configuration, and creates a GameBoard over the new dictionary. XTurn keeps its value,
        /// so a new game starts with whichever side was due next.
        /// </summary>
        public void InitializeTheBoard()
        {
            TheBoard = new Dictionary<Quadrant, Position>();
            TheBoard.Add(Quadrant.A1, new Position(false, Player.None));
            TheBoard.Add(Quadrant.A2, new Position(false, Player.None));
            TheBoard.Add(Quadrant.A3, new Position(false, Player.None));
            TheBoard.Add(Quadrant.B1, new Position(false, Player.None));
            TheBoard.Add(Quadrant.B2, new Position(false, Player.None));
            TheBoard.Add(Quadrant.B3, new Position(false, Player.None));
            TheBoard.Add(Quadrant.C1, new Position(false, Player.None));
            TheBoard.Add(Quadrant.C2, new Position(false, Player.None));
            TheBoard.Add(Quadrant.C3, new Position(false, Player.None));
            LoadConfiguration();
            GameBoard = new TheGameBoard(this.Width, this.Height, this.ClientRectangle, TheBoard);
        }

        /// <summary>
        /// Left empty so the background is not erased before each paint; drawing is left to
        /// Form1_Paint.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        { 
        } 

        private void Form1_Paint(object sender, PaintEventArgs e)
        {
            GameBoard.PaintMe(e.Graphics);
        }

        #endregion

        /// <summary>
        /// Vibration runs first and blocks the UI thread for VibrateTime ms before the tap is
        /// handled.
        /// </summary>
        private void Form1_MouseDown(object sender, MouseEventArgs e)
        {
            vibrateMe();
            GetQuadrant(e.X, e.Y);
        }

        /// <summary>
        /// Converts a tap to a square and places the current side's mark. It then checks for the
        /// end of the game and, in computer mode, answers with a random move.
        /// </summary>
        private void GetQuadrant(int x, int y)
        {
            Player player = Player.X;
            if (XTurn){player = Player.X;}
            else{player = Player.O;}

            // The left and middle columns include their right border (x <= X1, x <= X2), while
            // rows exclude their bottom border (y < Y1, y < Y2). With X1 = 80, a tap at x = 80
            // lands in column 1 and one at x = 81 in column 2. Letters pick the row and digits the
            // column.
            if (x <= X1 && y < Y1)
            {
                // A tap on a taken square returns before the turn flips, so the same side taps
                // again. After SetAllToNoPlay, every tap ends here.
                if (TheBoard[Quadrant.A1].Placed)
                    return;
                TheBoard[Quadrant.A1] = new Position(true, player);
            }
            else
            if (x > X1 && x <= X2 && y < Y1)
            {
                if (TheBoard[Quadrant.A2].Placed)
                    return;
                TheBoard[Quadrant.A2] = new Position(true, player);
            }
            else
            if (x > X2 && y < Y1)
            {
                if (TheBoard[Quadrant.A3].Placed)
                    return;
                TheBoard[Quadrant.A3] = new Position(true, player);
            }
            else
            if (x <= X1 && y >= Y1 && y < Y2)
            {
                if (TheBoard[Quadrant.B1].Placed)
                    return;
                TheBoard[Quadrant.B1] = new Position(true, player);
            }
            else
            if (x > X1 && x <= X2 && y >= Y1 && y < Y2)
            {
                if (TheBoard[Quadrant.B2].Placed)
                    return;
                TheBoard[Quadrant.B2] = new Position(true, player);
            }
            else
            if (x > X2 && y >= Y1 && y < Y2)
            {
                if (TheBoard[Quadrant.B3].Placed)
                    return;
                TheBoard[Quadrant.B3] = new Position(true, player);
            }
            else
            if (x <= X1 && (y >= Y2))
            {
                if (TheBoard[Quadrant.C1].Placed)
                    return;
                TheBoard[Quadrant.C1] = new Position(true, player);
            }
            else
            if (x > X1 && x <= X2 && (y >= Y2))
            {
                if (TheBoard[Quadrant.C2].Placed)
                    return;
                TheBoard[Quadrant.C2] = new Position(true, player);
            }
            else
            if (x > X2 && (y >= Y2))
            {
                if (TheBoard[Quadrant.C3].Placed)
                    return;
                TheBoard[Quadrant.C3] = new Position(true, player);
            }
            // Flipped after the mark is placed, so from here on XTurn names the side that did not
            // just move.
            XTurn = !XTurn;
            this.Refresh();

            if(AreWeDone())
            {
            }
            else
            {
                // PlayComputer plays the side given by XTurn, which after the flip is the
                // opponent. Flipping again returns the turn to the side that tapped.
                if (GameType == PlayerTypes.Computer)
                {
                    PlayComputer();
                    XTurn = !XTurn;
                }

                // The second check catches a win or full board made by the computer's move. In
                // two-player mode the board is unchanged, so it finds nothing new.
                if(AreWeDone())
                {
                    return; 
                }

                if(XTurn)
                {
                    this.Text = "X's Turn";
                }
                else
                {
                    this.Text = "O's Turn";
                }
            }
        }

        /// <summary>
        /// Checks for a line first, so a move that fills the last square and makes three in a row
        /// counts as a win. The winner is named from !XTurn because XTurn has already been flipped
        /// away from the side that moved.
        /// </summary>
        private bool AreWeDone()
        {
            if (DoWeHaveAWinner())
            {
                // Marking every square placed stops further taps and computer moves while each
                // square keeps its owner.
                SetAllToNoPlay();
                string winner = !XTurn ? "X" : "O";
                MessageBox.Show(winner + " WON!!!!", "Game Over");
                this.Text = "Game Over";
                return true;
            }
            else
            if (GameOver())
            {
                SetAllToNoPlay();
                MessageBox.Show("Cat Tails - No Winner");
                this.Text = "Game Over";
                return true;
            }

            return false;
        }

        /// <summary>
        /// Counts empty squares and returns true only when none is left. With one free square, j is
        /// 1 and the game goes on.
        /// </summary>
        private bool GameOver()
        {
            int j = 0;
            if (!TheBoard[Quadrant.A1].Placed)
                j++;
            if (!TheBoard[Quadrant.B1].Placed)
                j++;
            if (!TheBoard[Quadrant.C1].Placed)
                j++;
            if (!TheBoard[Quadrant.A2].Placed)
                j++;
            if (!TheBoard[Quadrant.B2].Placed)
                j++;
            if (!TheBoard[Quadrant.C2].Placed)
                j++;
            if (!TheBoard[Quadrant.A3].Placed)
                j++;
            if (!TheBoard[Quadrant.B3].Placed)
                j++;
            if (!TheBoard[Quadrant.C3].Placed)
                j++;
            

            return j == 0;
        }

        /// <summary>
        /// Places a mark for the side given by XTurn on a free square picked at random; the free
        /// squares are numbered from 0. Returns without a move when none is free.
        /// </summary>
        private void PlayComputer()
        {
            Player player = Player.X;
            if (XTurn) { player = Player.X; }
            else { player = Player.O; }

            // Starting i at -1 and pre-incrementing numbers the free squares 0, 1, 2 and so on, in
            // the order checked. With only A1 and C3 free, A1 is 0 and C3 is 1.
            int i = -1;
            Dictionary<int, Quadrant> dict = new Dictionary<int, Quadrant>();
            if (!TheBoard[Quadrant.A1].Placed)
                dict.Add(++i, Quadrant.A1);
            if (!TheBoard[Quadrant.B1].Placed)
                dict.Add(++i, Quadrant.B1);
            if (!TheBoard[Quadrant.C1].Placed)
                dict.Add(++i, Quadrant.C1);
            if (!TheBoard[Quadrant.A2].Placed)
                dict.Add(++i, Quadrant.A2);
            if (!TheBoard[Quadrant.B2].Placed)
                dict.Add(++i, Quadrant.B2);
            if (!TheBoard[Quadrant.C2].Placed)
                dict.Add(++i, Quadrant.C2);
            if (!TheBoard[Quadrant.A3].Placed)
                dict.Add(++i, Quadrant.A3);
            if (!TheBoard[Quadrant.B3].Placed)
                dict.Add(++i, Quadrant.B3);
            if (!TheBoard[Quadrant.C3].Placed)
                dict.Add(++i, Quadrant.C3);
            if (dict.Count == 0) return;

            System.Random r = new Random();
            // Next(0, Count) returns 0 to Count - 1, always a key of dict. With three free
            // squares, it picks 0, 1 or 2.
            Quadrant move = dict[r.Next(0, dict.Count)];
            TheBoard[move] = new Position(true, player);
            this.Refresh();
        }

        /// <summary>
        /// Sets Placed on the stored objects in place, which compiles only because Position is a
        /// reference type. Owners are not changed.
        /// </summary>
        private void SetAllToNoPlay()
        {
            TheBoard[Quadrant.A1].Placed = true;
            TheBoard[Quadrant.A2].Placed = true;
            TheBoard[Quadrant.A3].Placed = true;
            TheBoard[Quadrant.B1].Placed = true;
            TheBoard[Quadrant.B2].Placed = true;
            TheBoard[Quadrant.B3].Placed = true;
            TheBoard[Quadrant.C1].Placed = true;
            TheBoard[Quadrant.C2].Placed = true;
            TheBoard[Quadrant.C3].Placed = true;
        }

        /// <summary>
        /// Checks eight lines: the three columns (A1-B1-C1 and so on), the three rows (A1-A2-A3 and
        /// so on), and both diagonals. Each test needs an owner other than None, so three empty
        /// squares never count as a line.
        /// </summary>
        private bool DoWeHaveAWinner()
        {
            if (TheBoard[Quadrant.A1].PlayerType != Player.None &&
                   TheBoard[Quadrant.A1].PlayerType == TheBoard[Quadrant.B1].PlayerType &&
                   TheBoard[Quadrant.A1].PlayerType == TheBoard[Quadrant.C1].PlayerType)
            {
                return true;
            }
            else
            if (TheBoard[Quadrant.A2].PlayerType != Player.None &&
                TheBoard[Quadrant.A2].PlayerType == TheBoard[Quadrant.B2].PlayerType &&
                TheBoard[Quadrant.A2].PlayerType == TheBoard[Quadrant.C2].PlayerType)
            {
                return true; 
            }
            else 
            if (TheBoard[Quadrant.A3].PlayerType != Player.None &&
                TheBoard[Quadrant.A3].PlayerType == TheBoard[Quadrant.B3].PlayerType &&
                TheBoard[Quadrant.A3].PlayerType == TheBoard[Quadrant.C3].PlayerType)
            {
                return true; 
            }
            else
            if (TheBoard[Quadrant.A1].PlayerType != Player.None &&
                TheBoard[Quadrant.A1].PlayerType == TheBoard[Quadrant.A2].PlayerType &&
                TheBoard[Quadrant.A1].PlayerType == TheBoard[Quadrant.A3].PlayerType)
            {
                return true; 
            }
            else
            if (TheBoard[Quadrant.B1].PlayerType != Player.None &&
                TheBoard[Quadrant.B1].PlayerType == TheBoard[Quadrant.B2].PlayerType &&
                TheBoard[Quadrant.B1].PlayerType == TheBoard[Quadrant.B3].PlayerType)
            {
                return true; 
            }
            else
            if (TheBoard[Quadrant.C1].PlayerType != Player.None && 
                    TheBoard[Quadrant.C1].PlayerType == TheBoard[Quadrant.C2].PlayerType &&
                    TheBoard[Quadrant.C1].PlayerType == TheBoard[Quadrant.C3].PlayerType)
            {
                return true; 
            }
            else
            if (TheBoard[Quadrant.A1].PlayerType != Player.None && 
                 TheBoard[Quadrant.A1].PlayerType == TheBoard[Quadrant.B2].PlayerType &&
                TheBoard[Quadrant.A1].PlayerType == TheBoard[Quadrant.C3].PlayerType)
            {
                return true; 
            }
            else
            if (TheBoard[Quadrant.A3].PlayerType != Player.None &&
                    TheBoard[Quadrant.A3].PlayerType == TheBoard[Quadrant.B2].PlayerType &&
                    TheBoard[Quadrant.A3].PlayerType == TheBoard[Quadrant.C1].PlayerType)
            {
                    return true;
            }
            return false;
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void menuItem3_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void menuItem4_Click(object sender, EventArgs e)
        {
            InitializeTheBoard();
            this.Refresh();
        }

        private void menuItem2_Click(object sender, EventArgs e)
        {
            frmAbout Info = new frmAbout();
            Info.Show();
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            // The splash runs on its own thread, so its 2.5 s wait does not hold up Load.
            System.Threading.Thread t1 = new System.Threading.Thread(ShowWhosBoss);
            t1.Start();
            // Rebuilt here with the form's size at Load, replacing the one made in the
            // constructor.
            GameBoard = new TheGameBoard(this.Width, this.Height, this.ClientRectangle, TheBoard);
        }

        private void menuItem5_Click(object sender, EventArgs e)
        {
            // A new settings form is made each time. Changed is hooked up before Show because
            // SaveConfig raises it without a null check.
            frmConfigure form = new frmConfigure();
            form.Changed += new frmConfigure.CallBack(c_Changed);
            form.Show();
        }

        /// <summary>
        /// Copies the saved values into this form's configuration and game mode, then starts a new
        /// game. InitializeTheBoard rereads config.xml, which SaveConfig has already written.
        /// </summary>
        void c_Changed(Configuration c)
        {
            GameType = c.PlayerType;
            MyConfig.PlayerType = c.PlayerType;
            MyConfig.VibrateTime = c.VibrateTime;
            MyConfig.Vibrate = c.Vibrate;
            InitializeTheBoard();
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.pnlSplash = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.pnlSplash.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            this.menuItem1.MenuItems.Add(this.menuItem4);
            this.menuItem1.MenuItems.Add(this.menuItem5);
            this.menuItem1.MenuItems.Add(this.menuItem3);
            this.menuItem1.Text = "Menu";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Text = "New Game";
            this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Text = "Exit";
            this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "About";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // pnlSplash
            // 
            this.pnlSplash.BackColor = System.Drawing.Color.Blue;
            this.pnlSplash.Controls.Add(this.label3);
            this.pnlSplash.Controls.Add(this.label2);
            this.pnlSplash.Controls.Add(this.label1);
            this.pnlSplash.Location = new System.Drawing.Point(20, 63);
            this.pnlSplash.Name = "pnlSplash";
            this.pnlSplash.Size = new System.Drawing.Size(190, 155);
            this.pnlSplash.Visible = false;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Blue;
            this.label3.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.label3.Location = new System.Drawing.Point(4, 112);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(152, 27);
            this.label3.Text = "Lorlatia Lorratec";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(4, 87);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(203, 58);
            this.label2.Text = "Developed By:";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.label1.Location = new System.Drawing.Point(4, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(185, 39);
            this.label1.Text = "Tic Tac Toe";
            // 
            // menuItem5
            // 
            this.menuItem5.Text = "Configure Game";
            this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.pnlSplash);
            this.Menu = this.mainMenu1;
            this.Name = "frmMain";
            this.Text = "Tic Tac Toe";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Form1_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseDown);
            this.pnlSplash.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
