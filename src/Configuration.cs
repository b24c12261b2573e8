/*
 * Settings record written to config.xml: vibration on or off, vibration length in milliseconds,
 * and game mode. A new instance holds the defaults used when no file can be read.
 */
using System;

namespace TicTacToe
{
    [Serializable]
    public class Configuration
    {
        private bool _vibrate = false;
        private int _vibrateTime = 100;
        private PlayerTypes _playerType = PlayerTypes.Player;

        public bool Vibrate
        {
            get { return _vibrate; }
            set { _vibrate = value; }
        }

        public int VibrateTime
        {
            get { return _vibrateTime; }
            set { _vibrateTime = value; }
        }

        public PlayerTypes PlayerType
        {
            get { return _playerType; }
            set { _playerType = value; }
        }
    }
}
