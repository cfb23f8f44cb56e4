/// <summary>
/// 스테이지 데이터 처리방식
/// </summary>
public enum StageDataControl
{
	/// <summary>
	/// Values count from 0 in listed order, so reordering changes each number.
	/// </summary>
	addData,			//	이전 데이터에 추가하는 방식
	subtractData,		//	이전 데이터에 제거하는 방식
	only,				//  이전 데이터 상관없이 현 그룹에만 속하는 데이터			
	
}
