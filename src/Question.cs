/// <summary>
/// Plain record for one quiz question. It holds the question's text, video and sprites, the current
/// animal sprite with front and back videos, and a knowledge section with title, sprite, text and
/// video. The constructor sets QuestionID to 0 and every string to empty.
/// </summary>
public class Question
{
	public int QuestionID;
	public string QuestionText;
	public string QuestionVideo;
	public string QuestionTitleSprite;
	public string QuestionAnimalSprite;


	public string CurrentAnimalSprite;
	public string CurrentVideo;
	public string CurrentBackVideo;


	public string knowledgeTitle;
	public string knowledgeSprite;
	public string knowledgeText;
	public string knowledgeVideo;

	public Question()
	{
		QuestionID=0;
		QuestionText =string.Empty ;
		QuestionVideo =string.Empty ;
		QuestionTitleSprite =string.Empty ;
		QuestionAnimalSprite =string.Empty ;

		CurrentAnimalSprite =string.Empty ;
		CurrentVideo =string.Empty ;
		CurrentBackVideo =string.Empty ;

		knowledgeTitle =string.Empty ;
		knowledgeText =string.Empty ;
		knowledgeVideo =string.Empty ;
		knowledgeSprite =string.Empty ;
	}
}
