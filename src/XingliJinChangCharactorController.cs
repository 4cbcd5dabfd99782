/*
 * Holds an arriving character's audio key, which PlaySpeak passes to the audio manager.
 * isComeToSishidi is static, so every subclass shares one value.
 */
using UnityEngine;

public class XingliJinChangCharactorController : MonoBehaviour {

	public static bool isComeToSishidi = false;
    
    public string audio;

    public bool isNearSishidi = false;

    


    public void PlaySpeak()
    {
        GameManager._Me.getAudioManager().PlaySpeak(audio, false);
    }

    public void PlayAnimation()
    {
    }

   
	
}
