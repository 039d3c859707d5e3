using UnityEngine;
using System.Collections.Generic;

//2_7(LT2) 맵 타일 스크립트
public class csTileMap_2_7_Controller : csEventTileMapBase {
	public GameObject mDadStartPos = null;		//데미안 발견 피니시로 이동용 포지션

	public GameObject mDefaultRabbitObj = null;	//토끼인형 기본 상태용 오브젝트
	public GameObject mBrokenRabbitObj = null;	//토끼인형 몸통 박살낸 후 모습 오브젝트
	public GameObject mEmptyRabbitObj = null;	//토끼인형 눈, 머리까지 박살낸 후의 모습 오브젝트

	public csItemHaveEvent mTile_8_0_Event = null;	//(8,0) 타일용 아이템 이벤트 상속 컴포넌트

	public GameObject mShowCrackObj = null;		//금이 간 거울에 표시해 줄 오브젝트

	private GameObject mDadObj = null;		//데미안 Dad 게임 오브젝트
	//custom start
	public override void CustomStart() {
		//curr info
		string _st_doll = mInfoController.GetStringData( "Get_item_2_10_doll_body" );	//인형 몸통 깬 여부
		//이게 Y라면 인형 몸통깨고 있는 상태에서 탈출한 상태, 최초진입 아님
		string _st_anim = mInfoController.GetStringData( "Map_2_7_Start_Anim" );		//데미안이 발견되는 연출을 거친 여부
		//이게 Y라면 데미안이 따라오고 있는 상태, 최초진입이 아님
		string _st_score = mInfoController.GetStringData( "Get_item_2_8_score" );		//피아노 악보 소지여부
		string _st_mirror = mInfoController.GetStringData( "Get_item_2_7_mirror_G" );	//금이 간 거울 조각 파편을 얻은 여부
		//Y라면 금이 간 거울에 표시해 줄 오브젝트를 킨다

		//금이 간 거울 파편을 얻었다면 위스퍼 재생 및 거울 금 표시 오브젝트 켜기
		if ( _st_mirror == "Y" ) {
			this.Listener( "Whisper", null );

			//작은 관 거울에 표시해 줄 오브젝트, 키기
			mShowCrackObj.SetActive( true );
		}

		//악보를 소지했다면 (8,0) 타일 이벤트를 DOOR로 변경
		if ( _st_score == "Y" ) {
			mTile_8_0_Event.mEventType = "DOOR";
		}

		//인형 몸통에도 칼을 박아넣었다면 토끼인형 몸통 깨진 오브젝트로 교체
		if ( _st_doll == "Y" ) {
			//최초 default 토끼인형 상태 오브젝트 꺼버림
			mDefaultRabbitObj.SetActive( false );

			//토끼인형 소지 여부
			string _st_rabbit = mInfoController.GetStringData( "Get_item_2_7_rabbit_doll" );

			if ( _st_rabbit != "Y" ) {
				//토끼인형 몸통이 깨진 상태 오브젝트 켜버림
				mBrokenRabbitObj.SetActive( true );
			}else {
				//인형 머리까지 깨진 토끼인형 상태 오브젝트 켜버림
				mEmptyRabbitObj.SetActive( true );
			}
		}

		//2_7 맵 최초 진입
		//데미안 따라오는 이벤트 연출 재생 전이라면 스타트 연출용 데미안 생성
		if ( _st_anim != "Y" ) {
			csBGMManager.PlayBGM( "BGM_Mozart_Piano_Concerto_No23_In_A_Major_K488_Adagio" );

			//최초 데미안이 나타날 때 랜덤키패드를 띄우면 안되므로 키 못누르게
			mPlayController.SettingEnableKeyPad( false );

			//키패드 숨김
			mPlayController.HideKeyPad();

			//스타트 연출용 데미안 Dad 오브젝트 생성, 배치(이미 있었던 경우 통과)
			this.CreateStartMonsterDad();

			//1초 후 캐릭터가 먼저 움직이도록 강제 지정
			this.Invoke( "CharMove", 1.0f );
		}else {		//두 번째 진입부터
			//악보 사용 여부에 따라서 BGM 바꿔주기
			string _st_use_score = mInfoController.GetStringData( "Use_item_2_8_score" );
			if ( _st_use_score != "Y" ) {
				csBGMManager.PlayBGM( "BGM_floor_2" );
			}else {
				csBGMManager.PlayBGM( "BGM_Mozart_Piano_sonata_No7_inC_K309" );
			}

			//Map_2_2_Hide_Character 가 Y라면 데미안을 생성하지 않음
			string _st_hide = mInfoController.GetStringData( "Map_2_2_Hide_Character" );
			if ( _st_hide != "Y" ) {
				//최초 진입이 아니라면 바로 생성
				//(CreateStartMonsterDad() 메소드는 시작 연출용으로 만듬)
				this.Invoke( "CreateMonsterDad", 1.0f );
			}
		}
	}

