/*
 * Plays sound effects and music for a machine by index into soundClips, handing most clips to the
 * shared AudioManager singleton and keeping the AudioSource it returns where a rule needs it. Two
 * held handles add rules. oneSoundSource lets only one "one sound" run until a timer, a matching
 * stop or a replacement clears it. prioritySoundSource lets a new clip cut in only when its
 * priority number is not larger than the current one. Delays run as coroutines on this component,
 * while the fade methods drive this GameObject's own AudioSource over 15 frames instead of
 * AudioManager.
 */
using UnityEngine;
using System.Collections;

public class N_SoundPlayer : MonoBehaviour
{
    // soundClips indexes some machines call by name. Candy Break: the button click and the spin (its board sounds use 2 to 5 and 16).
    public enum SFX
    {
        EFF_BTN2 = 0,
        SLOT_spin1 = 1,
    }

    // Candy Break's music: first and third of its bonus music series (its bonus game plays 19)
    public enum BGM
    {
        BONUSBGM1 = 0,
        BONUSBGM3 = 2,
    }

    // Tomb machine: the button click its other buttons play as 0
    public enum SoundName
    {
        effect_btnclick = 0,
    }

    // Tomb machine's music: the reels, then free spins (its bonus game plays 12)
    public enum BGMNames
    {
        reels = 0,
        FreeSpin = 1,
    }

    /// <summary>
    /// Clip table that every int index in this class points into; the enums above name some of its
    /// slots.
    /// </summary>
    public AudioClip[] soundClips;

    /// <summary>
    /// Handle for the current one-sound; while it is non-null, playOneSound does nothing. It is
    /// cleared by oneSoundWait or a successful stopOneSound, and replaced by playOneSndDelay.
    /// </summary>
    private AudioSource oneSoundSource;
    private AudioSource prioritySoundSource;
    /// <summary>
    /// Priority of the clip held in prioritySoundSource, where lower numbers win. int.MaxValue
    /// means nothing holds it, so any request passes.
    /// </summary>
    private int priority = int.MaxValue;

    void Awake()
    {
    }

    /// <summary>
    /// Logs and returns null when the index falls outside soundClips; otherwise returns the source
    /// AudioManager plays the clip on at volume 1.
    /// </summary>
    public AudioSource playSound(int p_index)
    {
        if (p_index >= soundClips.Length || p_index<0)
        {
            Debug.Log("playSound index error : " + p_index + " " + soundClips.Length);
            return null;
        }
        
        return AudioManager.Instance.playSnd(soundClips[p_index],1f);
    }

    public void playSoundWithVol(int p_index , float p_volume = 1f)
    {
        if (p_index >= soundClips.Length || p_index < 0)
        {
            Debug.Log("playSoundWithVol index error : " + p_index + " " + soundClips.Length);
            return;
        }
        AudioManager.Instance.playSnd(soundClips[p_index], p_volume);
    }

    /// <summary>
    /// Same bounds check as playSound, but p_time is passed on to AudioManager.soundPlayInTime;
    /// returns null on a bad index.
    /// </summary>
    public AudioSource playSoundInTime(int p_index, float p_time)
    {
        if (p_index >= soundClips.Length || p_index < 0)
        {
            Debug.Log("playSound index error : " + p_index + " " + soundClips.Length);
        }
        else
        {
            return AudioManager.Instance.soundPlayInTime(soundClips[p_index], p_time);
        }
        return null;
    }

    /// <summary>
    /// Plays two clips back to back. The second goes through playSound(int, float), so it starts
    /// after the first clip's length plus interval: a 1.2 s clip with interval 0.3 starts the
    /// second at 1.5 s. p_index1 is read from soundClips directly, so it must be in range.
    /// </summary>
    public void playSound(int p_index1, int p_index2, float interval)
    {
        playSound(p_index1);
        playSound(p_index2, soundClips[p_index1].length + interval);
    }

    /// <summary>
    /// Ignored while a one-sound is held. The hold lasts waitTime seconds from this call, not the
    /// clip's length: playOneSound(3, 2f) blocks further calls for 2 s even if clip 3 is shorter.
    /// </summary>
    public void playOneSound(int p_index , float waitTime = 0)
    {
        if (oneSoundSource != null)
            return;

        oneSoundSource = AudioManager.Instance.playSnd(soundClips[p_index],1f);

        StartCoroutine(oneSoundWait(waitTime));
    }

    public void stopOneSound(int p_index)
    {
        Debug.Log("attempt stopOneSound : " + p_index);

        if (oneSoundSource != null)
        {
            // Stops only when the held source is still playing the clip at p_index; otherwise the
            // handle stays held.
            if (oneSoundSource.clip == soundClips[p_index] && oneSoundSource.isPlaying)
            {
                oneSoundSource.Stop();
                oneSoundSource = null;

                Debug.Log("success stopOneSound : " + p_index);
            }
            else
            {
                Debug.Log("failed stopOnSound : " + (oneSoundSource.clip == soundClips[p_index]) + " && " + oneSoundSource.isPlaying );
            }
        }
    }


    private IEnumerator oneSoundWait( float waitTime )
    {
        yield return new WaitForSeconds(waitTime);
        oneSoundSource = null;
    }


