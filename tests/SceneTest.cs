using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on an empty scene, with nothing saved, the store unpaid and the printed lines caught.
public abstract class SceneTest : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();

	protected SceneTest ()
	{
		Engine.Clear();
		PlayerPrefs.DeleteAll();
		GoogleIAB.paid = false;
		Console.SetOut(output);
	}

	public void Dispose ()
	{
		Console.SetOut(console);
	}

	// Builds the scene of the level and runs its first frame.
	protected static void Start (int level = 1)
	{
		Application.loadedLevel = level;
		Scene.Build();
		Engine.Step(1f / 60);
	}

	protected string[] Lines { get { return output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries); } }

	protected void Forget ()
	{
		output.GetStringBuilder().Clear();
	}

	protected static GameObject Find (string name)
	{
		return Engine.objects.First(o => o.name == name);
	}

	protected static T Get<T> (string name) where T : Component
	{
		return Find(name).GetComponent<T>();
	}

	protected static string Texture (string name)
	{
		var texture = Find(name).renderer.material.mainTexture;
		return texture == null ? null : texture.name;
	}

	protected static string Post (string url, string character, string @event)
	{
		return "post " + url + " character=" + character + "&username=" + SystemInfo.deviceName + "&device=" + SystemInfo.deviceModel
			+ "&os=" + SystemInfo.operatingSystem + "&userid=" + SystemInfo.deviceUniqueIdentifier + "&event=" + @event;
	}
}