	//캐릭터 움직이기
	private void CharMove() {
		//캐릭터를 정해진 좌표로 이동
		mCharController.gameObject.GetComponent<csCharacterNav>().MoveAndShowDirection( new Vector2( 8.0f, 8.0f ), "UP", this, "StartAnim" );
	}

	//커스텀 리스너
	public override void Listener( string _tag = "", Dictionary<string, string> _info = null ) {
		base.Listener( _tag, _info );

		//맵 시작 시 연출과 관련 함
		if ( _tag == "StartAnim" ) {
			List<ConversationData> _convo_data = new List<ConversationData>();
			_convo_data.Add( ConversationData.CreateData( LO.String("text_2_7_1"), "ui_gameplay_priscilla2_spooky" ) );
			_convo_data.Add( ConversationData.CreateData( LO.String("text_2_7_2"), "ui_gameplay_priscilla2_basic" ) );
			mPlayController.ShowCharacterUserMessagePopup( _convo_data, this, "StartAnim_1" );
		}else if ( _tag == "StartAnim_1") {
			//키패드 숨김
			mPlayController.HideKeyPad();

			csCharacterNav _nav = this.mDadObj.GetComponent<csCharacterNav>();
			_nav.MoveAndShowDirection( new Vector2( 8.0f, 7.0f ), "DOWN", this, "StartAnim_2" );

			//BGM 제자리에서 멈추기
			csBGMManager.CompusionStopBGM();

		}else if ( _tag == "StartAnim_2") {
			List<ConversationData> _convo_data = new List<ConversationData>();
			_convo_data.Add( ConversationData.CreateData( LO.String("text_2_7_3"), "ui_gameplay_theophilus_sneaky" ) );
			_convo_data.Add( ConversationData.CreateData( LO.String("text_2_7_4"), "ui_gameplay_priscilla2_basic" ));
			_convo_data.Add( ConversationData.CreateData( LO.String("text_2_7_5"), "ui_gameplay_theophilus_basic" ) );
			_convo_data.Add( ConversationData.CreateData( LO.String("text_2_7_6"), "ui_gameplay_priscilla2_basic" ) );
			_convo_data.Add( ConversationData.CreateData( LO.String("text_2_7_7"), "ui_gameplay_theophilus_sneaky" ) );
			_convo_data.Add( ConversationData.CreateData( LO.String("text_2_7_8"), "ui_gameplay_priscilla2_basic" ));
			_convo_data.Add( ConversationData.CreateData( LO.String("text_2_7_9"), "ui_gameplay_priscilla2_basic" ));
			mPlayController.ShowCharacterUserMessagePopup( _convo_data, this, "StartAnim_3" );

			//시작 연출 완료 기록
			mInfoController.SetStringData( "Map_2_7_Start_Anim", "Y" );

		}else if ( _tag == "StartAnim_3") {
			mCharController.gameObject.GetComponent<csCharacterNav>().MoveAndShowDirection( new Vector2( 8.0f, 10.0f ), "DOWN", this, "StartAnim_4" );
		}else if ( _tag == "StartAnim_4") {
			//맵 바로 이동
			mPlayController.CompulsionMapMove( new Vector2( 2.0f, 1.0f ), "DOWN", new Vector2( 20, 4 ) );

		}else if ( _tag == "Whisper" ) {		//위스퍼 소리 재생
			//이미 소리가 재생되고 있다면 함수 내부에서 통과됨	
			csBGMManager.PlayEffect( "sound_0_100_whisper_loop" );
		}else if ( _tag == "RemoveDoneListener" ) {
			//footstep, whisper 소리 stop
			csBGMManager.StopEffect( "sound_2_11_footsteps" );
			csBGMManager.StopEffect( "sound_0_100_whisper_loop" );

			//세이브 가능 상태로 되돌림
			mPlayController.mSaveState = true;

		}
	}

