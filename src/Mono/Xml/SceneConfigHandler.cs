/*
 * Builds ImageTargetSource entries from scene XML. Each ImageTargetSource collects an image name,
 * background audio and lost-target object name from child text, plus a list of TargetItem entries
 * with prefab, position, rotation, scale and hide flag. OnChars parks each value in a handler
 * field, and the TargetItem and ImageTargetSource end tags copy those fields into the object
 * before storing it.
 */
using UnityEngine;
using System.Collections.Generic;
using Mono.Xml;
namespace Mono.Xml{
	class SceneConfigHandler:SmallXmlParser.IContentHandler{
		public List<ImageTargetSource> ImageTargetSource_list=new List<ImageTargetSource>();
		List<TargetItem> targetItem_list;
		ImageTargetSource imageTargetSource;
		TargetItem targetItem;
		string ImageName;
		string gameObjName;
		string bgAudio;
		string prefabName;
		Vector3 position;
		Vector3 roatation;
		Vector3 scale;
		bool isHide;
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
			if(name=="ImageTargetSource"){
				imageTargetSource=new ImageTargetSource();
				targetItem_list=new List<TargetItem>();
			}
			if(name=="TargetItem_list"){
				// Starts a fresh list, so any TargetItem closed earlier in the same source, before
				// this element, is dropped.
				targetItem_list=new List<TargetItem>();
			}
			if(name=="TargetItem"){
				targetItem=new TargetItem();
			}
			tempName=name;
		}
		public void OnEndElement (string name)
		{
			if(name=="ImageTargetSource"){
				//保存图片结构
				imageTargetSource.ImageName=ImageName;
				imageTargetSource.bgAudio=bgAudio;
				imageTargetSource.gameObjName=gameObjName;
				//动物描述内容保存
				imageTargetSource.TargetItem_List=targetItem_list;
				ImageTargetSource_list.Add(imageTargetSource);
			}
			if(name=="TargetItem"){
				// The staging fields are never reset, so an item that omits, say, scale reuses the
				// previous item's scale.
				targetItem.prefabName=prefabName;
				targetItem.position=position;
				targetItem.roatation=roatation;
				targetItem.scale=scale;
				targetItem.isHide=isHide;
				targetItem_list.Add(targetItem);
			}
			tempName=string.Empty;
		}
		public void OnChars (string s)
		{
			if(tempName=="ImageName"){
				ImageName=s;
			}
			if(tempName=="bgAudio"){
				bgAudio=s;
			}
			if(tempName=="LoadGameObjWhenLost"){
				gameObjName=s;
			}
			if(tempName=="prefabName"){
				prefabName=s;
			}
			if(tempName=="position"){
				float x,y,z;
				// Expects x,y,z text: for example, 1.5,0,-2 gives (1.5, 0, -2). A part that fails
				// to parse becomes 0, extra parts are ignored, and fewer than three parts throws
				// IndexOutOfRangeException.
				float.TryParse(s.Split(',')[0],out x);
				float.TryParse(s.Split(',')[1],out y);
				float.TryParse(s.Split(',')[2],out z);
				position=new Vector3(x,y,z);
			}
			if(tempName=="roatation"){
				float x,y,z;
				float.TryParse(s.Split(',')[0],out x);
				float.TryParse(s.Split(',')[1],out y);
				float.TryParse(s.Split(',')[2],out z);
				roatation=new Vector3(x,y,z);
			}
			if(tempName=="scale"){
				float x,y,z;
				float.TryParse(s.Split(',')[0],out x);
				float.TryParse(s.Split(',')[1],out y);
				float.TryParse(s.Split(',')[2],out z);
				scale=new Vector3(x,y,z);
			}
			if(tempName=="IsHide"){
				// Only the exact text false or true changes the flag; any other text keeps the
				// previous item's value.
				if(s=="false"){
					isHide=false;
				}if(s=="true"){
					isHide=true;
				}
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
