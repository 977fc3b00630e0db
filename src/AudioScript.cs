/*
 * Creates one AudioSource per assigned clip on this GameObject during Awake, then plays them when
 * other scripts call playMusic with an integer code. Every source lives in a private field, so
 * playMusic, playButtonClickSound and stopWalkingSound depend on Awake having run first. Unity
 * calls Awake before any Start, so the sources exist before other scripts make their first
 * playback calls in Start. Playback is gated by the shared StaticVariables.soundsEnabled flag.
 * Most codes skip Play when that clip is already sounding, so repeated requests do not restart it.
 */
using UnityEngine;

public class AudioScript : MonoBehaviour {
	
	// Added Audio Clips
	public AudioClip HowlingClip;
	public AudioClip DeerDeathClip;
	public AudioClip bgMusic;
	public AudioClip tigerAttackClip;
	public AudioClip CrocodileAttackClip;
	public AudioClip LevelCompleteClip;
	public AudioClip LevelFailClip;
	public AudioClip eatingClip;
	public AudioClip buttonClick;
	public AudioClip tigerDeathClip;
	public AudioClip smallAttackClip;
	public AudioClip runClip;
	public AudioClip waterSplashClip;
	public AudioClip HorseDeathClip;
	public AudioClip ZebraDeathClip;
	public AudioClip ElephantClip;
	public AudioClip crashClip;

	// AudioSource
	private AudioSource HowlingSource;
	private AudioSource DeerDeathSource;
	private AudioSource HorseDeathSource;
	private AudioSource ZebraDeathSource;
	private AudioSource bgMusicAudioSource;
	private AudioSource tigerAttackSource;
	private AudioSource CrocodileAttackSource;
	private AudioSource LevelCompleteSource;
	private AudioSource LevelFailSource;
	private AudioSource eatingSource;
	private AudioSource buttonClickSource;
	private AudioSource tigerDeathSource;
	private AudioSource smallAttackSource;
	private AudioSource runSource;
	private AudioSource crashSource;
	private AudioSource waterSplashSource;
	private AudioSource ElephantSource;


	// Use this for initialization
	void Start () {
		// Resets the global time scale to normal speed when this object starts, so a scene entered
		// after time was slowed or frozen runs at full rate again.
		Time.timeScale = 1;
	}
	
	/// <summary>
	/// Each call adds another AudioSource component to this same GameObject and sets its clip,
	/// looping, play-on-awake flag and volume, then returns it for a field to keep.
	/// </summary>
	private AudioSource getAudioSource(AudioClip clip , bool loop , bool playAwake, float vol)
	{
		AudioSource newAudioSource = (AudioSource) this.gameObject.AddComponent("AudioSource");
		newAudioSource.clip = clip;
		newAudioSource.loop = loop;
		newAudioSource.playOnAwake = playAwake;
		newAudioSource.volume = vol;
		return newAudioSource;
	}
	
	void Awake()
	{
		// Only the background music loops and is flagged to play on awake; every other source is
		// one-shot and waits for a playMusic call.
		bgMusicAudioSource = getAudioSource(bgMusic,true,true,0.5f);
		tigerAttackSource = getAudioSource(tigerAttackClip,false,false,1f);
		CrocodileAttackSource = getAudioSource(CrocodileAttackClip,false,false,3f);
		LevelCompleteSource = getAudioSource(LevelCompleteClip,false,false,1f);
		LevelFailSource = getAudioSource(LevelFailClip,false,false,1f);
		eatingSource = getAudioSource(eatingClip,false,false,0.5f);
		tigerDeathSource = getAudioSource(tigerDeathClip,false,false,1f);
		smallAttackSource = getAudioSource(smallAttackClip,false,false,1f);
		// The running clip gets 0.1 volume so it sits well under the other effects.
		runSource = getAudioSource(runClip,false,false,0.1f);
		waterSplashSource = getAudioSource(waterSplashClip,false,false,1f); 
		crashSource = getAudioSource(crashClip,false,false,1f);
		HowlingSource = getAudioSource(HowlingClip,false,false,1f);
		ElephantSource = getAudioSource(ElephantClip,false,false,1f);
		DeerDeathSource = getAudioSource(DeerDeathClip,false,false,1f);
		HorseDeathSource = getAudioSource(HorseDeathClip,false,false,1f);
		ZebraDeathSource = getAudioSource(ZebraDeathClip,false,false,1f);
		buttonClickSource = getAudioSource(buttonClick,false,false,1f);
	} 
	
