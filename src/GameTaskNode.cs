/*
 * Lists the task nodes for one image, with an empty list ready to fill.
 */
using System.Collections.Generic;

public class GameTaskNode
{
	public string ImageName;
	public List<TaskNode> taskNode_list;
	public GameTaskNode(){
		taskNode_list=new List<TaskNode>();
	}
}
