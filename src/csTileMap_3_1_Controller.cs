using UnityEngine;
using System.Collections.Generic;

//3_1(DT1) 맵 타일 스크립트
public class csTileMap_3_1_Controller : csEventTileMapBase {
	//잭 피스 아이템 오브젝트
	public GameObject mPieceObj = null;

	//타일 정보
	public csTileInfo mTile_8_6_Info = null;	//잭 피스가 놓인 타일
	public csItemHaveEvent mTile_3_4_Event = null;
	//아이템 오브젝트
	public List<GameObject> mAxeObj;

	//custom start
	public override void CustomStart() {
		if ( mCharType == "Demian" ) {
			csBGMManager.PlayBGM( "BGS_floor3_yewbic_ambience07_internal" );

			csBGMManager.PlayEffect( "sound_3_01_howl" );

			//맵 진입 이벤트 스토리 연출
			string _st_anim = mInfoController.GetStringData( "Map_3_1_Start_Anim" );
			//Map_3_3_Page_12_Animation = 3_3 맵 이벤트 진행 여부
			string _st_page_anim = mInfoController.GetStringData( "Map_3_3_Page_12_Animation" );
			if ( _st_anim != "Y" ) {
				mPlayController.ShowCenterMessageSingle( LO.String( "text_3_1_1" ), this, "StartAnim_1" );

			}

			if ( _st_page_anim == "Y" ) {
				string _st_piece = mInfoController.GetStringData( "Get_item_3_1_jack_piece" );
				if ( _st_piece != "Y" ) {
					//잭 피스 타일 정보 변경
					mTile_8_6_Info.mEnableMove = false;
					mTile_8_6_Info.mHaveEvent = true;

					//잭 피스 오브젝트 생성
					mPieceObj.SetActive( true );
				}

				//Map_3_3_Animation = 피라미드 애니메이션 지켜봤는지 체크
				string _st_anim_check = mInfoController.GetStringData( "Map_3_3_Animation" );
				if ( _st_anim_check == "Y" ) {
					//킹, 잭, 퀸 피스 사용 여부
					string _st_king = mInfoController.GetStringData( "Use_item_3_5_king_piece" );
					string _st_jack = mInfoController.GetStringData( "Use_item_3_1_jack_piece" );
					string _st_queen = mInfoController.GetStringData( "Use_item_3_6_queen_piece" );
					//하나라도 사용하지 않았다면 이벤트 타입으로
					if ( _st_king != "Y" || _st_jack != "Y" || _st_queen != "Y" ) {
						mTile_3_4_Event.mEventType = "EVENT";
					} else if ( _st_king == "Y" && _st_jack == "Y" && _st_queen == "Y" ) {
						//피라미드 연출 재생 여부
						string _st_pyramid_state = mInfoController.GetStringData( "Map_3_Pyramid_State" );
						if ( _st_pyramid_state != "Y" ) {
							//이벤트 재생
							List<string> _st_list = new List<string>();
							_st_list.Add( LO.String( "text_3_1_9" ) );
							_st_list.Add( LO.String( "text_3_1_10" ) );
							mPlayController.ShowCenterMessageMulti( _st_list, this, "Map_3_1_Pyramid_Anim","1" );
							//연출 재생 기록
							mInfoController.SetStringData( "Map_3_Pyramid_State", "Y" );
						}

						//도끼 오브젝트 활성
						mAxeObj[0].SetActive( true );
						mAxeObj[1].SetActive( true );
					}
				}
			}

		}else if ( mCharType == "Priscilla" ) {
			//거울 조각 4개 소유여부
			string _st_mirror_y = mInfoController.GetStringData( "Get_item_2_10_mirror_Y" );
			string _st_mirror_w = mInfoController.GetStringData( "Get_item_2_8_mirror_W" );
			string _st_mirror_g = mInfoController.GetStringData( "Get_item_2_7_mirror_G" );
			string _st_mirror_n = mInfoController.GetStringData( "Get_item_1_8_mirror_N" );

			//3층 BGM
			csBGMManager.PlayBGM( "BGM_floor_3" );

			if ( _st_mirror_y == "Y" && _st_mirror_w == "Y" && _st_mirror_g == "Y" && _st_mirror_n == "Y" ) {
				//미사용 상태라면 아이템소비 처리
				string _st_sledgehammer = mInfoController.GetStringData( "Use_item_3_7_sledgehammer" );
				if ( _st_sledgehammer != "Y" ) {
					//아이템 소비 처리, 내부에서 갯수 체크도 하고, amount==0이면 사라지도록 하므로 굳이 밖에서 갯수 체크를 안해도 됌
					mInfoController.SubItemCount( "item_3_7_sledgehammer", "1" );

					//소비 후 Y 기록
					mInfoController.SetStringData( "Use_item_3_7_sledgehammer", "Y" );

					//대사 적용
					mPlayController.ShowMessagePopup( LO.String( "text_3_1_12" ), this, "Not" );

				}

				csBGMManager.PlayEffect( "sound_0_100_whisper_loop" );
			}



			//맵 진입 이벤트 스토리 연출
			string _st_pr_anim = mInfoController.GetStringData( "Map_3_1_Pr_Start_Anim" );
			if ( _st_pr_anim != "Y" ) {
				mPlayController.ShowCharacterMessagePopup( LO.String( "text_3_1_11" ), "ui_gameplay_priscilla2_basic", this, "Not" );
				
				mInfoController.SetStringData( "Map_3_1_Pr_Start_Anim", "Y" );
			}

			//도끼 오브젝트 켜기
			mAxeObj[ 0 ].SetActive( true );
			mAxeObj[ 1 ].SetActive( true );
		}
	}

