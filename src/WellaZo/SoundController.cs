/*
 * Plays sound effects and background music through one persistent singleton AudioSource, gated by
 * mute, SFX and music preferences stored in PlayerPrefs. Effects go through PlaySound, which
 * checks the SFX preference and then starts a coroutine that caps overlapping plays of the same
 * Sound and scales their volume by counting them. Music methods swap the AudioSource clip and
 * record a PlayingState that the pause, resume and toggle methods consult. Fades change the global
 * AudioListener.volume, so they affect every sound, not just music. The toggle methods write the
 * preference and then raise static events carrying the new state.
 */
using UnityEngine;
using System.Collections;

namespace WellaZo
{
	/// <summary>
	/// Guarantees that the GetComponent lookup in the AudioSource property finds a component.
	/// </summary>
	[RequireComponent(typeof(AudioSource))]
	public class SoundController : MonoBehaviour 
	{	
	    /// <summary>
	    /// Pairs a clip with a count of its plays currently in progress; CRPlaySound raises and
	    /// lowers the count, so every field holding the same Sound object shares it.
	    /// </summary>
	    [System.Serializable]
		public class Sound
		{ 
			public AudioClip clip;
			[HideInInspector]
			public int simultaneousPlayCount;

			public Sound( AudioClip _audio)
			{
				clip = _audio;
				simultaneousPlayCount = 0;
			}
		}
		
				
		/// <summary>
		/// Set by the first Awake; any later instance destroys itself instead.
		/// </summary>
		public static SoundController Instance { get; private set; }
		/// <summary>
		/// These static events are raised only by the toggle methods, each carrying the state just
		/// written; MuteStatusChanged receives true when sound becomes muted.
		/// </summary>
		public static event OnMuteStatusChanged MuteStatusChanged; 

		public static event OnSFXStatusChanged SFXStatusChanged; 
		public static event OnMusicStatusChanged MusicStatusChanged; 

		public delegate void OnMuteStatusChanged( bool isMuted);

		public delegate void OnSFXStatusChanged( bool isOn);
		public delegate void OnMusicStatusChanged( bool isOn);

		public enum PlayingState
		{
			PlayingMainSceneBgm = 0,
			PlayingGameSceneBgm,
			Paused,
			Stopped
		}
			
		/// <summary>
		/// The gameBGM index that PlayGameSceneMusic last started; no other method updates it.
		/// </summary>
		[HideInInspector]
		public int currentPlayingBGMIndex;
	

        [Header("---- 기본배경음악 ")]
	    public Sound background;
        /// <summary>
        /// Indexed by the saved background preference or the free-trial index, so it needs an entry
        /// for every index those can hold.
        /// </summary>
        public Sound[] gameBGM;
        
        [Header("---- 버튼누를때 ")]
		public Sound button;
    
        [Header("---- 성공했을때 ")]
		public Sound win;
   		public Sound ping;
        
        [Header("---- 플레이버튼누를때 ")]
		public Sound play;
        
        [Header("---- 죽었을때 ")]
	    public Sound gameOver;
        
        [Header("---- 좌우로 넘기는 화살표같은거 누를때 ")]
	    public Sound tick;
	    
	    [Header("---- 포탈들어가고 나갈때 ")]
       public Sound portal_in; 
       public Sound portal_out; 

        
	    [Header("---- 힌트보여줄때 ")]
	    public Sound hint;
        
        [Header("---- 팝업뜰때 & Growing Seed얻는 화면에서 시드날아가는소리 ")]
        public Sound popup;

        [Header("---- 코인 벌거나 쓸때 ")]
	    public Sound coinGetting;
	    
	    [Header("---- 인게임에서 별 먹을때 ")]
	    public Sound starGetting;

	    [Header("---- 시드가 아보카도 빨려 들어갈때 ")]
	    public Sound avocadoSucking;

	    [Header("---- 엔딩팝업 별 나올때 ")]
	    public Sound star_achieved1, star_achieved2, star_achieved3;
	    public Sound bonusCoin;

