using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of everything that takes a callback. Popups, walks, the camera and the tiles call Listener with the
/// tag the caller gave them; _info carries "ITEM" for an item use and "RESULT" for an action popup's pick.
/// </summary>
public class csEventReceiver : MonoBehaviour
{
	public virtual void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
	}
}
