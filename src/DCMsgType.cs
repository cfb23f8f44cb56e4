/// <summary>
/// Kinds for DCObject.message; the base class acts only on ActionImpact.
/// </summary>
public enum DCMsgType
{
	ActionImpact = 0,
	switchMessage = 1,
}
