/*
 * Exposes a single Text reference for other code to fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItemObj : MonoBehaviour
{
	public Text Text_VideoCount;
}
