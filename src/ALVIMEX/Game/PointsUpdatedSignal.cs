/*
 * Declares a StrangeIoC signal type whose listeners receive a single int.
 */
using strange.extensions.signal.impl;

namespace ALVIMEX.Game
{
    public class PointsUpdatedSignal : Signal<int> {}
}
