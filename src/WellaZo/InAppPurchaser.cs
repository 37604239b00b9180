/*
 * Keeps one instance alive across scene loads. Purchase finds the pack whose productName matches,
 * asks the store to buy that product, and when the store reports success adds the pack's value to
 * the coin record through ReferenceBook.
 */
using System;
using UnityEngine;

namespace WellaZo
{
    /// <summary>
    /// Sells the coin packs through the store; a paid pack adds its value in coins.
    /// </summary>
    public class InAppPurchaser : MonoBehaviour
    {
        [Serializable]
        public class CoinPack
        {
            public string productName;
            public int value;
            public string priceString;
        }

        public static InAppPurchaser Instance { get; private set; }

        public CoinPack[] heartPacks;

        void Awake()
        {
            // The first instance wins, and any later copy destroys its own game object at once.
            if (Instance)
            {
                DestroyImmediate(gameObject);
            }
            else
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
            }
        }

        public void Purchase(string productName)
        {
            CoinPack pack = Array.Find(heartPacks, p => p.productName == productName);

            PriveLio.Store.UncleBill.AskForBuy(productName, true, (bool success) =>
            {
                if (success)
                {
                    ReferenceBook.UpdateCoinRecord(pack.value);
                }
            });
        }
    }
}
