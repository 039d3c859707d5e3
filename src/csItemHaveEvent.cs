using UnityEngine;

/// <summary>
/// What a tile does when the hero acts on it: "EVENT" hands the action to the tile's script; "DOOR" leads to
/// another room unless mEventState is "LOCK", when it shows the line mEventCurrentInfo names.
/// </summary>
public class csItemHaveEvent : MonoBehaviour
{
	public string mEventType = string.Empty;
	public string mEventState = string.Empty;
	public string mEventCurrentInfo = string.Empty;
}
