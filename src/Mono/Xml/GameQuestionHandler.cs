/*
 * Builds GameQuestion records from XML events pushed by SmallXmlParser. A SceneID element opens a
 * record and takes its id and four action video attributes. Each Question element inside it opens
 * a Question, which OnChars fills from the text of its child elements, matched by exact name. The
 * end of a Question appends it to the open record, and the end of SceneID appends the record to
 * GameQuestion_list, so elements must be nested SceneID, Question, field.
 */
using UnityEngine;

using System.Collections.Generic;
using Mono.Xml;
namespace Mono.Xml{
	class GameQuestionHandler:SmallXmlParser.IContentHandler{
		public List<GameQuestion> GameQuestion_list=new List<GameQuestion>();
		GameQuestion gameQuestion;
		Question question;
		string SceneID;
		int QuestionID;
		string QuestionText;
		string QuestionVideo;
		string QuestionTitleSprite;
		string CurrentAnimalSprite;
		public string CurrentVideo;
		public string CurrentBackVideo;
		string knowledgeTitle;
		string knowledgeText;
		string knowledgeVideo;
		string tempName;
		#region IContentHandler implementation
		public void OnStartParsing (SmallXmlParser parser)
		{
			
		}
		public void OnEndParsing (SmallXmlParser parser)
		{
			
		}
		public void OnStartElement (string name, SmallXmlParser.IAttrList attrs)
		{
			if(name=="SceneID"){
				gameQuestion=new GameQuestion();
				gameQuestion.SceneID=attrs.GetValue("id");
				gameQuestion.action_front_video=attrs.GetValue("action_front_video");
				gameQuestion.action_front_backvideo=attrs.GetValue("action_front_backvideo");
				gameQuestion.action_back_video=attrs.GetValue("action_back_video");
				gameQuestion.action_back_backvideo=attrs.GetValue("action_back_backvideo");
			}
			if(name=="Question"){
				question=new Question();
			}
			// Remembers the open element so OnChars knows which field its text belongs to. Any end
			// tag clears the name again, so text outside a leaf element is dropped.
			tempName=name;
		}
		public void OnEndElement (string name)
		{
			if(name=="SceneID"){
				GameQuestion_list.Add(gameQuestion);
			}
			if(name=="Question"){
				gameQuestion.question_list.Add(question);
			}
			tempName=string.Empty;
		}
		public void OnChars (string s)
		{
			if(tempName=="QuestionID"){
				// A QuestionID that isn't a whole number leaves 0, because TryParse writes 0 when
				// it fails.
				int.TryParse(s,out question.QuestionID);
			}
			if(tempName=="QuestionText"){
				question.QuestionText=s;
			}
			if(tempName=="QuestionVideo"){
				question.QuestionVideo=s;
			}
			if(tempName=="QuestionTitleSprite"){
				question.QuestionTitleSprite=s;
			}
			if(tempName=="QuestionAnimalSprite"){
				question.QuestionAnimalSprite=s;
			}
			if(tempName=="CurrentAnimalSprite"){
				question.CurrentAnimalSprite=s;
			}
			if(tempName=="CurrentVideo"){
				question.CurrentVideo=s;
			}
			if(tempName=="CurrentBackVideo"){
				question.CurrentBackVideo=s;
			}
			if(tempName=="knowledgeTitle"){
				question.knowledgeTitle=s;
			}
			if(tempName=="knowledgeSprite"){
				question.knowledgeSprite=s;
			}
			if(tempName=="knowledgeText"){
				question.knowledgeText=s;
			}
			if(tempName=="knowledgeVideo"){
				question.knowledgeVideo=s;
			}
		}
		public void OnIgnorableWhitespace (string s)
		{
			
		}
		public void OnProcessingInstruction (string name, string text)
		{
			
		}
		#endregion
	}
}
