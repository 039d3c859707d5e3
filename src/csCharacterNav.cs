/*
 * Walks a character toward a target tile, finishing the x distance before the y distance. On
 * arrival it sets an idle facing, copies the index into the linked character controller and calls
 * the listener with the tag. MoveAndShowDirection only arms the walk; Update moves it each frame.
 */
using UnityEngine;

/// <summary>
/// A scripted walk on the grid: to a tile, straight along x and then along y at mSpeed tiles per second,
/// then a facing and the caller's tag. Speed 0 halts the walker where it stands.
/// </summary>
public class csCharacterNav : MonoBehaviour
{
	public csTileController mTileController;
	public GameObject mStartPosition;
	public Animator mAnimator;
	public csCharacterController mPlayerController;
	public float mSpeed = 1.5f;

	private bool mMoving;
	private Vector2 mTarget;
	private string mDirection;
	private csEventReceiver mListener;
	private string mTag;

	public void MoveAndShowDirection(Vector2 _targetIndex, string _direction, csEventReceiver _listener, string _tag)
	{
		mTarget = _targetIndex;
		mDirection = _direction;
		mListener = _listener;
		mTag = _tag;
		mMoving = true;
	}

	public void SetCharAnimState(string _state)
	{
		// Without a set Animator it uses the first one on this object or its children.
		Animator animator = mAnimator != null ? mAnimator : gameObject.GetComponentInChildren<Animator>();
		if (animator != null)
			animator.SetTrigger(_state);
		if (mPlayerController != null)
		{
			mPlayerController.mCurrentCharState = _state;
			// An idle state such as "LEFT_idle" also turns the controller to "LEFT" by dropping
			// the five-letter suffix.
			if (_state.EndsWith("_idle"))
				mPlayerController.Face(_state.Substring(0, _state.Length - 5));
		}
	}

	void Update()
	{
		if (!mMoving || mSpeed <= 0f)
			return;
		csTileController tiles = Tiles();
		Vector2 at = tiles.GetIndex(transform.position);
		// While x differs, the goal is the target's column on the current row, else the target
		// itself: from (1,4) to (3,2) it heads for (3,4), then (3,2).
		Vector3 goal = tiles.GetPosition(at.x != mTarget.x ? new Vector2(mTarget.x, at.y) : mTarget);
		if (!csTileController.StepToward(transform, goal, mSpeed * tiles.mTileSize * Time.deltaTime))
			return;
		// Reaching the end of the x leg is not arrival, so the y leg starts next frame.
		if (tiles.GetIndex(goal) != mTarget)
			return;
		mMoving = false;
		if (mPlayerController != null)
			mPlayerController.mCurrentIndex = mTarget;
		Engine.Show(gameObject.name + " walks to " + mTarget);
		SetCharAnimState(mDirection + "_idle");
		if (mListener != null)
			mListener.Listener(mTag);
	}

	private csTileController Tiles()
	{
		if (mTileController != null)
			return mTileController;
		// Without its own grid it borrows the one the hero's controller holds.
		return GameObject.Find("PlayGameController").GetComponent<csPlayGameController>().mPlayerObject.GetComponent<csCharacterController>().mTileController;
	}
}
