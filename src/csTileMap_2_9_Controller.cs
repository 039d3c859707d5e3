using UnityEngine;
using System.Collections.Generic;

//2_9(RT2) 맵 타일 스크립트
public class csTileMap_2_9_Controller : csEventTileMapBase {
	public csItemHaveEvent mTile_10_14_Event = null;	//h라는 글자가 금간 벽
	public csItemHaveEvent mTile_7_26_Event = null;

	public List<GameObject> mHideFrame = new List<GameObject>();	//아이템 다 주웠으면 오브젝트 보이도록 해야하는 오브젝트 묶음
	public List<GameObject> mShowFrame = new List<GameObject>();

	public List<csTileInfo> mRockLoadInfo = new List<csTileInfo>();		//바위가 굴러오는 타일 정보 묶음
	private bool mRockState = false;		//바위 이벤트가 시작됐는지 여부

	public List<Animator> mRockAnim = new List<Animator>();	//바위가 내려오는 애니메이션, 3개라서 List

	public csTileInfo mTile_7_16_info = null;		//바위가 들이받는 위치 쿡 찔러서 진입통제
	public csTileInfo mTile_8_16_info = null;
	public List<Animator> mRockRightAnim = new List<Animator>();	//오른쪽 함정 애니메이션 묶음

	//custom start
	public override void CustomStart() {
		//주워오면 생성될 미리만들어진 오브젝트 사용여부 정보열기
		string _st_pen = mInfoController.GetStringData( "Get_item_2_9_pen" );	//만년필
		string _st_hammer = mInfoController.GetStringData( "Get_item_2_9_small_hammer" );	//작은 해머
		string _st_bucket = mInfoController.GetStringData( "Use_item_2_4_blood_bucket");	//피 양동이 사용 여부
		string _st_draw = mInfoController.GetStringData( "Map_2_7_Piano_Aim" );
		string _st_right_rock = mInfoController.GetStringData( "Map_2_9_Right_Rock_Event" );		//오른쪽 바위 이벤트
		string _st_smile_draw = mInfoController.GetStringData( "Map_2_9_Smile" );

		//웃음 이벤트 이후 다시 맵 진입 시 위스퍼 재생
		if ( _st_smile_draw == "Y" ) {
			csBGMManager.PlayEffect( "sound_0_100_whisper_loop" );
		}

		//2_9 맵 BGM
		csBGMManager.PlayBGM( "BGM_floor_2" );

		//오른쪽 함정 이벤트가 이미 발생했다면 떨어진 상태로 표시
		if ( _st_right_rock == "Y" ) {
			for ( int i = 0; i < this.mRockRightAnim.Count; ++i ) {
				this.mRockRightAnim[i].gameObject.SetActive( true );
				this.mRockRightAnim[i].SetTrigger( "DOWN" );
			}

			//타일 진입 막아버림
			this.mTile_7_16_info.mEnableMove = false;
			this.mTile_7_16_info.mHaveEvent = false;

			this.mTile_8_16_info.mEnableMove = false;
			this.mTile_8_16_info.mHaveEvent = false;
		}

		if ( _st_draw == "Y") {
			//UNLOCK로 상태변화
			mTile_7_26_Event.mEventState = "UNLOCK";
		}

		//아이템 획득 여부에 따라 액자 오브젝트 교체
		if ( _st_pen == "Y" ) {
			this.mHideFrame[ 0 ].SetActive( false );
			this.mShowFrame[ 0 ].SetActive( true );
		}
		if ( _st_hammer == "Y" ) {
			this.mHideFrame[ 1 ].SetActive( false );
			this.mShowFrame[ 1 ].SetActive( true );
		}
		if ( _st_bucket == "Y") {
			this.mHideFrame[ 2 ].SetActive( false );
			this.mShowFrame[ 2 ].SetActive( true );

			//10,14 피로 적심
			mTile_10_14_Event.mEventState = "UNLOCK";
		}
	}

