/*
 * Reads a flat version XML into public fields, copying each element's text while that element is
 * open. The downLoadApkUrl element fills downloadApkUrl. Elements that never appear leave their
 * field null or false.
 */
using UnityEngine;
using Mono.Xml;
namespace Mono.Xml{
	class GameVersionDataHandler:SmallXmlParser.IContentHandler{
		public string version;
		public string downloadApkUrl;
		public string iosVersion;
		public string ipaUrl;
		public string validateUrl;
		public string	ExperienceURL;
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
			if(tempName=="version"){
				version=s;
			}
			if(tempName=="downLoadApkUrl"){
				downloadApkUrl=s;
			}
			if(tempName=="iosVersion"){
				iosVersion=s;
			}
			if(tempName=="ipaUrl"){
				ipaUrl=s;
			}
			if(tempName=="validateUrl"){
				validateUrl=s;
			}
			if(tempName=="ExperienceURL"){
				ExperienceURL=s;
			}
			if(tempName=="isScan"){
				// The match is exact and case-sensitive: only the text true sets the flag, while
				// True, 1 or anything else clears it.
				if(s.Equals("true")){
					isScan=true;
				}else{
					isScan=false;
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
