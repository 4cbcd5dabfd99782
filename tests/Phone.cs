using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh start of the app in the example host: new app data, the game's static state as a new
/// process has it, and the update server stand-in on a free loopback port.
/// </summary>
public sealed class Phone : IDisposable
{
	public readonly string Data;
	public readonly int Port;

	public Phone(string data = null, bool server = true, string appVersion = "1.0.0")
	{
		Data = data ?? Directory.CreateTempSubdirectory("phone").FullName;
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		Port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		UpdateServer.Version = "1.0.1";
		UpdateServer.ErrorCode = "3";
		if (server) UpdateServer.Start(Port);
		EngineHost.Echo = false;
		Application.persistentDataPath = Data;
		ResetGameStatics();
		Host.Start(Host.FindApk(), Data, Port, appVersion);
	}

	static Dictionary<FieldInfo, object> initial;

	/// <summary>Puts the game's static fields back as a new process has them, with fresh singletons.</summary>
	static void ResetGameStatics()
	{
		if (initial == null)
		{
			initial = new Dictionary<FieldInfo, object>();
			foreach (Type t in typeof(GameManager).Assembly.GetTypes())
			{
				if (t.IsGenericTypeDefinition) continue;
				RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly) initial[f] = f.GetValue(null);
			}
		}
		foreach (var pair in initial)
		{
			bool singleton = pair.Value != null && pair.Key.FieldType == pair.Key.DeclaringType;
			pair.Key.SetValue(null, singleton ? Activator.CreateInstance(pair.Key.DeclaringType, true) : pair.Value);
		}
	}

	public string Do(string command) => Host.Execute(command);

	public T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

	public void Dispose()
	{
		UpdateServer.Stop();
		Assert.Empty(EngineHost.Errors);
	}
}
