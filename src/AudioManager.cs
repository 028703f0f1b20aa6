using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Sound for every scene: background music and effects by number from bgmClips and soundClips,
/// and clips handed in by the games' N_SoundPlayer. Kept across scene loads.
/// Each effect gets its own AudioSource, removed when the clip ends.
/// </summary>
public class AudioManager : MonoBehaviour
{
	// soundClips numbers under the names some files call them by; const int, since some pass them uncast.
	// Card 4, chip toss 9, card move 10 (QHCard and QHChip play them by number at the same points)
	public static class eSoundIndex
	{
		public const int S004 = 4;
		public const int S009 = 9;
		public const int S010 = 10;
	}

	// Social point result popup (every other game's showSocialResult plays 68)
	public static class Bgm
	{
		public const int SOCIAL_POINT_POPUP = 68;
	}

	public static class BET_SOUND_LIST_1_5_10
	{
		public const int SL_ROUND_CLEAR_FX = 68;
	}

	// Lobby button click (N_LobbyManager's and CasinoLobby's buttons play 63)
	public static class eSoundVolume
	{
		public const int Select = 63;
	}

	public static class eGameSound
	{
		public const int SOUND_BTN_NORMAL_CLICK = 63;
	}

	// Vegas machine's bonus wheel start; no file plays it by number, so it follows the last number played (84)
	public static class eSound
	{
		public const int RandomGame_Bonus = 85;
	}

	// Bet chips thrown by the hold'em tables, small to large stacks: the numbers between check (5)
	// and the chip toss (9) that no table plays by number
	public enum sound
	{
		BET_CHIP_S = 6,
		BET_CHIP_M = 7,
		BET_CHIP_L = 8,
	}

	// The daily bonus wheel: the coin count-up and the opening are what N_DailyBonus plays at the same
	// points (57, 59); the spin start and the ready take the free numbers beside them, in order
	public enum SOUND
	{
		SND_WHEEL_START = 56,
		SND_WHEEL_COIN = 57,
		SND_WHEEL_READY = 58,
		SND_WHEEL_OPEN = 59,
	}

	// The tournament popup's fireworks, which no file plays by number: after the highest number
	// played or named (BCGameManager.eSOUND's 91), in order
	public enum eUIAudio
	{
		MAIN_GRAND_FIREWORK1 = 92,
		MAIN_GRAND_FIREWORK2 = 93,
	}

	public AudioClip[] bgmClips;
	public AudioClip[] soundClips;

	public AudioSource _bgmSource;

	public float fVolume = 1f;		// effect volume (option)
	private float fBgmVolume = 1f;	// music volume (option)

	private List<AudioSource> effectSources = new List<AudioSource>();	// SetSound's sources

	private int bgmIndex = -1;		// the scene's music, set by SetBGM
	private bool bgmPaused = false;

	private const int FADE_STEP = 15;

	protected static AudioManager _instance = null;

	public static AudioManager Instance
	{
		get
		{
			if (_instance == false)
			{
				_instance = FindObjectOfType(typeof(AudioManager)) as AudioManager;

				if (_instance == false)
				{
					GameObject audioManager = new GameObject();
					audioManager.name = "AudioManager";
					_instance = audioManager.AddComponent<AudioManager>();
				}
			}
			return _instance;
		}
	}

	void Awake()
	{
		if (_instance == false)
		{
			_instance = this;
		}
		DontDestroyOnLoad(gameObject);

		if (_bgmSource == null)
		{
			_bgmSource = gameObject.AddComponent<AudioSource>();
		}
		_bgmSource.loop = true;
		_bgmSource.volume = fBgmVolume;
	}

	/// <summary>
	/// Plays bgmClips[p_index] as the scene's music, looping. The same music already playing goes
	/// on; p_fadeIn raises it from silence.
	/// </summary>
	public void SetBGM(int p_index, bool p_fadeIn = true)
	{
		if (p_index < 0 || bgmClips == null || p_index >= bgmClips.Length)
		{
			Debug.Log("SetBGM index error : " + p_index);
			return;
		}

		if (bgmIndex == p_index && _bgmSource.clip == bgmClips[p_index] && _bgmSource.isPlaying)
		{
			return;
		}

		bgmIndex = p_index;
		if (p_fadeIn)
			playBGMFadeIn(bgmClips[p_index]);
		else
			playBGM(bgmClips[p_index]);
	}

