using UnityEngine;

/// <summary>A thorn trap on a tile: ThornStart raises it, and a hero standing on its tile dies.</summary>
public class csThornController : MonoBehaviour
{
	public void ThornStart()
	{
		gameObject.GetComponent<Animator>().SetTrigger("Thorn");
		csCharacterController player = GameObject.Find("PlayGameController").GetComponent<csPlayGameController>().mPlayerObject.GetComponent<csCharacterController>();
		if (player.mTileController.GetIndex(transform.position) == player.mCurrentIndex)
			player.CharacterDie("Default", 0.5f);
	}
}
