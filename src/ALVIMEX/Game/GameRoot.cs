using strange.extensions.context.impl;

namespace ALVIMEX.Game
{
    /// <summary>
    /// Sits on the root object of the "Start" scene and makes the game's context when it awakes.
    /// </summary>
    public class GameRoot : ContextView
    {
        public AudioService audioService;
        public GameCamera gameCamera;
        public ParallaxService parallaxService;

        void Awake()
        {
            context = new GameContext(this);
        }
    }
}
