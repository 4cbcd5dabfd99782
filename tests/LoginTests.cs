using System.IO;
using UnityEngine;
using Xunit;

public class LoginTests
{
	[Fact]
	public void FirstStartWritesPlayerDataAndTheNextStartReadsItBack()
	{
		string data;
		using (var phone = new Phone())
		{
			data = phone.Data;
			Assert.Contains("ImageTargetSource_list.Count=11", EngineHost.Log);
			Assert.Contains("gameTaskNode_list.Count=5", EngineHost.Log);
			Assert.Null(PlayerData.GetMe().DeviceID);
		}
		string file = Path.Combine(data, "PlayerData.xml");
		Assert.Contains("<DeviceID>" + SystemInfo.deviceUniqueIdentifier + "</DeviceID>", File.ReadAllText(file));
		File.WriteAllText(file, File.ReadAllText(file).Replace("<shibaoOpen>0", "<shibaoOpen>1"));

		using (new Phone(data))
		{
			Assert.Equal(SystemInfo.deviceUniqueIdentifier, PlayerData.GetMe().DeviceID);
			Assert.True(PlayerData.GetMe().shibaoOpen);
		}
	}
}
