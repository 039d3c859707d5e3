using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The hero on the room's grid. A keypad press turns the hero and steps one tile per step held, where the
/// tile is open; the action button and item use work on the tile the hero faces.
/// </summary>
public class csCharacterController : MonoBehaviour
{
	public GameObject mPlayerStartTile;
	public Vector2 mCurrentIndex;
	public string mCurrentCharState = "DOWN_idle";
	/// <summary>Frames since the hero last walked.</summary>
	public int mIsPlayerMove;
	public string mCharacterDirection = "DOWN";
	public string mCurrCharDirection = "DOWN";
	public csTileController mTileController;
	/// <summary>Tiles per second.</summary>
	public float mSpeed = 4f;
	public bool mIsDie;

	private bool mMoving;
	private int mSteps;
	private Vector2 mTarget;
	private csPlayGameController mPlayController;

	void Start()
	{
		mPlayController = GameObject.Find("PlayGameController").GetComponent<csPlayGameController>();
	}

	void Update()
	{
		if (!mMoving)
		{
			if (mIsPlayerMove < 1000)
				mIsPlayerMove++;
			return;
		}
		mIsPlayerMove = 0;
		if (!csTileController.StepToward(transform, mTileController.GetPosition(mTarget), mSpeed * mTileController.mTileSize * Time.deltaTime))
			return;
		mCurrentIndex = mTarget;
		mSteps--;
		Vector2 next = mCurrentIndex + csTileController.Offset(mCharacterDirection);
		if (mSteps > 0 && !mIsDie && mTileController.CanMove(next))
		{
			mTarget = next;
			return;
		}
		mMoving = false;
		mCurrentCharState = mCharacterDirection + "_idle";
		Engine.Show(gameObject.name + " at " + mCurrentIndex + " facing " + mCharacterDirection);
	}

	/// <summary>Puts the hero on _tile of the room just loaded; that tile is where chasers come in.</summary>
	public void PlaceOnTile(Vector2 _tile, string _direction)
	{
		mMoving = false;
		mCurrentIndex = _tile;
		mPlayerStartTile = mTileController.GetTile(_tile);
		transform.position = mTileController.GetPosition(_tile);
		Face(_direction.Split('_')[0]);
		mCurrentCharState = mCharacterDirection + "_idle";
	}

	/// <summary>True while the keypad takes input: shown, enabled, no popup up, the hero alive and still.</summary>
	public bool CanControl()
	{
		return !mIsDie && !mMoving && enabled && gameObject.activeInHierarchy && mPlayController.mKeyPadShown
			&& mPlayController.mKeyPadEnabled && !mPlayController.IsPopupOpen();
	}

	/// <summary>The keypad held toward _direction for _steps steps. False when it takes no input now.</summary>
	public bool KeyPad(string _direction, int _steps)
	{
		if (!CanControl())
			return false;
		Face(_direction);
		Vector2 next = mCurrentIndex + csTileController.Offset(_direction);
		if (!mTileController.CanMove(next))
		{
			mCurrentCharState = _direction + "_idle";
			Engine.Show(gameObject.name + " at " + mCurrentIndex + " facing " + mCharacterDirection);
			return true;
		}
		mSteps = _steps;
		mTarget = next;
		mMoving = true;
		mCurrentCharState = _direction + "_walk";
		return true;
	}

	public bool IsMoving()
	{
		return mMoving;
	}

	public Vector2 FacedIndex()
	{
		return mCurrentIndex + csTileController.Offset(mCharacterDirection);
	}

	/// <summary>The action button on the faced tile. False when it takes no input now.</summary>
	public bool Action()
	{
		if (!CanControl())
			return false;
		if (!mTileController.HasTile(FacedIndex()))
			return true;
		GameObject tile = mTileController.GetTile(FacedIndex());
		csItemHaveEvent tileEvent = tile.GetComponent<csItemHaveEvent>();
		csTileInfo info = tile.GetComponent<csTileInfo>();
		if (tileEvent != null && tileEvent.mEventType == "DOOR")
		{
			if (tileEvent.mEventState == "LOCK")
				mPlayController.ShowMessagePopup(LO.SysString(tileEvent.mEventCurrentInfo != string.Empty ? tileEvent.mEventCurrentInfo : "sys_event_close1"), null, "Not");
			else
				Engine.Show(tile.name + ": the door is open");
			return true;
		}
		if (info == null || !info.mHaveEvent)
			return true;
		csEventInfoMessage message = tile.GetComponent<csEventInfoMessage>();
		if (message != null)
			mPlayController.ShowMessagePopup(LO.String(message.mMessage), null, "Not");
		foreach (csEventReceiver receiver in tile.GetComponents<csEventReceiver>())
			receiver.Listener("ACTION");
		return true;
	}

	/// <summary>Uses _item on the faced tile; only an item the hero holds can be used.</summary>
	public bool UseItem(string _item)
	{
		if (!CanControl() || mPlayController.gameObject.GetComponent<csGameInfoController>().GetItemCount(_item) <= 0)
			return false;
		if (!mTileController.HasTile(FacedIndex()))
			return true;
		GameObject tile = mTileController.GetTile(FacedIndex());
		csTileInfo info = tile.GetComponent<csTileInfo>();
		if (info == null || !info.mHaveEvent)
			return true;
		foreach (csEventReceiver receiver in tile.GetComponents<csEventReceiver>())
			receiver.Listener("ITEMUSE", new Dictionary<string, string> { { "ITEM", _item } });
		return true;
	}

	/// <summary>The hero dies: input stops, and after _delay and a moment the game goes back to the title,
	/// the save as it was.</summary>
	public void CharacterDie(string _type = "", float _delay = 0f)
	{
		if (mIsDie)
			return;
		mIsDie = true;
		mMoving = false;
		Engine.Show(gameObject.name + " dies" + (_type != string.Empty ? " (" + _type + ")" : string.Empty));
		Invoke("GameOver", _delay + 1f);
	}

	void GameOver()
	{
		mPlayController.MoveMainScene();
	}

	public void SetCharAnimStateCompulsionDirection(string _state, string _direction)
	{
		Face(_direction);
		mCurrentCharState = _direction + "_" + _state;
	}

	public void Face(string _direction)
	{
		mCharacterDirection = _direction;
		mCurrCharDirection = _direction;
	}
}
