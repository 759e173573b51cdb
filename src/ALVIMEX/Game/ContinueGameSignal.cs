/*
 * A payload-free signal that ContinueMediator dispatches when a continue is granted.
 */
using strange.extensions.signal.impl;

namespace ALVIMEX.Game
{
    public class ContinueGameSignal:Signal{}
}