	    [Header("---- 박수소리 ")]
	    public Sound applause;
	    
	    [Header("---- 새로운 팟 생성될때 ")]
	    public Sound new_Pot;

	    [Header("---- Growing Pot 업그레이드 될때 팡! ")]
	    public Sound pot_Upgrade;
	    
	    [Header("---- Growing Pot 물줄때 ")]
	    public Sound watering;

	    [Header("---- 새로운 시드를 GrowingPot에서 얻었을때 ")]
	    public Sound get_new_seed_from_pot;
	    
	    [Header("---- Growing Pot 다컷을때 나무에서 플래그 펴지면서 ")]
	    public Sound showFlag_when_new_seed;

	    [Header("---- Get Seed가 Collection 탭으로 날아가서 도착할때 ")]
	    public Sound Shalara;

	    [Header("---- 인트로 씬에서 시드 떨어질때")]
	    public Sound introDroppingSeed, introDroppingSeed2;

	    [Header("---- 레벨 스킵 했을때")]
	    public Sound levelSkip;
	    
	    [Header("---- 기프트 팝업리본등장")]
	    public Sound giftPopupShow;

	    [Header("---- 랜덤 시드 슬롯머신")]
	    public Sound machineHandle;
	    public Sound seedPassing;
	    public Sound tada;
	    public Sound whistle;

	    [Header("---- 나무 장애물 부딪힐때")]
	    public Sound woodHit;


		/// <summary>
		/// The cap applies per Sound, not to all sounds together: with 7, an eighth overlapping
		/// request for the same Sound is dropped rather than queued.
		/// </summary>
		[Header("Max number allowed of same sounds playing together")]
		public int maxSimultaneousSounds = 7;

		/// <summary>
		/// Read-only view of _musicState.
		/// </summary>
		public PlayingState MusicState
		{
			get
			{
				return _musicState;

			}
		}
		
		private AudioSource _audioSource;
		
		/// <summary>
		/// Looked up lazily and cached; Unity's null comparison also forces a new lookup if the
		/// cached component was destroyed.
		/// </summary>
		public AudioSource AudioSource
		{
			get
			{
				if( _audioSource == null)
				{
					_audioSource = gameObject.GetComponent<AudioSource>();
				}

				return _audioSource;
			}
		}


		/// <summary>
		/// The first instance becomes Instance and survives scene loads; any later one destroys its
		/// whole GameObject at once, so only one controller ever plays.
		/// </summary>
		private void Awake()
		{
			if( Instance)
			{
				DestroyImmediate( gameObject);
			}
			else
			{
				Instance = this;
			

				DontDestroyOnLoad( gameObject);

			}
		}
		
		/// <summary>
		/// Replaces some inspector-assigned Sounds with fresh ones, zero count, loaded from
		/// Resources/Audio; gameBGM and the fields from star_achieved1 onward keep their assigned
		/// values, and a path with no asset yields a null clip.
		/// </summary>
		private void SetAudioFile()
		{
            Sound sound;
            AudioClip audioClip;

            audioClip = Resources.Load<AudioClip>("Audio/background");
            sound = new Sound(audioClip);
            background = sound;

            audioClip = Resources.Load<AudioClip>("Audio/button");
            sound = new Sound(audioClip);
            button = sound;

            audioClip = Resources.Load<AudioClip>("Audio/win");
            sound = new Sound(audioClip);
            win = sound;

            audioClip = Resources.Load<AudioClip>("Audio/ping");
            sound = new Sound(audioClip);
            ping = sound;

            audioClip = Resources.Load<AudioClip>("Audio/failed");
            sound = new Sound(audioClip);
            gameOver = sound;

            audioClip = Resources.Load<AudioClip>("Audio/tick");
            sound = new Sound(audioClip);
            tick = sound;

            audioClip = Resources.Load<AudioClip>("Audio/portal_in");
            sound = new Sound(audioClip);
            this.portal_in = sound;

            audioClip = Resources.Load<AudioClip>("Audio/portal_out");
            sound = new Sound(audioClip);
            portal_out = sound;

            audioClip = Resources.Load<AudioClip>("Audio/hint");
            sound = new Sound(audioClip);
            this.hint = sound;

            audioClip = Resources.Load<AudioClip>("Audio/showPopup");
            sound = new Sound(audioClip);
            popup = sound;

            audioClip = Resources.Load<AudioClip>("Audio/coin");
            sound = new Sound(audioClip);
            coinGetting = sound;

            audioClip = Resources.Load<AudioClip>("Audio/starGetting");
            sound = new Sound(audioClip);
            starGetting = sound;

            audioClip = Resources.Load<AudioClip>("Audio/avocadoSucking");
            sound = new Sound(audioClip);
            avocadoSucking = sound;

		}


