/*
 * Settings form that copies the stored Configuration into its controls on Load. When Close is
 * chosen, it copies the controls back, writes config.xml and passes the result to each handler
 * added through Changed. The combo box index stands for the vibrate flag, the track bar for the
 * vibration length, and the three radio buttons for the game mode.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TicTacToe
{
    public class frmConfigure : BaseClass
    {
        #region Event
        
        /// <summary>
        /// Add and remove are marked Synchronized, so handlers are combined into _changed under a
        /// lock on this form instance.
        /// </summary>
        public event CallBack Changed
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { _changed += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { _changed -= value; }
        }

        public delegate void CallBack(Configuration myConfig);

        private CallBack _changed;
        #endregion
        #region Variables
        private MainMenu mainMenu1;
        private MenuItem menuItem1;
        private RadioButton rbComputer;
        private Panel pnlPlayers;
        private RadioButton rbBlueTooth;
        private RadioButton rbTwoPlayer;
        private Label label1;
        private Label label4;
        private TrackBar trackBar1;
        private ComboBox cboVibrate;
        private Label label2;
        private System.ComponentModel.IContainer components = null;

        #endregion

        public frmConfigure()
        {
            InitializeComponent();
            
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            SaveConfig();
            this.Close();
        }

        private void SaveConfig()
        {
            // Index 0 is the first item, Yes. Index 1 (No) and no selection (-1) both turn
            // vibration off.
            if (cboVibrate.SelectedIndex == 0)
            {
                MyConfig.Vibrate = true;
            }
            else
            {
                MyConfig.Vibrate = false;
            }
            // The track bar runs from 0 to 1000, so the stored length is at most 1000 ms.
            MyConfig.VibrateTime = trackBar1.Value;

            // When neither the two-player nor the computer button is checked, the mode falls to
            // Network, the disabled Bluetooth button.
            if (rbTwoPlayer.Checked)
            {
                MyConfig.PlayerType = PlayerTypes.Player;
            }
            else
            if (rbComputer.Checked)
            {
                MyConfig.PlayerType = PlayerTypes.Computer;
            }
            else
            {
                MyConfig.PlayerType = PlayerTypes.Network;
            }
            // The file is written before the handlers run, so frmMain's InitializeTheBoard, which
            // rereads the file, sees the new values.
            WriteConfiguration(MyConfig);
            // _changed is null until a handler is added through Changed; frmMain adds one before
            // showing this form.
            _changed(MyConfig);
        }

        private void frmConfigure_Load(object sender, EventArgs e)
        {
            // Reads the file again rather than taking another form's copy, so the controls show
            // what is on disk.
            LoadConfiguration();
            switch (MyConfig.PlayerType)
            {
                case PlayerTypes.Player:
                    rbTwoPlayer.Checked = true;
                    break;
                case PlayerTypes.Computer:
                    rbComputer.Checked = true;
                    break;
                case PlayerTypes.Network:
                    rbBlueTooth.Checked = true;
                    break;
            }
            if (MyConfig.Vibrate)
            {
                cboVibrate.SelectedIndex = 0;
            }
            else
            {
                cboVibrate.SelectedIndex = 1;
            }
            // The stored length must lie in the track bar's 0 to 1000 range.
            trackBar1.Value = MyConfig.VibrateTime;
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.rbComputer = new System.Windows.Forms.RadioButton();
            this.pnlPlayers = new System.Windows.Forms.Panel();
            this.rbBlueTooth = new System.Windows.Forms.RadioButton();
            this.rbTwoPlayer = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.cboVibrate = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.pnlPlayers.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "Close";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // rbComputer
            // 
            this.rbComputer.Checked = true;
            this.rbComputer.Location = new System.Drawing.Point(17, 3);
            this.rbComputer.Name = "rbComputer";
            this.rbComputer.Size = new System.Drawing.Size(100, 20);
            this.rbComputer.TabIndex = 0;
            this.rbComputer.Text = "Computer";
            // 
            // pnlPlayers
            // 
            this.pnlPlayers.BackColor = System.Drawing.Color.Gainsboro;
            this.pnlPlayers.Controls.Add(this.rbBlueTooth);
            this.pnlPlayers.Controls.Add(this.rbTwoPlayer);
            this.pnlPlayers.Controls.Add(this.rbComputer);
            this.pnlPlayers.Location = new System.Drawing.Point(20, 40);
            this.pnlPlayers.Name = "pnlPlayers";
            this.pnlPlayers.Size = new System.Drawing.Size(177, 82);
            // 
            // rbBlueTooth
            // 
            this.rbBlueTooth.Enabled = false;
            this.rbBlueTooth.Location = new System.Drawing.Point(17, 55);
            this.rbBlueTooth.Name = "rbBlueTooth";
            this.rbBlueTooth.Size = new System.Drawing.Size(155, 20);
            this.rbBlueTooth.TabIndex = 2;
            this.rbBlueTooth.TabStop = false;
            this.rbBlueTooth.Text = "Two Player Bluetooth";
            // 
            // rbTwoPlayer
            // 
            this.rbTwoPlayer.Location = new System.Drawing.Point(17, 29);
            this.rbTwoPlayer.Name = "rbTwoPlayer";
            this.rbTwoPlayer.Size = new System.Drawing.Size(100, 20);
            this.rbTwoPlayer.TabIndex = 1;
            this.rbTwoPlayer.TabStop = false;
            this.rbTwoPlayer.Text = "Two Player";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(20, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 20);
            this.label1.Text = "Players:";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(3, 224);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(90, 17);
            this.label4.Text = "Vibrate Length:";
            // 
            // trackBar1
            // 
            this.trackBar1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.trackBar1.Location = new System.Drawing.Point(99, 224);
            this.trackBar1.Maximum = 1000;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Size = new System.Drawing.Size(138, 41);
            this.trackBar1.TabIndex = 17;
            this.trackBar1.TickFrequency = 100;
            // 
            // cboVibrate
            // 
            this.cboVibrate.Items.Add("Yes");
            this.cboVibrate.Items.Add("No");
            this.cboVibrate.Location = new System.Drawing.Point(99, 196);
            this.cboVibrate.Name = "cboVibrate";
            this.cboVibrate.Size = new System.Drawing.Size(100, 22);
            this.cboVibrate.TabIndex = 15;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(45, 196);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(48, 20);
            this.label2.Text = "Vibrate:";
            // 
            // frmConfigure
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.trackBar1);
            this.Controls.Add(this.cboVibrate);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pnlPlayers);
            this.Menu = this.mainMenu1;
            this.Name = "frmConfigure";
            this.Text = "Configure";
            this.Load += new System.EventHandler(this.frmConfigure_Load);
            this.pnlPlayers.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
