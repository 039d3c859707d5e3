/*
 * Restores one tile map's state for Demian from saved flags: the ending box, the apple, the
 * following rat and a stone-and-box display. The ending box state comes from csPlayerSecure rather
 * than mInfoController. For other characters CustomStart only returns. Before the magic marble is
 * obtained, each used stone flag shows its colour stone. While the marble is held but unused, a
 * third box and gray stones show. After it is used, colour stones show only for stones whose Get_
 * flag is unset.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

public class csTileMap_2_5_Controller : csEventTileMapBase {
	public GameObject mAppleObj;
	
	public GameObject mCloseEndingBox;
	public GameObject mOpenEndingBox;
	/// <summary>
	/// Index 0 pairs with the black-stone flags and 1 with the red-stone flags. mGrayStone is
	/// walked with mColorStone.Count, so it needs at least as many entries.
	/// </summary>
	public List<GameObject> mColorStone = new List<GameObject>();
	public List<GameObject> mGrayStone = new List<GameObject>();
	/// <summary>
	/// Box 1 shows once both stones are used, box 2 while the marble is held but unused, and box 0
	/// again after the marble is used.
	/// </summary>
	public List<GameObject> mBoxObj = new List<GameObject>();
	public List<csEventInfoMessage> mStoneMsg = new List<csEventInfoMessage>();
	
	
	private GameObject mRatMonsterObject;
	
	public override void CustomStart() {
		if(mCharType == "Demian") {
			csBGMManager.PlayBGM("BGM_floor2_vanturus_horror_game_menu");
			
			string vState = csPlayerSecure.GetInstance().GetString("Demian_EndingBox_3");
			
			if(vState == "Y") {
				mCloseEndingBox.SetActive(false);
				mOpenEndingBox.SetActive(true);
			}
			
			string vGetRedApple = mInfoController.GetStringData("Get_item_2_5_red_apple");
			string vStoneBlack = mInfoController.GetStringData("Use_Map_2_5_item_2_2_black_stone");
			string vStoneRed = mInfoController.GetStringData("Use_Map_2_5_item_2_3_red_stone");
			string vMagicMarble = mInfoController.GetStringData("Get_Map_2_5_item_2_1_magic_marble");
			string vUseMagicMarble = mInfoController.GetStringData("Use_Map_2_5_item_2_1_magic_marble");
			string vMapFollow = mInfoController.GetStringData("Map_2_3_FollowMonster");
			
			if(vMapFollow == "Y") {
				CreateMonsterRat();
			}

			// Before the marble, each used stone shows its colour stone, and with both used, box 1
			// replaces box 0.
			if(vMagicMarble != "Y") {
				if(vStoneBlack == "Y") {
					mColorStone[0].SetActive(true);
				}
				
				if(vStoneRed == "Y") {
					mColorStone[1].SetActive(true);
				}
				
				if(vStoneBlack == "Y" && vStoneRed == "Y") {
					mBoxObj[0].SetActive(false);
					mBoxObj[1].SetActive(true);
				}
			} else if(vMagicMarble == "Y") {
				// Marble obtained but not used: only box 2 and all gray stones show.
				if(vUseMagicMarble != "Y") {
					mBoxObj[0].SetActive(false);
					mBoxObj[1].SetActive(false);
					mBoxObj[2].SetActive(true);
					
					for(int i = 0 ; i < mColorStone.Count ; i++) {
						mColorStone[i].SetActive(false);
						mGrayStone[i].SetActive(true);
					}
				} else {
					string vGetStoneBlack = mInfoController.GetStringData("Get_Map_2_5_item_2_2_black_stone");
					string vGetStoneRed = mInfoController.GetStringData("Get_Map_2_5_item_2_3_red_stone");
					
					// Everything is grayed first, then slots 0 and 1 are recomputed. For example,
					// black Get flag Y and red unset gives colour stone 0 hidden, colour stone 1
					// shown, gray stones 0 and 1 hidden, and box 0 back on.
					for(int i = 0 ; i < mColorStone.Count ; i++) {
						mColorStone[i].SetActive(false);
						mGrayStone[i].SetActive(true);
					}
					
					if(vGetStoneBlack == "Y") {
						mColorStone[0].SetActive(false);
					} else {
						mColorStone[0].SetActive(true);
					}
					
					if(vGetStoneRed == "Y") {
						mColorStone[1].SetActive(false);
					} else {
						mColorStone[1].SetActive(true);
					}
					
					mGrayStone[0].SetActive(false);
					mGrayStone[1].SetActive(false);
					
					mBoxObj[0].SetActive(true);
					mBoxObj[1].SetActive(false);
					mBoxObj[2].SetActive(false);
				}
				
				// On both marble sub-paths every stone message switches to text_2_5_7.
				for(int i = 0 ; i < mStoneMsg.Count ; i++) {
					mStoneMsg[i].mMessage = "text_2_5_7";
				}
			}
			
			if(vGetRedApple == "Y") {
				mAppleObj.SetActive(false);
			}
		}
	}
	
	public override void Listener(string _tag = "", Dictionary<string, string> _info = null) {
		base.Listener(_tag, _info);
		
		// Turns saving back on after CreateMonsterRat turned it off, and stops the rat's walking
		// sound.
		if(_tag == "RemoveDoneListener") {
			mPlayController.mSaveState = true;
			
			csBGMManager.StopEffect("sound_2_10_rat_monster_walk");
		}
	}
	
	/// <summary>
	/// Spawns the rat at the player's start tile unless Map_3_Pyramid_State is Y, the character is
	/// not Demian, or a rat already exists.
	/// </summary>
	void CreateMonsterRat() {
		string vState = mInfoController.GetStringData("Map_3_Pyramid_State");

		if(vState != "Y") {
			if(mCharType != "Demian") {
				return;
			}
			
			if(mRatMonsterObject != null) {
				return;
			}

			GameObject vPlayerObject = mPlayController.mPlayerObject;
			GameObject vStartPostion = mCharController.mPlayerStartTile;
			
			mRatMonsterObject = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("DemianRatDollBase");
			mRatMonsterObject.transform.parent = mPlayController.mMapContainer.transform;
			
			csMonsterNav vMonsterController = mRatMonsterObject.GetComponent<csMonsterNav>();
			vMonsterController.mTileController = gameObject.GetComponent<csTileController>();
			vMonsterController.mStartPosition = vStartPostion;
			mRatMonsterObject.transform.position = vMonsterController.mStartPosition.transform.position;
			
			csMonsterDirection vMonsterDirectionController = mRatMonsterObject.GetComponent<csMonsterDirection>();
			vMonsterDirectionController.mPlayerObject = vPlayerObject;

			csBGMManager.PlayBGM("BGM_monster");
			csBGMManager.PlayEffect("sound_2_10_rat_monster_walk");

			mPlayController.mSaveState = false;
		}
	}
}
