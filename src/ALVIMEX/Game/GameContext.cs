using strange.extensions.context.impl;
using strange.extensions.signal.impl;

namespace ALVIMEX.Game
{
    /// <summary>
    /// Binds every signal, model and service as one instance each, the scene's audio and camera,
    /// and each screen's view to its mediator.
    /// </summary>
    public class GameContext : Context
    {
        public GameContext(GameRoot root)
        {
            foreach (System.Type type in GetType().Assembly.GetTypes())
                if (type.BaseType?.Namespace == typeof(Signal).Namespace)
                    BindSingleton(type);
            BindSingleton(typeof(PlayerModel), typeof(GameModel), typeof(GameService), typeof(ShopModel),
                typeof(EconomyService), typeof(LocalizationService), typeof(UIStateService),
                typeof(AdService), typeof(AchievementService), typeof(GameAnalytics));
            BindValue(root.audioService);
            BindValue(root.gameCamera);

            BindView<GameView, GameMediator>();
            BindView<ContinueView, ContinueMediator>();
            BindView<GameOverView, GameOverMediator>();
            BindView<CashierView, CashierMediator>();

            Inject(root.parallaxService);
        }
    }
}