		// Use this for initialization
		void Start () 
		{
            // Mute from settings
            SetMute(IsMuted());

		}

		
		/// <summary>
		/// Any stored SFX value other than SFX_ON blocks playback here; mute is not checked, since
		/// a muted AudioSource already plays silently.
		/// </summary>
		public void PlaySound( Sound sound, bool autoScaleVolume = true, float maxVolumeScale = 1.0f)
		{
            if (PlayerPrefs.GetInt(SFX_PREF_KEY, SFX_ON) != SFX_ON)
                return;

            StartCoroutine( CRPlaySound( sound, autoScaleVolume, maxVolumeScale));
		}


		/// <summary>
		/// Holds the overlap count for only 70% of the clip: a 2-second clip frees its slot after
		/// 1.4 seconds, so a later play is counted as overlapping only during that window.
		/// </summary>
		IEnumerator CRPlaySound( Sound sound, bool autoScaleVolume = true, 
						float maxVolumeScale = 1.0f)
		{
			// limit the number of playing sounds
			if( sound.simultaneousPlayCount >= maxSimultaneousSounds)
			    yield break;

		
			sound.simultaneousPlayCount++;

			// Volume is divided among overlapping plays: with maxVolumeScale 1, the first play
			// gets 1, a second overlapping play 0.5, and a third about 0.33.
			float vol = maxVolumeScale;
			if( autoScaleVolume && sound.simultaneousPlayCount > 0)
			{
				vol /= sound.simultaneousPlayCount;
			}

			// PlayOneShot leaves AudioSource.clip alone, so music on the same source keeps
			// playing.
			AudioSource.PlayOneShot( sound.clip, vol);


			float delay = sound.clip.length * 0.7f;
            yield return new WaitForSeconds( delay);
			
			sound.simultaneousPlayCount--;
		}

		/// <summary>
		/// Plays the wood hit unless SFX is off, and calls onEnd once the clip has played (at once
		/// when SFX is off).
		/// </summary>
		public void PlayWoodEffectSound( System.Action onEnd)
		{
			StartCoroutine( CRPlayWoodEffectSound( onEnd));
		}

		/// <summary>
		/// Waits the full clip length, not the 70% used for the overlap count; when SFX is off,
		/// onEnd runs before PlayWoodEffectSound returns, because StartCoroutine runs the body up
		/// to its first yield.
		/// </summary>
		IEnumerator CRPlayWoodEffectSound( System.Action onEnd)
		{
			if( !IsSFXOff())
			{
				PlaySound( woodHit);
				yield return new WaitForSeconds( woodHit.clip.length);
			}

			onEnd();
		}


        /// <summary>
        /// Preference keys and their int encodings; the read defaults treat a missing key as
        /// unmuted, SFX on and music on.
        /// </summary>
        private const string MUTE_PREF_KEY = "MutePreference";
        private const int MUTED = 1;
        private const int UN_MUTED = 0;


        private const string SFX_PREF_KEY = "SFXPreference";
        private const int SFX_OFF = 0;
        private const int SFX_ON = 1;

