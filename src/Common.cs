/// <summary>
/// Holds one shared static name, which stays empty until other code sets it.
/// </summary>
public  class Common
{
	public static string playerStandGroundName=string.Empty;
}
