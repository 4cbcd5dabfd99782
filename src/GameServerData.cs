/// <summary>
/// Version and server settings; PlayerData saves isScan and ExperienceURL to its XML file.
/// </summary>
public class GameServerData
{
	public string version=string.Empty;
	public string downLoadApkUrl=string.Empty;
	public string validateUrl="http://203.0.113.11/app/index.php";
	public bool isScan=false;
	public string ExperienceURL="http://www.cardworld.example/demo";
}
