/*
 * Central audio player kept alive across scenes, taking numbered requests for effects, music,
 * voice lines and footsteps. Each family plays through its own AudioSource, so an effect, a voice
 * line, music and footsteps can sound at once. Effects and voice lines are each gated by a flag
 * that a coroutine clears after the delay plus the clip length; a request arriving while its gate
 * is held is dropped, not queued. Music and footsteps have no gate and replace whatever their
 * source was playing.
 */
using UnityEngine;
using System.Collections;


public class SoundManager : MonoBehaviour 
{

	/* This scripts specifically developed by different sound and audio source to
	   optimize the performance using audio. 
	*/
	public AudioClip buttonClickSound;
	public AudioClip footStepsSound;
	public AudioClip switchWeaponSound;
	public AudioClip weaponSelectionSound;
	public AudioClip punchSound;
	public AudioClip kickSound;
	public AudioClip jumpSound;
	public AudioClip defendSound;
	public AudioClip swordHitSound01;
	public AudioClip swordHitSound02;
	public AudioClip closedDoorSound;
	public AudioClip surrikenThrowSound;
	public AudioClip arrowReleaseSound;
	public AudioClip arrowHitSound;
	public AudioClip itemPicSound;
	public AudioClip letterTypingSound;

	public AudioClip[] gotHitSounds;
	public AudioClip[] deathSound;

	public AudioClip[] helpMeVO;
	public AudioClip[] terrifiedVO;
	public AudioClip[] playerAlertsVO;
	public AudioClip[] fightExpressionsVO;

	public AudioClip dialogSwitchMusic;
	public AudioClip levelSuccessMusic;
	public AudioClip levelFailMusic;
	public AudioClip menuMusic;
	public AudioClip gamePlayMusic;

	/// <summary>
	/// Shared by every PlaySound effect; each new effect replaces its clip, pitch and volume.
	/// </summary>
	public AudioSource SoundAudioSource;
	public AudioSource MusicAudioSource;
	public AudioSource VoiceOverAudioSource;
	public AudioSource MultipleVoiceOverAudioSource;
	/// <summary>
	/// Carries the footsteps started by PlayExtraSound; ID 0 mutes it rather than stopping it, so
	/// the loop keeps running silently until ID 3 unmutes it.
	/// </summary>
	public AudioSource ExtraAudioSource; 
	
	private int mSoundPreviousID;
	private int mSoundCurrentID;

	private bool isVoiceOverPlaying;

	private bool isMultipleVoiceOverPlaying;

	/// <summary>
	/// Gate for PlaySound: set when a request is accepted and cleared by PlaySoundWithDelay after
	/// the delay plus the clip length, or at once for ID 16 and unknown IDs.
	/// </summary>
	private bool isSoundPlaying;

	void Start ()
	{
		// Kept across scene loads, so this Start runs only on the first load; MainMenu.Start plays
		// the menu music again each time the menu opens.
		DontDestroyOnLoad(gameObject);

		PlayMusic(0);
	}

	//--------------------------------- EXTRA SOUND - FOOTSTEPS ------------------
	
	public void PlayExtraSound (int pSoundID,float pitch)
	{
		/////////////////////////////////// Sounds Value \\\\\\\\\\\\\\\\\\\\\\\\\\\\\
		/// \\\\\\\\\\\\\\\\\\\\\\\\\\ SoundName = 0 mute =====> Stop \\\\\\\\\\\\\\\
		/// \\\\\\\\\\\\\\\\\\\\\\\\\\ SoundName = 1 Footsteps ===> Normal \\\\\\\\\\\\\\\\\\\\\\
		/// \\\\\\\\\\\\\\\\\\\\\\\\\\\ SoundName = 2 Footsteps ===> Double  \\\\\\\\\\\\\\\\\\\\\\
		/// //////\\\\\\\\\\\\\\\\\\\\\\\\\\\\\

		switch (pSoundID)
		{
			case 0:
			ExtraAudioSource.mute = true;
			break;

			case 1:
			// IDs 1 and 2 both start footsteps looping, at pitch 0.5 and 1; each call starts a new
			// coroutine and restarts the clip.
			StartCoroutine(PlayExtraSoundWithDelay(footStepsSound,0f,true,0.5f,1));
			break;

			case 2:
			StartCoroutine(PlayExtraSoundWithDelay(footStepsSound,0f,true,1f,1));
			break;

		case 3:
				// Only this case reads pitch; it retunes and unmutes the footsteps already
				// looping, without restarting the clip.
				ExtraAudioSource.pitch = pitch;
				ExtraAudioSource.mute = false;
			break;
		}
	}

