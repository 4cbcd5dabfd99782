// Stand-in for NGUI, the UI plug-in: labels, sprites and the UI camera.
using System.Linq;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour
{
	public string spriteName = "";
}

public class UICamera : MonoBehaviour
{
	/// <summary>The camera of the active UI camera object.</summary>
	public static Camera mainCamera => EngineHost.ActiveObjects().Where(g => g.GetComponent<UICamera>() != null)
		.Select(g => g.GetComponent<Camera>()).FirstOrDefault();
}
