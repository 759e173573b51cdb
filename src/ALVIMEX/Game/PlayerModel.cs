namespace ALVIMEX.Game
{
    /// <summary>
    /// The player's coins, scores and flags. Save writes the kept values through SecurePrefs, and a
    /// new PlayerModel reads them back; points, earnings and the ad flag last one game.
    /// </summary>
    public class PlayerModel
    {
        public int Currency = SecurePrefs.GetInt("Currency");
        public int Record = SecurePrefs.GetInt("Record");
        public int GamesBeforeAd = SecurePrefs.GetInt("GamesBeforeAd");
        public bool PassedTutorial = SecurePrefs.GetInt("PassedTutorial") == 1;

        public int Points;
        public int CurrentGameEarnings;
        public bool playerOwnsAVideoAd;

        public void Save()
        {
            SecurePrefs.SetInt("Currency", Currency);
            SecurePrefs.SetInt("Record", Record);
            SecurePrefs.SetInt("GamesBeforeAd", GamesBeforeAd);
            SecurePrefs.SetInt("PassedTutorial", PassedTutorial ? 1 : 0);
        }
    }
}
