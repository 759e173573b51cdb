/*
 * A payload-free signal; ContinueMediator refreshes its score label when it fires.
 */
using strange.extensions.signal.impl;

namespace ALVIMEX.Game
{
    public class PlayerDiedSignal : Signal{}
}
