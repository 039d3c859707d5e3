using System;
using System.IO;
using UnityEngine;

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
		if (System.Environment.GetEnvironmentVariable("PLAY_DUMP") != null)
			File.WriteAllText("/tmp/dump-" + System.Guid.NewGuid() + ".txt", Screen);
		File.Delete(mSave);
	}
}
