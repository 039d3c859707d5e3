using UnityEngine;

/// <summary>
/// The chaser's eye on the hero: it faces mPlayerObject while mIsPlaying, and on a catch it kills the hero,
/// or with mSpecailDie tells mListener "CharacterDie" so the room plays the death.
/// </summary>
public class csMonsterDirection : MonoBehaviour
{
	public GameObject mPlayerObject;
	public bool mSpecailDie;
	public csEventReceiver mListener;
	public bool mIsPlaying = true;
	public string mDirection = "DOWN";

	private bool mCaught;

	void Update()
	{
		if (!mIsPlaying || mPlayerObject == null)
			return;
		Vector3 me = transform.position;
		Vector3 him = mPlayerObject.transform.position;
		if (System.Math.Abs(him.x - me.x) >= System.Math.Abs(him.y - me.y))
			mDirection = him.x < me.x ? "LEFT" : "RIGHT";
		else
			mDirection = him.y > me.y ? "UP" : "DOWN";
	}

	public void Catch()
	{
		if (mCaught)
			return;
		mCaught = true;
		Engine.Show(gameObject.name + " catches " + mPlayerObject.name);
		if (mSpecailDie)
			mListener.Listener("CharacterDie");
		else
			mPlayerObject.GetComponent<csCharacterController>().CharacterDie("Default", 0.5f);
	}
}