	//---------------------------------SOUND EFFECTS ------------------
	public void PlaySound (int pSoundID)
	{
		// Dropped, not queued: while an effect is still within its delay or clip length, any other
		// ID, including the 15 Ring asks for, is ignored.
		if (isSoundPlaying) return;

		isSoundPlaying = true;

		mSoundPreviousID = mSoundCurrentID;
		mSoundCurrentID = pSoundID;

		switch (pSoundID)
		
		{
			case 0:// buttonClickSound
			StartCoroutine(PlaySoundWithDelay(buttonClickSound,0f,false,1f,1));
			break;

			case 1:// closedDoorSound
			StartCoroutine(PlaySoundWithDelay(closedDoorSound,0f,false,1f,1));
			break;

			case 2:// swordHitSound01
			StartCoroutine(PlaySoundWithDelay(swordHitSound01,0.1f,false,1f,1));
			break;
			
			case 3:// swordHitSound02
			StartCoroutine(PlaySoundWithDelay(swordHitSound02,0.1f,false,1f,1));
			break;

			case 4:// punchSound
			StartCoroutine(PlaySoundWithDelay(punchSound,0.15f,false,1f,1));
			break;

			case 5:// kickSound
			StartCoroutine(PlaySoundWithDelay(kickSound,0.25f,false,1f,1));
			break;

			case 6:// switchWeaponSound
			StartCoroutine(PlaySoundWithDelay(switchWeaponSound,0f,false,1f,1));
			break;

			case 7:// surrikenThrowSound
			StartCoroutine(PlaySoundWithDelay(surrikenThrowSound ,0f,false, 1f,1));
			break;

			case 8:// arrowReleaseSound
			// The 1 s delay holds the gate for 1 s plus the clip length, so effects requested in
			// that time are lost.
			StartCoroutine(PlaySoundWithDelay(arrowReleaseSound,1f,false,1f,1));
			break;

			case 9:// arrowHitSound
			StartCoroutine(PlaySoundWithDelay(arrowHitSound,0f,false,1f,1));
			break;

			case 10:// jumpSound
			StartCoroutine(PlaySoundWithDelay(jumpSound,0f,false,1f,1));
			break;

			case 11:// defendSound
			StartCoroutine(PlaySoundWithDelay(defendSound,0f,false,1f,1));
			break;

			case 12:// random gotHIt sound
			// Random.Range with ints excludes the maximum, so this picks 0..9999 modulo the array
			// length. An empty array makes the modulo throw, which leaves isSoundPlaying set.
			StartCoroutine(PlaySoundWithDelay(gotHitSounds[Random.Range(0,10000)%gotHitSounds.Length],0f,false,1f,1));
			break;

			case 13:// random death Sound
			StartCoroutine(PlaySoundWithDelay(deathSound[Random.Range(0,10000)%deathSound.Length],0f,false,1f,1));
			break;

			case 14:// weaponSelectionSound
			StartCoroutine(PlaySoundWithDelay(weaponSelectionSound,0f,false,1f,1));
			break;

			case 15:// itemPicSound
			StartCoroutine(PlaySoundWithDelay(itemPicSound,0f,false,1f,1));
			break;


			case 16:// letterTypingSound
			// ID 16 uses the overload that leaves the gate alone, so the flag is reset here and
			// typing never blocks later effects; it is still dropped if another effect holds the
			// gate.
			StartCoroutine(PlaySoundWithDelay(SoundAudioSource,letterTypingSound,0f,false,1f,1));
			isSoundPlaying = false;
			break;
			default:
			// Unknown IDs release the gate at once so they cannot lock out later effects.
			isSoundPlaying = false;
			break;
		}
		}

	
	
