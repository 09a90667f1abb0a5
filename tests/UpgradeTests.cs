using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-ins' state is static, so every test stays in this one class.
public class UpgradeTests
{
	static upgradeScript Open(int coins, Action<bis> saved = null)
	{
		// Writing the whole file wipes any prefs left by an earlier test.
		File.WriteAllText(Application.persistentDataPath + "/PlayerPrefs.txt", $"teloletCoin={coins}\nselectBus=13\n");
		File.Delete(Application.persistentDataPath + "/bisnya.json");
		var s = Program.Build();
		// The change comes after savean's Awake but before the first frame, so the first frame
		// uses the edited levels.
		saved?.Invoke(s.save.bisnya[13]);
		Assert.False(s.buyCoin.interactable);
		PlayerLoop.Frame();
		return s;
	}

	[Fact]
	public void OpenShowsTheChosenBus()
	{
		var s = Open(100);
		Assert.StartsWith("coins 100, Bus 13, special Charge\nspeed: bar 507.3, 0 pips, 25 Coins\nhandling: bar 387.5, 0 pips, 25 Coins\nfuel: bar 507.3, 0 pips, 25 Coins\ncan tap: speed handling fuel buycoin back garage play", Program.Show(s));
		var bus = s.busholder.transform.FindChild("bus");
		Assert.Equal(new Vector3(0f, 0f, 0f), bus.localPosition);
		Assert.False(bus.FindChild("FX_Smoke").gameObject.activeSelf);
		s = Open(100, b => (b.LvlHandling, b.LvlFuel) = (2f, 4f));
		Assert.Contains("handling: bar 542.5, 2 pips, 100 Coins\nfuel: bar 845.5, 4 pips, 275 Coins", Program.Show(s));
	}

	[Fact]
	public void UpgradesPayAndAreSaved()
	{
		var s = Open(400, b => b.LvlFuel = 4f);
		foreach (var name in new[] { "speed", "fuel", "speed" })
		{
			Program.buttons[name].Click();
		}
		const string shown = "coins 50, Bus 13, special Charge\nspeed: bar 676.4, 2 pips, 100 Coins\nhandling: bar 387.5, 0 pips, 25 Coins\nfuel: bar 930, 5 pips, MAX\ncan tap: handling buycoin back garage play";
		Assert.StartsWith(shown, Program.Show(s));
		// The three upgrades cost 25 + 275 + 50 = 350, so 400 coins leave 50.
		Assert.Equal(50, PlayerPrefs.GetInt("teloletCoin"));
		// Prefs are not rewritten and the bus file is not deleted, so the same text proves the
		// levels and coins were saved.
		s = Program.Build();
		PlayerLoop.Frame();
		Assert.StartsWith(shown, Program.Show(s));
	}

	[Fact]
	public void BuyCoinsOnlyWhenPaid()
	{
		var s = Open(100);
		Program.buttons["buycoin"].Click();
		Assert.Equal("100", s.coinUI.coinText.text);
		UnityPurchasing.pays = true;
		Program.buttons["buycoin"].Click();
		// pays is static, so it is reset to keep the other tests' purchases declined.
		UnityPurchasing.pays = false;
		Assert.Equal("600", s.coinUI.coinText.text);
		Assert.Equal(600, PlayerPrefs.GetInt("teloletCoin"));
	}

	[Theory]
	[InlineData("back", "Shop")]
	[InlineData("garage", "gacha")]
	[InlineData("play", "selectgame")]
	public void LeavingLoadsTheSceneOnceAfterTheFadeIn(string button, string scene)
	{
		Open(100);
		SceneManager.loaded.Clear();
		Program.buttons[button].Click();
		// Five frames are only half of the one-second fade in, so the second tap arrives while the
		// first leave is still running.
		for (int i = 0; i < 5; i++)
		{
			PlayerLoop.Frame();
		}
		Program.buttons[button].Click();
		Assert.Empty(SceneManager.loaded);
		Program.Frames();
		Assert.Equal(new[] { scene }, SceneManager.loaded);
	}
}
