/*
 * Declares a StrangeIoC signal type whose listeners take no arguments.
 */
using strange.extensions.signal.impl;

namespace ALVIMEX.Game
{
    public class BigOrderCompleted : Signal {}
}
