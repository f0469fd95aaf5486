/// <summary>
/// The rules for a level's orbs.
/// </summary>
public static class OrbManager {
	public static bool Is80Percent (int orbs, int totalOrbs) {
		return orbs * 5 >= totalOrbs * 4;
	}
}
