using UnityEngine;

/// <summary>
/// Base of the tile events. Like csEventTileMapBase, it finds the play scene at Start, fills the fields its
/// events read and calls CustomStart. The hero sends "ACTION" and "ITEMUSE" to Listener.
/// </summary>
public class csEventObjectBase : csEventReceiver
{
	public csPlayGameController mPlayController;
	public csGameInfoController mInfoController;
	public csCharacterController mCharController;
	public string mCharType = string.Empty;

	void Start()
	{
		GameObject playObject = GameObject.Find("PlayGameController");
		mPlayController = playObject.GetComponent<csPlayGameController>();
		mInfoController = playObject.GetComponent<csGameInfoController>();
		mCharController = mPlayController.mPlayerObject.GetComponent<csCharacterController>();
		mCharType = mPlayController.mCharType;

		CustomStart();
	}

	public virtual void CustomStart(){}
}