	//Play Music
	public void playMusic(int code)
	{
		// When sounds are disabled no clip is started; the else branch handles only code -2.
		if(StaticVariables.soundsEnabled)
		{
			// Codes map to sources: 0 tiger attack, 1 crocodile, 2 eating, 3 level complete, 4
			// level fail, -1 background music, and 5 to 9 and 11 to 15 the other effects. Code 10
			// or any unlisted value does nothing. For example, code 7 while runSource is still
			// playing is ignored.
			if(code == 0 && !tigerAttackSource.isPlaying) // TAP
			{
				tigerAttackSource.Play();
			} else if(code == 1 && !CrocodileAttackSource.isPlaying) //ATTACK
			{
					CrocodileAttackSource.Play();
			} else if(code == 3 && !LevelCompleteSource.isPlaying) // LevelComplete
			{
					LevelCompleteSource.Play();
			} else if(code == 4 && !LevelFailSource.isPlaying) // LevelFail
			{
					LevelFailSource.Play();
			} else if(code == 2) // eating
			{
				 // Eating has no isPlaying check, so each call restarts the clip from its
				 // beginning; code -1 behaves the same way for the music.
				 eatingSource.Play();
			} else if(code == -1)
			{
					bgMusicAudioSource.Play ();
			} else if(code == 5)
			{
				if (!tigerDeathSource.isPlaying)
				{
					tigerDeathSource.Play();
				}
			} else if(code == 6)
			{
				if (!smallAttackSource.isPlaying)
				{
					smallAttackSource.Play();
				}
			} else if(code == 7)
			{
				if (!runSource.isPlaying)
				{
					runSource.Play();
				}
			} else if(code == 8)
			{
					if (!waterSplashSource.isPlaying)
				{
					waterSplashSource.Play();
				}
			} else if(code == 9)
			{
					if (!crashSource.isPlaying)
			    {	
					crashSource.Play();
			    }
			  
			}else if(code ==11)
			{
				if (!HowlingSource.isPlaying)
				{
					HowlingSource.Play();
				}
			}else if(code ==12)
			{
				if (!DeerDeathSource.isPlaying)
				{
					DeerDeathSource.Play();
				}
			}else if(code ==14)
			{
					if (!HorseDeathSource.isPlaying)
				{
					HorseDeathSource.Play();
				}
			}else if(code ==15)
			{
					if (!ZebraDeathSource.isPlaying)
				{
					ZebraDeathSource.Play();
				}
			}else if(code ==13)
			{
					if (!ElephantSource.isPlaying)
				{
					ElephantSource.Play();
				}
			}			
			
			} else
			{
				 // Code -2 is reached only here, so the music is stopped only while sounds are
				 // disabled; with sounds enabled, -2 matches no branch.
				 if(code == -2)
					 
				 {
						 bgMusicAudioSource.Stop ();
				 }
				
			
		}
		

	}
	
	/// <summary>
	/// Plays the click only when sounds are enabled; a second call restarts the click if it is
	/// still sounding.
	/// </summary>
	public void playButtonClickSound()
	{
		if(StaticVariables.soundsEnabled)
		{
			buttonClickSource.Play();
		}
	}
	/// <summary>
	/// Stops the tiger-attack and run sources without checking soundsEnabled, so it works whether
	/// or not sounds are on.
	/// </summary>
	public void stopWalkingSound()
	{
		tigerAttackSource.Stop();
		runSource.Stop();
	}
  
}
