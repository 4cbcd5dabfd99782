/*
 * Reads a flat player XML into public fields by the name of the open element. Flag elements become
 * bools, and the DeviceID, Time and ExperienceURL text is copied as is. The shiBaoPanelState
 * element sets isShiBaoPanelClosedWhenStopAPP. Absent elements leave their defaults of null or
 * false.
 */
using UnityEngine;
using Mono.Xml;
namespace Mono.Xml{
	class PlayerDataHandler:SmallXmlParser.IContentHandler{
		public string DeviceID;
		public bool isActivation;
		public bool isNeedInerduceButton;
		public bool isShiBaoPanelClosedWhenStopAPP;
		public string	ExperienceURL;
		public string time;
		public bool shibaoOpen;
		public bool timeStep;
		public bool isScan;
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
			tempName=name;
		}
		public void OnEndElement (string name)
		{
			tempName=string.Empty;
		}
		public void OnChars (string s)
		{
			if(tempName=="isActivation"){
				// Flags here use 1 for true: only the exact text 1 sets one, so 0, true or an
				// empty value all give false.
				if(s.Equals("1")){
					isActivation=true;
				}else{
					isActivation=false;
				}
			}
			if(tempName=="shiBaoPanelState"){
				if(s.Equals("1")){
					isShiBaoPanelClosedWhenStopAPP=true;
				}else{
					isShiBaoPanelClosedWhenStopAPP=false;
				}
			}
			if(tempName=="isNeedInerduceButton"){
				if(s.Equals("1")){
					isNeedInerduceButton=true;
				}else{
					isNeedInerduceButton=false;
				}
			}
			if(tempName=="shibaoOpen"){
				if(s.Equals("1")){
					shibaoOpen=true;
				}else{
					shibaoOpen=false;
				}
			}
			if(tempName=="timeStep"){
				if(s.Equals("1")){
					timeStep=true;
				}else{
					timeStep=false;
				}
			}
			if(tempName=="isScan"){
				if(s.Equals("1")){
					isScan=true;
				}else{
					isScan=false;
				}
			}
			// The element is Time with a capital T, so a lowercase time element is not read.
			if(tempName=="Time"){
				time=s;
			}
			if(tempName=="DeviceID"){
				DeviceID=s;
			}
			if(tempName=="ExperienceURL"){
				ExperienceURL=s;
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
