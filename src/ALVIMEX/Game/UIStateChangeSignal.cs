/*
 * A signal carrying a UIState; ContinueMediator toggles its animator object from it.
 */
using strange.extensions.signal.impl;

namespace ALVIMEX.Game
{
    public class UIStateChangeSignal : Signal<UIState>{}
}