	//데미안이 나타나는 연출 때만 쓰는 메소드
	private void CreateStartMonsterDad() {
		//프리실라가 아닐 때를 대비하기 위해 추가
		if(mCharType != "Priscilla") {
			return;
		}

		//씬에 이미 만들어져 있다면 여기서 통과시켜서 중복 등록되지 않도록 함
		if ( mDadObj != null ) {
			return;
		}

		//캐릭터 정보 불러오기
		csPlayGameController _pg_ctrl = mPlayObject.GetComponent<csPlayGameController>();

		mDadObj = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString( "DemianDadBase" );	//게임오브젝트로 할당 후
		mDadObj.transform.parent = _pg_ctrl.mMapContainer.transform;	//생성 후 일단 맵컨테이너의 자식으로 지정

		csCharacterNav _nav = mDadObj.GetComponent<csCharacterNav>();
		_nav.enabled = true;
		_nav.mTileController = this.gameObject.GetComponent<csTileController>();		//타일 겟

		//첫번째 시작 위치용 오브젝트 위치 받아와서 거기로 데미안 강제로 지정
		_nav.mStartPosition = mDadStartPos;
		mDadObj.transform.position = mDadStartPos.transform.position;

		//Z표시순서 조건이 y position값을 기준으로 하기 때문에 z에 y값 지정
		mDadObj.transform.position = new Vector3( mDadObj.transform.position.x, mDadObj.transform.position.y, mDadObj.transform.position.y );

		//UP 방향 idle 애니메이션 지정
		_nav.mAnimator = mDadObj.GetComponentInChildren<Animator>();
		_nav.SetCharAnimState( "UP_idle" );
	}

	//데미안을 추적 상태로 생성시키는 메소드
	private void CreateMonsterDad() {
		//프리실라가 아닐 때를 대비하기 위해 추가
		if(mCharType != "Priscilla") {
			return;
		}

		//씬에 이미 만들어져 있다면 여기서 통과시켜서 중복 등록되지 않도록 함
		if ( mDadObj != null ) {
			return;
		}

		//캐릭터 정보 불러오기
		GameObject _char = mPlayController.mPlayerObject;
		GameObject _cp_tile = mCharController.mPlayerStartTile;	//캐릭터 스폰지점 정보를 받아옴

		mDadObj = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString( "DemianDadBase" );	//게임오브젝트로 할당 후
		mDadObj.transform.parent = mPlayController.mMapContainer.transform;	//생성 후 일단 맵컨테이너의 자식으로 지정

		csMonsterNav _nav = mDadObj.GetComponent<csMonsterNav>();
		_nav.enabled = true;
		_nav.mTileController = this.gameObject.GetComponent<csTileController>();

		//캐릭터 스폰지점으로 데미안 위치 지정
		_nav.mStartPosition = _cp_tile;
		mDadObj.transform.position = _nav.mStartPosition.transform.position;

		//데미안 방향 오브젝트 필요
		csMonsterDirection _dir_ctrl = mDadObj.GetComponent<csMonsterDirection>();
		_dir_ctrl.enabled = true;
		_dir_ctrl.mPlayerObject = _char;	//캐릭터 지정
		_dir_ctrl.mIsPlaying = true;	//추적하는 대상 방향 표시

		//AI 켜기
		_nav.mCharFollowStop = false;

		//데미안 추적 BGM
		csBGMManager.PlayBGM( "BGM_monster" );


		//데미안 추적 시작 하면서 footsteps 발소리 재생
		csBGMManager.PlayEffect( "sound_2_11_footsteps" );

		//추적 중에는 세이브 불가
		mPlayController.mSaveState = false;
	}
}
