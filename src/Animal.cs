/// <summary>
/// Record naming one animal's sprite; GameAnimal keeps a list of these.
/// </summary>
public class Animal
{
	public string animalSprite;
}
