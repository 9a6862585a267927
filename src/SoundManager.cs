/*
 * Restores the saved music and effect volumes in Awake, defaulting each to 1 when none is stored,
 * and starts the music in Start, so both AudioSources must be assigned before the object wakes.
 * The value-changed methods set the source, the public field and the stored value together, while
 * pause, resume and stop act on the music source only.
 */
using UnityEngine;

/// <summary>
/// Gameplay music on one AudioSource, each effect a one-shot on another; both volumes are kept in
/// PlayerPrefs, so the settings sliders open on the values last set.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public AudioSource musicSource;
	public AudioSource soundSource;
	public AudioClip buttonClicked;
	public AudioClip levelComplete;
	public AudioClip levelFail;
	public AudioClip dialogueBox;
	public AudioClip meatPick;
	public AudioClip applePick;
	public float musicValue;
	public float soundValue;

	void Awake ()
	{
		musicValue = musicSource.volume = PlayerPrefs.GetFloat ("MusicValue", 1);
		soundValue = soundSource.volume = PlayerPrefs.GetFloat ("SoundValue", 1);
	}

	void Start ()
	{
		musicSource.Play ();
	}

	public void MusicValueChanged (float value)
	{
		musicValue = musicSource.volume = value;
		PlayerPrefs.SetFloat ("MusicValue", value);
	}

	public void SoundValueChanged (float value)
	{
		soundValue = soundSource.volume = value;
		PlayerPrefs.SetFloat ("SoundValue", value);
	}

	/// <summary>
	/// Pause keeps the playback position, and ResumeGP's UnPause continues from it; after StopGP,
	/// playing starts from the beginning.
	/// </summary>
	public void PauseGP ()
	{
		musicSource.Pause ();
	}

	public void ResumeGP ()
	{
		musicSource.UnPause ();
	}

	public void StopGP ()
	{
		musicSource.Stop ();
	}

	public void PlayButtonClickedSound ()
	{
		soundSource.PlayOneShot (buttonClicked);
	}

	public void PlayLevelComplete ()
	{
		soundSource.PlayOneShot (levelComplete);
	}

	public void PlayLevelFail ()
	{
		soundSource.PlayOneShot (levelFail);
	}

	public void DialogueBoxSound ()
	{
		soundSource.PlayOneShot (dialogueBox);
	}

	public void PlayMeatPick ()
	{
		soundSource.PlayOneShot (meatPick);
	}

	public void PlayApplePick ()
	{
		soundSource.PlayOneShot (applePick);
	}
}
