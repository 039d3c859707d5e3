using System.Collections.Generic;

/// <summary>One page of a story popup: an atlas image and its lines.</summary>
public class StoryData
{
	public string mImageFileName = string.Empty;
	public string mAtlasFileName = string.Empty;
	public List<string> mMessageContainer = new List<string>();
}
