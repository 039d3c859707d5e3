// Stand-ins for third-party code that can't be had: NGUI's UILabel, Audio Toolkit's AudioController, and the
// namespaces P31RestKit, MiniJSON and Prime31, which the game only imports (nothing in them is used).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace P31RestKit
{
	// A namespace with no type is not seen from another assembly; nothing here is used.
	internal class Marker
	{
	}
}

namespace MiniJSON
{
	// A namespace with no type is not seen from another assembly; nothing here is used.
	internal class Marker
	{
	}
}

namespace Prime31
{
	// A namespace with no type is not seen from another assembly; nothing here is used.
	internal class Marker
	{
	}
}

/// <summary>NGUI's text widget: its text goes to the screen as a line.</summary>
public class UILabel : MonoBehaviour
{
	string mText = "";

	public string text
	{
		get { return mText; }
		set
		{
			mText = value;
			if (!string.IsNullOrEmpty(value))
				Engine.Show(gameObject.name + ": " + value);
		}
	}
}

/// <summary>Audio Toolkit's entry point. There are no clips: each sound prints a line and counts as playing
/// for one second of game time unless stopped; music plays until stopped or replaced.</summary>
public static class AudioController
{
	const float ClipSeconds = 1f;
	static Dictionary<string, float> sPlaying = new Dictionary<string, float>();
	static string sMusic;

	internal static void Reset()
	{
		sPlaying.Clear();
		sMusic = null;
	}

	public static void Play(string audioID)
	{
		sPlaying[audioID] = Engine.Now + ClipSeconds;
		Engine.Show("sound " + audioID);
	}

	public static bool IsPlaying(string audioID)
	{
		return sPlaying.TryGetValue(audioID, out float end) && end > Engine.Now;
	}

	public static void Stop(string audioID)
	{
		if (sPlaying.Remove(audioID))
			Engine.Show("sound " + audioID + " stopped");
	}

	public static void PlayMusic(string audioID)
	{
		sMusic = audioID;
		Engine.Show("music " + audioID);
	}

	public static bool IsMusicPlaying(string audioID)
	{
		return sMusic == audioID;
	}

	public static void StopMusic()
	{
		if (sMusic != null)
			Engine.Show("music stopped");
		sMusic = null;
	}
}
