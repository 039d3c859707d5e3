/*
 * Kills the player on map 2-6 for moving too far without stopping. Update compares the character's
 * current tile index with an anchor index, and a jump of two or more tiles starts a death
 * sequence. That sequence is a chain of callbacks: CharDie pans the player camera to the monster
 * eye, the pan's "Camera_Target_Changed_1" tag re-enters Listener to swap the eye objects and
 * zoom, and the zoom's "CameraSizeChanged" tag plays the cry, shakes the screen and kills the
 * character. The character controller is fetched lazily from the tile controller's player object.
 */
using UnityEngine;
using System.Collections.Generic;

public class csEvent_2_6_CharMoveSpeed : csEventReceiver
{
    public csTileMap_2_6_Controller mTileController;
    public GameObject mMonsterEye;
    public GameObject mMonsterShowEye;

    private GameObject mTrackingCam;
    private csCameraTracking mTrackingCom;
    private Camera mCarmera;
    
    private csCharacterController mCharController;

    /// <summary>
    /// Clearing this stops all movement checks; Listener still fetches the controller itself if
    /// Update never did.
    /// </summary>
    public bool mIsUpdate = true;

    private Vector2 mCurrentPosIndex = Vector2.zero;
    /// <summary>
    /// Anchor tile index. It only advances when the character is in an idle state, so it marks
    /// where the last stop was.
    /// </summary>
    private Vector2 mAgoPosIndex = Vector2.zero;
    void Start()
    {
        mTrackingCam = GameObject.Find("TrackingCameraBase");
        mTrackingCom = mTrackingCam.GetComponent<csCameraTracking>();
        mCarmera = mTrackingCam.GetComponentInChildren<Camera>();
    }

    void Update()
    {
        if (mIsUpdate)
        {
            // First frame only: the anchor starts equal to the current tile, so no jump is
            // measured.
            if (mCharController == null)
            {
                mCharController = mTileController.mPlayController.mPlayerObject.GetComponent<csCharacterController>();
                mCurrentPosIndex = mCharController.mCurrentIndex;
                mAgoPosIndex = mCurrentPosIndex;
            }

            mCurrentPosIndex = mCharController.mCurrentIndex;
            // At 20 or above the anchor just follows the character, so no distance builds up.
            if (mCharController.mIsPlayerMove < 20)
            {
                if (mAgoPosIndex != mCurrentPosIndex)
                {
                    float dist = Vector2.Distance(mAgoPosIndex, mCurrentPosIndex);
                    // This is the straight-line distance in tiles. From (3,4) to (3,6) it is 2 and
                    // triggers; one diagonal step to (4,5) is about 1.41 and does not.
                    if (dist >= 2f)
                    {
                        AudioController.Play("sound_5_83_dragon_scream");
                        mTileController.mPlayController.HideKeyPad();
                        // CharDie runs half a second later, after the scream has begun.
                        Invoke("CharDie", 0.5f);
                    }

                    // Only an idle state moves the anchor, so steps taken without idling in
                    // between add up against the two-tile limit.
                    if (mCharController.mCurrentCharState == "UP_idle" || mCharController.mCurrentCharState == "DOWN_idle"
                    || mCharController.mCurrentCharState == "LEFT_idle" || mCharController.mCurrentCharState == "RIGHT_idle")
                    {
                        mAgoPosIndex = mCurrentPosIndex;
                    }
                }
            }
            else
            {
                mCurrentPosIndex = mCharController.mCurrentIndex;
                mAgoPosIndex = mCurrentPosIndex;
            }
        }
    }

    public void CharDie()
    {
        csCameraTracking camTrack = mTileController.mPlayController.mPlayerCamera.GetComponent<csCameraTracking>();
        camTrack.ChangeTarget(mMonsterEye, 20f, this, "Camera_Target_Changed_1");
    }

    public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
    {
        base.Listener(_tag, _info);

        //짱에서 눈 나오고, 확대 됬을 때 괴물 울부짖음, 캐릭터 죽음
        if (_tag == "Camera_Target_Changed_1")
        {
            csBGMManager.PlayEffect("sound_2_29_monster_eye");
            
            mMonsterEye.SetActive(false);
            mMonsterShowEye.SetActive(true);
            
            csCameraTracking cam = mTileController.mPlayController.mPlayerCamera.GetComponent<csCameraTracking>();
            cam.ChangeCameraSize(0.4f, 4f, this, "CameraSizeChanged");
        }
        else if (_tag == "CameraSizeChanged")
        {
            csBGMManager.PlayEffect("sound_2_28_monster_cry");
            
            mTileController.mPlayController.ShakeScreen(false);
            
            if (mCharController == null)
            {
                mCharController = mTileController.mPlayController.mPlayerObject.GetComponent<csCharacterController>();
            }
            mCharController.CharacterDie("Default", 0.5f);//캐릭터 죽음
        }
    }
}
