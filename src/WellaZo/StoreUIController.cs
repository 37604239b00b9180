/*
 * On Start, builds one button per heart pack from InAppPurchaser under the Panel child. Each
 * button shows the pack's value and price, and a click plays a sound and buys the pack by product
 * name.
 */
using UnityEngine;
using UnityEngine.UI;


namespace WellaZo
{
    public class StoreUIController : MonoBehaviour
    {
        public GameObject packPrefab;
        Transform productList;

        void Start()
        {
            productList = this.transform.Find("Panel");

            for (int i = 0; i < InAppPurchaser.Instance.heartPacks.Length; ++i)
            {
                InAppPurchaser.CoinPack pack = InAppPurchaser.Instance.heartPacks[i];
                GameObject packGo = GameObject.Instantiate(packPrefab, Vector3.zero, Quaternion.identity);
                Transform packT = packGo.transform;

                packT.Find("Value").GetComponent<Text>().text = pack.value.ToString();
                packT.Find("PriceString").GetComponent<Text>().text = pack.priceString;

                // Parenting keeps the world position, so the scale is reset to one afterwards to
                // undo changes the parent's scale would cause.
                packT.SetParent(productList, true);
                packT.localScale = Vector3.one;

                // pack is declared inside the loop, so each listener captures its own pack rather
                // than the last one.
                packT.GetComponent<Button>().onClick.AddListener(() => { 
                    Utilities.Instance.PlayButtonSound();
                    InAppPurchaser.Instance.Purchase(pack.productName);
                });
            }
        }
    }
}
