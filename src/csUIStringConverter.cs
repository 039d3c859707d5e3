/// <summary>UI text such as speaker names. Its table is not part of this project, so a key shows as itself.</summary>
public static class csUIStringConverter
{
	public static string StringKeyMessage(string _key)
	{
		return _key;
	}
}
