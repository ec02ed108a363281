using UnityEngine;

public enum SoundID
{
	bgm_title,
	GAME,
	BGM_DERSERT,
	OPEN,
	GET,
}

/// <summary>
/// BGM and sound effects; clips load from Sounds/&lt;id&gt;. While PlayerPrefs setSound is 2 (sound off
/// in the menu) nothing starts playing.
/// </summary>
public class SoundMgr : SystemMonoBehaviour<SoundMgr>
{
	public AudioSource audioBGM;
	public AudioSource audioSE;

	void Awake ()
	{
		audioBGM = gameObject.AddComponent<AudioSource> ();
		audioBGM.loop = true;
		audioSE = gameObject.AddComponent<AudioSource> ();
	}

	bool isSoundOff ()
	{
		return PlayerPrefs.GetInt ("setSound") == 2;
	}

	// bPlay が false なら BGM を止める
	public void PlayBGM (bool bPlay, SoundID id)
	{
		if (!bPlay || isSoundOff ()) {
			audioBGM.Stop ();
			return;
		}
		audioBGM.clip = Resources.Load<AudioClip> ("Sounds/" + id);
		audioBGM.Play ();
	}

	public void PlaySE (SoundID id)
	{
		if (isSoundOff ()) return;
		audioSE.clip = Resources.Load<AudioClip> ("Sounds/" + id);
		audioSE.Play ();
	}
}
