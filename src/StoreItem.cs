/*
 * Store tile data: which product it is and how many coins it grants.
 */
using UnityEngine;

public class StoreItem : MonoBehaviour
{
	public enum ITEM_TYPE{REMOVE_AD, COIN_35, COIN_190, COIN_385, COIN_810, COIN_2065};

	public ITEM_TYPE myType;
	public int coinQuantity;
}
