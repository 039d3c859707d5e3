/*
 * Chooses the background music on start by character; any other character type plays nothing.
 */
using UnityEngine;

public class csTileMap_2_11_Controller : csEventTileMapBase
{
	public override void CustomStart ()
	{
		if(mCharType == "Demian")
		{
			csBGMManager.PlayBGM("BGM_floor2_vanturus_horror_game_menu");
		}
		else if(mCharType == "Priscilla")
		{
			csBGMManager.PlayBGM("BGM_floor_2");
		}
	}
}
