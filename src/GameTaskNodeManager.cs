/*
 * A single shared instance loads the task-node XML and answers lookups by image name.
 * LoadFileToClass must be run as a coroutine and finish before GetNode can find anything. Until
 * then the list is empty and GetNode returns null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Mono.Xml;

public class GameTaskNodeManager {

	public List<GameTaskNode> gameTaskNode_list;
	public string filePath="GameTaskNode.xml";

	private GameTaskNodeManager() {
		gameTaskNode_list=new List<GameTaskNode>();
	}

	private static GameTaskNodeManager instance = new GameTaskNodeManager ();

	public static GameTaskNodeManager GetMe() {
		return instance;
	}


	public IEnumerator LoadFileToClass() {
		// The URL is GameAttribute's FilePath with filePath appended, and the parsed list replaces
		// the old one.
		WWW www = new WWW( GameAttribute.GetMe ().FilePath+filePath);
		yield return www;
		if (www.isDone) {
			TextReader reader = new StringReader(www.text);
			GameTaskNodeHandler handler = new GameTaskNodeHandler ();
			SmallXmlParser parser = new SmallXmlParser ();
			parser.Parse (reader, handler);
			gameTaskNode_list = handler.gameTaskNode_list;	
			Debug.Log("gameTaskNode_list.Count="+gameTaskNode_list.Count);
		}
	}

	/// <summary>
	/// Linear search returning the first node with this image name, or null.
	/// </summary>
	public GameTaskNode GetNode(string ImageName) {
		foreach (GameTaskNode node in this.gameTaskNode_list) {
			if (node.ImageName == ImageName) {
				return node;
			}
		}
		return null;
	}



}
