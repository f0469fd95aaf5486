using UnityEngine;

/// <summary>
/// A script of which the scene holds one: its Awake makes it reachable as T.i.
/// </summary>
public class SingletonScript<T> : MonoBehaviour where T : SingletonScript<T> {
	public static T i;

	void Awake () {
		i = (T)this;
	}
}
