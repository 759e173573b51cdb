/*
 * A payload-free signal; CashierMediator plays "Adjust" whenever it is dispatched.
 */
using strange.extensions.signal.impl;

namespace ALVIMEX.Game
{
    public class GameStartedSignal : Signal{}
}
