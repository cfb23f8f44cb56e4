/// <summary>
/// Holds the nested GameType enum, naming two game types from zero.
/// </summary>
public class DCGameConstant
{
	public enum GameType
	{
		episode00 = 0,
		firstIsland = 1,
	}
}
