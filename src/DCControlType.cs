/// <summary>
/// The two control modes, screenControl and accelControl, valued 0 and 1.
/// </summary>
public enum DCControlType
{
	screenControl = 0,
	accelControl = 1,
}
