/// <summary>
///  오브젝트 시작시간 종류
/// </summary>
public enum StartType
{
    SinceFromStart = 0,			//오브젝트 시작시	
	/// <summary>
	/// Values count on from 0, so this is 1 and SinceFromSpecGen is 3.
	/// </summary>
	SinceFromPrevEntityEnd,		//이전 오브젝트의 끝나는 시간			
	SinceFromSpecEntityEnd,		//특정 오브젝트의 끝나는 시간			
	SinceFromSpecGen,			//특정타겟이 등장했을 시간
	    
}
