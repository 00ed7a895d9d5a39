/*
 * Drives background music and a laserfire switch from settings saved with ES2 in musicE. Awake
 * loads musicE and starts or stops audios by musicE[0]. FixedUpdate then acts on flags set by
 * private handlers that are not called inside the class. SaveEnablers starts a fade-out, and when
 * FadeAudio ends it arms levels or notLevels according to the scene index. FixedUpdate then plays
 * and fades in a clip from the Resources folder Level, Music or Attack. attackMusic and Music
 * switch straight to a random clip of their kind.
 */
using System;
using System.Collections;
using UnityEngine;

public class ShieldButton : MonoBehaviour
{

    /// <summary>
    /// FadeAudio advances by 1 / fadeTime per second, so a fade takes about fadeTime seconds.
    /// </summary>
    public float fadeTime = 4f;
    /// <summary>
    /// This starts true, so the laserfire sync in FixedUpdate waits until OnlySound(false) asks for
    /// it.
    /// </summary>
    private bool soundOption = true;
    public bool laserfire = true;
    /// <summary>
    /// Indices 0, 2 and 3 are read, so the array needs at least four entries. A saved array
    /// replaces this default.
    /// </summary>
    public bool[] musicE = new bool[4];

    private UnityEngine.Object[] levelClips;
    private UnityEngine.Object[] musicClips;
    private UnityEngine.Object[] attackClips;

    public AudioSource audios;
    private bool SaveEnabler;
    private bool fadingOut;
    private bool levels;
    private bool levelsL;
    private bool notLevels;
    private bool notLevelsL;
    private bool music;
    private bool attack;
    private bool musicBool;
    private bool attackBool;
    private bool musicOption;
    public bool resourc;

    void Awake()
    {
        // Without a saved entry, the Inspector value of musicE is kept.
        if (ES2.Exists("file.txt?tag=Music"))
        {
            musicE = ES2.LoadArray<bool>("file.txt?tag=Music");
        }
        if (musicE[0]) { audios.Play(); }
        if (!musicE[0]) { audios.Stop(); }
        if (musicE[3]) { laserfire = false; }
    }

    void FixedUpdate()
    {
        if (resourc)
        {
            // This must run before any branch indexes levelClips, musicClips or attackClips, which
            // stay null until then.
            levelClips = Resources.LoadAll("Level", typeof(AudioClip));
            musicClips = Resources.LoadAll("Music", typeof(AudioClip));
            attackClips = Resources.LoadAll("Attack", typeof(AudioClip));
            resourc = false;
        }

        // OnlyMusic(true) is used once: with music on it starts a fade-out through SaveEnabler,
        // and with music off it stops playback.
        if (musicE[0] && musicOption) { SaveEnabler = true; musicOption = false; }
        if (!musicE[0] && musicOption) { audios.Stop(); musicOption = false; }

        if (musicE[0])
        {
            if (SaveEnabler && !fadingOut)
            {
                // One fade-out at a time; its end clears SaveEnabler.
                fadingOut = true;
                StartCoroutine(FadeAudio(fadeTime, Fade.Out));
            }

            // In scene 1, after a fade-out, the first Level clip starts from volume 0 and fades
            // in. Once the volume is exactly 1 the clip loops and both flags reset.
            if (!SaveEnabler && levels && Application.loadedLevel == 1)
            {
                if (!levelsL)
                {
                    audios.clip = levelClips[0] as AudioClip;
                    audios.Play();
                    levelsL = true;
                    StartCoroutine(FadeAudio(fadeTime, Fade.In));
                }
                if (audios.volume == 1)
                {
                    audios.loop = true;
                    levels = false;
                    levelsL = false;
                }
            }
            if (!SaveEnabler && notLevels)
            {
                // && binds tighter than ||, so scenes 3 to 10 qualify, and scene 20 qualifies on
                // its own.
                if (Application.loadedLevel >= 3 && Application.loadedLevel <= 10 || Application.loadedLevel == 20)
                {
                    if (!notLevelsL)
                    {
                        audios.clip = attackClips[UnityEngine.Random.Range(0, attackClips.Length)] as AudioClip;
                        audios.Play();
                        notLevelsL = true;
                        StartCoroutine(FadeAudio(fadeTime, Fade.In));
                    }
                    if (audios.volume == 1)
                    {
                        audios.loop = false;
                        notLevelsL = false;
                        notLevels = false;
                    }
                }
            }
            // When nothing is fading out and the source has stopped, these scenes get a new random
            // attack clip, so attack clips play back to back.
            if (!SaveEnabler && !audios.isPlaying)
            {
                if (Application.loadedLevel >= 3 && Application.loadedLevel <= 10 || Application.loadedLevel == 20)
                {
                    audios.clip = attackClips[UnityEngine.Random.Range(0, attackClips.Length)] as AudioClip;
                    audios.Play();
                }
            }
            // In scene 20 both this block and the one above match. The earlier block runs first
            // and sets notLevelsL, so its attack clip is the one kept.
            if (!SaveEnabler && notLevels && Application.loadedLevel >= 11)
            {
                if (!notLevelsL)
                {
                    audios.clip = musicClips[UnityEngine.Random.Range(0, musicClips.Length)] as AudioClip;
                    audios.Play();
                    notLevelsL = true;
                    music = attack = false;
                    // This SendMessage requires a receiver, so an object named Blue that is found
                    // must handle Mus.
                    if (GameObject.Find("Blue")) { GameObject.Find("Blue").SendMessage("Mus", true); }
                    StartCoroutine(FadeAudio(fadeTime, Fade.In));
                }
                if (audios.volume == 1)
                {
                    audios.loop = false;
                    notLevelsL = false;
                    notLevels = false;
                }
            }

            if (attack)
            {
                // attackMusic(true) leaves attackBool false, so the current clip is stopped and
                // replaced once, then refilled as clips end in scenes 11 and up.
                if (!attackBool)
                {
                    audios.Stop();
                    audios.clip = attackClips[UnityEngine.Random.Range(0, attackClips.Length)] as AudioClip;
                    audios.Play();
                    attackBool = true;
                }
                if (!audios.isPlaying && Application.loadedLevel >= 11)
                {
                    audios.clip = attackClips[UnityEngine.Random.Range(0, attackClips.Length)] as AudioClip;
                    audios.Play();
                }
            }

            if (music)
            {
                if (!musicBool)
                {
                    audios.Stop();
                    audios.clip = musicClips[UnityEngine.Random.Range(0, musicClips.Length)] as AudioClip;
                    audios.Play();
                    musicBool = true;
                }
                if (!audios.isPlaying && Application.loadedLevel >= 11)
                {
                    audios.clip = musicClips[UnityEngine.Random.Range(0, musicClips.Length)] as AudioClip;
                    audios.Play();
                }
            }
        }

        // soundOption works as a one-shot request: OnlySound(false) makes the next step copy
        // musicE[2] into laserfire and set soundOption back to true.
        if (musicE[2] && !soundOption) { laserfire = true; soundOption = true; }
        if (!musicE[2] && !soundOption) { laserfire = false; soundOption = true; }
    }

