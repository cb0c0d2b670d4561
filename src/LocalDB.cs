using UnityEngine;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// 本地数据: gold, the selected car, the sound switch and the scores, highest first, kept in one
/// plain file.
/// </summary>
public static class LocalDB {
	
	public static int gold;
	public static int selectCar;
	public static bool soundOff;
	public static List<KeyValuePair<string, int>> scores = new List<KeyValuePair<string, int>>();
	
	static string path {
		get {
			return Path.Combine(Application.persistentDataPath, "localdb.txt");
		}
	}
	
	/// <summary>
	/// Loads the file, or the defaults when there is none.
	/// </summary>
	public static void Init() {
		gold = 0;
		selectCar = 0;
		soundOff = false;
		scores.Clear();
		if (!File.Exists(path)) {
			return;
		}
		string[] lines = File.ReadAllLines(path);
		gold = int.Parse(lines[0]);
		selectCar = int.Parse(lines[1]);
		soundOff = bool.Parse(lines[2]);
		for (int i = 3; i < lines.Length; i++) {
			string[] parts = lines[i].Split(new char[] { '\t' }, 2);
			scores.Add(new KeyValuePair<string, int>(parts[1], int.Parse(parts[0])));
		}
	}
	
	public static void save() {
		List<string> lines = new List<string> { gold.ToString(), selectCar.ToString(), soundOff.ToString() };
		foreach (KeyValuePair<string, int> score in scores) {
			lines.Add(score.Value + "\t" + score.Key);
		}
		File.WriteAllLines(path, lines);
	}
	
	/// <summary>
	/// Adds the score after those that are not lower, and saves.
	/// </summary>
	public static void addScore(string name, int score) {
		int i = scores.FindIndex(s => s.Value < score);
		scores.Insert(i < 0 ? scores.Count : i, new KeyValuePair<string, int>(name, score));
		save();
	}
}
