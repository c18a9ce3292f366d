using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vuforia;

/// <summary>
/// Handles taps on Vuforia videos: plays on the texture or switches to fullscreen, and restores
/// portrait afterwards.
/// </summary>
public class PlayVideo : MonoBehaviour
{
	bool mVideoIsPlaying = false;
	VideoPlaybackBehaviour currentVideo;

	void Start()
	{
		// Static events; handlers stay subscribed for this object's lifetime.
		InputController.SingleTapped += HandleSingleTap;
		InputController.DoubleTapped += HandleDoubleTap;
	}

	void OnDestroy()
	{
		InputController.SingleTapped -= HandleSingleTap;
		InputController.DoubleTapped -= HandleDoubleTap;
	}

	void OnApplicationPause(bool tf){
		if(!tf){
			// On resume from fullscreen playback the screen returns to portrait.
			Screen.orientation = ScreenOrientation.Portrait;
		}
	}

	void HandleDoubleTap ()
	{
		if(Screen.orientation != ScreenOrientation.Portrait){
			Screen.orientation = ScreenOrientation.Portrait;
		}
	}
	
	void HandleSingleTap ()
	{
		if (VuforiaRuntimeUtilities.IsPlayMode() &&
		    PickVideo(Input.mousePosition) != null)
		{
			// Showing video in play mode gives a false positive
			Debug.LogWarning("Playing videos is currently not supported in Play Mode.");
		}

		// Return a pointer to the video that has been clicked
		currentVideo = PickVideo(Input.mousePosition);
		
		if (currentVideo != null)
		{
			if (IsFullScreenModeEnabled())
			{   // Full screen mode selected, play the video in full screen
				if (currentVideo.VideoPlayer.IsPlayableFullscreen())
				{
					// iOS: 
					// Loading a fullscreen video will crash the application unless
					// the switch to the full screen mode is made at the end of the frame.
					// The ShowVideoPlayer Coroutine will wait for the end of the frame
					// before loading the video file for full screen.
					
					Screen.orientation = ScreenOrientation.LandscapeLeft;
					
					// Rewinds and pauses the texture video so fullscreen starts from the
					// beginning.
					currentVideo.VideoPlayer.Pause();
					currentVideo.VideoPlayer.SeekTo(0.0f);
					currentVideo.ShowBusyIcon();
					StartCoroutine(PlayFullscreenVideoAtEndOfFrame(currentVideo));
					
					// Update the flash settings icon according to the current flash setting
					UpdateFlashSettingsInUIView();
				} 
			}
			else
			{
				if (currentVideo.VideoPlayer.IsPlayableOnTexture())
				{   // play the video in texture
					VideoPlayerHelper.MediaState state = currentVideo.VideoPlayer.GetStatus();
					// Resumable states continue from the current position after pausing other
					// videos, so only one plays at a time.
					if (state == VideoPlayerHelper.MediaState.PAUSED ||
						state == VideoPlayerHelper.MediaState.READY ||
						state == VideoPlayerHelper.MediaState.STOPPED)
					{
						// NOTE: Pausing/stopping all inactive videos is a workaround for an Android video
						// resume issue.
						PauseOtherVideos(currentVideo);
						currentVideo.VideoPlayer.Play(false, currentVideo.VideoPlayer.GetCurrentPosition());
					}
					else if (state == VideoPlayerHelper.MediaState.NOT_READY)
					{
						PauseOtherVideos(currentVideo);
						// NOT_READY starts from 0 since there is no position to resume.
						currentVideo.VideoPlayer.Play(false, 0);
					}
					else if (state == VideoPlayerHelper.MediaState.PLAYING)
					{
						currentVideo.VideoPlayer.Pause();
					}
				}
				else
				{   // For devices / configurations that do not support video on texture, switch
					// to fullscreen mode.
					currentVideo.ShowBusyIcon();
					StartCoroutine(PlayFullscreenVideoAtEndOfFrame(currentVideo));
				}
			}
		}
	}
	
	// Play fullscreen video file at end of frame to avoid switching to full screen
	// hitching the Unity frame rate
	public static IEnumerator PlayFullscreenVideoAtEndOfFrame(VideoPlaybackBehaviour video)
	{
		// Enables all orientations before fullscreen playback so the player can rotate.
		Screen.orientation = ScreenOrientation.AutoRotation;
		Screen.autorotateToPortrait = true;
		Screen.autorotateToPortraitUpsideDown = true;
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;

		// Waits for end of frame and a further 0.3 s before fullscreen starts.
		yield return new WaitForEndOfFrame();
		yield return new WaitForSeconds(0.3f);

		video.VideoPlayer.Play(true, 0);
	}


	void UpdateFlashSettingsInUIView()
	{
		VideoPlaybackUIEventHandler controlHandler = (VideoPlaybackUIEventHandler)FindObjectOfType(typeof(VideoPlaybackUIEventHandler));
		if (controlHandler != null)
		{
		}
	}

	bool IsFullScreenModeEnabled()
	{
		VideoPlaybackUIEventHandler controlHandler = (VideoPlaybackUIEventHandler)FindObjectOfType(typeof(VideoPlaybackUIEventHandler));
		if (controlHandler != null)
		{
			// Fullscreen is chosen only when a UI handler exists and its flag is set; otherwise
			// texture playback is used.
			return controlHandler.mFullScreenMode;
		}
		return false;
	}
	
	/// <summary>
	/// Returns the first video whose collider the tap ray hits within 10000 units, or null. Each
	/// video needs a Collider.
	/// </summary>
	VideoPlaybackBehaviour PickVideo(Vector3 screenPoint)
	{
		// Get all video playback behaviours
		VideoPlaybackBehaviour[] videoPlaybackBehaviours =
			(VideoPlaybackBehaviour[]) FindObjectsOfType(typeof(VideoPlaybackBehaviour));
		
		// Retrieve the AR camera
		GameObject arCamera = VuforiaManager.Instance.ARCameraTransform.gameObject;
		
		// The AR camera can have one or two child cameras
		Camera[] cameras = arCamera.GetComponentsInChildren<Camera>();

		// Ray from the selected screen point into the scene view "through" the camera
		Ray ray = cameras[0].ScreenPointToRay(screenPoint);
		RaycastHit rayHit = new RaycastHit();
		
		foreach (VideoPlaybackBehaviour video in videoPlaybackBehaviours)
		{
			Collider collider = video.GetComponent<Collider>();
			
			if (collider.Raycast(ray, out rayHit, 10000))
			{   // ray intersects the collider, i.e point is on the colider
				return video;
			}
		}

		return null;
	}

	void PauseOtherVideos(VideoPlaybackBehaviour currentVideo)
	{
		VideoPlaybackBehaviour[] videoPlaybackBehaviours =
			(VideoPlaybackBehaviour[]) FindObjectsOfType(typeof(VideoPlaybackBehaviour));

		foreach (VideoPlaybackBehaviour video in videoPlaybackBehaviours)
		{
			// Only playing videos are paused; stopped and ready ones are left alone.
			if (video != currentVideo && video.CurrentState == VideoPlayerHelper.MediaState.PLAYING)
			{
				video.VideoPlayer.Pause();
			}
		}
	}
}
