using UnityEngine;

/// <summary>
/// The store that outlives a save: album images, the tutorial, the lamp and the ending boxes. A new game
/// clears the save, not this.
/// </summary>
public class csPlayerSecure
{
	private static csPlayerSecure mInstance;

	public static csPlayerSecure GetInstance()
	{
		if (mInstance == null)
			mInstance = new csPlayerSecure();
		return mInstance;
	}

	public string GetString(string _key)
	{
		return PlayerPrefs.GetString("SECURE_" + _key);
	}

	public void SetString(string _key, string _value)
	{
		PlayerPrefs.SetString("SECURE_" + _key, _value);
		PlayerPrefs.Save();
	}
}
