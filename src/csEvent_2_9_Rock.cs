/*
 * Plays the fall sound and shakes the screen. When mIsFuction is set, it also kills the player if
 * the player's truncated x index equals any of the first three entries of mDieIndex.
 */
using UnityEngine;
using System.Collections.Generic;

public class csEvent_2_9_Rock : csEventTileMapBase
{
	public bool mIsFuction;
	public List<int> mDieIndex = new List<int>(); 
	
	//==================================================================================
	public csEvent_2_9_Rock()
	{}
	//==================================================================================
	public void CharDie()
	{
		csBGMManager.PlayEffect("sound_4_83_hammer_get_rock_fall_bang");
		mPlayController.ShakeScreen(false);
		
		if(mIsFuction)
		{
			int index = (int)mCharController.mCurrentIndex.x;
			
			// mDieIndex must hold at least three entries, or this indexing throws.
			if(index == mDieIndex[0] || index == mDieIndex[1] || index == mDieIndex[2])
			{
				mCharController.CharacterDie("Default" , 0.5f);
			}
		}
	}
}
