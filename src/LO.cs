/// <summary>
/// The game's text. Its tables are not part of this project, so every key shows as itself.
/// </summary>
public static class LO
{
	public static string String(string _key)
	{
		return _key;
	}

	public static string SysString(string _key)
	{
		return _key;
	}
}
