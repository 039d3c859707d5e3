using UnityEngine;

/// <summary>Makes a new instance of a prefab named by a string.</summary>
public class csGameObjectManager
{
	private static csGameObjectManager mInstance;

	public static csGameObjectManager GetInstance()
	{
		if (mInstance == null)
			mInstance = new csGameObjectManager();
		return mInstance;
	}

	public GameObject GetGameObjectFromPrefabString(string _name)
	{
		return Object.Instantiate((GameObject)Resources.Load(_name));
	}
}
