/*
 * Keeps one lazily created instance that adds to a count stored as a string in PlayerPrefs under
 * the key, saves at once and shows the new total.
 */
using UnityEngine;

/// <summary>The in-game currency counts, kept apart from the save.</summary>
public class csCashItemInfoManager
{
	private static csCashItemInfoManager mInstance;

	public static csCashItemInfoManager GetInstance()
	{
		if (mInstance == null)
			mInstance = new csCashItemInfoManager();
		return mInstance;
	}

	public void AddItemCount(string _key, string _count)
	{
		// A missing key counts from "0"; a stored value or _count that is not an integer makes
		// int.Parse throw.
		int count = int.Parse(PlayerPrefs.GetString(_key, "0")) + int.Parse(_count);
		PlayerPrefs.SetString(_key, count.ToString());
		PlayerPrefs.Save();
		Engine.Show(_key + ": " + count);
	}
}
