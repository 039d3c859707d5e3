/*
 * Drives a two-phase encounter keyed on the "Use_item_6_3_life_flower" flag. Before the flower is
 * used, accepting the offered item leads to "Die", which plays a sound, triggers the attack
 * animation and kills the character. Using the flower sets that flag, consumes one flower and
 * switches the animation. After that, accepting grants the mace once, guarded by
 * "Get_item_6_4_mace".
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_6_4_Baphomet : csEventObjectBase 
{
	public Animator mBaphometAnim;

	//Overrides

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		base.Listener(_tag,_info);
		
		if(_tag == "ACTION")
		{
			string Use_item_6_3_life_flower = mInfoController.GetStringData("Use_item_6_3_life_flower");
			
			// The else-if that follows covers exactly the "Y" case, so each activation takes one
			// of the two paths. Once both flags are "Y", activation shows nothing.
			if(Use_item_6_3_life_flower != "Y")
			{
				mPlayController.ShowMessagePopup(LO.String("text_6_4_1"),this,"AskGetDie");	
			}
			else if (Use_item_6_3_life_flower == "Y")
			{
				string Get_item_6_4_mace = mInfoController.GetStringData("Get_item_6_4_mace");
				if(Get_item_6_4_mace != "Y")
				{
					mPlayController.ShowMessagePopup(LO.String("text_6_4_5"),this,"AskGet");	
				}
			}
			
			
		}
		
		
		
		
		
		else if (_tag == "AskGetDie")
		{
			List<string> texts = new List<string>();
			
			texts.Add(LO.SysString("sys_event_item_get"));
			texts.Add(LO.SysString("sys_event_nothing"));
			
			
			mPlayController.ShowActionPopup(texts,this, "GetItemDie");
		}
		else if (_tag == "GetItemDie")
		{
			// Both choice branches index "RESULT" directly, so a missing key throws
			// KeyNotFoundException and a null _info throws NullReferenceException.
			string result = _info["RESULT"];
			
			if(result == "0")
			{
				mPlayController.ShowCenterMessageSingle(LO.String("text_6_4_2"),this, "Die","");
			}
		}
		else if (_tag == "Die")
		{
			csBGMManager.PlayEffect("sound_6_37_qubodup_swosh_sword_swing");
			mBaphometAnim.SetTrigger("Attack");
			mCharController.CharacterDie("Default",0.5f);
		}
		
		
		
		else if (_tag == "ITEMUSE")
		{
			string type = _info["ITEM"];
			
			if(type == "item_6_3_life_flower")
			{
				mInfoController.SetStringData("Use_item_6_3_life_flower","Y");
				mInfoController.SubItemCount("item_6_3_life_flower","1");
				mBaphometAnim.SetTrigger("Empty");
				mPlayController.ShowMessagePopup(LO.String("text_6_4_5"),this,"AskGet");	
			}
		}
		
		
		
		
		else if (_tag == "AskGet")
		{
			List<string> texts = new List<string>();
			
			texts.Add(LO.SysString("sys_event_item_get"));
			texts.Add(LO.SysString("sys_event_nothing"));
			
			
			mPlayController.ShowActionPopup(texts,this, "GetItem");
		}
		else if (_tag == "GetItem")
		{
			string result = _info["RESULT"];
			
			if(result == "0")
			{
				mInfoController.AddItemCount("item_6_4_mace","1");
				mInfoController.SetStringData("Get_item_6_4_mace","Y");
			}
		}
	}

}
