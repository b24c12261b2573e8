/*
 * Square owner (None for an empty square), the nine board squares, and the game mode kept in
 * Configuration.
 */
namespace TicTacToe
{
    public enum Player
    {
        X,
        O,
        None
    }

    public enum Quadrant
    {
        A1,
        A2,
        A3,
        B1,
        B2,
        B3,
        C1,
        C2,
        C3
    }

    public enum PlayerTypes
    {
        Computer,
        Player,
        Network
    }
}
