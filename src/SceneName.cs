/// <summary>
/// Scene names kept as static strings, each matching its field name; they are public and not
/// readonly, so any code can reassign them.
/// </summary>
public class SceneName {
	public static string Birds="Birds";
	public static string DinosaurWorld="DinosaurWorld";
	public static string HappyJungle="HappyJungle";
	public static string InsectWorld="InsectWorld";
	public static string Loading="Loading";
	public static string SingleCard="SingleCard";
	public static string UnderwaterWorld="UnderwaterWorld";
	public static string GameLogin="GameLogin";
	public static string Experience="Experience";
}
