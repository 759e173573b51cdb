/*
 * Declares a StrangeIoC signal type that carries no arguments to listeners.
 */
using strange.extensions.signal.impl;

namespace ALVIMEX.Game
{
    public class CheckForAdSignal : Signal{}
}