    /// <summary>
    /// Unlike playOneSound this always plays: after p_delay it stops whatever one-sound is held and
    /// takes its place. It starts no oneSoundWait, so the new handle keeps blocking playOneSound
    /// until stopOneSound or another call here clears or replaces it.
    /// </summary>
    public void playOneDumpSound(int p_index ,float p_delay = 0)
    {
        StartCoroutine(playOneSndDelay(p_index,p_delay));
    }

    private IEnumerator playOneSndDelay(int p_index , float p_delay)
    {
        yield return new WaitForSeconds(p_delay);

        if ( oneSoundSource != null )
        {
            oneSoundSource.Stop();
            oneSoundSource = null;
        }

        oneSoundSource = AudioManager.Instance.playSnd(soundClips[p_index],1f);


    }


    //우선순위가 지정된 사운드를 재생함 , 사운드 상관없이 이전 사운드보다 우선순위가 높거나 같은 사운드가 재생됨
    public void playPrioritySound(int p_index , int priority)
    {
        // A request is dropped only while the held clip is still playing and its stored priority
        // is strictly lower. Holding 1, a request at 2 returns, while one at 1 or 0 stops the old
        // clip and plays.
        if ( prioritySoundSource != null )
        {
            if ( prioritySoundSource.isPlaying && this.priority < priority)
            {
                return;
            }
            else
            {
                // Stopped by name because ResetPriority is started by name below; without this, an
                // old timer could reset priority during the new clip.
                StopCoroutine("ResetPriority");

                prioritySoundSource.Stop();

                prioritySoundSource = null;
            }
        }

        this.priority = priority;

        prioritySoundSource = AudioManager.Instance.playSnd(soundClips[p_index],1f);

        // Releases the priority once the new clip's length has passed.
        StartCoroutine("ResetPriority",prioritySoundSource.clip.length);
    }

    private IEnumerator ResetPriority( float length )
    {

        yield return new WaitForSeconds(length);

        priority = int.MaxValue;

    }


    /// <summary>
    /// Plays soundClips[p_index] after p_delay seconds through playSoundInterval, keeping
    /// playSound's bounds check.
    /// </summary>
    public void playSound(int p_index ,float p_delay)
    {
        //재생구간 딜레이 실행
        StartCoroutine(playSoundInterval(p_index , p_delay));
    }

    private IEnumerator playSoundInterval(int p_index ,float p_delay)
    {
        yield return new WaitForSeconds(p_delay);
        playSound(p_index);
    }


    //page off 되지 않는 팝업을위해 donotDestroy audiomanager를 잡이용하도록함.
    public void playBGMFadeIn(int p_index)
    {
        AudioManager.Instance.playBGMFadeIn(soundClips[p_index]);
    }

    public void playBGM(int p_index)
    {
        AudioManager.Instance.playBGM(soundClips[p_index]);
    }

    public void stopBGMContinue()
    {
        AudioManager.Instance.stopBGMContinue();
    }

    public void stopBGM()
    {
        AudioManager.Instance.stopBGM();
    }

    public void playFadeInSound(int p_index)
    {
        // StopAllCoroutines also cancels pending delayed plays, oneSoundWait and ResetPriority
        // timers started on this component.
        StopAllCoroutines();
        StartCoroutine(playFadeInSountInteval(p_index));
    }

    public void playFadeOutSount()
    {
        StopAllCoroutines();
        StartCoroutine(playFadeOutSountInteval());
    }

    public void BGMPause()
    {
        AudioManager.Instance.BGMPause();
    }
    public void pauseBGMPlay()
    {
        AudioManager.Instance.BGMPauseOutPlay();
    }

    IEnumerator playFadeOutSountInteval()
    {
        // Nothing to fade when this object's AudioSource is silent.
        if (!GetComponent<AudioSource>().isPlaying)
            yield break;

        float volumeValue = AudioManager.Instance.fVolume;

        // Steps down by fVolume/15 each frame: fVolume 0.6 gives 0.04 per frame, reaching 0 on
        // about the 15th. AudioSource.volume clamps at 0, so a source already quieter than fVolume
        // ends early through the check.
        float volumeGap = volumeValue / 15;
        for(int i=0;i<15;i++)
        {
            GetComponent<AudioSource>().volume -= volumeGap;

            if (GetComponent<AudioSource>().volume <=0)
                break;
            else
                yield return 0;
        }

        // Forces exact silence and clears the loop flag the fade-in set.
        GetComponent<AudioSource>().volume = 0;
        GetComponent<AudioSource>().Stop();
        GetComponent<AudioSource>().loop = false;
    }

    IEnumerator playFadeInSountInteval(int p_index)
    {

        if (GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().Stop();
        }

        GetComponent<AudioSource>().clip = soundClips[p_index];
        GetComponent<AudioSource>().loop = true;
        GetComponent<AudioSource>().Play();

        float volumeValue = AudioManager.Instance.fVolume;
        GetComponent<AudioSource>().volume = 0;

        // The looping clip starts at volume 0 and rises by fVolume/15 per frame; the final line
        // snaps it to fVolume to cover float rounding.
        float volumeGap = volumeValue / 15;

        for (int i = 0; i < 15; i++)
        {
            GetComponent<AudioSource>().volume += volumeGap;
            yield return 0;
        }

        GetComponent<AudioSource>().volume = volumeValue;

    }


    public AudioClip[] arrAudioStraightBgm;
}