    /// <summary>
    /// A fade moves the volume from 0 to 1 (In) or from 1 to 0 (Out), with i growing by deltaTime /
    /// timer on each pass. Once i passes 1, Lerp clamps, so the volume ends at exactly 1 or 0,
    /// which the equality checks here and in FixedUpdate rely on.
    /// </summary>
    IEnumerator FadeAudio(float timer, Fade fadeType)
    {
        float start = fadeType == Fade.In ? 0.0f : 1.0f;
        float end = fadeType == Fade.In ? 1.0f : 0.0f;
        float i = 0.0f;
        float step = 1.0f / timer;

        while (i <= 1.0f)
        {
            i += step * Time.deltaTime;
            audios.volume = Mathf.Lerp(start, end, i);
            yield return new WaitForSeconds(step * Time.deltaTime);
        }

        if (fadeType == Fade.Out) { fadingOut = false; }
        // After a fade reaches 0: scene 1 arms levels, scene 3 and up arms notLevels, and scenes 0
        // and 2 replay the same clip and fade it back in.
        if (audios.volume == 0 && Application.loadedLevel == 1)
        { SaveEnabler = false; levels = true; }
        if (audios.volume == 0 && Application.loadedLevel >= 3)
        { SaveEnabler = false; notLevels = true; }
        if (audios.volume == 0 && (Application.loadedLevel == 0 || Application.loadedLevel == 2))
        { SaveEnabler = false; audios.Play(); StartCoroutine(FadeAudio(fadeTime, Fade.In)); }
    }

    private void SaveEnablers(bool on)
    {
        // This is ignored while musicE[0] is false, so no fade starts with music off.
        if (musicE[0]) { SaveEnabler = on; }
    }
    private void attackMusic(bool on)
    {
        // attackBool and musicBool are set opposite to the flag, so turning one on queues a single
        // clip switch in FixedUpdate.
        if (musicE[0]) { attack = on; attackBool = !attack; }
    }
    private void Music(bool on)
    {
        if (musicE[0]) { music = on; musicBool = !music; }
    }
    private void MusicEnabler(bool[] settings)
    {
        // The array is saved before it is assigned. The current clip is only stopped or faded once
        // OnlyMusic sets musicOption.
        ES2.Save(settings, "file.txt?tag=Music");
        musicE = settings;
    }
    private void OnlyMusic(bool option)
    {
        musicOption = option;
    }

    private void OnlySound(bool option)
    {
        soundOption = option;
    }

    private enum Fade
    {
        In,
        Out
    }
}
