/*
 * The three screen states UIStateService holds and dispatches on each change.
 */
namespace ALVIMEX.Game
{
    public enum UIState
    {
        PLAY,
        CONTINUE,
        GAMEOVER
    }
}
