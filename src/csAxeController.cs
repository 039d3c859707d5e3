/*
 * Swings this object along x between m_X_StartPos and m_X_EndPos at mSpeed units per second, and
 * pauses mTime seconds at each end. It kills the player when the player is on row mY_Index and
 * within 0.21 on x. Update moves the object and tests for a hit; DirectionChange, scheduled by
 * Invoke, flips mRight and restarts the motion.
 */
using UnityEngine;

public class csAxeController : MonoBehaviour
{
	public float m_X_EndPos;
	public float mSpeed;
	public int mY_Index;
	public float mTime;
	
	private csCharacterController mCharController;
	private float m_X_StartPos = 0.8f;
	private bool mRight = true;
	private bool mIsPlay = true;
	
	private bool mSoundPlay = true;
	//==================================================================================
	private void Start()
	{
		GameObject playObject = GameObject.Find("PlayGameController");
		
		mCharController = playObject.GetComponent<csPlayGameController>().mPlayerObject.GetComponent<csCharacterController>();
	}
	//==================================================================================
	private void Update()
	{
		if(mIsPlay)
		{
			// mSoundPlay is set back to true only at the right end, so the effect plays on the
			// first frame and at the start of each leftward swing.
			if(mSoundPlay)
			{
				csBGMManager.PlayEffect("sound_3_11_218949_SOUNDDOGS_ax");
				mSoundPlay = false;
			}

			if(mRight)
			{
				Vector3 pos = gameObject.transform.position;
				pos.x += mSpeed * Time.deltaTime;
				
				// Overshoot is clamped: x 2.9 plus 0.2 gives 3.1, which is set back to an end of
				// 3.0.
				if(pos.x >= m_X_EndPos)
				{
					pos.x = m_X_EndPos;
					// Invoke finds the method by name, so renaming DirectionChange breaks the turn
					// without a compile error.
					Invoke("DirectionChange" , mTime); 
					mIsPlay = false;
					mSoundPlay = true;
				}
				
				transform.position = pos;	
			}
			else
			{
				Vector3 pos = gameObject.transform.position;
				pos.x -= mSpeed * Time.deltaTime;
				
				if(pos.x <= m_X_StartPos)
				{
					pos.x = m_X_StartPos;
					Invoke("DirectionChange" , mTime);   
					mIsPlay = false;
				}
				
				transform.position = pos;
			}
		}
		
		// This runs even while paused. With the axe at 1.0 and the player at 1.15, the distance is
		// 0.15, which is below 0.21, so the player dies.
		if(mCharController.mCurrentIndex.y == mY_Index)
		{
			float posX;
			Vector3 axePos = transform.position;
			posX = axePos.x - mCharController.gameObject.transform.position.x;
			if(posX < 0)
				posX *= -1;
			
			
			if(posX < 0.21f)
			{
				mCharController.CharacterDie("Default" , 0.5f);
			}
		}
	}
	//==================================================================================
	void DirectionChange()
	{
		mRight = !mRight;
		mIsPlay = true;
	}
}
