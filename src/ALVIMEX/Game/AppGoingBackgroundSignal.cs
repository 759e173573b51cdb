/*
 * Declares a StrangeIoC signal type without payload, bound and dispatched elsewhere.
 */
using strange.extensions.signal.impl;

namespace ALVIMEX.Game
{
    public class AppGoingBackgroundSignal : Signal{}
}