        private const string MUSIC_PREF_KEY = "MusicPreference";
        private const int MUSIC_OFF = 0;
        private const int MUSIC_ON = 1;

        /// <summary>
        /// Starts as Stopped; PauseMusic and ResumeMusic act only on the main-scene state, and a
        /// resumed track is always recorded as main-scene music.
        /// </summary>
        public PlayingState _musicState = PlayingState.Stopped;

        /// <summary>
        /// Calling this while the background is already playing restarts it from the beginning,
        /// because Play on a source restarts its clip.
        /// </summary>
        public void PlayMainSceneMusic(bool loop = true)
        {
            if (IsMusicOff())
                return;

            // The fade is started before the clip changes and ramps the global listener volume, so
            // sound effects fade in too.
            FadeInVolume();

            AudioSource.clip = background.clip;
            AudioSource.loop = loop;
            AudioSource.Play();

            _musicState = PlayingState.PlayingMainSceneBgm;
        }

        public void PlayGameSceneMusic()
        {
			if (IsMusicOff())
				return;
			
            FadeInVolume();

            // The saved background index, default 0, chooses the track; in free-trial background
            // mode the trial index replaces it. Example: saved 2, trial 4 plays gameBGM[4], while
            // saved 2, trial 2 returns early after the fade has started, leaving the current clip
            // unchanged.
            int gameBGM_Index = PlayerPrefs.GetInt(ReferenceBook.USING_BG, 0);

            if(Director.currentFreeType == Director.FREE_TRY_TYPE.BG)
            {
                if (Director.Instance.freeTrialItemIndex != gameBGM_Index)
                {
                    gameBGM_Index = Director.Instance.freeTrialItemIndex;
                }
                else return;
            }
            
            currentPlayingBGMIndex = gameBGM_Index;

            AudioSource.clip = gameBGM[gameBGM_Index].clip;
            AudioSource.loop = true;
            AudioSource.Play();

            _musicState = PlayingState.PlayingGameSceneBgm;
        }

        public void FadeInVolume()
        {
			if (IsMusicOff())
				return;

            StartCoroutine(FadeIn());
        }

        /// <summary>
        /// Over 1 second, volume reaches 0.5 at 0.5 seconds; the last frame pushes the elapsed time
        /// past 1, and since Lerp clamps t, volume ends exactly at full.
        /// </summary>
        IEnumerator FadeIn()
        {
            float duration = 1f;
            float elapsedTime = 0f;

            // Full volume, not the current one, which an unfinished fade leaves lowered.
            float originVolume = 1f;
            float currentVolume = originVolume;

            while (elapsedTime < duration)
            {
                elapsedTime += Time.deltaTime;
                AudioListener.volume = Mathf.Lerp(0, currentVolume, elapsedTime / duration);

                yield return null;
            }
        }

        /// <summary>
        /// Only main-scene music is paused; game-scene music and stopped music are left untouched,
        /// and a second call while paused does nothing.
        /// </summary>
        public void PauseMusic()
        {
            if (_musicState == PlayingState.PlayingMainSceneBgm)
            {
                AudioSource.Pause();
                _musicState = PlayingState.Paused;
            }
        }

        /// <summary>
        /// With music off, the state stays Paused; otherwise a paused track resumes where it
        /// stopped.
        /// </summary>
        public void ResumeMusic()
        {
			if (IsMusicOff())
				return;
			
            if (_musicState == PlayingState.Paused)
            {
                AudioSource.UnPause();
                _musicState = PlayingState.PlayingMainSceneBgm;
            }
        }

        /// <summary>
        /// Stops regardless of the music preference and leaves AudioListener.volume unchanged.
        /// </summary>
        public void StopMusic()
        {
            AudioSource.Stop();
            _musicState = PlayingState.Stopped;
        }

        public void FadeOutVolume()
        {
			if (IsMusicOff())
				return;

            StartCoroutine(FadeOut());
        }

