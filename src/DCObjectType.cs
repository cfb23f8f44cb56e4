// DCObjectType.cs
using UnityEngine;

/// <summary>
/// 오브젝트 타입 종류
/// </summary>
public enum DCObjectType
{
	DCDefault = 0,				//	기본타입
	
	loading   = 1,		// 로딩
	
	titleBG		= 10,		// 타이틀 배경
	gameBG		= 11,		// 게임 배경
	rank		= 12,		// 랭킹
	
	titleMenu	= 20,		// 타이틀 메뉴	
	optionMenu	= 21,		// 옵션 메뉴
	pauseMenu	= 22,		// 일시정지 메뉴
	mainUI		= 23,		// 메인 UI
	bulletUI	= 24,		// 총알 UI
	oppUI		= 25,		// 상대편 UI
	background	= 26,		// 배경
	gameStat	= 27,		// 게임통계
	credit		= 28,		// 게임종료
	eliminated	= 29,		// 이번게임 탈락처리
	gameResult	= 30,		// 게임결과
	roundInfo	= 31,		// 라운드정보
	roundBox	= 32,		// 라운드박스
	seasonResult = 33,		// 시즌결과
	seasonResultTrophy = 34,// 시즌결과 트로피
	selectTournament = 35,	// 토너먼트 선택
	shop		= 36,		// 상점
	tournamentInfo = 37,	// 토너먼트 정보
	tournamentSimpleInfo = 38,// 토너먼트 간단정보
	switchDlg	= 39,		// 설정 다이얼로그
	instantMsg	= 40,		// 인스턴트 메시지
	shopConfirmDlg	= 41,	// 상점 확인 다이얼로그
	upgradeConfirmDlg	= 42,	// 업그레이드 확인 다이얼로그
	seasonRetryDlg		=43,	// 시즌 재도전 다이얼로그
	bgControl	= 44,			// Background Controller
	instantRoundResult	= 45,	// 라운드 승패 결과 인스턴스
	reviveMenu =46,				// 부활 Menu 표시
	practiceInfo	=47,		// 연습모드 설명
	practiceResult	=48,		// 연습모드 결과
	rewardHelp		=49,		// 리워드 설명
	tournamentIntro		=50,		// 토너먼트 소개
	help				=51,	// 도움말
	reviewReward		=52,	// 리뷰 보상
	countAnim			=53,	// 카운트다운 애니메이션
	exitMenu			=54,	// 종료메뉴
	boost2x				=55,	// boost2x 
	hintWindow			=56,	// 힌트 정보 
	
	
	
	/// <summary>
	/// Members without a value count on by one from here: arrow is 101 and messageSpeedloader is
	/// 110. Inserting a member shifts all later values.
	/// </summary>
	aimSystem	= 100,			// aimsystem
	arrow				,		// 화살표
	playModel			,		// 해당 모델
	targetProvider		  ,		// 타겟 생성기
	timeScaleAnimator	  ,		// 타임 스케일 애니매이터
	comboMessage		  ,		// 콤보 메세지
	bullsEyeMessage		  ,		// 한방 메세지
	doubleMessage		  ,		// 더블 메세지
	tripleMessage		  ,		// 트리플 메세지
	messageBoost2x		  ,		// 메세지 부스트 2배
	messageSpeedloader	  ,		// 메세지 S/L
	
	/// <summary>
	/// Each block starts on a round value. Items run from 150 to 152 and can grow up to 199.
	/// </summary>
	item_genarade	= 150	,		// 아이템
	item_x2				,		// 아이템 2배	
	item_speedLoader		,		// 아이템	

	bottle		= 200		,		// 병	
	window					,		// 창
	bottle2					,		// 날라가는 병
	window2					,		// 날라가는 창
	window3					,		// 날라가는 창3
	cube					,
	tall					,
	circle					,
	windowMove				,		// 흔들리는 창
		
	/// <summary>
	/// Each _nb value is the matching value from the block above plus 50, up to tall_nb.
	/// </summary>
	bottle_nb	= 250		,		// 병	
	window_nb				,		// 창
	bottle2_nb				,		// 날라가는 병
	window2_nb				,		// 날라가는 창
	window3_nb				,		// 날라가는 창3
	cube_nb					,
	tall_nb					,
	
	/// <summary>
	/// This list adds roundGrass before tall, so tall_frag is 282, while tall_nb is 256 and tall is
	/// 206.
	/// </summary>
	bottle_frag = 275		,		// 병 파편	
	window_frag				,		// 창
	bottle2_frag			,		// 날라가는 병
	window2_frag			,		// 날라가는 창
	window3_frag			,		// 날라가는 창3
	cube_frag				,
	roundGrass_frag			,
	tall_frag				,
	circle_frag				,
		

	ptc_firework	= 300		,		// 폭죽 파티클
	ptc_explosion				,		// 폭발
	ptc_2x						,
	ptc_speedLoader				,

}
