/*
 * Groups the animals of one scene under SceneID; the list starts empty.
 */
using System.Collections.Generic;

public class GameAnimal
{
	public string SceneID;
	public List<Animal> animal_list;

	public GameAnimal(){
		animal_list=new List<Animal>();
	}
}
