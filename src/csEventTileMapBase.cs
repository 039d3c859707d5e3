/*
 * Shared base for map scripts. Start finds the PlayGameController object, caches its play, info
 * and player-character controllers and the character type, then calls the CustomStart hook. Update
 * forwards every frame to CustomUpdate.
 */
using UnityEngine;

public class csEventTileMapBase : csEventReceiver {
	
	public GameObject mPlayObject;
	public csPlayGameController mPlayController;
	public csGameInfoController mInfoController;
	public csCharacterController mCharController;
    public string mCharType = string.Empty;
	
	// Use this for initialization
	void Start () {
		
		mPlayObject = GameObject.Find("PlayGameController");
        mPlayController = mPlayObject.GetComponent<csPlayGameController>();
        mInfoController = mPlayObject.GetComponent<csGameInfoController>();
		mCharController = mPlayController.mPlayerObject.GetComponent<csCharacterController>();	
        mCharType = mPlayController.mCharType;
		
		// Called last, so overrides can use every cached field.
		CustomStart();
	}
	
	// Update is called once per frame
	void Update () {
		
		CustomUpdate();
		
	}
	
	public virtual void CustomStart(){}
	
	public virtual void CustomUpdate(){}
}
