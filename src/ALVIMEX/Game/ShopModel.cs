/*
 * Holds the continue price and gift prize; each getter returns its field, 100 and 50 by default.
 */
namespace ALVIMEX.Game
{
    public class ShopModel
    {
        public int continuePrice = 100;
        public int giftPrize = 50;

        public int GetContinuePrice()
        {
            return continuePrice;
        }

        public int GetRandomGiftPrize()
        {
            return giftPrize;
        }
    }
}
