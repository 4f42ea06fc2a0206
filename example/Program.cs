// Does the engine's part for SoundHandler: loads the scene, hands it its audio sources and clips,
// calls Start, then runs one Update frame after each flag that the game's scripts raise.
// dotnet run --project example -- SCENE [Sound=N] [music=N] [FLAG ...]
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

if (args.Length == 0)
{
	Console.WriteLine("usage: dotnet run --project example -- SCENE [Sound=N] [music=N] [FLAG ...]");
	return 1;
}
Application.loadedLevelName = args[0];
// Every KEY=N argument is stored before Start reads PlayerPrefs; anything after a second '=' is
// ignored, and a non-integer N makes int.Parse throw.
foreach (string[] setting in args.Skip(1).Where(arg => arg.Contains('=')).Select(arg => arg.Split('=')))
	PlayerPrefs.SetInt(setting[0], int.Parse(setting[1]));

SoundHandler handler = Scene.Load();
handler.SendMessage("Start");
Console.WriteLine("Sound " + SoundHandler.Sound + ", music " + SoundHandler.music);
foreach (string flag in args.Skip(1).Where(arg => !arg.Contains('=')))
{
	// Only public static bool fields count as flags.
	FieldInfo field = typeof(SoundHandler).GetField(flag, BindingFlags.Public | BindingFlags.Static);
	if (field == null || field.FieldType != typeof(bool))
	{
		Console.WriteLine(flag + ": SoundHandler has no such flag");
		continue;
	}
	// The flag is toggled, not set, so naming it twice undoes it; each flag gets its own Update
	// frame.
	field.SetValue(null, !(bool)field.GetValue(null));
	Console.WriteLine(flag);
	handler.SendMessage("Update");
	foreach (AudioSource source in new[] { handler.parent_audio, handler.child_audio, handler.audio })
		Console.WriteLine("  " + source);
}
return 0;

public static class Scene
{
	// As the scene hands them in: an AudioSource or AudioClip named after each public field of those types.
	public static SoundHandler Load()
	{
		SoundHandler handler = new SoundHandler();
		foreach (FieldInfo field in typeof(SoundHandler).GetFields())
		{
			if (field.FieldType == typeof(AudioSource) || field.FieldType == typeof(AudioClip))
			{
				UnityEngine.Object part = (UnityEngine.Object)Activator.CreateInstance(field.FieldType);
				part.name = field.Name;
				field.SetValue(handler, part);
			}
		}
		return handler;
	}
}
