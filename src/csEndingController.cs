using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Takes the story states the game sends it, keeps them as CURRENT_ENDING_STATE_LEVEL and moves to the room
/// whose scripts play that state.
/// </summary>
public class csEndingController : csEventReceiver
{
	private static Dictionary<string, string> mStateMaps = new Dictionary<string, string>
	{
		{ "PROLOGUE_DEMIAN", "5_3" },
		{ "ANIMATION_1", "5_3" },
		{ "Demian_Ending_5", "7_1" },
		{ "Priscilla_Ending_1", "5_3" },
		{ "PROLOGUE_PRISCILLA", "7_1" },
		{ "PROLOGUE_SUE", "7_1" },
	};

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		base.Listener(_tag, _info);

		csPlayGameController playController = gameObject.GetComponent<csPlayGameController>();
		gameObject.GetComponent<csGameInfoController>().SetStringData("CURRENT_ENDING_STATE_LEVEL", _tag);
		playController.MoveMap(mStateMaps[_tag], new Vector2(5f, 5f), "DOWN");
	}
}
