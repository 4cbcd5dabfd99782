/// <summary>
/// Folder prefixes under Resources that are joined to names, so UI plus "Menu" gives "UI/Menu".
/// </summary>
public class ResourcePath
{
	public static string EffictPath="Effect/";
	public static string SingleCardPath="Single/";
	public static string texture="Texture/";
	public static string MainScene="Main/";
	public static string music="Music/";
	public static string UI="UI/";
}
