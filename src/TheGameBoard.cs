using System.Collections.Generic;
using System.Drawing;

namespace TicTacToe
{
    /// <summary>
    /// Draws the board frmMain plays: the background, the grid on the boundaries frmMain's X1, X2,
    /// Y1 and Y2 use for taps, and the mark in each square that holds one.
    /// </summary>
    public class TheGameBoard
    {
        private int _width;
        private int _height;
        private Rectangle _clientRectangle;
        private Dictionary<Quadrant, Position> _board;

        public TheGameBoard(int width, int height, Rectangle clientRectangle, Dictionary<Quadrant, Position> board)
        {
            _width = width;
            _height = height;
            _clientRectangle = clientRectangle;
            _board = board;
        }

        /// <summary>
        /// Quadrant values run A1 to C3, so value / 3 is the row and value % 3 the column.
        /// </summary>
        public void PaintMe(Graphics g)
        {
            int[] columns = { 0, _width / 3, 2 * _width / 3, _clientRectangle.Right };
            int[] rows = { 0, _height / 3, 2 * _height / 3, _clientRectangle.Bottom };
            g.FillRectangle(Brushes.Black, _clientRectangle);
            using (Pen pen = new Pen(Color.White, 3))
            {
                g.DrawLine(pen, columns[1], 0, columns[1], rows[3]);
                g.DrawLine(pen, columns[2], 0, columns[2], rows[3]);
                g.DrawLine(pen, 0, rows[1], columns[3], rows[1]);
                g.DrawLine(pen, 0, rows[2], columns[3], rows[2]);
                foreach (KeyValuePair<Quadrant, Position> square in _board)
                {
                    int row = (int)square.Key / 3;
                    int column = (int)square.Key % 3;
                    Rectangle mark = Rectangle.FromLTRB(columns[column], rows[row], columns[column + 1], rows[row + 1]);
                    mark.Inflate(-mark.Width / 5, -mark.Height / 5);
                    if (square.Value.PlayerType == Player.X)
                    {
                        g.DrawLine(pen, mark.Left, mark.Top, mark.Right, mark.Bottom);
                        g.DrawLine(pen, mark.Left, mark.Bottom, mark.Right, mark.Top);
                    }
                    else
                    if (square.Value.PlayerType == Player.O)
                    {
                        g.DrawEllipse(pen, mark);
                    }
                }
            }
        }
    }
}
