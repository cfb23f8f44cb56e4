/// <summary>
/// 타겟 종류
/// </summary>
public enum TargetType
{
	/// <summary>
	/// Values leave gaps, so bird2 is 11 rather than 1. Don't treat them as consecutive.
	/// </summary>
	bird1 = 0,
	bird2 = 11,
	birdAttack1 = 20,
	birdAttack2 = 21,
	balloon = 50,
	bomb1 = 100,
	itemBox = 200,
}