	//리스너
	public override void Listener( string _tag = "", Dictionary<string, string> _info = null ) {
		base.Listener( _tag, _info );

		if ( _tag == "Map_2_9_StartRock" ) {
			//인형 몸통 여부 체크
			string _st_doll = mInfoController.GetStringData( "Get_item_2_10_doll_body" );
			if ( _st_doll == "Y" ) {
				string _st_can_event = mInfoController.GetStringData( "Map_2_9_StartRock" );
				if ( _st_can_event != "Y" ) {
					//떨어지는 소리
					csBGMManager.PlayEffect( "sound_5_82_rock_fall" );

					//대사 표시
					mPlayController.ShowMessagePopup( LO.String("text_2_9_8"), this, "Not" );

					//Y 이후로 이벤트 영구차단
					mInfoController.SetStringData( "Map_2_9_StartRock", "Y" );
				}
			}

		} else if ( _tag == "Map_2_9_Rock" ) {
			string _st_doll = mInfoController.GetStringData( "Get_item_2_10_doll_body" );
			if ( _st_doll == "Y" ) {
				if ( mRockState == false ) {
					mRockState = true;

					//타일들 차단
					for ( int i = 0; i < this.mRockLoadInfo.Count; ++i ) {
						mRockLoadInfo[i].mEnableMove = false;
					}

					this.mRockAnim[0].gameObject.SetActive( true );
					this.mRockAnim[0].SetTrigger( "ING" );

					//다음 바위
					base.Invoke( "RockSecStart", 0.5f );
				}
			}
		} else if ( _tag == "Map_2_9_Shake" ) {
			string _st_draw = mInfoController.GetStringData( "Map_2_7_Piano_Aim" );
			if ( _st_draw == "Y" ) {
				//shake이벤트 아직 발생 안됐다면 일으키기
				string _st_can_event = mInfoController.GetStringData( "Map_2_9_Shake" );
				if ( _st_can_event != "Y" ) {
					csBGMManager.PlayEffect( "sound_3_103_door_slam" );

					//맵 상태 영구 변경 후 진짜로 진행
					mInfoController.SetStringData( "Map_2_9_Shake", "Y" );

					//쉐이크 적용
					mPlayController.ShakeScreen( false );
				}
			}
		} else if ( _tag == "Map_2_9_Smile" ) {
			string _st_watch = mInfoController.GetStringData( "Get_item_2_10_watch" );
			string _st_match = mInfoController.GetStringData( "Get_item_2_10_shot_sword" );
			if ( _st_watch == "Y" && _st_match == "Y" ) {
				//둘 다 Y면 웃음소리 재생
				string _st_can_event = mInfoController.GetStringData( "Map_2_9_Smile" );
				if ( _st_can_event != "Y" ) {
					csBGMManager.PlayEffect( "sound_2_32_laugh2" );

					//귀속삭임 소리 재생, 이미 재생 중이면 걸러짐
					csBGMManager.PlayEffect( "sound_0_100_whisper_loop" );

					//맵 상태 영구 변경 후 진짜로 진행
					mInfoController.SetStringData( "Map_2_9_Smile", "Y" );
				}
			}
		} else if ( _tag == "Map_2_9_Right_Sound_Event" ) {
			string _st_way = mInfoController.GetStringData( "Get_item_2_10_mirror_Y" );
			if ( _st_way == "Y" ) {
				string _st_can_event = mInfoController.GetStringData( "Map_2_9_Right_Sound_Event" );
				if ( _st_can_event != "Y" ) {
					//낙하음
					csBGMManager.PlayEffect( "sound_5_82_rock_fall" );

					//대사 표시
					mPlayController.ShowMessagePopup( LO.String("text_2_9_8"), this, "Not" );

					//맵 상태 영구 변경 후 진짜로 진행
					mInfoController.SetStringData( "Map_2_9_Right_Sound_Event", "Y" );
				}
			}

		} else if ( _tag == "Map_2_9_Right_Rock_Event" ) {
			string _st_way = mInfoController.GetStringData( "Get_item_2_10_mirror_Y" );
			if ( _st_way == "Y" ) {
				string _st_can_event = mInfoController.GetStringData( "Map_2_9_Right_Rock_Event" );
				if ( _st_can_event != "Y" ) {
					//오른쪽 함정 작동
					base.Invoke( "RightRockStart", 0.1f );
				}
			}
		} else if ( _tag == "RemoveDoneListener" ) {
			//다른 맵 갔을 때 위스퍼 계속나면 곤란하니 강제 중지
			csBGMManager.StopEffect( "sound_0_100_whisper_loop" );
		}
	}

	//RightRockStart 오른쪽 함정 작동
	private void RightRockStart() {
		this.mRockRightAnim[0].gameObject.SetActive( true );
		this.mRockRightAnim[0].SetTrigger( "ING" );

		//0.7초 후 다음 애니 초기화
		base.Invoke( "RightRockStart_1", 0.7f );
	}

	private void RightRockStart_1() {
		this.mRockRightAnim[1].gameObject.SetActive( true );
		this.mRockRightAnim[1].SetTrigger( "ING" );

		//0.5초 후 다음 애니 초기화
		base.Invoke( "RightRockStart_2", 0.5f );
	}

	private void RightRockStart_2() {
		this.mRockRightAnim[2].gameObject.SetActive( true );
		this.mRockRightAnim[2].SetTrigger( "ING" );

		//영구차단
		mInfoController.SetStringData( "Map_2_9_Right_Rock_Event", "Y" );

		//0.2초 후 타일 진입 막아버림
		this.Invoke( "MoveFalse", 0.2f ); 
	}

	//타일 진입 막아버림
	private void MoveFalse() {
		this.mTile_7_16_info.mEnableMove = false;
		this.mTile_7_16_info.mHaveEvent = false;

		this.mTile_8_16_info.mEnableMove = false;
		this.mTile_8_16_info.mHaveEvent = false;
	}

	//RockStart
	private void RockSecStart() {
		this.mRockAnim[2].gameObject.SetActive( true );
		this.mRockAnim[2].SetTrigger( "ING" );

		base.Invoke( "LastRockStart", 1.0f );
	}

	private void LastRockStart() {
		this.mRockAnim[1].gameObject.SetActive( true );
		this.mRockAnim[1].SetTrigger( "ING" );

		//바위에 깔려 캐릭터 사망
		mCharController.CharacterDie( "Default", 0.5f );
	}
}
