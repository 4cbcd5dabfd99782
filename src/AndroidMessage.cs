/*
 * Bridges Unity to the Android host activity and the Vuforia camera through one persistent
 * MonoBehaviour reached as _Me. Photo capture runs as a coroutine. It draws or reads the screen
 * into a texture, writes an image file under persistentDataPath, polls until the file exists, then
 * passes the path to a Java method on the activity. Other calls forward simple requests to the
 * same activity through UnityPlayer.currentActivity. SetCameraDirection switches the Vuforia
 * camera and records the choice in isBackCamera, which SetCameraPosition reads afterwards.
 */
using UnityEngine;
using System.Collections;

public class AndroidMessage : MonoBehaviour
{
	/// <summary>
	/// Set by the first instance's Awake and read by other code such as PlayerData, so it is null
	/// until a scene holding this component has awoken.
	/// </summary>
	public static AndroidMessage _Me;  
	public string ServerCheckVersionURL="http://203.0.113.10/app/";
	void Awake()
	{
		// The first instance claims the singleton and survives scene loads. Any later copy, such
		// as one in a reloaded scene, destroys its whole GameObject, so only one bridge remains.
		if(_Me==null)
		{
			_Me=this;
			DontDestroyOnLoad(this);
		}
		else
		{
			Destroy(this.gameObject);
		}
	}

	/// <summary>
	/// Records which camera SetCameraDirection last selected; it starts true and SetCameraPosition
	/// reads it.
	/// </summary>
	bool isBackCamera=true;
	public void DownLoadIpa(string path){
	}
	void Start () {

	}

	public void TakePhoto(string partName){
		// Capture runs as a coroutine because it waits across frames for the written file to
		// appear.
		StartCoroutine(MainCameraGetCapture());
	}
	
	public void Exit()
	{	Application.Quit();
		}

	/// <summary>
	/// Renders Camera.main into an off-screen target rather than reading the screen, so the image
	/// holds only what that camera draws.
	/// </summary>
	IEnumerator MainCameraGetCapture()
	{
		float time = 0.0f;
		string path = Application.persistentDataPath + "/";

		string name = getPhotoFileName ();

		Debug.Log("path="+path);

		RenderTexture rt = new RenderTexture(Screen.width,Screen.height, 10);
		// Pointing the camera at rt and making rt active lets ReadPixels copy this render instead
		// of the screen buffer.
		Camera.main.targetTexture = rt;
		Camera.main.Render();
		RenderTexture.active = rt;
		Texture2D screenShot=new Texture2D(Screen.width,Screen.height,TextureFormat.RGB24 ,false); 
		screenShot.ReadPixels(new Rect(0, 0, Screen.width,Screen.height),0,0,true);
		screenShot.Apply ();
		// Both are reset so the camera draws to the screen again and later ReadPixels calls read
		// the screen; rt is then destroyed to free it.
		Camera.main.targetTexture =null;
		RenderTexture.active = null;
		Destroy(rt);

		// The bytes are encoded before the texture is destroyed, since the array is all that gets
		// written out.
		byte[] bytes = screenShot.EncodeToJPG();
		screenShot.Compress(false);
		Destroy(screenShot);
		System.IO.File.WriteAllBytes (path + name, bytes);

		// Polls every 0.05 s until the file is seen or about 5 s have accumulated, which is
		// roughly 100 polls. If the file never appears, the activity is not called.
		while (!IsFileExistByPath (path + name)&&time<5.0f) {
			time += 0.05f;
			yield return new WaitForSeconds (0.05f);
		}
		
		if(IsFileExistByPath(path+name)){
			Debug.Log("save photo in unity!");

			// The current activity must define a TakePhoto method that takes a string; it receives
			// the full file path.
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("TakePhoto",path+name);

		}
	}

	public void OpenPhoto(){
		// Calls OpenPhoto on the current activity with the fixed argument "open", so the activity
		// must define that method.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("OpenPhoto","open");
	}

	public void ExitApp(){
		// Asks the activity to close through its own ExitApp method, unlike Exit, which quits
		// through Unity.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("ExitApp","exit");
	}

	public  string GetDeviceID()
	{
		string deviceID = string.Empty;
		deviceID = UnityEngine.SystemInfo.deviceUniqueIdentifier;

		// Returns an empty string rather than null when Unity reports no identifier, so callers
		// such as the XML writer in PlayerData always get a string.
		if (string.IsNullOrEmpty(deviceID))
        {
            return string.Empty;
        }
        return deviceID;
    }