	/// <summary>
	/// Plays soundClips[p_index] at the effect volume, once or looping (p_loop). p_stopSame first
	/// stops the sources already playing that clip (a looping one too); p_delay waits that many
	/// seconds first.
	/// </summary>
	public void SetSound(int p_index, bool p_loop = false, bool p_stopSame = false, float p_delay = 0f)
	{
		if (p_index < 0 || soundClips == null || p_index >= soundClips.Length)
		{
			Debug.Log("SetSound index error : " + p_index);
			return;
		}

		if (p_delay > 0f)
		{
			StartCoroutine(setSoundDelayed(p_index, p_loop, p_stopSame, p_delay));
			return;
		}

		AudioClip clip = soundClips[p_index];
		// Sources of ended clips are destroyed and compare equal to null
		effectSources.RemoveAll(source => source == null);
		if (p_stopSame)
		{
			for (int i = effectSources.Count - 1; i >= 0; i--)
			{
				if (effectSources[i].clip == clip)
				{
					effectSources[i].Stop();
					Destroy(effectSources[i]);
					effectSources.RemoveAt(i);
				}
			}
		}

		if (p_loop)
		{
			AudioSource source = gameObject.AddComponent<AudioSource>();
			source.clip = clip;
			source.loop = true;
			source.volume = fVolume;
			source.Play();
			effectSources.Add(source);
		}
		else
		{
			effectSources.Add(playSnd(clip, 1f));
		}
	}

	private IEnumerator setSoundDelayed(int p_index, bool p_loop, bool p_stopSame, float p_delay)
	{
		yield return new WaitForSeconds(p_delay);
		SetSound(p_index, p_loop, p_stopSame, 0f);
	}

	public void SetSound(uint p_index)
	{
		SetSound((int)p_index);
	}

	public void SetVolume(float p_volume)
	{
		fVolume = p_volume;
	}

	public void SetBgmVolume(float p_volume)
	{
		fBgmVolume = p_volume;
		_bgmSource.volume = fBgmVolume;
	}

	/// <summary>
	/// Plays p_clip once on a new AudioSource at p_volume times the effect volume; the source is
	/// removed when the clip ends.
	/// </summary>
	public AudioSource playSnd(AudioClip p_clip, float p_volume)
	{
		if (p_clip == null)
			return null;

		AudioSource source = gameObject.AddComponent<AudioSource>();
		source.clip = p_clip;
		source.loop = false;
		source.volume = fVolume * p_volume;
		source.Play();

		Destroy(source, p_clip.length);
		return source;
	}

	/// <summary>
	/// Loops p_clip for p_time seconds, then removes its source.
	/// </summary>
	public AudioSource soundPlayInTime(AudioClip p_clip, float p_time)
	{
		if (p_clip == null)
			return null;

		AudioSource source = gameObject.AddComponent<AudioSource>();
		source.clip = p_clip;
		source.loop = true;
		source.volume = fVolume;
		source.Play();

		Destroy(source, p_time);
		return source;
	}

	/// <summary>
	/// Plays p_clip as the music in place of the scene's; stopBGMContinue goes back to the scene's.
	/// </summary>
	public void playBGM(AudioClip p_clip)
	{
		StopCoroutine("fadeBGM");
		bgmPaused = false;

		_bgmSource.Stop();
		_bgmSource.clip = p_clip;
		_bgmSource.loop = true;
		_bgmSource.volume = fBgmVolume;
		_bgmSource.Play();
	}

	public void playBGMFadeIn(AudioClip p_clip)
	{
		playBGM(p_clip);
		_bgmSource.volume = 0f;
		StartCoroutine("fadeBGM", true);
	}

	public void playBGMFadeOut()
	{
		if (_bgmSource.isPlaying == false)
			return;

		StopCoroutine("fadeBGM");
		StartCoroutine("fadeBGM", false);
	}

	/// <summary>
	/// Moves the music volume to the option's volume (fade in) or to 0 and stops (fade out), in
	/// FADE_STEP frames.
	/// </summary>
	private IEnumerator fadeBGM(bool p_in)
	{
		float gap = fBgmVolume / FADE_STEP;
		for (int i = 0; i < FADE_STEP; i++)
		{
			_bgmSource.volume += p_in ? gap : -gap;
			yield return null;
		}

		if (p_in)
		{
			_bgmSource.volume = fBgmVolume;
		}
		else
		{
			_bgmSource.volume = 0f;
			_bgmSource.Stop();
			_bgmSource.volume = fBgmVolume;
		}
	}

	public void stopBGM()
	{
		StopCoroutine("fadeBGM");
		bgmPaused = false;
		_bgmSource.Stop();
	}

	/// <summary>
	/// Stops the game's own music (free spins, bonus) and goes back to the scene's music.
	/// </summary>
	public void stopBGMContinue()
	{
		stopBGM();

		if (bgmIndex >= 0 && bgmClips != null && bgmIndex < bgmClips.Length)
		{
			playBGM(bgmClips[bgmIndex]);
		}
	}

	public void BGMPause()
	{
		if (_bgmSource.isPlaying)
		{
			_bgmSource.Stop();
			bgmPaused = true;
		}
	}

	// Plays again the music BGMPause stopped
	public void BGMPauseOutPlay()
	{
		if (bgmPaused)
		{
			bgmPaused = false;
			_bgmSource.Play();
		}
	}
}
