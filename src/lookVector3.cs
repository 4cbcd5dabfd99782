/// <summary>
/// Six directions along the three axes, both ways along each.
/// </summary>
public enum lookVector3
{
	forward,
	back,
	left,
	right,
	up,
	down
}
