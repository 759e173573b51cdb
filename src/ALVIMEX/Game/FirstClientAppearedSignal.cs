/*
 * Declares a StrangeIoC signal type that dispatches with no arguments.
 */
using strange.extensions.signal.impl;

namespace ALVIMEX.Game
{
    public class FirstClientAppearedSignal : Signal{}
}
