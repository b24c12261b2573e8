namespace TicTacToe
{
    /// <summary>
    /// One square of the board: whether it can still be played, and whose mark it holds.
    /// </summary>
    public class Position
    {
        private bool _placed;
        private Player _playerType;

        public Position(bool placed, Player playerType)
        {
            _placed = placed;
            _playerType = playerType;
        }

        public bool Placed
        {
            get { return _placed; }
            set { _placed = value; }
        }

        public Player PlayerType
        {
            get { return _playerType; }
            set { _playerType = value; }
        }
    }
}
