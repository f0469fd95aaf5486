/*
 * Keeps each level's best results in PlayerPrefs, under keys made of the level name plus a suffix.
 * GetForLevel returns null unless the "_beaten" key exists. SetForLevel merges a new run into the
 * stored one: it keeps the lowest time and the highest orb count and score, and it never clears
 * the music award. Trophy properties compare the stored values against the thresholds.
 */
using UnityEngine;

public class PersistantData {
	
	public string levelName;
	
	// music
	public bool gotMusic;

	// time
	public float time;
	public float silverTime;
	public float goldTime;
	
	// orbs
	public int orbs;
	public int totalOrbs;
	
	// score
	public int score;
	
	public PersistantData(string levelName,
						  bool gotMusic,
						  float time, float silverTime, float goldTime,
						  int orbs, int totalOrbs,
						  int score) {
		this.levelName = levelName;
		this.gotMusic = gotMusic;
		this.time = time;
		this.silverTime = silverTime;
		this.goldTime = goldTime;
		this.orbs = orbs;
		this.totalOrbs = totalOrbs;
		this.score = score;
	}
	
	public enum Trophy {
		Gold,
		Silver,
		None,		
	}
	
	// helper text
	static string _beaten = "_beaten";
	static string _gotMusic = "_gotMusic";
	static string _time = "_time";
	static string _silverTime = "_silverTime";
	static string _goldTime = "_goldTime";
	static string _orbs = "_orbs";
	static string _totalOrbs = "_totalOrbs";
	static string _score = "_score";
	
	public Trophy timeTrophy {
		get {
			// There is a one-second grace. With goldTime 30, a time of 31 is Gold, and 31.5 is
			// Silver if silverTime is at least 30.5.
			if (time <= goldTime + 1.0f) return Trophy.Gold;
			else if (time <= silverTime + 1.0f) return Trophy.Silver;
			else return Trophy.None;
		}
	}
	
	public Trophy orbTrophy {
		get {
			// Gold requires every orb; the 80% rule for Silver is decided by
			// OrbManager.Is80Percent.
			if (orbs == totalOrbs) return Trophy.Gold;
			else if(OrbManager.Is80Percent(orbs, totalOrbs)) return Trophy.Silver;
			else return Trophy.None;
		}
	}
	
	public bool allTrophies {
		get {
			return orbTrophy == Trophy.Gold && timeTrophy == Trophy.Gold && gotMusic;
		}
	}
	
	public override string ToString () {
		return "(music:" + ((!gotMusic)?"no":"yes") + " time:" + time + "(" + timeTrophy + ") orbs:" 
			+ orbs + "(" + orbTrophy + ") score:" + score + ")";
	}
	
	public static PersistantData GetForLevel(string name) {
		name = StripName(name);
		
		// The "_beaten" key marks that a record exists. SetJustMusicForLevel never writes it, so a
		// music award on its own does not count as a record.
		if(!PlayerPrefs.HasKey(name + _beaten)) return null;
		
		return new PersistantData(name,
								  PlayerPrefs.GetInt(name + _gotMusic) == 1,
								  PlayerPrefs.GetFloat(name + _time),
								  PlayerPrefs.GetFloat(name + _silverTime),
								  PlayerPrefs.GetFloat(name + _goldTime),
								  PlayerPrefs.GetInt(name + _orbs),
								  PlayerPrefs.GetInt(name + _totalOrbs),
								  PlayerPrefs.GetInt(name + _score));
	}
	
	public static void SetForLevel(string name, bool gotMusic, float time, float silverTime, float goldTime, int orbs, int totalOrbs, int score) {
		PersistantData pd = GetForLevel(name);
		
		// With no prior record pd holds the new values, so the Min and Max calls below just store
		// them; a music award stored on its own before the first record is kept.
		if(pd == null) pd = new PersistantData(name = StripName(name),
											   gotMusic || MusicForLevel(name), time, silverTime, goldTime,
											   orbs, totalOrbs,
											   score);
		
		PlayerPrefs.SetInt(name + _beaten, 1);
		
		// Stores 1 if either the new run or the earlier record has the music, so the award is
		// never cleared.
		PlayerPrefs.SetInt(name + _gotMusic, (!gotMusic && !pd.gotMusic ? 0 : 1));
		
		// The best time is the lowest. For example, a stored 42.0 and a new 45.5 keep 42.0. The
		// silver and gold thresholds and totalOrbs are simply overwritten with the latest values.
		PlayerPrefs.SetFloat(name + _time, Mathf.Min(time, pd.time));
		PlayerPrefs.SetFloat(name + _silverTime, silverTime);
		PlayerPrefs.SetFloat(name + _goldTime, goldTime);
		
		PlayerPrefs.SetInt(name + _orbs, System.Math.Max(orbs, pd.orbs));
		PlayerPrefs.SetInt(name + _totalOrbs, totalOrbs);
		
		PlayerPrefs.SetInt(name + _score, System.Math.Max(score, pd.score));
	}
	
	/// <summary>
	/// Returns the name unchanged, but every key that is built goes through it.
	/// </summary>
	private static string StripName(string name) {
		return name;
	}
	
	// only does music!  others are left alone
	public static void SetJustMusicForLevel (string name, bool gotMusic) {
		name = StripName(name);
		PersistantData pd = GetForLevel(name);
		
		// never loose the music award!!
		PlayerPrefs.SetInt(name + _gotMusic, ((pd == null ? !(gotMusic || MusicForLevel(name)) : !(gotMusic || pd.gotMusic))?0:1));
	}
	
	public static bool MusicForLevel(string name) {
		name = StripName(name);
		// A missing key reads as 0, so a level with no stored entry reports false.
		return PlayerPrefs.GetInt(name + _gotMusic) == 1;
	}
}
