using UnityEngine;

/// <summary>
/// Plays clips on its two sources: FX for effects and Music for looping music. Assigned in Awake,
/// so other scripts can reach it from their Start onward.
/// </summary>
public class Audio : MonoBehaviour
{
	public static Audio Instance;

	public AudioSource FX;
	public AudioSource Music;

	void Awake()
	{
		Instance = this;
	}

	public void Play(AudioClip clip, AudioSource source)
	{
		Play(clip, source, false);
	}

	/// <summary>
	/// A null clip plays nothing and leaves the source as it was.
	/// </summary>
	public void Play(AudioClip clip, AudioSource source, bool loop)
	{
		if (clip == null)
		{
			return;
		}

		source.clip = clip;
		source.loop = loop;
		source.Play();
	}

	/// <summary>
	/// Stops whichever source is playing that clip.
	/// </summary>
	public void Stop(AudioClip clip)
	{
		if (clip == null)
		{
			return;
		}

		if (FX.clip == clip)
		{
			FX.Stop();
		}
		if (Music.clip == clip)
		{
			Music.Stop();
		}
	}

	public void StopAll()
	{
		FX.Stop();
		Music.Stop();
	}
}
