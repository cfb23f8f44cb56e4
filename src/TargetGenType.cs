/// <summary>
///  타겟 인스턴스 방식 
/// </summary>
public enum TargetGenType
{
    keepAmount = 0, //일정 수 유지.	유지시간,연출시간,종료조건 무시, 동시등장수에 따라 바로 등장좌표에 나타난다.
	/// <summary>
	/// Counting on from keepAmount, bomb is 1 and otherTargetGen is 3.
	/// </summary>
	bomb,            //	한번에 쫘라락 나타난다.  생성수만큼 나타난다.
	sequence,        //	SetCount에 따라  연출시간에 의해 순서대로 나타난다.
	otherTargetGen	//다른 타겟이 등장할 때. 이전 옵션에 따라 나타난다.
}
