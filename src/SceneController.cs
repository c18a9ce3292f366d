/*
 * Runs the audio, video and tutorial timing for one scene object. While the object is tagged
 * "Video" and its video is enabled, Update toggles playback on a tap and turns the background
 * sound down or off to match. checkPlayed counts how many times each active child has been shown
 * and plays the scene's clip only on the first showing. soundControl pauses competing audio, then
 * schedules the tutorial callback on guiBtn once the clip has finished. speakerControl and
 * PlayZoomAudio let the speaker button and the zoom view start or stop the clip.
 */
using UnityEngine;

public class SceneController : MonoBehaviour {

	public int scenePlayed, coroutineTutor;
	public float time;

	public AudioSource Audio, backsound;
	public GuiButton guiBtn;
	public bool autoplay;
	public AudioClip[] clips;
	public VideoPlaybackBehaviour video;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
		// The tag is tested first, so on objects not tagged "Video" the video field is never read.
		if (this.transform.tag == "Video" && video.enabled) {

			VideoPlayerHelper.MediaState state = video.VideoPlayer.GetStatus ();
			
			// A tap counts only when exactly one touch ends this frame, so one tap gives one
			// toggle.
			if (Input.touchCount == 1) {
				if (Input.GetTouch (0).phase == TouchPhase.Ended) {
					if (state == VideoPlayerHelper.MediaState.PAUSED ||
						state == VideoPlayerHelper.MediaState.READY ||
						state == VideoPlayerHelper.MediaState.STOPPED) {
						video.VideoPlayer.Play (false, video.VideoPlayer.GetCurrentPosition ());
					} else if (state == VideoPlayerHelper.MediaState.NOT_READY) {
						video.VideoPlayer.Play (false, 0);
					} else if (state == VideoPlayerHelper.MediaState.PLAYING) {
						video.VideoPlayer.Pause ();
					}
				} 
			}

			// Background sound stays at 0.05 whenever the video is not playing and drops to
			// silence while it plays.
			if (state == VideoPlayerHelper.MediaState.PAUSED ||
			    state == VideoPlayerHelper.MediaState.READY ||
			    state == VideoPlayerHelper.MediaState.STOPPED ||
			    state == VideoPlayerHelper.MediaState.NOT_READY) {
				backsound.volume = 0.05f;
			} else if (state == VideoPlayerHelper.MediaState.PLAYING) {
				backsound.volume = 0f;
			}
		}
	}

	public void soundControl() {
	
		AudioSource[] allAudios = FindObjectsOfType (typeof(AudioSource)) as AudioSource[];

		if (autoplay && this.transform.tag != "Zoom") {

			foreach (AudioSource audio in allAudios) {
				if (audio != Audio) {
					// Sources at priority 0 keep playing; every other playing source except this
					// scene's clip is paused.
					if (audio.isPlaying && audio.priority > 0) {
						audio.Pause ();
					}
				} else if (!Audio.isPlaying) {
					Audio.Play ();
				}
			}
		
			autoplay = false;
		}

		if (guiBtn.OnTutor && this.coroutineTutor == guiBtn.tutorStep) {
			if(scenePlayed <= 1) {
				if(Audio != null && this.coroutineTutor > 0) {
					// The delay is the clip's remaining time: a 10 s clip at 3 s gives 7. Because
					// this branch needs time to still be 0, a second call while the clip plays
					// resets time to 0 and schedules the callback with no delay.
					if(Audio.isPlaying && time == 0f){
						time = Audio.clip.length - Audio.time;
					} else {
						time = 0;
					}
					StartCoroutine (guiBtn.DelayedCallback (time, this.coroutineTutor));
				}
			} else {
				if(Audio != null && this.coroutineTutor > 0) {
					if(Audio.isPlaying){
						time = Audio.clip.length - Audio.time;
					} else {
						time = 0;
					}
					StartCoroutine (guiBtn.DelayedCallback (time, this.coroutineTutor));
				}
			}

		}
	}

	public void checkPlayed() {

		ChildPlayed[] childs = this.transform.GetComponentsInChildren<ChildPlayed> ();

		if (childs.Length > 0) {
			bool shown = false;
			foreach (ChildPlayed child in childs) {
				if (child.transform.gameObject.activeSelf) {
					// The counter is raised before it is tested, so the first showing reads 1: the
					// clip plays and the speaker button is turned off. Later showings only turn
					// the speaker on.
					child.played = child.played + 1;
					if (child.played <= 1) {
						Audio.Play ();
						guiBtn.enableSpeaker(false);
					} else {
						guiBtn.enableSpeaker(true);
					}
					shown = true;
				}
			}
			// Once for all shown children, so the tutorial callback is scheduled once.
			if (shown) {
				soundControl ();
			}
		} else {
			if(Audio != null) {
				// With no children and scenePlayed at 2 or more, soundControl is skipped, so no
				// audio is paused and no tutorial callback is scheduled.
				if (scenePlayed >= 2) {
					guiBtn.enableSpeaker (true);
				} else {
					guiBtn.enableSpeaker (false);
					soundControl();
				}
			}
		}
	}
	
	public void speakerControl() {
		if (Audio != null) {
			if (Audio.isPlaying) {
				Audio.Stop ();
			} else {
				stopSounds();
				Audio.Play ();
			}
		}
	}
	
	private void stopSounds() {
		AudioSource[] allAudios = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		foreach (AudioSource audio in allAudios){
			if(audio != Audio && audio.isPlaying && audio.priority > 0){
				audio.Pause();
			}
		}
	}

	public void PlayZoomAudio() {
		if (transform.tag == "Zoom") {
			if (scenePlayed <= 1 && autoplay) {
				if (!Audio.isPlaying) {
					stopSounds ();
					Audio.Play ();
					autoplay = false;
					guiBtn.enableSpeaker (false);
				}
			} else if (scenePlayed <= 1 && !autoplay) {
				guiBtn.enableSpeaker (true);
			} else if (scenePlayed >= 2) {
				guiBtn.enableSpeaker (true);
			}
		}
	}
}
