using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The save: string flags ("Y" = set, an absent key reads as empty) and item counts. Both live in memory
/// and go to PlayerPrefs when the play controller saves.
/// </summary>
public class csGameInfoController : MonoBehaviour
{
	private Dictionary<string, string> mStringData = new Dictionary<string, string>();
	private Dictionary<string, int> mItemData = new Dictionary<string, int>();

	public string GetStringData(string _key)
	{
		string value;
		return mStringData.TryGetValue(_key, out value) ? value : string.Empty;
	}

	public void SetStringData(string _key, string _value)
	{
		mStringData[_key] = _value;
	}

	public void AddItemCount(string _item, string _count)
	{
		mItemData[_item] = GetItemCount(_item) + int.Parse(_count);
		Engine.Show("ItemBar: +" + _item);
	}

	/// <summary>Takes _count away; at 0 the item is gone from the inventory, so callers need not check.</summary>
	public void SubItemCount(string _item, string _count)
	{
		int left = GetItemCount(_item) - int.Parse(_count);
		if (left > 0)
			mItemData[_item] = left;
		else
			mItemData.Remove(_item);
		Engine.Show("ItemBar: -" + _item);
	}

	public int GetItemCount(string _item)
	{
		int count;
		return mItemData.TryGetValue(_item, out count) ? count : 0;
	}

	public List<string> GetItemList()
	{
		return new List<string>(mItemData.Keys);
	}

	public void ClearData()
	{
		mStringData.Clear();
		mItemData.Clear();
	}

	/// <summary>Reads the save; false when there is none.</summary>
	public bool LoadData()
	{
		string flags = PlayerPrefs.GetString("SAVE_STRING_DATA");
		if (flags == string.Empty)
			return false;
		ClearData();
		foreach (string line in flags.Split('\n'))
		{
			int cut = line.IndexOf('=');
			mStringData[line.Substring(0, cut)] = line.Substring(cut + 1);
		}
		foreach (string line in PlayerPrefs.GetString("SAVE_ITEM_DATA").Split('\n'))
		{
			int cut = line.IndexOf('=');
			if (cut > 0)
				mItemData[line.Substring(0, cut)] = int.Parse(line.Substring(cut + 1));
		}
		return true;
	}

	public void SaveData()
	{
		List<string> flags = new List<string>();
		foreach (KeyValuePair<string, string> pair in mStringData)
			flags.Add(pair.Key + "=" + pair.Value);
		List<string> items = new List<string>();
		foreach (KeyValuePair<string, int> pair in mItemData)
			items.Add(pair.Key + "=" + pair.Value);
		PlayerPrefs.SetString("SAVE_STRING_DATA", string.Join("\n", flags));
		PlayerPrefs.SetString("SAVE_ITEM_DATA", string.Join("\n", items));
		PlayerPrefs.Save();
	}
}
