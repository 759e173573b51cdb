/*
 * Declares a StrangeIoC signal type whose listeners receive one bool value.
 */
using strange.extensions.signal.impl;

namespace ALVIMEX.Game
{
    public class GamePausedSignal : Signal<bool>{}
}
