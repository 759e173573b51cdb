/*
 * Declares a StrangeIoC signal type that passes a LevelView to its listeners.
 */
using strange.extensions.signal.impl;

namespace ALVIMEX.Game
{
    public class LevelChangedSignal : Signal<LevelView>{}
}
