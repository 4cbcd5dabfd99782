/*
 * Collects per-scene animal lists from XML events pushed by SmallXmlParser. Each SceneID element
 * becomes a GameAnimal carrying its id attribute, and each Animal element inside it becomes an
 * Animal whose sprite comes from an AnimalSprite child's text. Start events create the objects,
 * OnChars fills in the sprite, and end events attach them, so Animal must be nested inside a
 * SceneID.
 */
using UnityEngine;

using System.Collections.Generic;
using Mono.Xml;
namespace Mono.Xml{
	class GameAnimalHandler:SmallXmlParser.IContentHandler{
		public List<GameAnimal> GameAnimal_list=new List<GameAnimal>();
		GameAnimal gameAnimal;
		Animal animal;
		string SceneID;
		string animalSprite;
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
				gameAnimal=new GameAnimal();
				gameAnimal.SceneID=attrs.GetValue("id");
			}
			if(name=="Animal"){
				animal=new Animal();
				// Cleared for each Animal so that one without an AnimalSprite child gets null
				// rather than the previous animal's sprite.
				animalSprite=null;
			}
			tempName=name;
		}
		public void OnEndElement (string name)
		{
			if(name=="SceneID"){
				GameAnimal_list.Add(gameAnimal);
			}
			if(name=="Animal"){
				animal.animalSprite=animalSprite;
				gameAnimal.animal_list.Add(animal);
			}
			// Clearing the open name makes OnChars ignore text that follows a closing tag, such as
			// whitespace between elements.
			tempName=string.Empty;
		}
		public void OnChars (string s)
		{
			if(tempName=="AnimalSprite"){
				animalSprite=s;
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
