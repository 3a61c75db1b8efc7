using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent (typeof(AudioSource))]
public class AudioManager : MonoBehaviour
{
	public static AudioManager audioManager;
	
	// music clips
	[SerializeField] protected AudioClip m_MenuMusic;	// music played while in the main menu
	[SerializeField] protected AudioClip[] m_GamePlayMusic;	// music played while playing the game, one per gameplay scene
	[SerializeField] protected float m_StartDelay = 0.5f;	// delay before starting any music
	[SerializeField] protected float m_FadeRate = 2;		// rate at which the volume of the music source should fade

	public AudioClip SoundWin;
	public AudioClip SoundLose;
	public AudioClip MusicEndStory;


	
	private AudioSource m_MusicSource;	// main music source
	private float m_FadeLevel = 1;		// current fade level of the music source
	private float m_OriginalVolume;		// original volume of the music source
	private bool m_FadeOut;				// whether the music should currently be fading out

	//UIFX Assets
	public AudioClip SoundHover;
	public AudioClip SoundPlayGame;
	public AudioClip SoundClick;
	public AudioClip SoundApply;
	public AudioClip SoundRevert;
	public AudioClip SoundFeed;
	public AudioClip SoundCompleteObj;
	public AudioClip SoundLock;
	public AudioClip SoundUnlock;

	public AudioClip SoundSelectWeapon;
	public AudioClip SoundSelectBuddy;

	//claim
	public AudioClip SoundCannot;
	public AudioClip SoundTab;
	public AudioClip SoundOpenGate;

	//Gameplay System FX
	public AudioClip SoundSecue;

	public AudioClip SoundAct_Item;
	public AudioClip SoundAct_Burn;
	public AudioClip SoundAct_Chk;
	public AudioClip SoundAct_Fuel;
	public AudioClip SoundAct_Map;
	public AudioClip SoundAct_Money;
	public AudioClip SoundAct_Doc;
	public AudioClip SoundAct_Switch;

	public AudioClip SoundAct_Health;
	public AudioClip SoundAct_Host;
	public AudioClip SoundAct_Water;
	public AudioClip SoundAct_Transmitter;
	public AudioClip SoundAct_Com;
	public AudioClip SoundAct_Radio;

	[HideInInspector]
	public AudioSource audioSource; //Game Music
	public AudioSource audioSourceUIFX;

	public AudioSource musicSource
	{
		get { return m_MusicSource; }
	}

	public float sfxVolume = 0.8f;
	public float maxVolume = 0.8f;
	public float divVolume = 4.0f;

	void Awake()
	{
		// The most recently awakened instance becomes the shared reference used by other scripts.
		audioManager = this;
	}

	private void Start()
	{
		m_MusicSource = GetComponent<AudioSource>();
		SceneManager.activeSceneChanged += OnSceneChanged;

		AudioListener.volume = PlayerPrefs.GetFloat (Tags.PF_FlMasterVol, 0.8f);
		maxVolume = PlayerPrefs.GetFloat(Tags.PF_FlMusicVol,0.8f);
		sfxVolume = PlayerPrefs.GetFloat(Tags.PF_FlSoundVol, 0.8f);

		if(maxVolume>0)
		{
			// The stored music setting is divided so music plays quieter than the slider value.
			// Example: 0.8 with divVolume 4 gives a source volume of 0.2.
			m_MusicSource.volume = maxVolume/divVolume;
		}else{
			m_MusicSource.volume = maxVolume;
		}
		
		// The fade multiplies this remembered value, so it must be set after the volume is
		// computed, or fades would use a stale base.
		m_OriginalVolume = m_MusicSource.volume;
		m_FadeOut = false;

		//for UIFX
		if(!audioSource)
		{
			audioSource = GetComponent<AudioSource>();
			if(!audioSource)
			{
				audioSource = gameObject.AddComponent<AudioSource>();
			}
		}

		if(!audioSourceUIFX)
		{
			// Only the first child is searched, so the UI sound source must live on child index 0;
			// Start throws if this object has no children.
			audioSourceUIFX = transform.GetChild(0).GetComponent<AudioSource>();
			if(!audioSourceUIFX)
			{
				audioSourceUIFX = transform.GetChild(0).gameObject.AddComponent<AudioSource>();
			}
		}
	}

	public void ApplyAudio() 
	{ 
		if(maxVolume>0)
		{
			musicSource.volume = maxVolume/divVolume;
		}else{
			musicSource.volume = maxVolume;
		}
		
		// Refreshing the base volume lets a running fade continue from the new setting instead of
		// restoring the old one.
		m_OriginalVolume = musicSource.volume;
	}

	public void ApplySoundUIFX() 
	{ 
		audioSourceUIFX.volume = sfxVolume;  
	}

