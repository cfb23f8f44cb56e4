/// <summary>
///  타겟 종료시간 종류( duration, downCount는 타겟 시작시간 기준이다.)
/// </summary>
public enum TargetEndType
{
    duration =0,	//	지속시간이 지나면 내려온다.
	/// <summary>
	/// Counting on from duration at 0, downCount is 1 and genTime is 2.
	/// </summary>
	downCount,		//  다운카운트 수가 0이 된 시점에서 바로 없앤다.
	genTime			//	다음 타겟이 등장할 때 시간에서  없앤다.요건 duration 기능에다가 인스턴스 시간이 제외된 기준으로 바뀐다.
}
