namespace ALVIMEX.Game
{
    /// <summary>
    /// The world x where the food buttons' strip starts and ends.
    /// </summary>
    public class GameModel
    {
        public float ButtonsStartX;
        public float ButtonsEndX;
    }
}
