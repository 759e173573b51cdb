namespace ALVIMEX.Game
{
    /// <summary>
    /// Holds the screen the game is on; each change is dispatched to the screens.
    /// </summary>
    public class UIStateService
    {
        [Inject] public UIStateChangeSignal stateChanged { get; set; }

        private UIState current;

        public UIState state
        {
            get { return current; }
            set
            {
                current = value;
                stateChanged.Dispatch(value);
            }
        }
    }
}
