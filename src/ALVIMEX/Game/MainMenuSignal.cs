/*
 * Declares a StrangeIoC signal type without payload, injected into ContinueMediator.
 */
using strange.extensions.signal.impl;

namespace ALVIMEX.Game
{
    public class MainMenuSignal : Signal{}
}
