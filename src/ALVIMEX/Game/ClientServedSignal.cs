/*
 * A payload-free StrangeIoC signal; CashierMediator reacts to it by playing an animation.
 */
using strange.extensions.signal.impl;

namespace ALVIMEX.Game
{
    public class ClientServedSignal : Signal{}
}
