/*
 * Tests for SoundHandler in which the constructor resets the shared state for each test: it
 * empties PlayerPrefs, sets the home scene, loads a fresh handler and sends Console output to a
 * StringWriter. Frame clears that writer, sends one Update and returns only the lines that frame
 * printed. Each test sets SoundHandler's static flags directly, runs frames, and checks the
 * printed lines and whether each flag was cleared or kept. Dispose puts the real console back.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// SoundHandler's flags and PlayerPrefs are static: the tests share them and must not run in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test drives SoundHandler as the engine does: the scene's parts handed in, SendMessage "Start",
// then "Update" frames, with PlayerPrefs and flags set as the game sets them.
// What the frames played is read from the lines that the stand-in's AudioSources print.
public class SoundHandlerTests : IDisposable
{
	readonly StringWriter played = new StringWriter();
	/// <summary>
	/// The real console is saved before the constructor redirects output, so Dispose can restore
	/// it.
	/// </summary>
	readonly TextWriter console = Console.Out;
	readonly SoundHandler handler;

	public SoundHandlerTests()
	{
		// PlayerPrefs is static, so without this a value saved by an earlier test would be read by
		// Start.
		PlayerPrefs.DeleteAll();
		Application.loadedLevelName = "home";
		handler = Scene.Load();
		Console.SetOut(played);
	}

	public void Dispose()
	{
		Console.SetOut(console);
	}

	string[] Frame()
	{
		played.GetStringBuilder().Clear();
		handler.SendMessage("Update");
		// WriteLine ends each line with a newline, and RemoveEmptyEntries drops the empty piece
		// after it; a frame that printed nothing gives an empty array.
		return played.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
	}

	[Fact]
	public void Start_ReadsSavedSettings_AndStoresOnesOnAFreshInstall()
	{
		PlayerPrefs.SetInt("Sound", 0);
		PlayerPrefs.SetInt("music", 0);
		handler.SendMessage("Start");
		Assert.Equal(0, SoundHandler.Sound);
		Assert.Equal(0, SoundHandler.music);

		// Clearing the keys and calling Start again checks the fresh-install case, where 1 is
		// expected to be stored for both settings.
		PlayerPrefs.DeleteAll();
		handler.SendMessage("Start");
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		Assert.Equal(1, PlayerPrefs.GetInt("music"));
	}

	[Theory]
	[InlineData("home", "parent_audio plays home_bg, volume 1, loop True")]
	[InlineData("story", "parent_audio plays story_sound, volume 1, loop True")]
	[InlineData("engine", "parent_audio plays none, volume 1, loop True")]
	[InlineData("level1", "parent_audio plays ingame_bg_2, volume 1, loop True", "child_audio plays ingame_bg, volume 0.05, loop True")]
	public void SoundChange_PlaysTheSceneMusic_OnTheNextFrame_Once(string scene, params string[] music)
	{
		Application.loadedLevelName = scene;
		handler.SendMessage("Start");
		// The first frame is expected to be silent. Setting SoundChange to false is what makes the
		// next frame play, and the test expects it back to true afterwards.
		Assert.Empty(Frame());

		SoundHandler.SoundChange = false;
		Assert.Equal(music, Frame());
		Assert.True(SoundHandler.SoundChange);
	}

	[Fact]
	public void SoundChange_WithMusicOff_ClearsTheClips()
	{
		PlayerPrefs.SetInt("music", 0);
		Application.loadedLevelName = "level1";
		handler.SendMessage("Start");
		// The clips are set by hand so that a null afterwards shows the frame cleared them.
		handler.parent_audio.clip = handler.home_bg;
		handler.child_audio.clip = handler.ingame_bg;

		SoundHandler.SoundChange = false;
		Assert.Empty(Frame());
		Assert.Null(handler.parent_audio.clip);
		Assert.Null(handler.child_audio.clip);
	}

	[Theory]
	[InlineData("SoundChange_levelcomp", "levelComplete")]
	[InlineData("SoundChange_fail", "levelFailed")]
	public void LevelEnd_DucksTheMusic_AndPlaysItsJingleOnce(string flag, string jingle)
	{
		handler.SendMessage("Start");
		// Type.GetField(string) also finds public static fields, so one theory covers both
		// level-end flags by name.
		typeof(SoundHandler).GetField(flag).SetValue(null, true);
		Assert.Equal(new[] { "child_audio plays " + jingle + ", volume 1, loop False" }, Frame());
		// 0.2 is the lowered music volume while the jingle plays.
		Assert.Equal(0.2f, handler.parent_audio.volume);
		Assert.False((bool)typeof(SoundHandler).GetField(flag).GetValue(null));
	}

	[Fact]
	public void SoundOff_PlaysNoJingleNorEffect_AndClearsTheirFlags()
	{
		PlayerPrefs.SetInt("Sound", 0);
		handler.SendMessage("Start");
		SoundHandler.SoundChange_levelcomp = true;
		SoundHandler.isButtonClick = true;
		SoundHandler.isdustbin = true;

		Assert.Empty(Frame());
		// A volume still at 1.0 shows the music was not lowered while Sound is 0.
		Assert.Equal(1.0f, handler.parent_audio.volume);
		Assert.False(SoundHandler.SoundChange_levelcomp);
		Assert.False(SoundHandler.isButtonClick);
		Assert.False(SoundHandler.isdustbin);
	}

	[Fact]
	public void Effects_PlayOnceOnTheObjectsOwnSource_ButtonsInTheSameFrame()
	{
		handler.SendMessage("Start");
		SoundHandler.isButtonClick = true;
		SoundHandler.isButton_popup = true;
		SoundHandler.isthief_catch = true;

		Assert.Equal(new[] {
			"audio plays ButtonClick, volume 1, loop False",
			"audio plays Button_popup, volume 1, loop False",
			"audio plays thief_catch, volume 0.5, loop False" }, Frame());
		Assert.False(SoundHandler.isButtonClick || SoundHandler.isButton_popup || SoundHandler.isthief_catch);
		// An empty second frame shows that each effect played only once.
		Assert.Empty(Frame());
	}

	[Fact]
	public void ChainedEffects_PlayOneAFrame_InTheOrderWritten()
	{
		handler.SendMessage("Start");
		SoundHandler.ismale_angry = true;
		SoundHandler.islevel_pmp_star1 = true;

		// Only star1 plays in this frame, and male_angry is left set for the next one.
		Assert.Equal(new[] { "audio plays level_pmp_star1, volume 1, loop False" }, Frame());
		Assert.True(SoundHandler.ismale_angry);
		Assert.Equal(new[] { "audio plays male_angry, volume 1, loop False" }, Frame());
		Assert.False(SoundHandler.ismale_angry);
	}

	[Fact]
	public void LoadingFillContinue_LoopsItsClipOnTheObjectsOwnSource()
	{
		handler.SendMessage("Start");
		SoundHandler.isloading_fill_continue = true;

		Assert.Equal(new[] { "audio plays loading_fill_continue, volume 1, loop True" }, Frame());
		Assert.False(SoundHandler.isloading_fill_continue);
	}

	[Fact]
	public void StopSound_ClearsTheMusicClip()
	{
		handler.SendMessage("Start");
		SoundHandler.SoundChange = false;
		// This frame sets the music clip, so the later null is caused by stop_sound.
		Frame();

		SoundHandler.stop_sound = true;
		Frame();
		Assert.Null(handler.parent_audio.clip);
		Assert.False(SoundHandler.stop_sound);
	}
}
