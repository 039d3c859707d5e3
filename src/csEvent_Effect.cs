/*
 * Sends the tag set in mTag to mListener whenever EndAnim is called.
 */
using UnityEngine;

public class csEvent_Effect : MonoBehaviour 
{
	public csEventReceiver mListener;
	public string mTag;

	public void EndAnim()
	{
		mListener.Listener(mTag);
	}
}
