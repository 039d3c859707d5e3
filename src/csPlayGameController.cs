/*
 * Runs the play scene once a title scene has handed over. Start either begins a new game, resumes
 * the save or goes back to the title. Popups live in mPopups, where index 0 is the one on show:
 * Open and ShowActionPopup build a Popup, Queue draws it only if it is alone, Tap pages through it
 * or closes it, and Pick closes an action popup. Update drives the on-screen countdown and the
 * After delays on the game clock. MoveMap swaps the room under mMapContainer, places the hero and
 * ends in Save.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The play scene's hub: popups and their callbacks, the black cover, the keypad, the timer, the ending
/// labels, the chess board and the lamp store, and the room on show under mMapContainer. One popup shows at
/// a time; one asked for while another is up waits its turn. Closing a popup shows the keypad again while it is
/// enabled and then sends its tag to its listener.
/// </summary>
public class csPlayGameController : MonoBehaviour
{
	public GameObject mPlayerObject;
	public GameObject mMapContainer;
	public GameObject mPlayerCamera;
	public Camera mUiCamera;
	public string mCharType = string.Empty;
	public bool mSaveState = true;
	/// <summary>
	/// Hears "PROLOGUE_" plus the hero type when a new game starts.
	/// </summary>
	public csEventReceiver mEndingController;

	/// <summary>
	/// Set by MoveMap and written by Save as SAVE_MAP_INDEX.
	/// </summary>
	public string mMapName = string.Empty;
	public bool mKeyPadShown = true;
	public bool mKeyPadEnabled = true;

	private csGameInfoController mInfoController;
	/// <summary>
	/// The rest of the list waits in request order behind index 0.
	/// </summary>
	private List<Popup> mPopups = new List<Popup>();
	private List<Timer> mTimers = new List<Timer>();
	/// <summary>
	/// Countdown state; mTimerShown at 0 means no countdown is running.
	/// </summary>
	private float mTimerLeft;
	private int mTimerShown;
	private csEventReceiver mTimerListener;
	private string mTimerTag;
	/// <summary>
	/// Null while the board is down, so PressChess returns false.
	/// </summary>
	private csEventReceiver mChessListener;
	private csCashStorePopupController mCashStore;

	private class Popup
	{
		public string mUI;
		public List<string> mPages = new List<string>();
		/// <summary>
		/// Index into mPages of the page on show.
		/// </summary>
		public int mPage;
		public bool mIsAction;
		/// <summary>
		/// How many picks an action popup offers; Pick accepts 0 to mCount - 1.
		/// </summary>
		public int mCount;
		/// <summary>
		/// Lets Close tell whether the new head was already drawn by Queue during the listener
		/// call.
		/// </summary>
		public bool mShown;
		public csEventReceiver mListener;
		public string mTag;
	}

	private class Timer
	{
		public float mLeft;
		public Action mDone;
	}

	//==================================================================================
	void Start()
	{
		mInfoController = gameObject.GetComponent<csGameInfoController>();
		// The store rides on the CashStorePopup label object; IsPopupOpen, Tap and Pick ask it
		// before the popup list.
		mCashStore = UI("CashStorePopup").gameObject.AddComponent<csCashStorePopupController>();

		// The title scene leaves the chosen hero here for a new game; without it the save goes on.
		string newGame = PlayerPrefs.GetString("NEW_GAME_CHAR_TYPE");
		if (newGame != string.Empty)
		{
			PlayerPrefs.DeleteKey("NEW_GAME_CHAR_TYPE");
			mInfoController.ClearData();
			mCharType = newGame;
			// Example: a new "Sue" game sends "PROLOGUE_SUE", which csEndingController maps to
			// room 7_1; only a Demian game without TutorialSuccess goes to room 0_0.
			if (mCharType == "Demian" && csPlayerSecure.GetInstance().GetString("TutorialSuccess") != "Y")
				MoveMap("0_0", new Vector2(5f, 5f), "DOWN");
			else
				mEndingController.Listener("PROLOGUE_" + mCharType.ToUpper());
		}
		else if (mInfoController.LoadData())
		{
			mCharType = mInfoController.GetStringData("SAVE_CHAR_TYPE");
			// Save writes the tile as "x_y", so "5_7" splits into 5 and 7.
			string[] tile = mInfoController.GetStringData("SAVE_TILE_INDEX").Split('_');
			MoveMap(mInfoController.GetStringData("SAVE_MAP_INDEX"), new Vector2(float.Parse(tile[0]), float.Parse(tile[1])), mInfoController.GetStringData("SAVE_DIRECTION"));
		}
		else
		{
			Engine.Show("no saved game");
			MoveMainScene();
		}
	}
	//==================================================================================
	void Update()
	{
		if (mTimerShown > 0)
		{
			mTimerLeft -= Time.deltaTime;
			// Summed frame times can leave 1.00003 where 1 is meant; taking 0.0001 off makes that
			// read 1, not 2, and lets a remainder under 0.0001 end the count.
			int left = (int)Math.Ceiling(mTimerLeft - 0.0001f);
			if (left <= 0)
			{
				// The countdown stops before the callback, so a listener that calls ShowTimerUI
				// keeps its new countdown.
				StopTimerUI();
				Callback(mTimerListener, mTimerTag);
			}
			else if (left != mTimerShown)
			{
				mTimerShown = left;
				UI("TimerUI").text = left.ToString();
			}
		}
		// Walking a copy lets a callback call After; a timer added that way first ticks next
		// frame, and removing before running means each callback runs once.
		foreach (Timer t in mTimers.ToArray())
		{
			t.mLeft -= Time.deltaTime;
			if (t.mLeft <= 0f && mTimers.Remove(t))
				t.mDone();
		}
	}
	//==================================================================================
	// Popups
	public void ShowMessagePopup(string _message, csEventReceiver _listener, string _tag)
	{
		Open("MessagePopup", new List<string> { _message }, _listener, _tag);
	}

	public void ShowCharacterMessagePopup(string _message, string _spriteName, csEventReceiver _listener, string _tag = "")
	{
		// The sprite name goes before the text in parentheses, as one page.
		Open("MessagePopup", new List<string> { "(" + _spriteName + ") " + _message }, _listener, _tag);
	}

	public void ShowUserMessagePopup(List<string> _messages, csEventReceiver _listener, string _tag)
	{
		Open("MessagePopup", _messages, _listener, _tag);
	}

	public void ShowCharacterUserMessagePopup(List<ConversationData> _datas, csEventReceiver _listener, string _tag = "")
	{
		List<string> pages = new List<string>();
		foreach (ConversationData data in _datas)
			pages.Add("(" + data.mSpriteName + ") " + data.mText);
		Open("MessagePopup", pages, _listener, _tag);
	}

	public void ShowActionPopup(List<string> _actions, csEventReceiver _listener, string _tag)
	{
		List<string> items = new List<string>();
		for (int i = 0; i < _actions.Count; i++)
			items.Add(i + ") " + _actions[i]);
		Popup popup = new Popup { mUI = "ActionPopup", mIsAction = true, mCount = _actions.Count, mListener = _listener, mTag = _tag };
		popup.mPages.Add(string.Join("  ", items));
		Queue(popup);
	}

	public void ShowCenterMessageSingle(string _message, csEventReceiver _listener, string _tag, string _arg = "")
	{
		Open("CenterMessage", new List<string> { _message }, _listener, _tag);
	}

	public void ShowCenterMessageMulti(List<string> _messages, csEventReceiver _listener, string _tag, string _arg)
	{
		Open("CenterMessage", _messages, _listener, _tag);
	}

	public void ShowStoryPopup(List<StoryData> _stories, csEventReceiver _listener, string _tag)
	{
		List<string> pages = new List<string>();
		foreach (StoryData story in _stories)
			pages.Add("[" + story.mAtlasFileName + "/" + story.mImageFileName + "] " + string.Join(" / ", story.mMessageContainer));
		Open("StoryPopup", pages, _listener, _tag);
	}

	public void ShowImage(string _atlasName, string _spriteName, csEventReceiver _listener = null, string _tag = "")
	{
		Open("ImagePopup", new List<string> { "[" + _atlasName + "/" + _spriteName + "]" }, _listener, _tag);
	}

	public void ShowEndingCredit(csEventReceiver _listener, string _tag)
	{
		Open("EndingCredit", new List<string> { "[Atlas_UI_Image/ui_ending_credit]" }, _listener, _tag);
	}

	/// <summary>True while a popup waits for a tap or a pick.</summary>
	public bool IsPopupOpen()
	{
		return mPopups.Count > 0 || mCashStore.mOpen;
	}

	public bool IsActionPopupOpen()
	{
		return mPopups.Count > 0 && mPopups[0].mIsAction;
	}

	/// <summary>The tap on the popup on show: the next page, or the close and its callback.</summary>
	public bool Tap()
	{
		if (mCashStore.mOpen)
		{
			mCashStore.Close();
			return true;
		}
		// Action popups close only through Pick; false tells the caller the tap was not used.
		if (mPopups.Count == 0 || mPopups[0].mIsAction)
			return false;
		Popup popup = mPopups[0];
		// Example: with three pages, a tap on page index 2 makes mPage 3, equal to the count, so
		// the popup closes.
		popup.mPage++;
		if (popup.mPage < popup.mPages.Count)
			ShowPage();
		else
			Close(null);
		return true;
	}

	/// <summary>Picks item _index of the action popup (or the store) on show.</summary>
	public bool Pick(int _index)
	{
		if (mCashStore.mOpen)
			return mCashStore.Buy(_index);
		// Example: with two actions, Pick(2) and Pick(-1) return false and the popup stays.
		if (!IsActionPopupOpen() || _index < 0 || _index >= mPopups[0].mCount)
			return false;
		// The listener reads the pick from "RESULT" as a decimal string.
		Close(new Dictionary<string, string> { { "RESULT", _index.ToString() } });
		return true;
	}

	private void Open(string _ui, List<string> _pages, csEventReceiver _listener, string _tag)
	{
		Popup popup = new Popup { mUI = _ui, mListener = _listener, mTag = _tag };
		popup.mPages.AddRange(_pages);
		// An empty list still gets one blank page, so ShowPage always has a page to index.
		if (popup.mPages.Count == 0)
			popup.mPages.Add(string.Empty);
		Queue(popup);
	}

	private void Queue(Popup _popup)
	{
		mPopups.Add(_popup);
		// Only a popup that becomes the head is drawn now; others wait for Close.
		if (mPopups.Count == 1)
			ShowPage();
	}

	private void ShowPage()
	{
		Popup popup = mPopups[0];
		popup.mShown = true;
		string page = popup.mPages[popup.mPage];
		if (popup.mPages.Count > 1)
			page += " (" + (popup.mPage + 1) + "/" + popup.mPages.Count + ")";
		UI(popup.mUI).text = page;
	}

	private void Close(Dictionary<string, string> _info)
	{
		Popup popup = mPopups[0];
		// The head leaves before the listener runs, so a popup that the listener opens becomes the
		// head and is drawn by Queue at once.
		mPopups.RemoveAt(0);
		// The keypad comes back with the close while it is enabled; the listener may hide it again.
		if (mKeyPadEnabled)
			ShowKeyPad();
		if (popup.mListener != null)
			popup.mListener.Listener(popup.mTag, _info);
		// Draws a waiting popup only if the listener did not already bring one up.
		if (mPopups.Count > 0 && !mPopups[0].mShown)
			ShowPage();
	}

	private UILabel UI(string _name)
	{
		// Inactive labels are searched too, so a hidden cover or timer is found rather than made
		// again.
		foreach (UILabel label in gameObject.GetComponentsInChildren<UILabel>(true))
		{
			if (label.gameObject.name == _name)
				return label;
		}
		// The black cover, mask, board, timer and ending label start hidden; popups and the keypad do not.
		GameObject obj = new GameObject(_name);
		obj.transform.parent = transform;
		obj.SetActiveQuiet(_name.Contains("Popup") || _name == "CenterMessage" || _name == "EndingCredit" || _name == "KeyPad");
		return obj.AddComponent<UILabel>();
	}

	private void After(float _seconds, Action _done)
	{
		// Runs _done in Update once _seconds of game time have passed.
		mTimers.Add(new Timer { mLeft = _seconds, mDone = _done });
	}

	private void Callback(csEventReceiver _listener, string _tag)
	{
		if (_listener != null)
			_listener.Listener(_tag);
	}
	//==================================================================================
	// Screen
	public void EnableBlackCoverUnderUI(csEventReceiver _listener, string _tag)
	{
		UI("BlackCover").gameObject.SetActive(true);
		// The callback comes half a second after the cover appears.
		After(0.5f, () => Callback(_listener, _tag));
	}

	public void DisableBlackCoverUnderUI(csEventReceiver _listener = null, string _tag = "")
	{
		UI("BlackCover").gameObject.SetActive(false);
		After(0.5f, () => Callback(_listener, _tag));
	}

	public void ShowKeyPad()
	{
		mKeyPadShown = true;
		UI("KeyPad").gameObject.SetActive(true);
	}

	public void HideKeyPad()
	{
		mKeyPadShown = false;
		UI("KeyPad").gameObject.SetActive(false);
	}

	public void SettingEnableKeyPad(bool _enable)
	{
		mKeyPadEnabled = _enable;
	}

	public void ShakeScreen(bool _flag)
	{
		// True picks the looping shake, false the single one.
		mPlayerCamera.GetComponent<Animator>().SetTrigger(_flag ? "ShakeLoop" : "Shake");
	}

	public void ShowMask()
	{
		UI("Mask").gameObject.SetActive(true);
	}

	public void DestroyAura()
	{
		// Every object named "Aura" in the hero's tree goes, inactive ones included.
		foreach (Transform child in mPlayerObject.GetComponentsInChildren<Transform>(true))
		{
			if (child.gameObject.name == "Aura")
				Destroy(child.gameObject);
		}
	}

	public void ShowTimerUI(int _seconds, csEventReceiver _listener, string _tag)
	{
		mTimerLeft = _seconds;
		// A count of 0 or less never ticks in Update, so its callback never comes.
		mTimerShown = _seconds;
		mTimerListener = _listener;
		mTimerTag = _tag;
		UILabel label = UI("TimerUI");
		label.gameObject.SetActive(true);
		label.text = _seconds.ToString();
	}

	public void StopTimerUI()
	{
		mTimerShown = 0;
		UI("TimerUI").gameObject.SetActive(false);
	}

	public void ShowEndingLabel(string _text)
	{
		UILabel label = UI("EndingLabel");
		label.gameObject.SetActive(true);
		label.text = _text;
	}

	public void HideEndingLabel()
	{
		UI("EndingLabel").gameObject.SetActive(false);
	}

	/// <summary>Ending 4 ends in the laughing label of room 5_3, which returns to the title itself.</summary>
	public void ShowEnding_4_Label()
	{
		foreach (csEvent_5_3_LabelAnim anim in mMapContainer.GetComponentsInChildren<csEvent_5_3_LabelAnim>(true))
			anim.gameObject.SetActive(true);
	}
	//==================================================================================
	// Chess
	public void ShowChess(csEventReceiver _listener)
	{
		mChessListener = _listener;
		UI("Chess").gameObject.SetActive(true);
	}

	/// <summary>The board's button, pressed by a touch while the board is up.</summary>
	public bool PressChess()
	{
		if (mChessListener == null)
			return false;
		mChessListener.Listener("ButtonActionListener");
		return true;
	}

	public void ShowKing(Vector3 _pos)
	{
		UI("Chess").text = "king at " + _pos;
	}

	public void HideChess()
	{
		mChessListener = null;
		UI("Chess").gameObject.SetActive(false);
	}
	//==================================================================================
	// Store
	public void ShowCashStorePopupController(csCashStorePopupController.CashPopupType _type, csEventReceiver _listener)
	{
		mCashStore.Show(_type, _listener);
	}
	//==================================================================================
	// Maps
	public void CompulsionMapMove(Vector2 _mapIndex, string _direction, Vector2 _tileIndex)
	{
		// Example: map index (5, 3) becomes the room name "5_3".
		MoveMap(_mapIndex.x + "_" + _mapIndex.y, _tileIndex, _direction);
	}

	/// <summary>
	/// Leaves the room on show (its scripts and the chasers' listeners hear "RemoveDoneListener"), loads room
	/// _map under mMapContainer, puts the hero on _tile facing _direction and saves.
	/// </summary>
	public void MoveMap(string _map, Vector2 _tile, string _direction)
	{
		// Each room script and each chaser's listener is gathered once, so no receiver hears the
		// tag twice.
		List<csEventReceiver> leaving = new List<csEventReceiver>(mMapContainer.GetComponentsInChildren<csEventTileMapBase>());
		foreach (csMonsterDirection monster in mMapContainer.GetComponentsInChildren<csMonsterDirection>())
		{
			if (monster.mListener != null && !leaving.Contains(monster.mListener))
				leaving.Add(monster.mListener);
		}
		foreach (csEventReceiver receiver in leaving)
			receiver.Listener("RemoveDoneListener");
		foreach (Transform child in mMapContainer.GetComponentsInChildren<Transform>(true))
		{
			// Only direct children are destroyed; Destroy takes each one's subtree with it.
			if (child.parent == mMapContainer.transform)
				Destroy(child.gameObject);
		}

		mMapName = _map;
		Application.LoadLevelAdditive("Map_" + _map);
		// The built scene must have a root named "Map_" plus the room name, which is then moved
		// under the container.
		GameObject map = GameObject.Find("Map_" + _map);
		map.transform.parent = mMapContainer.transform;
		Engine.Show("room " + _map);

		csCharacterController player = mPlayerObject.GetComponent<csCharacterController>();
		// The hero switches to the new room's grid before it is placed, so its tile is looked up
		// there.
		player.mTileController = map.GetComponent<csTileController>();
		player.PlaceOnTile(_tile, _direction);

		// Saving here records the new room and tile, unless mSaveState is off.
		Save();
	}

	/// <summary>Writes the save: the hero, the room and the tile with the flags and items. Not while
	/// mSaveState is off, as it is while a chaser is out.</summary>
	public bool Save()
	{
		if (!mSaveState)
			return false;
		csCharacterController player = mPlayerObject.GetComponent<csCharacterController>();
		mInfoController.SetStringData("SAVE_CHAR_TYPE", mCharType);
		mInfoController.SetStringData("SAVE_MAP_INDEX", mMapName);
		// Written in the "x_y" form that Start splits on load.
		mInfoController.SetStringData("SAVE_TILE_INDEX", player.mCurrentIndex.x + "_" + player.mCurrentIndex.y);
		mInfoController.SetStringData("SAVE_DIRECTION", player.mCharacterDirection);
		mInfoController.SaveData();
		return true;
	}

	public void MoveMainScene()
	{
		// Level 0 is the title scene.
		Application.LoadLevel(0);
	}
}
