using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the start program's host on typed commands and keeps what the screen showed.</summary>
public class Play : IDisposable
{
	public Host mHost;
	public StringWriter mScreen = new StringWriter();
	public string mSave = Path.GetTempFileName();

	public Play(string _hero, params string[] _commands)
	{
		File.Delete(mSave);
		Start(_hero, _commands);
	}

	/// <summary>Starts the program again on the same save, as a new run would.</summary>
	public Play Start(string _hero, params string[] _commands)
	{
		mHost = new Host(mScreen);
		mHost.Start(_hero, mSave);
		Run(_commands);
		return this;
	}

	/// <summary>A new game of _hero saved in _room at tile (5, 5) facing down, with _flags set ("KEY" for "Y",
	/// "KEY=V", or "sec:KEY=V" in the store that outlives a save; spaces or commas between them) and one of each
	/// of _items, then started again from that save. The screen then holds what the room shows.</summary>
	public static Play Saved(string _hero, string _room, string _flags = "", params string[] _items)
	{
		Play play = new Play(_hero);
		play.Info.ClearData();
		play.Info.SetStringData("SAVE_CHAR_TYPE", _hero);
		play.Info.SetStringData("SAVE_MAP_INDEX", _room);
		play.Info.SetStringData("SAVE_TILE_INDEX", "5_5");
		play.Info.SetStringData("SAVE_DIRECTION", "DOWN");
		play.Info.SetStringData("CURRENT_ENDING_STATE_LEVEL", "PlayGame");
		foreach (string flag in _flags.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
		{
			string[] pair = (flag + "=Y").Split('=');
			if (pair[0].StartsWith("sec:"))
				csPlayerSecure.GetInstance().SetString(pair[0].Substring(4), pair[1]);
			else
				play.Info.SetStringData(pair[0], pair[1]);
		}
		foreach (string item in _items)
			foreach (string one in item.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
				play.Info.AddItemCount(one, "1");
		play.Info.SaveData();
		play.mScreen.GetStringBuilder().Clear();
		return play.Start("Continue");
	}

	public string Run(params string[] _commands)
	{
		int from = mScreen.ToString().Length;
		foreach (string line in _commands)
			mHost.Execute(line);
		return mScreen.ToString().Substring(from);
	}

	public string Screen
	{
		get { return mScreen.ToString(); }
	}

	public csGameInfoController Info
	{
		get { return mHost.mPlay.gameObject.GetComponent<csGameInfoController>(); }
	}

	public void Dispose()
	{
		File.Delete(mSave);
	}
}
