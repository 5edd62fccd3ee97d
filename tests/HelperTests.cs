/*
 * Tests the helpers in an otherwise empty level: AudioManager's loading, channels, music and
 * volumes; Button's press, release and touch handling; ExGameObject's 2D placement; ExTween's
 * bounce; and FixedResolution's camera size. The constructor loads an empty level to drop earlier
 * objects. It calls the audio manager's OnApplicationQuit and puts back volumes, heard clips, time
 * scale, platform, touches and button state, so each test starts from the same statics.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The code keeps its state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class HelperTests
{
	public HelperTests()
	{
		Application.LoadLevel("Test");
		AudioManager.Instance.OnApplicationQuit();
		AudioManager.VolumeSound = 1;
		AudioManager.VolumeMusic = 1;
		AudioSource.heard.Clear();
		Time.timeScale = 1;
		Application.platform = RuntimePlatform.LinuxPlayer;
		Input.touches = new Touch[0];
		ButtonInfo.CurrentButton = null;
		ButtonInfo.ClickAble = true;
	}
	
	static AudioSource[] Sources()
	{
		return AudioManager.Instance.gameObject.components.OfType<AudioSource>().ToArray();
	}
	
	static Button AddButton(out exSprite sprite, out Func<int> clicks)
	{
		GameObject gameObject = new GameObject("Button");
		sprite = gameObject.AddComponent<exSprite>();
		gameObject.AddComponent<BoxCollider>().size = new Vector3(100, 50, 0);
		Button button = gameObject.AddComponent<Button>();
		int count = 0;
		// The count lives in a closure and is read through the returned function after later
		// frames.
		button.AddClickEvent(b => count++);
		clicks = () => count;
		// Start runs, and the button takes its screen rectangle after 0.1 s.
		GameScene.Frames(0.2f);
		return button;
	}
	
	[Fact]
	public void LoadLogsAndSkipsAMissingClip()
	{
		StringWriter errors = new StringWriter();
		TextWriter standardError = Console.Error;
		Console.SetError(errors);
		// Clips come from files under Resources/Audio beside the test program, so "shot" and
		// "theme" must ship with it and "missing" must not. Standard error is swapped out only
		// around Load to catch its log line.
		AudioManager.Load(new[] { "shot", "missing", "shot" });
		Console.SetError(standardError);
		Assert.Contains("not exist", errors.ToString());
		AudioManager.PlaySound("missing");
		AudioManager.PlaySound("shot");
		// The duplicate "shot" in the load list still plays once per PlaySound, and the missing
		// clip plays nothing.
		Assert.Equal(new[] { "shot" }, AudioSource.heard.Select(clip => clip.name));
	}
	
	[Fact]
	public void ClearStopsSourcesAndUnloadsEveryClip()
	{
		AudioManager.Load("theme");
		AudioManager.PlayMusic("theme");
		AudioClip clip = AudioSource.heard[0];
		AudioManager.Clear();
		Assert.False(Sources()[0].isPlaying);
		// The clip tests false through Object's bool conversion once it is unloaded.
		Assert.False(clip);
		AudioManager.PlayMusic("theme");
		// After Clear, the theme is no longer loaded, so PlayMusic adds nothing to heard.
		Assert.Single(AudioSource.heard);
	}
	
	[Fact]
	public void SoundChannelsAreCreatedOnDemandAtTheStoredVolumeAndOneShotsOverlap()
	{
		AudioManager.Load("shot");
		AudioManager.SetSoundVolume(0.5f);
		// Channel 2 needs sources 0 to 2, so three are made, each at the stored 0.5. Both plays
		// are one-shots, which leave the source's clip null.
		AudioManager.PlaySound("shot", 2);
		AudioManager.PlaySound("shot", 2);
		AudioSource[] sources = Sources();
		Assert.Equal(3, sources.Length);
		Assert.All(sources, source => Assert.Equal(0.5f, source.volume));
		Assert.Equal(2, AudioSource.heard.Count);
		Assert.Null(sources[2].clip);
	}
	
	[Fact]
	public void LoopingSoundIsStoppedByAnOverrideOrStopSound()
	{
		AudioManager.Load(new[] { "shot", "theme" });
		// Channel 0, looping; a third argument of true on the same channel is expected to stop
		// this loop.
		AudioManager.PlaySound("theme", 0, false, true);
		AudioSource source = Sources()[0];
		Assert.True(source.isPlaying && source.loop && source.clip.name == "theme");
		AudioManager.PlaySound("shot", 0, true);
		Assert.False(source.isPlaying);
		AudioManager.PlaySound("theme", 0, false, true);
		// Channel 5 is not the looping one, so the loop plays on; StopSound with no channel stops
		// it.
		AudioManager.StopSound(5);
		Assert.True(source.isPlaying);
		AudioManager.StopSound();
		Assert.False(source.isPlaying);
	}
	
	[Fact]
	public void SameMusicIsNotRestartedWhilePlayingButAStoppedOneIs()
	{
		AudioManager.Load("theme");
		AudioManager.PlayMusic("theme");
		AudioManager.PlayMusic("theme", 0, false);
		AudioSource source = Sources().Single();
		Assert.True(source.isPlaying && source.loop);
		Assert.Single(AudioSource.heard);
		AudioManager.PauseMusic(0);
		Assert.False(source.isPlaying);
		AudioManager.ResumeMusic();
		Assert.True(source.isPlaying);
		AudioManager.StopMusic();
		AudioManager.PlayMusic("theme", 0, false);
		Assert.True(source.isPlaying);
		// Three: the first PlayMusic, ResumeMusic and the PlayMusic after StopMusic each add a
		// clip to heard; the repeat while playing adds none.
		Assert.Equal(3, AudioSource.heard.Count);
	}
	
	[Fact]
	public void MuteKeepsTheStoredVolumeForUnMuteAndNewSources()
	{
		AudioManager.Load(new[] { "shot", "theme" });
		AudioManager.PlayMusic("theme");
		AudioManager.SetMusicVolume(0.4f);
		AudioManager.MuteMusic();
		AudioManager.MuteSound();
		Assert.Equal(0, Sources()[0].volume);
		AudioManager.PlayMusic("theme", 1);
		// A new music channel opened while muted still takes the stored 0.4, and unmuting brings
		// channel 0 back to 0.4.
		Assert.Equal(0.4f, Sources()[1].volume);
		AudioManager.UnMuteMusic();
		Assert.Equal(0.4f, Sources()[0].volume);
	}
	
	[Fact]
	public void MouseReleaseScalesBackAndOnlyThenClicks()
	{
		Func<int> clicks;
		exSprite sprite;
		Button button = AddButton(out sprite, out clicks);
		// Buttons animate on unscaled time, so they work while the game is paused.
		Time.timeScale = 0;
		button.gameObject.SendMessage("OnMouseDown");
		GameScene.Frames(0.2f);
		// Held down, the sprite settles at 0.85 scale even with time stopped.
		Assert.Equal(0.85f, sprite.scale.x);
		button.gameObject.SendMessage("OnMouseUp");
		GameScene.Frames(0.1f);
		// 0.1 s after release there is no click yet; by 0.2 s the scale is back to 1 and the click
		// has fired.
		Assert.Equal(0, clicks());
		GameScene.Frames(0.1f);
		Assert.Equal(1f, sprite.scale.x);
		Assert.Equal(1, clicks());
	}
	
	[Fact]
	public void ReleaseAfterLeavingTheButtonGivesNoClick()
	{
		Func<int> clicks;
		exSprite sprite;
		Button button = AddButton(out sprite, out clicks);
		button.gameObject.SendMessage("OnMouseDown");
		GameScene.Frames(0.2f);
		// Leaving the button before release cancels the press, so the release gives no click and
		// the sprite scales back.
		button.gameObject.SendMessage("OnMouseExit");
		GameScene.Frames(0.2f);
		button.gameObject.SendMessage("OnMouseUp");
		GameScene.Frames(0.2f);
		Assert.Equal(1f, sprite.scale.x);
		Assert.Equal(0, clicks());
	}
	
	[Fact]
	public void TouchEndedClicksAndNoSecondButtonIsPressedMeanwhile()
	{
		Application.platform = RuntimePlatform.Android;
		Func<int> firstClicks, secondClicks;
		exSprite firstSprite, secondSprite;
		Button first = AddButton(out firstSprite, out firstClicks);
		Button second = AddButton(out secondSprite, out secondClicks);
		first.gameObject.SendMessage("OnMouseDown");
		// The second press comes while the first is held. The end of the test shows it never
		// clicks and ends unscaled.
		second.gameObject.SendMessage("OnMouseDown");
		Input.touches = new[] { new Touch { phase = TouchPhase.Ended } };
		GameScene.Frames(0.05f);
		// Released, but still scaling up.
		second.gameObject.SendMessage("OnMouseDown");
		GameScene.Frames(0.3f);
		Assert.Equal(1, firstClicks());
		Assert.Equal(0, secondClicks());
		Assert.Equal(1f, secondSprite.scale.x);
	}
	
	[Fact]
	public void TouchDraggedOutOfTheButtonCancels()
	{
		Application.platform = RuntimePlatform.IPhonePlayer;
		Func<int> clicks;
		exSprite sprite;
		Button button = AddButton(out sprite, out clicks);
		button.gameObject.SendMessage("OnMouseDown");
		// The 100 x 50 collider at the origin covers pixels 445..579 x 350..417 of 1024 x 768.
		Input.touches = new[] { new Touch { position = new Vector2(570, 410), phase = TouchPhase.Moved } };
		GameScene.Frames(0.2f);
		Assert.Same(button.gameObject, ButtonInfo.CurrentButton);
		// y 420 lies past 417, outside the rectangle, so the press is dropped and the later Ended
		// gives no click.
		Input.touches[0].position = new Vector2(570, 420);
		GameScene.Frames(0.2f);
		Assert.Null(ButtonInfo.CurrentButton);
		Input.touches[0].phase = TouchPhase.Ended;
		GameScene.Frames(0.2f);
		Assert.Equal(0, clicks());
		Assert.Equal(1f, sprite.scale.x);
	}
	
	[Fact]
	public void ExGameObjectMovesIn2DKeepingZAndTurnsAboutZ()
	{
		GameObject gameObject = new GameObject("Ex");
		BoxCollider collider = gameObject.AddComponent<BoxCollider>();
		gameObject.transform.localPosition = new Vector3(0, 0, 5);
		ExGameObject ex = gameObject.AddComponent<ExGameObject>();
		Assert.Same(collider, ex._collider);
		ex.SetPosition(new Vector2(3, 4));
		// SetPosition moves x and y only, so the z of 5 set before stays.
		Assert.Equal(4, ex.GetPosition().y);
		Assert.Equal(5, gameObject.transform.localPosition.z);
		ex.SetRotation(new Vector2(0, 2));
		// atan2(2, 0) is 90 degrees. For (-1, 0) the angle is 180, and the extra 30 makes 210.
		Assert.Equal(90, ex.GetRotation(), 3);
		ex.SetRotation(new Vector2(-1, 0), 30);
		Assert.Equal(210, ex.GetRotation(), 3);
		// Setting _active to false deactivates the GameObject itself.
		ex._active = false;
		Assert.False(gameObject.active);
	}
	
	[Fact]
	public void ScaleBounceEasesOverOneSecondAndEndsOnTheTarget()
	{
		exSprite sprite = new GameObject("Sprite").AddComponent<exSprite>();
		ExTween.ScaleBounce(sprite, 0, 2);
		GameScene.Frames(0.5f);
		// The bounce curve is at 0.77 half way, against 0.5 for a straight line.
		Assert.Equal(2 * 0.77f, sprite.scale.x, 1);
		// By now 1.1 s have passed, more than the tween's one second, so the stub iTween sets
		// exactly 2 and removes itself.
		GameScene.Frames(0.6f);
		Assert.Equal(2f, sprite.scale.y);
	}
	
	[Fact]
	public void FixedResolutionShows768UnitsAcross()
	{
		GameObject gameObject = new GameObject("Camera");
		Camera camera = gameObject.AddComponent<Camera>();
		gameObject.AddComponent<FixedResolution>();
		// 768 units across a 1024 × 768 screen leaves 768 × 768 / 1024 = 576 units of height, and
		// the orthographic size is half of that, 288.
		Assert.Equal(288, camera.orthographicSize);
	}
}
