/*
 * Reads a server reply XML into three strings kept as raw text, with no conversion. Element names
 * must match exactly, including availableDeviceACount and the lowercase errorinformation. A
 * missing element leaves its field null.
 */
using UnityEngine;
using Mono.Xml;
namespace Mono.Xml{
	class ReceivedImformationHandler:SmallXmlParser.IContentHandler{
		public string isSuccess;
		public string avilibleDeviceCount;
		public string errorInformation;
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
			// Tracks the open element so OnChars can route its text to the right field.
			tempName=name;
		}
		public void OnEndElement (string name)
		{
			tempName=string.Empty;
		}
		public void OnChars (string s)
		{
			if(tempName=="isSuccess"){
				isSuccess=s;
			}
			if(tempName=="availableDeviceACount"){
				avilibleDeviceCount=s;
			}
			if(tempName=="errorinformation"){
				errorInformation=s;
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
