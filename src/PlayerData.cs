/*
 * Keeps player settings in one shared instance reached through GetMe and saves them to an XML file
 * under persistentDataPath. LoadPlayerData reads that file into the fields through a parser
 * handler, or writes a default file when none exists. SavePlayerData rebuilds the whole XML text
 * from the current fields and replaces the file. The instance also holds image target sources for
 * lookup by name, and it encrypts strings to Base64 and back.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public class PlayerData
{
	private PlayerData()
	{
		gameVersionData=new GameServerData();
		receivedInformation= new ReceivedInformation();
		isActivation =true;
		ImageTargetSource_list=new List<ImageTargetSource>();
	}
	
	
	/// <summary>
	/// Built when the class is first used; building it also evaluates userDataFile from
	/// Application.persistentDataPath.
	/// </summary>
	private static PlayerData _Me = new PlayerData();
	
	public static PlayerData GetMe()
	{
		return _Me;
	}
	
	
    public string userDataFile = Application.persistentDataPath +"/PlayerData.xml";
    public List<ImageTargetSource> ImageTargetSource_list;
    public StringBuilder xmlStr;
    public GameServerData gameVersionData;
	public ReceivedInformation receivedInformation;
	public string DeviceID;
	public bool isActivation=true;
	public string LastTime="";
	public string tempTime="";
	public bool shibaoOpen;
	public bool timeStep ;
	public bool isShiBaoPanelClosedWhenStopAPP=false;
	public bool  isNeedInerduceButton=false;
	public int tempLevel=0;
	
	
	//加载数据
	public IEnumerator LoadPlayerData()
	{
		FileInfo file = new FileInfo(userDataFile);
		Debug.Log("userDataFile="+userDataFile);
		// An existing file is parsed. Otherwise both times are set to now and a default file is
		// written at once, so the next launch takes the parse path.
		if (file.Exists)
		{			
			Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
			LoadFileToClass(userDataFile);
		}
		else
		{
			tempTime=System.DateTime.Now.ToLocalTime ().ToString();
			LastTime=System.DateTime.Now.ToLocalTime ().ToString();
			isNeedInerduceButton=false;
			SavePlayerData();
		}
		// Yields once so the method can run as a coroutine; all the work is done before the yield.
		yield return 0;
	}
	
	
	//保存数据
	public void SavePlayerData()
	{
		FileInfo file = new FileInfo(userDataFile);
		
		Debug.Log("11111111111111111");
		// Deleting first does nothing if the file is absent; a fresh file is then written from the
		// rebuilt text.
		file.Delete();
		Debug.Log("22222222222222222222");
		SaveDataToXML();
		Debug.Log("3333333333333333333");
		CreatXMLFile(file,xmlStr.ToString());
	}
	
	void SaveDataToXML()
	{
		// The text is rebuilt from scratch on each save, with booleans written as 1 or 0.
		xmlStr=new StringBuilder();
		xmlStr.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n");
		xmlStr.Append("<player_info>\n");
		// Takes the ID live from AndroidMessage._Me, which must already exist, instead of from the
		// DeviceID field.
		xmlStr.Append("<DeviceID>"+AndroidMessage._Me.GetDeviceID()+"</DeviceID>\n");
		if(isActivation)
		{
			xmlStr.Append("<isActivation>1</isActivation>\n");
		}
		else
		{
			xmlStr.Append("<isActivation>0</isActivation>\n");
		}


		if(isShiBaoPanelClosedWhenStopAPP)
		{
			xmlStr.Append("<shiBaoPanelState>1</shiBaoPanelState>\n");
		}
		else
		{
			xmlStr.Append("<shiBaoPanelState>0</shiBaoPanelState>\n");
			
		}		
		if(isNeedInerduceButton)
		{
			xmlStr.Append("<isNeedInerduceButton>1</isNeedInerduceButton>\n");
		}
		else
		{
			xmlStr.Append("<isNeedInerduceButton>0</isNeedInerduceButton>\n");
			
		}

		xmlStr.Append("<Time>"+LastTime+"</Time>\n");
		
		if(shibaoOpen)
		{
			xmlStr.Append("<shibaoOpen>1</shibaoOpen>\n");
			
		}
		else
		{
			xmlStr.Append("<shibaoOpen>0</shibaoOpen>\n");
			
		}   

	
		if(timeStep)
		{
			xmlStr.Append("<timeStep>1</timeStep>\n");
			
		}
		else
		{
			xmlStr.Append("<timeStep>0</timeStep>\n");
			
		}
		
		if(gameVersionData.isScan)
		{
			xmlStr.Append("<isScan>1</isScan>\n");
			
		}
		else
		{
			xmlStr.Append("<isScan>0</isScan>\n");
			
		}   

		// The URL is escaped so characters such as & and < keep the XML well formed.
		xmlStr.Append("<ExperienceURL>"+System.Security.SecurityElement.Escape(_Me.gameVersionData.ExperienceURL.ToString())+"</ExperienceURL>\n");
		
		xmlStr.Append("</player_info>");
		
	}
	
	void CreatXMLFile(FileInfo file,string s)
	{
		// CreateText creates or overwrites the file as UTF-8 text, and Close flushes it.
		StreamWriter sw=file.CreateText();
		sw.Write(s);
		sw.Close();
	}
	
	void LoadFileToClass(string filePath)
	{
		Mono.Xml.SmallXmlParser parser = new Mono.Xml.SmallXmlParser ();
		System.IO.TextReader txtReader = System.IO.File.OpenText (filePath);
		Mono.Xml.PlayerDataHandler playerData =new Mono.Xml.PlayerDataHandler();
		Debug.Log("()))))))))))))))))))))))))))))))))))))))))))))))))))))))))))))))))))))");
		// The handler collects the values while parsing, and the reader is closed after parsing
		// returns.
		parser.Parse (txtReader, playerData);
		txtReader.Close();

		
		isShiBaoPanelClosedWhenStopAPP=playerData.isShiBaoPanelClosedWhenStopAPP;
		isActivation=playerData.isActivation;
		DeviceID=playerData.DeviceID;
		// LastTime is taken from the file here but replaced with the current time below, so the
		// next save writes this session's time.
		LastTime=playerData.time;
	
		shibaoOpen =playerData.shibaoOpen;

		isNeedInerduceButton=playerData.isNeedInerduceButton;
		Debug.Log("OOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOO");

		timeStep=playerData.timeStep;

		gameVersionData.isScan=playerData.isScan;
		gameVersionData.ExperienceURL=playerData.ExperienceURL;
		LastTime=System.DateTime.Now.ToLocalTime ().ToString();

		tempTime=System.DateTime.Now.ToLocalTime ().ToString();
	}
	
	
	public ImageTargetSource GetImageTargetSource(string imageName)
	{
		// Linear search that returns the first source whose ImageName matches exactly, or null if
		// none does.
		foreach (ImageTargetSource item in ImageTargetSource_list) {
			if(item.ImageName==imageName)
			{
				return item;
			}
		}
		return null;
	}
	

	public string Encrypt(string toE)  
	{  

		// The key is the UTF-8 bytes of a fixed string. Rijndael accepts 16, 24 or 32 key bytes,
		// and Decrypt must use the same string.
		byte[] keyArray = System.Text.Encoding.UTF8.GetBytes("YOUR_32_BYTE_ENCRYPTION_KEY_HERE");  
		System.Security.Cryptography.RijndaelManaged rDel = new System.Security.Cryptography.RijndaelManaged();  
		rDel.Key =keyArray;  
		// ECB with PKCS7 padding and the default 128-bit block: a 5-byte UTF-8 input pads to one
		// 16-byte block, which becomes 24 Base64 characters.
		rDel.Mode =System. Security.Cryptography.CipherMode.ECB;  
		rDel.Padding =System. Security.Cryptography.PaddingMode.PKCS7;  
		System.Security.Cryptography.ICryptoTransform cTransform = rDel.CreateEncryptor();  
		byte[] toEncryptArray = System.Text.Encoding.UTF8.GetBytes(toE);  
		byte[] resultArray =cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);  
		return System.Convert.ToBase64String(resultArray, 0, resultArray.Length);  

	}

	public string Decrypt(string toD)  
	{  
		
		byte[] keyArray = System.Text.Encoding.UTF8.GetBytes("YOUR_32_BYTE_ENCRYPTION_KEY_HERE");  
		System.Security.Cryptography.RijndaelManaged rDel = new System.Security.Cryptography.RijndaelManaged();  
		rDel.Key = keyArray;  
		rDel.Mode = System.Security.Cryptography.CipherMode.ECB;  
		rDel.Padding = System.Security.Cryptography.PaddingMode.PKCS7;  
		System.Security.Cryptography.ICryptoTransform cTransform = rDel.CreateDecryptor();  
		// The input must be Base64 produced by Encrypt with the same key. Bad Base64 throws
		// FormatException, and bad padding throws a cryptographic exception.
		byte[] toEncryptArray = System.Convert.FromBase64String(toD);  
		byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);  
		return System.Text.Encoding.UTF8.GetString(resultArray);  
	}

}
