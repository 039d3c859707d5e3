/*
 * Runs the chess puzzle on map 2-4. Using the white king shows a board, a click or touch places
 * the king, and one second later the click point is checked against a single target square to win
 * or die. CustomStart builds 64 square bounds in UI-camera world units, for Demian only.
 * RePosition snaps the click to a square for display, while CheckPosition tests the raw point.
 * Winning sets Success_Chess and unlocks the tile 9-0 event; losing shows a red background and
 * kills the character.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_2_4_Chess : csEventObjectBase
{
    public csItemHaveEvent mTile_9_0_Event;
    public GameObject mRedBgObj;
    private int mIndex;

    /// <summary>
    /// Each square is stored as (left, right, top, bottom): x and y bound the click's x, while z
    /// and w bound its y. The list index is row*8 + column.
    /// </summary>
    private List<Vector4> mChessRect = new List<Vector4>();
    Vector3 mMousePos = Vector3.zero;

    public override void CustomStart()
    {
        base.CustomStart();

        if (mCharType == "Demian")
        {
            Vector4 _vec = Vector4.zero;
            // Square 0 spans x -1 to -0.75 and y 9 to 9.25. Each column adds 0.25 to x and each
            // row 0.25 to y, so square 28 (row 3, column 4) spans x 0 to 0.25 and y 9.75 to 10.
            _vec = new Vector4(-1f, -0.75f, 9.25f, 9f);
            for (int i = 0; i < 8; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    mChessRect.Add(_vec);
                    _vec.x = _vec.x + 0.25f;
                    _vec.y = _vec.y + 0.25f;
                }
                _vec.z = _vec.z + 0.25f;
                _vec.w = _vec.w + 0.25f;
                _vec.x = -1f;
                _vec.y = -0.75f;
            }
        }
    }

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		base.Listener (_tag, _info);
		
		if (_tag == "ACTION")
        {
            csBGMManager.PlayEffect("sound_2_21_chess");
            mPlayController.ShowMessagePopup(LO.String("text_2_4_11"), this, "Not");
        }
        else if (_tag == "ITEMUSE")
        {
            string check_key = _info["ITEM"];

            if (check_key == "item_2_1_white_king")
            {
                mPlayController.HideKeyPad();
                mInfoController.SubItemCount("item_2_1_white_king", "1");
                mInfoController.SetStringData("Use_item_2_1_white_king", "Y");
                mPlayController.ShowMessagePopup(LO.String("text_2_4_12"), this, "ShowChess");
            }
        }
        else if (_tag == "ShowChess")
        {
            mPlayController.ShowChess(this);
        }
        else if (_tag == "ButtonActionListener")
        {
            csBGMManager.PlayEffect("sound_2_22_chess2");

            // A touch, when present, replaces the mouse position.
            mMousePos = mPlayController.mUiCamera.ScreenToWorldPoint(Input.mousePosition);
            if (Input.touchCount > 0)
                mMousePos = mPlayController.mUiCamera.ScreenToWorldPoint(Input.GetTouch(0).position);
            Vector3 _changePos = RePosition(mMousePos);
            // The 0.05 upward shift applies only to the point kept for CheckPosition, not to the
            // snapped king position.
            mMousePos = new Vector3(mMousePos.x, mMousePos.y + 0.05f, mMousePos.z);

            mPlayController.ShowKing(_changePos);
            // CheckPosition reads mMousePos one second later, after the king is drawn.
            Invoke("CheckPosition", 1f);
        }
        else if (_tag == "Win")
        {
            csBGMManager.PlayEffect("sound_0_17_door_lock_open");

            mPlayController.HideChess();
            mPlayController.ShowMessagePopup(LO.SysString("sys_event_open2"), this, "Not");

            mInfoController.SetStringData("Success_Chess", "Y");
            mTile_9_0_Event.mEventState = "UNLOCK";
        }
        else if (_tag == "Lose")
        {
            csBGMManager.PlayEffect("sound_2_23_attack");

            mPlayController.HideChess();
            mRedBgObj.SetActive(true);
            mCharController.CharacterDie("Default", 0.5f);
        }
	}

    /// <summary>
    /// Only square 43 wins (row 5, column 3: x -0.25 to 0, y 10.25 to 10.5). The shifted click
    /// point must fall inside it, and any failed test loses.
    /// </summary>
    private void CheckPosition()
    {
        if (mChessRect[43].x < mMousePos.x)
        {
            if (mChessRect[43].y >= mMousePos.x)
            {
                if (mChessRect[43].z > mMousePos.y)
                {
                    if (mChessRect[43].w < mMousePos.y)
                    {
                        Listener("Win");
                    }
                    else
                    {
                        Listener("Lose");
                    }
                }
                else
                {
                    Listener("Lose");
                }
            }
            else
            {
                Listener("Lose");
            }
        }
        else
        {
            Listener("Lose");
        }
    }

    /// <summary>
    /// Walks from square 28 one column left or right, or one row down or up, until the point lies
    /// inside a square. Only the innermost call sets mIndex, so every frame returns that square.
    /// The result sits 0.1375 in from its left and top edges, for example (0.1375, 9.8625, 0) for
    /// square 28.
    /// </summary>
    private Vector3 RePosition(Vector3 _pos, int _index = 28)
    {
        if (mChessRect[_index].x < _pos.x)
        {
            if (mChessRect[_index].y >= _pos.x)
            {
                if (mChessRect[_index].z > _pos.y)
                {
                    if (mChessRect[_index].w < _pos.y)
                    {
                        mIndex = _index;
                    }
                    else
                    {
                        RePosition(_pos, _index - 8);
                    }
                }
                else
                {
                    RePosition(_pos, _index + 8);
                }
            }
            else
            {
                RePosition(_pos, _index +1);
            }
        }
        else
        {
            RePosition(_pos, _index - 1);
        }

        return new Vector3( mChessRect[mIndex].x + 0.1375f, mChessRect[mIndex].z - 0.1375f, 0);
    }
}
