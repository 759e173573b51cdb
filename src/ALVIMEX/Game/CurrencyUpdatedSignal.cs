/*
 * A payload-free signal that ContinueMediator dispatches after spending coins on a continue.
 */
using strange.extensions.signal.impl;

namespace ALVIMEX.Game
{
    public class CurrencyUpdatedSignal : Signal{}
}
