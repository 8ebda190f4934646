/*
 * Singleton found lazily in the scene that plays one-shot sound effects and drives background
 * music on this object's AudioSource. Each effect spawns a pooled audio object that despawns
 * itself shortly after its clip ends. Music mute follows the player profile: it is applied in
 * Awake and applied again whenever a "ChangeMusic" message arrives.
 */
using UnityEngine;
using PathologicalGames;

public class SoundManager : MonoBehaviour {

  // static variables/ properrties
  private static SoundManager    s_Instance;
  
  // variables
  public GameObject soundClip;
  public bool bMenu;

  /// <summary>
  /// These fields hold a pending track change, and ChangeBackgroundMusic sets them.
  /// </summary>
  bool bMusicShouldChange;
  bool bIntroShouldPlay;
  AudioClip nextMusicTrack;

  /// <summary>
  /// The same AudioSource is the one used by SetPitch, SetVolume and MuteSound.
  /// </summary>
  AudioSource curBackgroundMusic;

  public static SoundManager instance
  {
    get
    {
      if(s_Instance == null)
      {
        s_Instance = FindObjectOfType(typeof(SoundManager)) as SoundManager;
        if (s_Instance == null)
          Debug.Log("Could not locate an SoundManager object. \n You have to have exactly one SoundManager in the scene.");
      }
      return s_Instance;
    }
  }

  void OnApplicationQuit()
  {
    s_Instance = null;
  }

  void Awake()
  {
    nextMusicTrack = null;
    bMusicShouldChange = false;
    curBackgroundMusic = GetComponent<AudioSource>();
    MuteSound(PlayerProfile.MuteMusic);
  }  

  public AudioSource PlayAudioClip(AudioClip clip, Vector3 position, float volume = 1.0f, float pitch = 1.0f)
  {
    // Returns null when effects are muted or no clip is given, so callers must handle null.
    if(PlayerProfile.MuteSFX || clip == null) return null;
    Transform tr = PoolManager.Pools["ObjectPool"].Spawn(soundClip.transform, position, Quaternion.identity);
    AudioSource retAudioSource = tr.GetComponent<AudioSource>();
    retAudioSource.clip = clip;
    retAudioSource.volume = volume;
    retAudioSource.pitch = pitch;
    retAudioSource.Play();
    // The audio object is despawned 0.1 s after the clip length; for example, a 2.0 s clip is
    // returned to the pool at 2.1 s.
    tr.GetComponent<PoolObject>().DeSpawn(clip.length + 0.1f);
    return retAudioSource;
  }

  public AudioSource PlaySFX(SFXType type, Vector3 position, float volume = 1.0f)
  {
    // The enum value is cast to an int and used as an index into GameResources.SFXs, so the enum
    // order must match that array.
    if(PlayerProfile.MuteSFX || GameResources.SFXs[(int)type] == null) return null;

    AudioClip clip = GameResources.SFXs[(int)type];

    Transform tr = PoolManager.Pools["ObjectPool"].Spawn(soundClip.transform, position, Quaternion.identity);
    AudioSource retAudioSource = tr.GetComponent<AudioSource>();
    retAudioSource.clip = clip;
    retAudioSource.volume = volume;
    retAudioSource.Play();

    if (clip == null)
    {
      Debug.LogWarning(type + " doesn't exist");
      return retAudioSource;
    }

    tr.GetComponent<PoolObject>().DeSpawn(clip.length + 0.1f);

    return retAudioSource;
  }

  public void PlayRandomWinSFX()
  {
    if(PlayerProfile.MuteSFX) return;

    SFXType[] sfxTypes = new SFXType[] {
      SFXType.SFX_WinA,
      SFXType.SFX_WinB,
      SFXType.SFX_WinC
    };
    // Random.Range with int arguments excludes its upper bound, so this picks index 0, 1 or 2 with
    // equal chance.
    PlaySFX(sfxTypes[Random.Range(0, sfxTypes.Length)], Vector3.zero);
  }

  public void PlayRandomRightSFX()
  {
    if(PlayerProfile.MuteSFX) return;

    SFXType[] sfxTypes = new SFXType[] {
      SFXType.SFX_RightA,
      SFXType.SFX_RightB
    };
    // Right and wrong effects play at half volume, while win effects use the full default.
    PlaySFX(sfxTypes[Random.Range(0, sfxTypes.Length)], Vector3.zero, 0.5f);
  }

  public void PlayRandomWrongSFX()
  {
    if(PlayerProfile.MuteSFX) return;

    SFXType[] sfxTypes = new SFXType[] {
      SFXType.SFX_WrongA,
      SFXType.SFX_WrongB,
      SFXType.SFX_WrongC,
      SFXType.SFX_WrongD,
      SFXType.SFX_WrongE
    };
    PlaySFX(sfxTypes[Random.Range(0, sfxTypes.Length)], Vector3.zero, 0.5f);
  }

  public void ResumeMusic() {
    curBackgroundMusic.Play();
  }

  public void PauseMusic() {
    curBackgroundMusic.Pause();
  }

  public void ChangeBackgroundMusic(AudioClip clip, bool bIncludeIntro = false)
  {
    // This gate reads a global mute flag rather than the profile's music setting.
    if(GlobalVariables.bSoundMute) return;
    bMusicShouldChange = true;
    nextMusicTrack = clip;
    
    // The pending track and flags are stored and looping is turned off, but playback is not
    // started here.
    curBackgroundMusic.loop = false;
    bIntroShouldPlay = bIncludeIntro;
  }

  public void PlayEndingMusic(AudioClip clip)
  {
    if(GlobalVariables.bSoundMute) return;
    // Clearing the pending track drops any queued change before the ending clip plays once.
    nextMusicTrack = null;
    curBackgroundMusic.clip = clip;
    curBackgroundMusic.loop = false;
    curBackgroundMusic.Play();
  }

  // extra control functions
  public void SetPitch(float value)
  {
    if(GetComponent<AudioSource>()) GetComponent<AudioSource>().pitch = value;
  }

  public void SetVolume(float value)
  {
    if(GetComponent<AudioSource>()) GetComponent<AudioSource>().volume = value;
  }

  public void MuteSound(bool bMute)
  {
    // Muting also pauses the source, and unmuting calls Play.
    if(bMute) 
    {
      if(GetComponent<AudioSource>()) 
      {
        GetComponent<AudioSource>().mute = true;
        GetComponent<AudioSource>().Pause();
      }
    }
    else
    {
      if(GetComponent<AudioSource>()) 
      {
        GetComponent<AudioSource>().mute = false;
        GetComponent<AudioSource>().Play();
      }
    }
  }

  void OnEnable()
  {
    // Subscribing only while enabled keeps a disabled manager from reacting to messages.
    Messenger<bool>.AddListener("ChangeMusic", OnChangeMusic);
  }
  
  void OnDisable()
  {
    Messenger<bool>.RemoveListener("ChangeMusic", OnChangeMusic);
  }

  void OnChangeMusic(bool val)
  {
    // The bool payload is ignored, and the saved profile setting is read again instead.
    MuteSound(PlayerProfile.MuteMusic);
  }
}
