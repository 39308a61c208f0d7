/*
 * Holds one prize and turns it into a grant. GiveReward adds food, coins or a potion unlock,
 * GetText gives its label and GetSprite its image from this object's SpriteRenderer. Food counts
 * and potion unlocks are kept in PlayerPrefs, while coins go through Wallet.
 */
using UnityEngine;
public class Prize : MonoBehaviour
{
    /// <summary>
    /// Coin values name the amount paid; potion values unlock a potion on the first win only.
    /// </summary>
    public enum Reward
    {
        lunchbox,
        coin1,
        coin50,
        coin100,
        coin250,
        coin500,
        coin1000,
        potionMax,
        potionSleep,
        potionHungry
        
    }
    public Reward reward;
    public InventoryFoodList foodList;
   
    public void GiveReward()
    {
        switch (reward)
        {
            case Prize.Reward.lunchbox:
                // Five independent draws with repetition. Each picks an index from 0 to Count-1,
                // since the int overload excludes Count, and adds one to the PlayerPrefs counter
                // keyed by that food name. Drawing the same food twice adds 2. The list needs at
                // least one item.
                for (int i = 0; i < 5; i++)
                {
                    string foodName = foodList.itemList[Random.Range(0, foodList.itemList.Count)].foodName;
                    PlayerPrefs.SetInt(foodName, (PlayerPrefs.GetInt(foodName) + 1));
                }

                break;
            case Prize.Reward.coin1:
                Wallet.instance.IncreaseCoins(1);
                break;
            case Prize.Reward.coin50:
                Wallet.instance.IncreaseCoins(50);
                break;
            case Prize.Reward.coin100:
                Wallet.instance.IncreaseCoins(100);
                break;
            case Prize.Reward.coin250:
                Wallet.instance.IncreaseCoins(250);
                break;
            case Prize.Reward.coin500:
                Wallet.instance.IncreaseCoins(500);
                break;
            case Prize.Reward.coin1000:
                Wallet.instance.IncreaseCoins(1000);
                break;
            case Prize.Reward.potionHungry:
                // The first win stores a key made of the potion name plus "unlocked"; any later
                // win of that potion pays 250 coins instead. Only the key's existence is checked,
                // not its value.
                if (!PlayerPrefs.HasKey(Constants.POTION_HUNGRY + "unlocked"))
                {
                    PlayerPrefs.SetInt(Constants.POTION_HUNGRY + "unlocked", 1);
                }
                else
                {
                    Wallet.instance.IncreaseCoins(250);

                }
                break;
            case Prize.Reward.potionSleep:
                // The sleep prize unlocks the energy potion's key.
                if (!PlayerPrefs.HasKey(Constants.POTION_ENERGY + "unlocked"))
                {
                    PlayerPrefs.SetInt(Constants.POTION_ENERGY + "unlocked", 1);
                }
                else
                {
                    Wallet.instance.IncreaseCoins(250);

                }
                break;
            case Prize.Reward.potionMax:
                if (!PlayerPrefs.HasKey(Constants.POTION_MAX + "unlocked"))
                {
                    PlayerPrefs.SetInt(Constants.POTION_MAX + "unlocked", 1);
                }
                else
                {
                    // A repeated max potion pays 500 coins, double the other potions.
                    Wallet.instance.IncreaseCoins(500);

                }
                break;
            default:
                break;
        }
    }

    public Sprite GetSprite()
    {
        return GetComponent<SpriteRenderer>().sprite;
    }

    /// <summary>
    /// Display label for the prize; for potions this is the same constant that forms the base of
    /// its unlock key.
    /// </summary>
    public string GetText()
    {
        switch (reward)
        {
            case Prize.Reward.lunchbox:
                return "Lunchbox";
                
                
            case Prize.Reward.coin1:
                return "1 Coin";
                
                
            case Prize.Reward.coin50:
                return "50 Coins";
                
                
            case Prize.Reward.coin100:
                return "100 Coins";
                
            case Prize.Reward.coin250:
                return "250 Coins";

            case Prize.Reward.coin500:
                return "500 Coins";
            case Prize.Reward.coin1000:
                return "1000 Coins";

            case Prize.Reward.potionHungry:
               return Constants.POTION_HUNGRY;


            case Prize.Reward.potionSleep:
                return Constants.POTION_ENERGY;


            case Prize.Reward.potionMax:
                return Constants.POTION_MAX;

            default:
                // Unmatched values give an empty label.
                return string.Empty;
                
        }
    }
}
