/*
 * Declares a StrangeIoC signal type without payload, injectable wherever listeners need it.
 */
using strange.extensions.signal.impl;

namespace ALVIMEX.Game
{
    public class BigOrderSignal : Signal {}
}
