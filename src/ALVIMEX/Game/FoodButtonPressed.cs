/*
 * Declares a StrangeIoC signal type whose listeners receive one int value.
 */
using strange.extensions.signal.impl;

namespace ALVIMEX.Game
{
    public class FoodButtonPressed : Signal<int>{}
}
