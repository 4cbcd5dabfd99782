/*
 * Holds an exception type for SmallXmlParser errors and a handler that turns node/item XML into
 * task data. Each node element becomes a GameTaskNode named by its id attribute, and each item
 * inside it becomes a TaskNode built entirely from attributes. Text content is ignored. Items join
 * the open node when they close, and nodes join gameTaskNode_list when they close.
 */
using UnityEngine;
using System.Collections.Generic;
using Mono.Xml;
namespace Mono.Xml{
	class SmallXmlParserException : System.SystemException
	{
		int line, column;		
		public SmallXmlParserException (string msg, int line, int column) : base (string.Format ("{0}. At ({1},{2})", msg, line, column))
		{
			this.line = line;
			this.column = column;
		}
		
		public int Line {
			get {
				return line;
			}
		}
		
		public int Column {
			get {
				return column;
			}
		}
	}

	class GameTaskNodeHandler:SmallXmlParser.IContentHandler{
		public List<GameTaskNode> gameTaskNode_list=new List<GameTaskNode>();
		public List<TaskNode> taskNode_list;
		public GameTaskNode gameTaskNode;
		public TaskNode taskNode;
		public string imageID;
		public int id;
		public string nodeName;
		public string type;
		public string player1;
		public string player2;
		public string audio1;
		public string audio2;
		public int animator1;
		public int animator2;
		public float aniTime;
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
			if(name=="node"){
				gameTaskNode=new GameTaskNode();
				gameTaskNode.ImageName=attrs.GetValue("id");
			}
			if(name=="item"){
				taskNode=new TaskNode();
				// Numeric attributes are parsed into the handler's own fields and then copied. An
				// attribute that doesn't parse gives 0, and after parsing those fields still hold
				// the last item's values.
				int.TryParse(attrs.GetValue("id"),out id);
				int.TryParse(attrs.GetValue("animator1"),out animator1);
				int.TryParse(attrs.GetValue("animator2"),out animator2);
				float.TryParse(attrs.GetValue("aniTime"),out aniTime);
				taskNode.player1=attrs.GetValue("player1");
				taskNode.player2=attrs.GetValue("player2");
				taskNode.animator1=animator1;
				taskNode.animator2=animator2;
				taskNode.aniTime=aniTime;
				taskNode.audio1=attrs.GetValue("audio1");
				taskNode.audio2=attrs.GetValue("audio2");
				taskNode.id=id;
				taskNode.nodeName=attrs.GetValue("value");
				taskNode.type=attrs.GetValue("type");
			}
			tempName=name;
		}
		public void OnEndElement (string name)
		{
			if(name=="node"){
				gameTaskNode_list.Add(gameTaskNode);
			}
			if(name=="item"){
				// Needs an enclosing node, because the item is added to the most recently opened
				// GameTaskNode.
				gameTaskNode.taskNode_list.Add(taskNode);
			}
			tempName=string.Empty;
		}
		public void OnChars (string s)
		{
			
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
