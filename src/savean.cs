using System;
using System.IO;
using UnityEngine;

public class savean : MonoBehaviour
{
	// Reads the saved buses, or the starting list from Resources when nothing is saved yet.
	private void Awake()
	{
		string json = File.Exists(this.path()) ? File.ReadAllText(this.path()) : (Resources.Load("bisnya") as TextAsset).text;
		JsonUtility.FromJsonOverwrite(json, this);
	}

	public void saveJson()
	{
		File.WriteAllText(this.path(), JsonUtility.ToJson(this));
	}

	private string path()
	{
		return Application.persistentDataPath + "/bisnya.json";
	}

	public bis[] bisnya;
}
