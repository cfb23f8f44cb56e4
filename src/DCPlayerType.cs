/// <summary>
/// 플레이어 종류
/// </summary>
public enum DCPlayerType
{
	
	/// <summary>
	/// Zero means no player, and players 1 to 4 match their numbers.
	/// </summary>
	DCDefault	= 0,	//  기본
	player1		= 1,	//  1	플레이어
	player2 	= 2,	//  2	플레이어	
	player3		= 3,	//  3	플레이어
	player4		= 4,	//  4	플레이어
		
}
