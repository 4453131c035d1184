/*
 * Holds the single player profile in a static Game and moves it to and from a binary file in the
 * persistent data path. Save stamps the profile with a checksum from encriptHash before
 * serializing it. Load deserializes through SaveGameBinder, resets progress when checkHash fails,
 * and gives a profile with no save file 500 coins. Awake calls Load only while the level still
 * holds the constructor's value of -1.
 */
using UnityEngine;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;

[Serializable()]
public class Game {
    public Character user;

    public Game() {
        user = new Character();
    }
}

[Serializable()]
public class Character {
	public string name;
	public int levelUnloked;
	public int coins;
	public int optionsConfiguration;
	public int continueItems;
	public int optionsDifficulty;
    public List<int> availableGuns;
    public List<KeyValuePair<int,int>> availableItems;
    public List<KeyValuePair<string, KeyValuePair<int, int>>> highScores;
	public int h; //hash =((levelUnloked*10)+(coins+15)*270)+(availableItems.Capacity*999)-(availableGuns.Capacity*5)

    /// <summary>
    /// levelUnloked starts at -1, the value Persistence.Awake checks before loading.
    /// </summary>
    public Character() {
		name = string.Empty;
		levelUnloked = -1;
		coins = 0;
		optionsConfiguration = 0;
		optionsDifficulty = 0;
        availableGuns = new List<int>();
        availableItems = new List<KeyValuePair<int, int>>();
        highScores = new List<KeyValuePair<string, KeyValuePair<int, int>>>();
		continueItems = 0;
		h = 0;
    }
}

/// <summary>
/// Limits deserialization to the profile classes and the lists, pairs and arrays they hold. Any
/// other type name, or one that does not resolve, aborts Load with a SerializationException.
/// </summary>
sealed class SaveGameBinder : SerializationBinder {
	private static readonly HashSet<Type> allowedTypes = new HashSet<Type> {
		typeof(Game),
		typeof(Character),
		typeof(List<int>),
		typeof(int[]),
		typeof(List<KeyValuePair<int, int>>),
		typeof(KeyValuePair<int, int>),
		typeof(KeyValuePair<int, int>[]),
		typeof(List<KeyValuePair<string, KeyValuePair<int, int>>>),
		typeof(KeyValuePair<string, KeyValuePair<int, int>>),
		typeof(KeyValuePair<string, KeyValuePair<int, int>>[]),
	};

	public override Type BindToType(string assemblyName, string typeName) {
		Type type = Type.GetType(typeName + ", " + assemblyName);
		if (type == null || !allowedTypes.Contains(type)) {
			throw new SerializationException("Unexpected type in saved game: " + typeName);
		}
		return type;
	}
}

public class Persistence : MonoBehaviour {

	public static Persistence instance;

	public static Game currentProfiles = new Game();

	public static void Save() {

		// The checksum is stored before serializing, so the file carries a value matching its own
		// fields.
		encriptHash ();
		BinaryFormatter bf = new BinaryFormatter();
		FileStream file;
		if (File.Exists(Application.persistentDataPath +"/savedGames.gd")) {
			file = File.Open(Application.persistentDataPath + "/savedGames.gd", FileMode.Open);
		}
		else {
			file = File.Create(Application.persistentDataPath + "/savedGames.gd"); 
		}
		try { bf.Serialize(file, currentProfiles); } finally { file.Close(); }
	}

		private static void encriptHash() {
			// Uses list Capacity, not Count. Example: level 3, 100 coins and both capacities at 4
			// give 30 + 115*270 + 4*999 - 4*5 = 35056.
			currentProfiles.user.h = ((currentProfiles.user.levelUnloked*10)+(currentProfiles.user.coins+15)*270)+(currentProfiles.user.availableItems.Capacity*999)-
				(currentProfiles.user.availableGuns.Capacity*5);
		}

		private static bool checkHash() {
			int hash = ((currentProfiles.user.levelUnloked*10)+(currentProfiles.user.coins+15)*270)+(currentProfiles.user.availableItems.Capacity*999)-
				(currentProfiles.user.availableGuns.Capacity*5);
			return hash == currentProfiles.user.h;
		}


	public static void Load() {
		if (File.Exists(Application.persistentDataPath+"/savedGames.gd")) {
			BinaryFormatter bf = new BinaryFormatter();
			bf.Binder = new SaveGameBinder();
			FileStream file = File.Open(Application.persistentDataPath + "/savedGames.gd", FileMode.Open);
			try { currentProfiles = (Game) bf.Deserialize(file); } finally { file.Close(); }
			// A mismatch wipes the name, progress, items, coins and scores, but keeps the option
			// fields; the check below then grants the laser gun again.
			if (!checkHash()) {
				currentProfiles.user.name = string.Empty;
				currentProfiles.user.levelUnloked = 1;
				currentProfiles.user.availableGuns.Clear();
				currentProfiles.user.availableItems.Clear();
				currentProfiles.user.continueItems = 0;
				currentProfiles.user.coins = 0;
				currentProfiles.user.highScores.Clear();
			} 
		} else {
			// With no save file, the profile starts at level 1 with 500 coins.
			currentProfiles.user.name = string.Empty;
			currentProfiles.user.levelUnloked = 1;
			currentProfiles.user.coins = 500;
		}
        // Runs after both branches, so every loaded or new profile owns at least the laser gun.
        if (currentProfiles.user.availableGuns.Count == 0) {
            currentProfiles.user.availableGuns.Add((int)GUNTYPE.LASER_GUN);
        }
	}

	// Use this for initialization
	public void Awake () {
		// currentProfiles is static and survives scene loads, so once Load has set a real level,
		// later Awake calls skip reloading.
		if (currentProfiles.user.levelUnloked == -1) {
			Load ();
		}
	}
}
