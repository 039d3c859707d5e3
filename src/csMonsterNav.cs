using UnityEngine;

/// <summary>
/// A chaser. Once enabled it stands on mStartPosition and steps one tile every mStepTime seconds toward the
/// hero that its csMonsterDirection follows; mCharFollowStop or the hero's death halts it. Reaching the hero's
/// tile, or the hero reaching its own, is a catch once its first step time has passed, so a hero who moves off
/// the tile it appears on is chased.
/// </summary>
public class csMonsterNav : MonoBehaviour
{
	public csTileController mTileController;
	public GameObject mStartPosition;
	public bool mCharFollowStop;
	public float mStepTime = 0.5f;

	private bool mPlaced;
	private Vector2 mIndex;
	private float mWait;
	private float mTime;

	void Update()
	{
		csMonsterDirection direction = gameObject.GetComponent<csMonsterDirection>();
		if (mCharFollowStop || direction == null || direction.mPlayerObject == null || !direction.enabled)
			return;
		if (!mPlaced)
		{
			mPlaced = true;
			mIndex = mTileController.GetIndex(mStartPosition.transform.position);
			transform.position = mTileController.GetPosition(mIndex);
			mWait = mStepTime;
		}
		csCharacterController player = direction.mPlayerObject.GetComponent<csCharacterController>();
		if (player.mIsDie)
			return;
		mTime += Time.deltaTime;
		if (mIndex != player.mCurrentIndex)
		{
			mWait -= Time.deltaTime;
			if (mWait > 0f)
				return;
			mWait = mStepTime;
			float dx = player.mCurrentIndex.x - mIndex.x;
			float dy = player.mCurrentIndex.y - mIndex.y;
			if (System.Math.Abs(dx) >= System.Math.Abs(dy))
				mIndex.x += System.Math.Sign(dx);
			else
				mIndex.y += System.Math.Sign(dy);
			transform.position = mTileController.GetPosition(mIndex);
		}
		if (mIndex == player.mCurrentIndex && mTime >= mStepTime)
			direction.Catch();
	}
}
