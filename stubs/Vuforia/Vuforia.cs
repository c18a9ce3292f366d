// Plain stand-in for the Vuforia AR SDK and its video playback scripts: nothing is tracked or
// decoded; a video is a state and a position that advances while it plays.
using System;
using UnityEngine;

namespace Vuforia
{
	public static class VuforiaRuntimeUtilities
	{
		// The stand-in plays a phone, not the editor.
		public static bool IsPlayMode() => false;
	}

	public class VuforiaManager
	{
		public static VuforiaManager Instance = new VuforiaManager();
		public Transform ARCameraTransform => Camera.main.transform;
	}
}

public class VideoPlayerHelper
{
	public enum MediaState { REACHED_END, PAUSED, STOPPED, PLAYING, READY, NOT_READY, PLAYING_FULLSCREEN }

	MediaState state = MediaState.NOT_READY;
	internal float position;

	public MediaState GetStatus() => state;
	public bool Play(bool fullScreen, float seekPosition) { position = seekPosition; return Set(fullScreen ? MediaState.PLAYING_FULLSCREEN : MediaState.PLAYING); }
	public bool Pause() => Set(MediaState.PAUSED);
	public bool SeekTo(float seconds) { position = seconds; return true; }
	public float GetCurrentPosition() => position;
	public bool IsPlayableOnTexture() => true;
	public bool IsPlayableFullscreen() => true;

	bool Set(MediaState newState)
	{
		state = newState;
		Debug.Log($"video: {state} at {position:0.00}");
		return true;
	}
}

public class VideoPlaybackBehaviour : MonoBehaviour
{
	public VideoPlayerHelper VideoPlayer = new VideoPlayerHelper();
	public VideoPlayerHelper.MediaState CurrentState => VideoPlayer.GetStatus();

	public void ShowBusyIcon() => Debug.Log(name + ": busy");

	void Update()
	{
		if (CurrentState == VideoPlayerHelper.MediaState.PLAYING || CurrentState == VideoPlayerHelper.MediaState.PLAYING_FULLSCREEN)
			VideoPlayer.position += Time.deltaTime;
	}
}

// Raises the taps of the finger: a second tap within 0.3 s of the last is a double tap.
public class InputController : MonoBehaviour
{
	public static event Action SingleTapped, DoubleTapped;
	float lastTap = -1;

	void Update()
	{
		if (Input.touchCount != 1 || Input.GetTouch(0).phase != TouchPhase.Ended) return;
		if (Time.time - lastTap < 0.3f)
		{
			lastTap = -1;
			DoubleTapped?.Invoke();
		}
		else
		{
			lastTap = Time.time;
			SingleTapped?.Invoke();
		}
	}
}

public class VideoPlaybackUIEventHandler : MonoBehaviour
{
	public bool mFullScreenMode;
}
