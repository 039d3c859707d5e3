/*
 * Plays a two-phase timed text sequence, then loads scene 0. FirstLabelAnim reveals eleven list
 * objects, one every 0.5 s, and then hands off to SecondLabelAnim. SecondLabelAnim appends one
 * character per tick at a rising rate until 120 are added, then swaps in mThirdObj.
 */
using UnityEngine;
using System.Collections.Generic;

public class csEvent_5_3_LabelAnim : MonoBehaviour {

	int mIndex;
	public GameObject mFirstObj;
	public GameObject mSecondObj;
	public GameObject mThirdObj;
	public UILabel mSecondLabel;
	public List<GameObject> mFirstLabelLsit = new List<GameObject> ();

	void Start ()
	{
		InvokeRepeating ("FirstLabelAnim", 0.5F, 0.5F);
	}

	void Update ()
	{

	}

	void FirstLabelAnim ()
	{
		csBGMManager.PlayEffect ("sound_1_06_sting");
		mFirstLabelLsit [mIndex].SetActive (true);
		mIndex ++;
		// mFirstLabelLsit needs entries 0 to 10; mIndex is reset so phase two counts appended
		// characters from zero.
		if (mIndex == 11)
		{
			CancelInvoke ("FirstLabelAnim");
			mSecondObj.SetActive (true);
			mIndex = 0;
			InvokeRepeating ("SecondLabelAnim" , 0F , 0.5F);
			return;
		}
	}

	void SecondLabelAnim ()
	{
		csBGMManager.PlayEffect ("sound_7_07_harha");
		mSecondLabel.text += "하";
		mIndex ++;
		if ( mIndex == 120 )
		{
			CancelInvoke ("SecondLabelAnim");
			mFirstObj.SetActive (false);
			mSecondObj.SetActive (false);
			mThirdObj.SetActive (true);
			Invoke ("END" , 2F);
		}
		else if ( mIndex == 5 )
		{
			// The interval then shrinks to 0.3, 0.2, 0.1, 0.08 and 0.05 s after 5, 10, 20, 35 and
			// 50 characters; each restart waits 0.1 s first.
			CancelInvoke ("SecondLabelAnim");
			InvokeRepeating ("SecondLabelAnim" , 0.1F , 0.3F);
		}
		else if ( mIndex == 10 )
		{
			CancelInvoke ("SecondLabelAnim");
			InvokeRepeating ("SecondLabelAnim" , 0.1F , 0.2F);
		}
		else if ( mIndex == 20 )
		{
			CancelInvoke ("SecondLabelAnim");
			InvokeRepeating ("SecondLabelAnim" , 0.1F , 0.1F);
		}
		else if ( mIndex == 35 )
		{
			CancelInvoke ("SecondLabelAnim");
			InvokeRepeating ("SecondLabelAnim" , 0.1F , 0.08F);
		}
		else if ( mIndex == 50 )
		{
			CancelInvoke ("SecondLabelAnim");
			InvokeRepeating ("SecondLabelAnim" , 0.1F , 0.05F);
		}
	}

	void END ()
	{
		Application.LoadLevel (0);
	}
}