	//--------------------------------- MUSIC ------------------
	public void PlayMusic (int pMusicID)
	{
		/////////////////////////////////// Sounds Value \\\\\\\\\\\\\\\\\\\\\\\\\\\\\
		/// \\\\\\\\\\\\\\\\\\\\\\\\\\ MusicName = 0 menuMusic \\\\\\\\\\\\\\\
		/// \\\\\\\\\\\\\\\\\\\\\\\\\\ MusicName = 1 gamePlayMusic \\\\\\\\\\\\\\\\\
		/// \\\\\\\\\\\\\\\\\\\\\\\\\\ MusicName = 2 levelFailMusic \\\\\\\\\\\\\\\\
		/// \\\\\\\\\\\\\\\\\\\\\\\\\\ MusicName = 3 levelSuccessMusic \\\\\\\\\\\\\\\\\
		/// \\\\\\\\\\\\\\\\\\\\\\\\\\ MusicName = 4 dialogSwitchMusic \\\\\\\\\\\\\\\\
		/// //////\\\\\\\\\\\\\\\\\\\\\\\\\\\\\
		switch (pMusicID)
		{
			// Music IDs 2 and 3 play once while 0, 1 and 4 loop. Play restarts the clip from the
			// start even when the same music is already playing, and unknown IDs leave the current
			// music untouched.
			case 0:// menuMusic
			MusicAudioSource.mute = false;
			MusicAudioSource.clip = menuMusic;
			MusicAudioSource.volume = 1f;
			MusicAudioSource.loop = true;
			MusicAudioSource.Play();
			break;
			
			case 1:// gamePlayMusic
			MusicAudioSource.mute = false;
			MusicAudioSource.clip = gamePlayMusic;
			MusicAudioSource.volume = 0.65f;
			MusicAudioSource.loop = true;
			MusicAudioSource.Play();
			break;

			case 2:// levelFailMusic
			MusicAudioSource.mute = false;
			MusicAudioSource.volume =1f;
			MusicAudioSource.clip = levelFailMusic;
			MusicAudioSource.loop = false;
			MusicAudioSource.Play();
			break;

			case 3:// levelSuccessMusic
			MusicAudioSource.mute = false;
			MusicAudioSource.volume = 1f;
			MusicAudioSource.clip = levelSuccessMusic;
			MusicAudioSource.loop = false;
			MusicAudioSource.Play();
			break;

			case 4:// dialogSwitchMusic
			MusicAudioSource.mute = false;
			MusicAudioSource.volume = 0.65f;
			MusicAudioSource.clip = dialogSwitchMusic;
			MusicAudioSource.loop = true;
			MusicAudioSource.Play();
			break;
		}
	}

	/// <summary>
	/// Waits pDelay, configures SoundAudioSource and plays, then waits the clip's length before
	/// releasing isSoundPlaying. The wait ignores pitch, which every PlaySound caller leaves at 1,
	/// and runs on scaled time, so with Time.timeScale at 0 the gate stays held until time resumes.
	/// </summary>
	IEnumerator PlaySoundWithDelay(AudioClip pSound,float pDelay,bool pLooped,float pPitch,float volum)
	{
		yield return new WaitForSeconds(pDelay);
		SoundAudioSource.clip = pSound;
		SoundAudioSource.loop = pLooped;
		SoundAudioSource.pitch = pPitch;
		SoundAudioSource.volume = volum;
		SoundAudioSource.mute = false;
		SoundAudioSource.Play();

		yield return new WaitForSeconds(pSound.length);
		isSoundPlaying = false;
	}

	
	//---------------------------------VOICE OVER------------------
	public void PlayVoiceOverSound (int pSoundID)
	{
		// A separate gate from effects, so a voice line can overlap an effect or music but not
		// another voice line.
		if (isVoiceOverPlaying) return;
		
		isVoiceOverPlaying = true;

		switch (pSoundID)
		{
			case 0:// fightExpressionsVO  01/01
			// IDs 0 and 1 pick from 0..99999 modulo the array length, while 2 and 3 use 0..9999 as
			// PlaySound does; either way any non-empty array yields a valid index.
			StartCoroutine(PlayVoiceOverSoundWithDelay(fightExpressionsVO[Random.Range(0,100000)%fightExpressionsVO.Length],0f,false,1f,1));
			break;

			case 1:// playerAlertsVO 
			StartCoroutine(PlayVoiceOverSoundWithDelay(playerAlertsVO[Random.Range(0,100000)%playerAlertsVO.Length],0f,false,1f,1));
			break;

			case 2:// gotHitSounds 
			StartCoroutine(PlayVoiceOverSoundWithDelay(gotHitSounds[Random.Range(0,10000)%gotHitSounds.Length],0f,false,1f,1));
			break;

			case 3:// deathSound 
			StartCoroutine(PlayVoiceOverSoundWithDelay(deathSound[Random.Range(0,10000)%deathSound.Length],0f,false,1f,1));
			break;

			case 4:// helpMeVO 01/02 
			// IDs 4 to 7 index fixed slots, so helpMeVO and terrifiedVO need at least two clips; a
			// shorter array throws after the gate is already set.
			StartCoroutine(PlayVoiceOverSoundWithDelay(helpMeVO[0],0f,false,1f,1));
			break;

			case 5:// helpMeVO 02/02 
			StartCoroutine(PlayVoiceOverSoundWithDelay(helpMeVO[1],0f,false,1f,1));
			break;

			case 6:// terrifiedVO 01/02 
			StartCoroutine(PlayVoiceOverSoundWithDelay(terrifiedVO[0],0f,false,1f,1));
			break;
			
			case 7:// terrifiedVO 02/02
			StartCoroutine(PlayVoiceOverSoundWithDelay(terrifiedVO[1],0f,false,1f,1));
			break;

			default:
			isVoiceOverPlaying = false;
			break;
		}
	}