        /// <summary>
        /// Captures the listener volume, ramps it to 0 over 0.8 seconds, then stops the music and
        /// restores it. Example: from 1, volume is 0.5 at 0.4 seconds, 0 at the end, and 1 again
        /// after the stop.
        /// </summary>
        IEnumerator FadeOut()
        {
          
            float duration = 0.8f;
            float elapsedTime = 0f;

            float originVolume = AudioListener.volume;
            float currentVolume = originVolume;

			while( elapsedTime < duration)
			{
				elapsedTime += Time.deltaTime;
				AudioListener.volume = Mathf.Lerp( currentVolume, 0, elapsedTime/duration);

				yield return null;
			}

			_musicState = PlayingState.Stopped;
			StopMusic();

            // Restoring only after StopMusic keeps the stopped track from being heard at full
            // volume, while later sounds still play at normal volume.
            AudioListener.volume = originVolume;
        }


		/// <summary>
		/// Only a stored 1 counts as muted; a missing key counts as unmuted.
		/// </summary>
		public bool IsMuted()
		{
			return PlayerPrefs.GetInt(MUTE_PREF_KEY, UN_MUTED) == MUTED;
		}
		
		/// <summary>
		/// Only a stored 0 counts as off, so a missing key leaves music on.
		/// </summary>
		public bool IsMusicOff()
		{
			return PlayerPrefs.GetInt(MUSIC_PREF_KEY, MUSIC_ON) == MUSIC_OFF;
		}

		public bool IsSFXOff()
		{
			return PlayerPrefs.GetInt(SFX_PREF_KEY, SFX_ON) == SFX_OFF;
		}


		/// <summary>
		/// Flips the stored preference, raises the event with the new state, then applies it to the
		/// AudioSource; the SFX and music preferences are not changed.
		/// </summary>
		public void ToggleMute()
		{
			bool isMuted = !IsMuted();
            if (isMuted)
            {
                PlayerPrefs.SetInt(MUTE_PREF_KEY, MUTED);
                if (MuteStatusChanged != null)
                {
                    MuteStatusChanged(true);
                }
            }
            else
            {
                PlayerPrefs.SetInt(MUTE_PREF_KEY, UN_MUTED);
                if (MuteStatusChanged != null)
                {
                    MuteStatusChanged(false);
                }
            }

            SetMute(isMuted);
		}

		/// <summary>
		/// Only the preference changes; sounds already playing continue, and the new setting
		/// applies from the next PlaySound call.
		/// </summary>
		public void ToggleSFX()
		{
            if (IsSFXOff())
            {
                PlayerPrefs.SetInt(SFX_PREF_KEY, SFX_ON);
                if (SFXStatusChanged != null)
                {
                    SFXStatusChanged(true);
                }
            }
            else
            {
                PlayerPrefs.SetInt(SFX_PREF_KEY, SFX_OFF);
                if (SFXStatusChanged != null)
                {
                    SFXStatusChanged(false);
                }
            }
		}

		
		/// <summary>
		/// Turning music on starts the main-scene background rather than a gameBGM track unless the
		/// state already records it as playing; turning it off stops playback at once without a
		/// fade.
		/// </summary>
		public void ToggleMusic()
		{
            if (IsMusicOff())
            {
                PlayerPrefs.SetInt(MUSIC_PREF_KEY, MUSIC_ON);
                if (MusicState != PlayingState.PlayingMainSceneBgm)
                {
                    PlayMainSceneMusic();
                }
                if (MusicStatusChanged != null)
                {
                    MusicStatusChanged(true);
                }
            }
            else
            {
                PlayerPrefs.SetInt(MUSIC_PREF_KEY, MUSIC_OFF);
                StopMusic();
                if (MusicStatusChanged != null)
                {
                    MusicStatusChanged(false);
                }
            }
        }
		
		
		/// <summary>
		/// Muting the source silences both music and one-shot effects without stopping playback or
		/// the counting coroutines.
		/// </summary>
		private void SetMute( bool isMuted)
		{
			AudioSource.mute = isMuted;
		}
	}
	
	
	
	
	
}