	//이벤트 리스너
	public override void Listener( string _tag = "", Dictionary<string, string> _info = null ) {
		base.Listener( _tag, _info );

		if ( _tag == "StartAnim_1" ) {
			mPlayController.ShowCharacterMessagePopup( LO.String( "text_3_1_2" ), "ui_gameplay_demian1_hate", this, "Not" );

			//게임플레이 맵 진입 연출 기록
			mInfoController.SetStringData( "Map_3_1_Start_Anim", "Y" );

		} else if ( _tag == "TileAnim") {
			//조커 획득 여부 체크
			string _st_joker = mInfoController.GetStringData( "Get_item_3_5_joker" );
			if ( _st_joker == "Y" ) {
				string _st_check = mInfoController.GetStringData( "TileAnim_1_State" );
				if ( _st_check != "Y") {
					mPlayController.ShowCenterMessageSingle( LO.String( "text_3_1_1" ), this, "TileAnim_2" );

					mInfoController.SetStringData( "TileAnim_1_State", "Y" );
				} else {
					string _st_clear = mInfoController.GetStringData( "Map_3_3_Animation" );
					if ( _st_clear == "Y" ) {
						string _st_again = mInfoController.GetStringData( "TileAnim_2_State" );
						if ( _st_again != "Y" ) {
							csBGMManager.PlayEffect( "sound_3_103_door_slam" );

							//쉐이크 적용
							mPlayController.ShakeScreen( false );

							//출구 가로막힘 대사
							mPlayController.ShowCharacterMessagePopup( LO.String( "text_3_1_6" ), "ui_gameplay_demian1_hate", this, "Not" );

							mInfoController.SetStringData( "TileAnim_2_State", "Y" );
						}
					}
				}
			}
		} else if ( _tag == "TileAnim_2") {
			mPlayController.ShowCharacterMessagePopup( LO.String( "text_3_1_3" ), "ui_gameplay_demian1_basic", this, "TileAnim_3" );

		} else if ( _tag == "TileAnim_3") {
			mPlayController.ShowMessagePopup( LO.String( "text_3_1_4" ), this, "TileAnim_4" );

		} else if ( _tag == "TileAnim_4") {
			mPlayController.ShowCharacterMessagePopup( LO.String( "text_3_1_5" ), "ui_gameplay_demian1_hate", this, "Not" );

		} else if ( _tag == "Map_3_1_Pyramid_Anim") {
			//피라미드 연출 후 대사
			mPlayController.ShowCharacterMessagePopup( LO.String( "text_3_1_11" ), "ui_gameplay_demian1_hate", this, "Not" );

		} else if ( _tag == "Pr_Broken") {
			if ( mCharType == "Priscilla" ) {
				//낙하 조건 점검
				string _st_drop = mInfoController.GetStringData( "Map_2_9_Right_Rock_Event" );
				if ( _st_drop == "Y" ) {
						//아이템 사용여부
						string _st_sledgehammer = mInfoController.GetStringData( "Use_item_3_7_sledgehammer" );
						if ( _st_sledgehammer != "Y" ) {
							//대사 적용
							mPlayController.ShowMessagePopup( LO.String( "text_3_1_12" ), this, "Not" );

							//아이템 소비 처리, 내부에서 갯수 체크도 하고, amount==0이면 사라지도록 하므로 굳이 밖에서 갯수 체크를 안해도 됌
							mInfoController.SubItemCount( "item_3_7_sledgehammer", "1" );

							//소비 후 Y 기록
							mInfoController.SetStringData( "Use_item_3_7_sledgehammer", "Y" );
						}
				}
			}
		} else if ( _tag == "RemoveDoneListener" ) {
			//다른 맵 갔을 때 소리 계속나면 곤란하니 강제 중지
			csBGMManager.StopEffect( "sound_3_01_howl" );
			csBGMManager.StopEffect( "sound_0_100_whisper_loop" );
		}
	}
}
