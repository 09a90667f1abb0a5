/*
 * Runs the bus upgrade screen. It reads the coin balance from PlayerPrefs and the selected bus's
 * levels from the shared savean object, then draws stat bars, prices, level pips and the bus
 * model. It spends coins to raise speed, handling or fuel up to level 5. Update builds the view on
 * its first frame and moves state from 0 to 1, and the purchase handlers act only after that; each
 * purchase saves coins and levels, then calls reload to redraw. The IAP button is enabled once IAP
 * reports initialised, and three navigation buttons fade to other scenes at most once.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class upgradeScript : MonoBehaviour
{
	/// <summary>
	/// Starts IAP initialisation and shows the stored balance; the panel itself is built later by
	/// Update while state is still 0.
	/// </summary>
	private void Start()
	{
		this.iap.initAwal();
		this.coin = PlayerPrefs.GetInt("teloletCoin");
		this.coinUI.changeCoin2(this.coin);
	}

	/// <summary>
	/// Adds a fixed 500 coins and saves them under the key Start reads, refreshing only the coin
	/// counter and not the upgrade rows.
	/// </summary>
	public void buycoinIAP()
	{
		this.coin += 500;
		PlayerPrefs.SetInt("teloletCoin", this.coin);
		this.coinUI.changeCoin2(this.coin);
	}

	/// <summary>
	/// Charges the price of the current level, so a bus at speed level 2 pays harga(2) = 100 to
	/// reach level 3. Nothing here checks the balance; the only gate is the button being made
	/// non-interactable by reload or Update. Coins are written before the level is raised and
	/// saved, and then reload redraws the panel.
	/// </summary>
	public void speedBt()
	{
		if (this.state == 1)
		{
			this.GetComponent<AudioSource>().PlayOneShot(this.a4);
			this.coin -= (int)this.harga(this.save.bisnya[this.index].LvlSpeed);
			PlayerPrefs.SetInt("teloletCoin", this.coin);
			this.save.bisnya[this.index].LvlSpeed++;
			this.save.saveJson();
			this.reload();
		}
	}

	/// <summary>
	/// Same flow as speedBt, applied to the handling level.
	/// </summary>
	public void handlingBt()
	{
		if (this.state == 1)
		{
			this.GetComponent<AudioSource>().PlayOneShot(this.a2);
			this.coin -= (int)this.harga(this.save.bisnya[this.index].LvlHandling);
			PlayerPrefs.SetInt("teloletCoin", this.coin);
			this.save.bisnya[this.index].LvlHandling++;
			this.save.saveJson();
			this.reload();
		}
	}

	/// <summary>
	/// Same flow as speedBt, applied to the fuel level.
	/// </summary>
	public void fuelBt()
	{
		if (this.state == 1)
		{
			this.GetComponent<AudioSource>().PlayOneShot(this.a3);
			this.coin -= (int)this.harga(this.save.bisnya[this.index].LvlFuel);
			PlayerPrefs.SetInt("teloletCoin", this.coin);
			this.save.bisnya[this.index].LvlFuel++;
			this.save.saveJson();
			this.reload();
		}
	}

	/// <summary>
	/// Repeats the panel build that Update runs on its first frame, except for creating the bus
	/// model. It re-reads selectBus from PlayerPrefs, so it shows whichever bus that key holds at
	/// call time.
	/// </summary>
	private void reload()
	{
		this.coinUI.changeCoin2(this.coin);
		this.state = 1;
		this.index = PlayerPrefs.GetInt("selectBus");
		Debug.Log("indexnya" + this.index);
		// Speed bars map speedNow 4 to width 0 and 15 to 930. Handling uses (8 - handlingNow) / 6,
		// so 2 is full and 8 is empty. Fuel uses (16 - fuelNow) / 11, so 5 is full and 16 is
		// empty. Values outside these ranges give negative or oversized widths.
		this.barSpeed.rectTransform.sizeDelta = new Vector2(930f * ((this.save.bisnya[this.index].speedNow() - 4f) / 11f), 89f);
		this.barHandling.rectTransform.sizeDelta = new Vector2(930f * ((10f - this.save.bisnya[this.index].handlingNow() - 2f) / 6f), 89f);
		this.barFuel.rectTransform.sizeDelta = new Vector2(930f * ((20f - this.save.bisnya[this.index].fuelNow() - 4f) / 11f), 89f);
		this.name.text = this.save.bisnya[this.index].Name;
		// Only bus indices 13, 14, 16, 17, 18 and 19 get a special label; every other index clears
		// it.
		switch (this.index)
		{
		case 13:
			this.special.text = "Charge";
			break;
		case 14:
			this.special.text = "Reinforce";
			break;
		case 16:
			this.special.text = "Boost";
			break;
		case 17:
			this.special.text = "Jump";
			break;
		case 18:
			this.special.text = "Bounce";
			break;
		case 19:
			this.special.text = "Blink";
			break;
		default:
			this.special.text = string.Empty;
			break;
		}
		// Level 5 is the cap. Below it, the price is shown and the button loses interactability if
		// coin is short. At 5 or above, the button's image and click handling are disabled and the
		// row shows MAX. This block only ever turns interactable off.
		if (this.save.bisnya[this.index].LvlSpeed < 5f)
		{
			this.hargaSpeed.text = string.Empty + this.harga(this.save.bisnya[this.index].LvlSpeed) + " Coins";
			if (this.coin < this.harga(this.save.bisnya[this.index].LvlSpeed))
			{
				this.btnSpeed.interactable = false;
			}
		}
		else
		{
			this.btnSpeed.GetComponent<Image>().enabled = false;
			this.btnSpeed.GetComponent<Button>().enabled = false;
			this.hargaSpeed.text = "MAX";
		}
		if (this.save.bisnya[this.index].LvlHandling < 5f)
		{
			this.hargahandling.text = string.Empty + this.harga(this.save.bisnya[this.index].LvlHandling) + " Coins";
			if (this.coin < this.harga(this.save.bisnya[this.index].LvlHandling))
			{
				this.btnHandling.interactable = false;
			}
		}
		else
		{
			this.btnHandling.GetComponent<Image>().enabled = false;
			this.btnHandling.GetComponent<Button>().enabled = false;
			this.hargahandling.text = "MAX";
		}
		if (this.save.bisnya[this.index].LvlFuel < 5f)
		{
			this.hargaFuel.text = string.Empty + this.harga(this.save.bisnya[this.index].LvlFuel) + " Coins";
			if (this.coin < this.harga(this.save.bisnya[this.index].LvlFuel))
			{
				this.btnFuel.interactable = false;
			}
		}
		else
		{
			this.btnFuel.GetComponent<Image>().enabled = false;
			this.btnFuel.GetComponent<Button>().enabled = false;
			this.hargaFuel.text = "MAX";
		}
		// Each stat has five pips, and pip i is lit when i + 1 is at most the level. For example,
		// level 3 lights pips 0 to 2 and level 0 lights none.
		for (int i = 0; i < 5; i++)
		{
			Debug.Log("inya = " + i);
			if (i + 1 <= this.save.bisnya[this.index].LvlSpeed)
			{
				this.speedLvl[i].SetActive(true);
			}
			else
			{
				this.speedLvl[i].SetActive(false);
			}
			if (i + 1 <= this.save.bisnya[this.index].LvlHandling)
			{
				this.handlingLvl[i].SetActive(true);
			}
			else
			{
				this.handlingLvl[i].SetActive(false);
			}
			if (i + 1 <= this.save.bisnya[this.index].LvlFuel)
			{
				this.fuelLvl[i].SetActive(true);
			}
			else
			{
				this.fuelLvl[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Only starts the coin500 purchase; the balance is not changed here.
	/// </summary>
	public void iapBtn()
	{
		this.GetComponent<AudioSource>().PlayOneShot(this.a4);
		this.iap.BuyProductID("coin500", 0);
	}

	public void backBtn()
	{
		this.GetComponent<AudioSource>().PlayOneShot(this.a);
		// udahpencet latches after the first press, so repeated taps during the fade start only
		// one scene load, although the sound plays every time.
		if (this.udahpencet == 0)
		{
			Fader.Instance.FadeIn(1f).LoadLevel("Shop").FadeOut(1f);
			this.udahpencet = 1;
		}
	}

	public void garageBtn()
	{
		this.GetComponent<AudioSource>().PlayOneShot(this.a);
		if (this.udahpencet == 0)
		{
			Fader.Instance.FadeIn(1f).LoadLevel("gacha").FadeOut(1f);
			this.udahpencet = 1;
		}
	}

	public void playBtn()
	{
		this.GetComponent<AudioSource>().PlayOneShot(this.a);
		if (this.udahpencet == 0)
		{
			Fader.Instance.FadeIn(1f).LoadLevel("selectgame").FadeOut(1f);
			this.udahpencet = 1;
		}
	}

	private void Update()
	{
		// Polls every frame until IAP reports initialised, then enables the buy-coins button once.
		if (this.cekiap == 0 && this.iap.IsInitialized())
		{
			this.cekiap = 1;
			this.buyCoin.interactable = true;
		}
		// One-time build on the first frame; setting state to 1 also unlocks the three upgrade
		// handlers.
		if (this.state == 0)
		{
			this.state = 1;
			this.index = PlayerPrefs.GetInt("selectBus");
			Debug.Log("indexnya" + this.index);
			this.barSpeed.rectTransform.sizeDelta = new Vector2(930f * ((this.save.bisnya[this.index].speedNow() - 4f) / 11f), 89f);
			this.barHandling.rectTransform.sizeDelta = new Vector2(930f * ((10f - this.save.bisnya[this.index].handlingNow() - 2f) / 6f), 89f);
			this.barFuel.rectTransform.sizeDelta = new Vector2(930f * ((20f - this.save.bisnya[this.index].fuelNow() - 4f) / 11f), 89f);
			this.name.text = this.save.bisnya[this.index].Name;
			switch (this.index)
			{
			case 13:
				this.special.text = "Charge";
				break;
			case 14:
				this.special.text = "Reinforce";
				break;
			case 16:
				this.special.text = "Boost";
				break;
			case 17:
				this.special.text = "Jump";
				break;
			case 18:
				this.special.text = "Bounce";
				break;
			case 19:
				this.special.text = "Blink";
				break;
			default:
				this.special.text = string.Empty;
				break;
			}
			// Loads the prefab named by the bus index from Resources under bus/, parents it to
			// busholder with zeroed local position and rotation, and hides its FX_Smoke child.
			// This happens only here, so reload keeps the same model.
			this.skin = UnityEngine.Object.Instantiate<GameObject>(Resources.Load("bus/" + this.index) as GameObject);
			this.skin.transform.parent = this.busholder.transform;
			this.skin.transform.localPosition = new Vector3(0f, 0f, 0f);
			this.skin.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
			this.skin.name = "bus";
			this.skin.transform.FindChild("FX_Smoke").gameObject.SetActive(false);
			if (this.save.bisnya[this.index].LvlSpeed < 5f)
			{
				this.hargaSpeed.text = string.Empty + this.harga(this.save.bisnya[this.index].LvlSpeed) + " Coins";
				if (this.coin < this.harga(this.save.bisnya[this.index].LvlSpeed))
				{
					this.btnSpeed.interactable = false;
				}
			}
			else
			{
				this.btnSpeed.GetComponent<Image>().enabled = false;
				this.btnSpeed.GetComponent<Button>().enabled = false;
				this.hargaSpeed.text = "MAX";
			}
			if (this.save.bisnya[this.index].LvlHandling < 5f)
			{
				this.hargahandling.text = string.Empty + this.harga(this.save.bisnya[this.index].LvlHandling) + " Coins";
				if (this.coin < this.harga(this.save.bisnya[this.index].LvlHandling))
				{
					this.btnHandling.interactable = false;
				}
			}
			else
			{
				this.btnHandling.GetComponent<Image>().enabled = false;
				this.btnHandling.GetComponent<Button>().enabled = false;
				this.hargahandling.text = "MAX";
			}
			if (this.save.bisnya[this.index].LvlFuel < 5f)
			{
				this.hargaFuel.text = string.Empty + this.harga(this.save.bisnya[this.index].LvlFuel) + " Coins";
				if (this.coin < this.harga(this.save.bisnya[this.index].LvlFuel))
				{
					this.btnFuel.interactable = false;
				}
			}
			else
			{
				this.btnFuel.GetComponent<Image>().enabled = false;
				this.btnFuel.GetComponent<Button>().enabled = false;
				this.hargaFuel.text = "MAX";
			}
			for (int i = 0; i < 5; i++)
			{
				Debug.Log("inya = " + i);
				if (i + 1 <= this.save.bisnya[this.index].LvlSpeed)
				{
					this.speedLvl[i].SetActive(true);
				}
				else
				{
					this.speedLvl[i].SetActive(false);
				}
				if (i + 1 <= this.save.bisnya[this.index].LvlHandling)
				{
					this.handlingLvl[i].SetActive(true);
				}
				else
				{
					this.handlingLvl[i].SetActive(false);
				}
				if (i + 1 <= this.save.bisnya[this.index].LvlFuel)
				{
					this.fuelLvl[i].SetActive(true);
				}
				else
				{
					this.fuelLvl[i].SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// The price is 25 plus 25 times every whole number from 0 up to lvl, which is 25 +
	/// 25·n(n+1)/2. Levels 0 to 4 therefore cost 25, 50, 100, 175 and 275.
	/// </summary>
	private float harga(float lvl)
	{
		float dasar = 25f;
		float total = dasar;
		for (int i = 0; i <= lvl; i++)
		{
			total += dasar * i;
			Debug.Log("level " + i + " = " + total);
		}
		return total;
	}

	/// <summary>
	/// a plays for the navigation buttons, a2 for handling, a3 for fuel, and a4 for speed and the
	/// IAP button.
	/// </summary>
	public AudioClip a;
	public AudioClip a2;
	public AudioClip a3;
	public AudioClip a4;

	/// <summary>
	/// Stays 0 until Update has built the panel, then holds 1.
	/// </summary>
	private int state;

	public savean save;

	public Image barSpeed;

	public Image barHandling;

	public Image barFuel;

	public Text special;

	private int index;

	private GameObject skin;

	public GameObject busholder;

	public Text name;

	public GameObject[] speedLvl;

	public GameObject[] handlingLvl;

	public GameObject[] fuelLvl;

	public Text hargaSpeed;

	public Text hargahandling;

	public Text hargaFuel;

	/// <summary>
	/// Working copy of the teloletCoin balance; every change is written back to PlayerPrefs
	/// immediately.
	/// </summary>
	private int coin;

	public coinControl coinUI;

	public Button btnSpeed;

	public Button btnHandling;

	public Button btnFuel;

	public IAP iap;

	/// <summary>
	/// Latch so the IAP-ready check enables buyCoin only once.
	/// </summary>
	private int cekiap;

	public Button buyCoin;

	private int udahpencet;
}
