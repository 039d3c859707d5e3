/// <summary>One line of a portrait dialogue: the text and the portrait sprite.</summary>
public class ConversationData
{
	public string mText;
	public string mSpriteName;

	public static ConversationData CreateData(string _text, string _spriteName)
	{
		ConversationData data = new ConversationData();
		data.mText = _text;
		data.mSpriteName = _spriteName;
		return data;
	}
}
