using UnityEngine;

namespace ALVIMEX.Game
{
    public class EconomyService
    {
        [Inject] public PlayerModel playerModel { get; set; }
        [Inject] public CurrencyUpdatedSignal currencyUpdatedSignal { get; set; }

        public float giftChance = 0.3f;

        public bool ShouldGiveGift()
        {
            return Random.value < giftChance;
        }

        /// <summary>
        /// Credits and saves the prize before the screens hear of the new balance.
        /// </summary>
        public void GivePrize(int amount)
        {
            playerModel.Currency += amount;
            playerModel.Save();
            currencyUpdatedSignal.Dispatch();
        }
    }
}
