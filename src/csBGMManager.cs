/// <summary>Music and effects through AudioController. A sound that is already playing is skipped.</summary>
public static class csBGMManager
{
	public static void PlayBGM(string _name)
	{
		if (AudioController.IsMusicPlaying(_name))
			return;
		AudioController.PlayMusic(_name);
	}

	public static void PlayEffect(string _name)
	{
		if (AudioController.IsPlaying(_name))
			return;
		AudioController.Play(_name);
	}

	public static void StopEffect(string _name)
	{
		AudioController.Stop(_name);
	}

	public static void CompusionStopBGM()
	{
		AudioController.StopMusic();
	}
}