	/// <summary>
	/// Same pattern as PlaySoundWithDelay on VoiceOverAudioSource, releasing isVoiceOverPlaying
	/// after the clip length.
	/// </summary>
	IEnumerator PlayVoiceOverSoundWithDelay(AudioClip pSound,float pDelay,bool pLooped,float pPitch,float volum)
	{
		yield return new WaitForSeconds(pDelay);
		VoiceOverAudioSource.clip = pSound;
		VoiceOverAudioSource.loop = pLooped;
		VoiceOverAudioSource.pitch = pPitch;
		VoiceOverAudioSource.volume = volum;
		VoiceOverAudioSource.mute = false;
		VoiceOverAudioSource.Play();

		yield return new WaitForSeconds(pSound.length);
		isVoiceOverPlaying = false;
	}

	//---------------------------------MULTI VOICE OVER------------------


	public void PlayMultipleVoiceOverSound (int pSoundID)
	{
		
		if (isMultipleVoiceOverPlaying) return;
		
		isMultipleVoiceOverPlaying = true;

		switch (pSoundID)
		{
		case 0:// multi voice
			break;

		default:
			isMultipleVoiceOverPlaying = false;
			break;
		}
	}

	IEnumerator PlayVoiceOverSoundsWithDelay(AudioClip[] pSound,float pDelay,int pLooped,float pPitch,float volum)
	{
		int loop = 0;

		while (loop < pLooped)
		{

			foreach (AudioClip sound in pSound)
		{

		yield return new WaitForSeconds(pDelay);
			MultipleVoiceOverAudioSource.clip = sound;
			MultipleVoiceOverAudioSource.pitch = pPitch;
			MultipleVoiceOverAudioSource.volume = volum;
			MultipleVoiceOverAudioSource.mute = false;
			MultipleVoiceOverAudioSource.Play();

			yield return new WaitForSeconds(sound.length);
		}
			loop++;
		}

		isMultipleVoiceOverPlaying = false;
	}

//---------------------------- PLAY SOUND WITH AUDIO SOURCE
	public void PlaySoundWithAudioSource (AudioSource audioSource,int soundID)
	{
		/////////////////////////////////// Sounds Value \\\\\\\\\\\\\\\\\\\\\\\\\\\\\
		/// \\\\\\\\\\\\\\\\\\\\\\\\\\ SoundName = 0 footStepsSound \\\\\\\\\\\\\\\\\
		/// \\\\\\\\\\\\\\\\\\\\\\\\\\ SoundName = 1 running footStepsSound \\\\\\\\\\\\\\\\\
		/// \\\\\\\\\\\\\\\\\\\\\\\\\\ 100 Mute \\\\\\\\\\\\\\\\\
		/// //////\\\\\\\\\\\\\\\\\\\\\\\\\\\\\
		switch (soundID)
		{
			// Plays on a source the caller owns and takes no gate: IDs 0 and 1 loop footsteps at
			// pitch 0.75 and 1, ID 100 stops the source, and other IDs do nothing.
			case 0:// footStepsSound
			StartCoroutine(PlaySoundWithDelay(audioSource,footStepsSound,0f,true,0.75f,1));
			break;
			
			case 1:// footStepsSound
			StartCoroutine(PlaySoundWithDelay(audioSource,footStepsSound,0f,true,1f,1));
			break;
			
			case 100:// Mute
			audioSource.Stop();
			break;
			
		}
	}
			
	/// <summary>
	/// Unlike the five-argument overload it neither waits for the clip nor touches any flag, so a
	/// looping clip keeps playing until the caller's source is stopped.
	/// </summary>
	IEnumerator PlaySoundWithDelay(AudioSource pAudioSource ,AudioClip pSound,float pDelay,bool pLooped,float pPitch,float volum)
	{
		yield return new WaitForSeconds(pDelay);
		pAudioSource.clip = pSound;
		pAudioSource.loop = pLooped;
		pAudioSource.pitch = pPitch;
		pAudioSource.volume = volum;
		pAudioSource.mute = false;
		pAudioSource.Play();
	}
	
	/// <summary>
	/// Footsteps coroutine; it changes no flag, so PlayExtraSound calls are never dropped.
	/// </summary>
	IEnumerator PlayExtraSoundWithDelay(AudioClip pSound,float pDelay,bool pLooped,float pPitch,float volum)
	{
		yield return new WaitForSeconds(pDelay);
		ExtraAudioSource.clip = pSound;
		ExtraAudioSource.loop = pLooped;
		ExtraAudioSource.pitch = pPitch;
		ExtraAudioSource.volume = volum;
		ExtraAudioSource.mute = false;
		ExtraAudioSource.Play();

		yield return new WaitForSeconds(pSound.length);
	}
}
