using UnityEngine;

/// <summary>A tile that shows a line when the hero examines it; mMessage is a text key.</summary>
public class csEventInfoMessage : MonoBehaviour
{
	public string mMessage = string.Empty;
}
