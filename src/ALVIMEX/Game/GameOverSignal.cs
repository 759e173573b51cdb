/*
 * A payload-free signal that ContinueMediator dispatches when the player cancels continuing.
 */
using strange.extensions.signal.impl;

namespace ALVIMEX.Game
{
    public class GameOverSignal : Signal{}
}
