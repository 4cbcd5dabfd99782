/*
 * Holds one scene's question list and video names; SceneID and the list start empty, and the video
 * fields start null.
 */
using System.Collections.Generic;

public class GameQuestion
{
	public string SceneID;

	public string action_front_video;
	public string action_front_backvideo;

	public string action_back_video;
	public string action_back_backvideo;

	public List<Question> question_list;

	public GameQuestion()
	{
		SceneID =string.Empty ;
		question_list =new List<Question>();
	}
}
