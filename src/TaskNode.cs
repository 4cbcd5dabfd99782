/// <summary>
/// Data for one task step: node name, two audio and player names, type, animator values, time and
/// id.
/// </summary>
public class TaskNode
{
	public string nodeName;
	public string audio1;
	public string audio2;

	public string player1;
	public string player2;

	public string type;

	public int animator1=0;
	public int animator2=0;

	public float aniTime;

	public int id=0;

}
