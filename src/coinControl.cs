/*
 * Shows a coin count as plain decimal text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class coinControl : MonoBehaviour
{
	public void changeCoin2(int coin)
	{
		this.coinText.text = string.Empty + coin;
	}

	public Text coinText;
}
