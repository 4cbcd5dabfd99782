// Stand-in for the QR scanner plug-in: it opens the phone's camera scanner. The scanned code comes
// back as the Android side sends it: SendMessage("SetQRCode", code) on the login object.
using UnityEngine;

public static class EasyCodeScanner
{
	public static int Launches;

	public static void launchScanner(bool showUI, string text, int symbols, bool forceLandscape)
	{
		Launches++;
		Debug.Log("[scanner] opened: " + text);
	}
}
