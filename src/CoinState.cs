/*
 * Coin states, with Normal as zero followed by Eating and Expired.
 */
using UnityEngine;
public enum CoinState
{
	Normal,
	Eating,
	Expired
}