	public string GetbundleVersion()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		// Reads the version from the activity's GetbundleVersion method, which must return a Java
		// string.
		return jo.Call<string>("GetbundleVersion");
	}
	public string GetbundleIdentifier()
	{
		// Returns a fixed value instead of asking the activity, as GetbundleVersion does.
		return "com.fenlavo.bradenex";
	}
	/// <summary>
	/// Reads the finished frame after WaitForEndOfFrame, so everything drawn on screen is captured,
	/// and writes PNG bytes. The file wait and the activity call match MainCameraGetCapture.
	/// </summary>
	IEnumerator GetCapture()
	{
		float time = 0.0f;
		string path = Application.persistentDataPath + "/";
		
		string name = getPhotoFileName ();

		yield return new WaitForEndOfFrame();

		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D(width,height,TextureFormat.RGB24 ,false); 
		tex.ReadPixels(new Rect(0, 0, width,height),0,0,true);
		byte[] imagebytes =  tex.EncodeToPNG();
		tex.Compress(false);
		System.IO.File.WriteAllBytes (path + name, imagebytes);
 
		while (!IsFileExistByPath (path + name)&&time<5.0f) {
			time += 0.05f;
			yield return new WaitForSeconds (0.05f);
		}

		if(IsFileExistByPath(path+name)){
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("TakePhoto",path+name);
		}
	}

	private string getPhotoFileName(){
		
		// The name uses local time to the second, so two captures within the same second share a
		// name and the later write replaces the earlier file.
		string name=System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss")+".png";
		return name;
	}
	
	/// <summary>
	/// Builds a FileInfo for the path and reports Exists; both capture coroutines use it to poll
	/// for their written file.
	/// </summary>
	private bool IsFileExistByPath(string path){
		System.IO.FileInfo file=new System.IO.FileInfo(path);
		if(file==null||!file.Exists){
			return false;
		}
		return true;
	}

	public  void SetCameraDirection()
	{
		// A back or default direction switches to the front camera, and front switches to back;
		// isBackCamera records the new side.
		if (Vuforia.CameraDevice.Instance.GetCameraDirection() == Vuforia.CameraDevice.CameraDirection.CAMERA_BACK
		    ||Vuforia.CameraDevice.Instance.GetCameraDirection() == Vuforia.CameraDevice.CameraDirection.CAMERA_DEFAULT) {
			isBackCamera=false;

			// The camera is stopped and deinitialized before Init is given the new direction, then
			// started again once Init is done.
			Vuforia.CameraDevice.Instance.Stop ();
			Vuforia.CameraDevice.Instance.Deinit ();
			Vuforia.CameraDevice.Instance.Init (Vuforia.CameraDevice.CameraDirection.CAMERA_FRONT);
		}
		else {
			isBackCamera=true;
			Vuforia.CameraDevice.Instance.Stop ();
			Vuforia.CameraDevice.Instance.Deinit ();
			Vuforia.CameraDevice.Instance.Init (Vuforia.CameraDevice.CameraDirection.CAMERA_BACK);
		}
		Vuforia.CameraDevice.Instance.Start ();

		if (Vuforia.CameraDevice.Instance != null)
		{
			// Sets continuous autofocus on the restarted camera.
			Vuforia.CameraDevice.Instance.SetFocusMode(Vuforia.CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
		}

	}

	public  IEnumerator SetCameraPosition()
	{
		// Waits for the frame to end before moving the camera. An active object named ARCamera
		// must exist, because Find returns null otherwise.
		yield return new WaitForEndOfFrame();
		GameObject Mycamera = GameObject.Find("ARCamera");
		if(isBackCamera){
			// Places the camera at (0,2,-10) and zeroes its roll while keeping pitch and yaw; for
			// example, Euler (30,45,12) becomes (30,45,0).
			Mycamera.transform.position=new Vector3(0,2,-10);
			Mycamera.transform.rotation=Quaternion.Euler(new Vector3(Mycamera.transform.rotation.eulerAngles.x, Mycamera.transform.rotation.eulerAngles.y, 0));
		}
		else{
			Mycamera.transform.position=new Vector3(0,2,-10);
			Mycamera.transform.rotation=Quaternion.Euler(new Vector3(Mycamera.transform.rotation.eulerAngles.x, Mycamera.transform.rotation.eulerAngles.y, 0));
		}
	}
	IEnumerator StopQCAR()
	{
		Debug.Log("StopQCAR");
		// Each tracker type is fetched and stopped only if TrackerManager returns one, so trackers
		// that were never created are skipped.
		if (Vuforia.TrackerManager.Instance.GetTracker<Vuforia.MarkerTracker>() != null)
		{
			Vuforia.MarkerTracker marker = Vuforia.TrackerManager.Instance.GetTracker<Vuforia.MarkerTracker>();
			marker.Stop();
		
			Debug.Log("****************MarkerTracker stop!**************");
		}
		
		if(Vuforia. TrackerManager.Instance.GetTracker<Vuforia.TextTracker>()!=null)
		{
			Vuforia.TextTracker textTracker =  Vuforia.TrackerManager.Instance.GetTracker<Vuforia.TextTracker>();
			textTracker.Stop();
		
			Debug.Log("****************TextTracker stop!**************");
		}

		if(Vuforia.TrackerManager.Instance.GetTracker<Vuforia.ObjectTracker>()!=null)
		{
			Vuforia.ObjectTracker objTracker =  Vuforia.TrackerManager.Instance.GetTracker<Vuforia.ObjectTracker>();

			objTracker.Stop();
				
			Debug.Log("****************ObjectTracker stop!**************");
		}
	
		
		// Yields once at frame end, so a caller that yields on this coroutine resumes after the
		// current frame has finished rendering.
		yield return new WaitForEndOfFrame();
	}
	
	#region 安卓回调测试

	/// <summary>
	/// The message argument is ignored; any call quits the application.
	/// </summary>
	public void AndroidMessage_ExitApp(string message){
		Application.Quit();
	}
	#endregion
}
