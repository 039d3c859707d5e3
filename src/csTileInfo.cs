using UnityEngine;

/// <summary>A tile of the room's grid: whether the hero may step on it, and whether it holds an event.</summary>
public class csTileInfo : MonoBehaviour
{
	public bool mEnableMove = true;
	public bool mHaveEvent;
}
