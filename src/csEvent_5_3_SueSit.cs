/*
 * Reports "AnimationEnd" to mListener, then deactivates this object.
 */
using UnityEngine;

public class csEvent_5_3_SueSit : MonoBehaviour {

	public csEventReceiver mListener;
	
	public void EndAnim ()
	{
		mListener.Listener ("AnimationEnd", null);
		gameObject.SetActive (false);
	}
}
