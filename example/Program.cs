// Plays the engine's part for the upgrade screen: builds the scene's objects and joins them as the
// scene file would, then taps the button named on each line of standard input and prints the screen.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Maps each name read from input to its button. Tombol fills this map.
	/// </summary>
	public static readonly Dictionary<string, Button> buttons = new();

	/// <summary>
	/// Input ends at end of stream. A name that is not in the map clicks nothing, but the frames
	/// still run and the screen is still printed.
	/// </summary>
	public static void Main()
	{
		var screen = Build();
		// The first frame runs each behaviour's Start, so the first screen shows the state after
		// Start.
		Frames();
		Console.WriteLine(Show(screen));
		for (string line; (line = Console.ReadLine()) != null;)
		{
			buttons.GetValueOrDefault(line.Trim())?.Click();
			Frames();
			Console.WriteLine(Show(screen));
		}
	}

	public static upgradeScript Build()
	{
		// This drops the earlier behaviours that were not kept, so a second Build does not leave
		// the old screen's scripts in the frames or in FindObjectOfType.
		PlayerLoop.NewScene();
		var go = new GameObject("upgrade");
		go.AddComponent<AudioSource>();
		var s = go.AddComponent<upgradeScript>();
		s.a = s.a2 = s.a3 = s.a4 = new AudioClip();
		// AddComponent runs Awake at once, so savean has loaded bisnya before Build returns.
		s.save = go.AddComponent<savean>();
		s.coinUI = go.AddComponent<coinControl>();
		s.coinUI.coinText = Add<Text>();
		s.iap = go.AddComponent<IAP>();
		(s.barSpeed, s.barHandling, s.barFuel) = (Add<Image>(), Add<Image>(), Add<Image>());
		(s.name, s.special, s.hargaSpeed, s.hargahandling, s.hargaFuel) = (Add<Text>(), Add<Text>(), Add<Text>(), Add<Text>(), Add<Text>());
		s.busholder = new GameObject("busholder");
		(s.speedLvl, s.handlingLvl, s.fuelLvl) = (Pips(), Pips(), Pips());
		s.btnSpeed = Tombol("speed", s.speedBt);
		s.btnHandling = Tombol("handling", s.handlingBt);
		s.btnFuel = Tombol("fuel", s.fuelBt);
		s.buyCoin = Tombol("buycoin", s.iapBtn);
		// The button starts untappable, so a click before any frame does nothing.
		s.buyCoin.interactable = false;
		Tombol("back", s.backBtn);
		Tombol("garage", s.garageBtn);
		Tombol("play", s.playBtn);
		return s;
	}

	// Enough frames for a fade in and out of a second each.
	public static void Frames()
	{
		// At 0.1 seconds per frame, a one-second fade takes about ten frames. Fade in, the load
		// and fade out take about 21 frames, so 30 frames cover them.
		for (int i = 0; i < 30; i++) PlayerLoop.Frame();
	}

	public static string Show(upgradeScript s)
	{
		string stat(string n, Image bar, GameObject[] pips, Text price) => $"{n}: bar {bar.rectTransform.sizeDelta.x:0.#}, {pips.Count(p => p.activeSelf)} pips, {price.text}";
		return string.Join("\n",
			$"coins {s.coinUI.coinText.text}, {s.name.text}, special {s.special.text}",
			stat("speed", s.barSpeed, s.speedLvl, s.hargaSpeed),
			stat("handling", s.barHandling, s.handlingLvl, s.hargahandling),
			stat("fuel", s.barFuel, s.fuelLvl, s.hargaFuel),
			"can tap: " + string.Join(" ", buttons.Where(b => b.Value.enabled && b.Value.interactable).Select(b => b.Key)),
			"scenes loaded: " + string.Join(" ", SceneManager.loaded));
	}

	static T Add<T>() where T : Component, new() => new GameObject(typeof(T).Name).AddComponent<T>();

	/// <summary>
	/// Five pips per stat, each created active.
	/// </summary>
	static GameObject[] Pips() => Enumerable.Range(0, 5).Select(i => new GameObject("pip")).ToArray();

	/// <summary>
	/// Registering a name again replaces the earlier entry, so after a second Build every name
	/// reaches the newest screen's button.
	/// </summary>
	static Button Tombol(string name, Action onClick)
	{
		var b = Add<Image>().gameObject.AddComponent<Button>();
		b.onClick = onClick;
		buttons[name] = b;
		return b;
	}
}