	private void Update()
	{
		if (m_FadeOut)
		{
			if (m_FadeLevel > 0 && m_FadeRate > 0)
			{
				// Lerp toward zero moves a fixed fraction of the remaining distance each frame, so
				// the level never reaches zero by itself; the 0.1 cutoff ends the fade.
				m_FadeLevel = Mathf.Lerp(m_FadeLevel, 0, Time.deltaTime * m_FadeRate);
				if (m_FadeLevel <= 0.1f)
				{
					m_FadeLevel = 0;
				}
				m_MusicSource.volume = m_OriginalVolume * m_FadeLevel;
			}
		}
		else
		{
			if (m_FadeLevel < 1 && m_FadeRate > 0)
			{
				// As with fading out, the Lerp only approaches 1, so values at or above 0.99 snap
				// to full volume and stop further updates.
				m_FadeLevel = Mathf.Lerp(m_FadeLevel, 1, Time.deltaTime * m_FadeRate);
				if (m_FadeLevel >= 0.99f)
				{
					m_FadeLevel = 1;
				}
				m_MusicSource.volume = m_OriginalVolume * m_FadeLevel;
			}
		}
	}

	void OnSceneChanged(Scene oldScene, Scene newScene)
	{
		// reset the pitch of the music source (in case it was altered by the menu)
		if (m_MusicSource != null)
		{
			m_MusicSource.pitch = 1;
		}

		if (newScene.name == Tags.SCENE_MENU || newScene.name == Tags.SCENE_STORE)   // if we're in the menu scene
		{
			// Skipping a restart keeps the menu music playing without a gap when moving between
			// the menu and store scenes.
			if (m_MusicSource.clip != m_MenuMusic)	// and the menu music is not already playing (happens when quitting gameplay)
			{
				PlayMusic(m_MenuMusic, true);		// begin playing the menu music and fade it in
			}
		}
		else if (newScene.name == Tags.SCENE_GAMEPLAY0) // playing the game
		{
			// Each gameplay scene indexes the array directly, so it needs at least as many clips
			// as the highest scene used, or this throws an out-of-range error.
			PlayMusic(m_GamePlayMusic[0], true);		// beginplaying the music and fade in
		}
		else if (newScene.name == Tags.SCENE_GAMEPLAY1) // playing the game
		{
			PlayMusic(m_GamePlayMusic[1], true);		// beginplaying the music and fade in
		}
		else if (newScene.name == Tags.SCENE_GAMEPLAY2) // playing the game
		{
			PlayMusic(m_GamePlayMusic[2], true);		// beginplaying the music and fade in
		}
		else if (newScene.name == Tags.SCENE_GAMEPLAY3) // playing the game
		{
			PlayMusic(m_GamePlayMusic[3], true);		// beginplaying the music and fade in
		}
		else if (newScene.name == Tags.SCENE_GAMEPLAY4) // playing the game
		{
			PlayMusic(m_GamePlayMusic[4], true);		// beginplaying the music and fade in
		}
		else if (newScene.name == Tags.SCENE_GAMEPLAY5) // playing the game
		{
			PlayMusic(m_GamePlayMusic[5], true);		// beginplaying the music and fade in
		}
		else if (newScene.name == Tags.SCENE_GAMEPLAY6) // playing the game
		{
			PlayMusic(m_GamePlayMusic[6], true);		// beginplaying the music and fade in
		}
		else if (newScene.name == Tags.SCENE_GAMEPLAY7) // playing the game
		{
			PlayMusic(m_GamePlayMusic[7], true);		// beginplaying the music and fade in
		}
		else if (newScene.name == Tags.SCENE_GAMEPLAY8) // playing the game
		{
			PlayMusic(m_GamePlayMusic[8], true);		// beginplaying the music and fade in
		}
		else if (newScene.name == Tags.SCENE_GAMEPLAY9) // playing the game
		{
			PlayMusic(m_GamePlayMusic[9], true);		// beginplaying the music and fade in
		}
		else if (newScene.name == Tags.SCENE_GAMEPLAY10) // playing the game
		{
			PlayMusic(m_GamePlayMusic[10], true);		// beginplaying the music and fade in
		}
		else if (newScene.name == Tags.SCENE_GAMEPLAY11) // playing the game
		{
			PlayMusic(m_GamePlayMusic[11], true);		// beginplaying the music and fade in
		}
		else if (newScene.name == Tags.SCENE_GAMEPLAY12) // playing the game
		{
			PlayMusic(m_GamePlayMusic[12], true);		// beginplaying the music and fade in
		}
		else if (newScene.name == Tags.SCENE_ENDSTORY) // end story
		{
			PlayMusic(MusicEndStory, true); 
		}
		// Every scene change cancels any fade-out requested in the previous scene, so the new
		// music fades back in.
		m_FadeOut = false;
	}

	public void FadeOutMusic()
	{
		m_FadeOut = true;
	}

	public void StopMusic()
	{
		m_MusicSource.Stop();
	}

	public void PlayCurrentMusic()
	{
		m_MusicSource.Play();
	}

	private void PlayMusic(AudioClip music, bool fadeIn = false, bool loop = true)
	{
		m_MusicSource.Stop();
		m_MusicSource.loop = loop;
		m_MusicSource.clip = music;
		m_MusicSource.PlayDelayed(m_StartDelay);

		if (fadeIn)
		{
			// Starting the fade level at minus the start delay keeps the volume at zero or below
			// for the delay, so the fade-in effectively begins as the clip starts. Example: with a
			// delay of 0.5 the level climbs from -0.5 toward 1.
			m_FadeLevel = -m_StartDelay;
		}
	}

	protected void OnDestroy()
	{
		// Unsubscribing prevents the static scene event from calling into a destroyed instance.
		SceneManager.activeSceneChanged -= OnSceneChanged;
	}
}
