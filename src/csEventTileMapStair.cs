using UnityEngine;

public class csEventTileMapStair : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		csBGMManager.PlayBGM("BGS_Stair_dark");	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
