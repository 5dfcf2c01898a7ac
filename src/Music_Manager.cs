/*
 * Plays looping background music and one-shot sound effects, each loaded through UpdateSystem from
 * "Music/" plus the name found at the position given by a music_name value. Play starts
 * PlayRoutine unless that same track is already marked as playing. PlayRoutine stops and unloads
 * the current track and then reuses one AudioSource on the listener's object. Each effect gets its
 * own temporary child object, which play_over destroys after the clip ends. Clips named in
 * effect_music are cached in effect_clip, and other effect clips are unloaded after use. The
 * listener is found the first time it is needed and shared by both paths.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Music_Manager : MonoBehaviour 
{
	public bool music_lock;
	public AudioClip[] music_clip;
	public AudioSource[] music_source;
	/// <summary>
	/// Play and Play_effect index this array with (int) of a music_name value, so each position
	/// here pairs with that enum value, and music_source uses the same positions.
	/// </summary>
	private string[] musicname = new []{"battle","main","choose","story","battle_boss","battle_pvp","levelup","hurt_s","hurt_f","recover", "skillplay","miss"};

	public bool main_play = false;
	public bool effect_play = false;

	/// <summary>
	/// -1 means no track has been chosen yet; Stop checks for this before touching music_source.
	/// </summary>
	private int save_audio = -1;
	private int save_effect = -1;
	
	public AudioListener mListener = null;
	public AudioListener eflistener = null;

    public static float spund_volume = 1;
    public static float music_volume = 1;	 

	public Dictionary<string,AudioClip> effect_clip = new Dictionary<string,AudioClip>();
	/// <summary>
	/// Effects named here stay loaded in effect_clip after playing. Any other effect is loaded
	/// again each time and unloaded by play_over.
	/// </summary>
	private  List<string> effect_music = new List<string>(){"choose","hurt_f","hurt_s","miss","recover","skillplay"};
    void Awake()
	{
		music_source = new AudioSource[musicname.Length];
	}
	
	
	IEnumerator Start2()
	{
		yield return new WaitForSeconds(3);
		Play_effect(music_name.levelup);
		
		yield break;
	}
	
	IEnumerator LoadMusic()
	{
		music_clip = new AudioClip[musicname.Length];
		int i = 0;
		while (i<musicname.Length)
		{
			string loadName = "Music/" + musicname[i];
			// Clips load one after another, because the coroutine waits for each load before it
			// reads the result and moves on.
			yield return StartCoroutine(UpdateSystem.Load(loadName, false));
			music_clip[i] = UpdateSystem.GetLoadResult(loadName) as AudioClip;
			i++;
		}

		
		_System.music_manager.Play(music_name.story);
		yield break;
	}
	
	void Start()	 
	{
		// Sound is reset to 1 on every start. The music volume is read from "music_volue", or that
		// key is seeded with 1 the first time.
		PlayerPrefs.SetFloat("Sound", 1f);
		
		if(PlayerPrefs.HasKey("music_volue"))	
		{
			music_volume = PlayerPrefs.GetFloat("music_volue");
		}	
		else
		{
			PlayerPrefs.SetFloat("music_volue",1f);		
		}
		_System.music_manager.Play(music_name.story);
	}

    public void Play(music_name m_n, float volume = 1f)
    {
        // main_play is set only for positions 1 and 3, so asking again for any other track reloads
        // it and restarts it.
        if (main_play && save_audio == (int)m_n)
        {
            return;
        }

        StartCoroutine(PlayRoutine(m_n, volume));
    }

    IEnumerator PlayRoutine(music_name m_n, float volume = 1f)
    {
        string loadName = "Music/" + musicname[(int)m_n];
        yield return StartCoroutine(UpdateSystem.Load(loadName, false));
        AudioClip clip = UpdateSystem.GetLoadResult(loadName) as AudioClip;

        // Stop runs only after the new clip has loaded, so the old track keeps playing while the
        // load is under way. save_audio changes even when the clip is null.
        Stop();
        save_audio = (int)m_n;

        if (clip == null)
            yield break;

        if (mListener == null)
        {
            // The listener is looked up on an object named 2DMainCamera, two levels above the UI
            // manager. If that has none, the main camera or any camera gets a new AudioListener.
            mListener = UISystemManager.uiManager.transform.parent.parent.FindChild("2DMainCamera").GetComponent<AudioListener>();
            if(mListener == null)
            {
                Camera cam = Camera.main;
                if(cam == null) cam = GameObject.FindObjectOfType(typeof(Camera)) as Camera;
                if(cam != null) mListener = cam.gameObject.AddComponent<AudioListener>();
            }
        }
        if (mListener != null)
        {
            // The AudioSource on the listener's object is shared by every music track, so each
            // music_source slot that Play fills refers to this one component.
            AudioSource source = mListener.audio;
            if (source == null)
                source = mListener.gameObject.AddComponent<AudioSource>();
            
            // set parameter
            source.pitch = 1;
            source.loop = true;
            // A stored volume of 0 keeps the music muted. Any other stored value is replaced by
            // the volume argument, so a stored 0.3 with volume 1 plays at 1.
            source.volume = PlayerPrefs.GetFloat("music_volue");
            if (source.volume != 0)
                source.volume = volume;
            
            // set audio source
            source.clip = clip;
            
            // try to playback
            music_source[save_audio] = source;
            music_source[save_audio].Play();

            // Positions 1 and 3 in musicname are "main" and "story".
            if (save_audio == 1 || save_audio == 3)
            {
                main_play = true;
            }
        }

        yield break;
    }


    public void Play_effect(music_name m_n, float volume = 1f)
    {
        if (effect_play && save_effect == (int)m_n)
        {
            return;
        }
        
		StartCoroutine(PlayEffectRoutine(m_n, volume));		
    }
	
    IEnumerator PlayEffectRoutine(music_name m_n, float volume = 1f)
    {
        save_effect = (int)m_n;

        AudioClip clip = null;

        string name = musicname[(int)m_n];

        if (effect_clip.ContainsKey(name))
        {
            clip = effect_clip[name];
        }
        else
        {
            string loadName = "Music/" + name;
            yield return StartCoroutine(UpdateSystem.Load(loadName, false));
            clip = UpdateSystem.GetLoadResult(loadName) as AudioClip;
        
            if (effect_music.Contains(name))
            {
                effect_clip[name] = clip;
            }
        }

        if (mListener == null)
        {
            mListener = UISystemManager.uiManager.transform.parent.parent.FindChild("2DMainCamera").GetComponent<AudioListener>();
            if(mListener == null)
            {
                Camera cam = Camera.main;
                if(cam == null) cam = GameObject.FindObjectOfType(typeof(Camera)) as Camera;
                if(cam != null) mListener = cam.gameObject.AddComponent<AudioListener>();
            }
        }
        if (mListener != null)
        {
            // Each effect gets a new child object at the listener's position, with its own source,
            // so overlapping effects do not cut each other off.
            AudioSource source = new GameObject
            {
                transform = { parent = mListener.transform, localPosition = Vector3.zero }
            }.AddComponent<AudioSource>();
            source.pitch = 1;
            source.loop = false;
            source.volume = PlayerPrefs.GetFloat("music_volue");
            if (source.volume != 0)
                source.volume = volume;
            source.clip = clip;
            music_source[save_effect] = source;
            StartCoroutine(play_over(music_source[save_effect],m_n));
        }
		 
		yield break;
    }

    IEnumerator play_over(AudioSource source,music_name mn)
    {
	    source.Play();
        // The extra half second after the clip's length lets playback finish before the source
        // object is destroyed.
        yield return new WaitForSeconds(source.clip.length + 0.5f);

        if (!effect_music.Contains(musicname[(int)mn]))
        {
            Resources.UnloadAsset(source.clip);
        }

        Destroy(source.transform.gameObject);
    }
	
    public void Stop()
    {
        if (save_audio >= 0 && music_source[save_audio] != null)
        {
            music_source[save_audio].Stop();
            // Unloading the clip frees the track's audio data. Clearing the reference leaves the
            // shared source empty until the next PlayRoutine.
            Resources.UnloadAsset(music_source[save_audio].clip);
            music_source[save_audio].clip = null;
        
            main_play = false;
        }
    }
}
