/*
 * Describes one image target: its background audio, object name and the prefab items to spawn.
 */
using System.Collections.Generic;

public class ImageTargetSource
{
	public string ImageName; //ImageTargetSource（场景）的唯一标记名称
	public string bgAudio;
	public string gameObjName;
	public List<TargetItem> TargetItem_List;
}
