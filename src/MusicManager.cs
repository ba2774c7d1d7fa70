/*
 * Plays the game's sound effects and background music from one component that others reach through
 * the static Instance. Start adds AudioCount AudioSource components to this object and gathers
 * them into a pool. Each Play method takes the first idle source in that pool and silently drops
 * the sound when none is idle. Gold and run sounds pick clips from arrays by an index that a timer
 * in Update resets. Background music and the magnet loop each use their own source on a separate
 * new GameObject. Update restarts the background clip from SystemControl's state, and musicEnable
 * gates every Play call.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {
	
	public static MusicManager Instance = null;
	
	public AudioClip Audio_Run = null;
	public AudioClip Audio_CiTie = null;
	public AudioClip[] Audio_Runs = null;
	public AudioClip Audio_Jump = null;
	public AudioClip Audio_Slide = null;
	public AudioClip Audio_RenWuJianJiao = null;
	public AudioClip Audio_FallInWater = null;
	public AudioClip Audio_DaoJiShi = null;
	public AudioClip Audio_DaoJiShiZero = null;
	// 按钮的点击
	public AudioClip Audio_ButtonClick;
	public AudioClip Audio_BeginnerComplete;
	public AudioClip Audio_BaiBaoXiang;
	
	/// <summary>
	/// Seconds a run of gold pickups may pause before the next pickup starts again from the first
	/// clip in Audio_Golds.
	/// </summary>
	private float GoldChangeTimeInterval = 0.5f;
	public AudioClip[] Audio_Golds = null;
	private int CurrentGoldIndex = 0;
	private float GoldChangeTime = 0.0f;

	/// <summary>
	/// Minimum seconds between two run-step sounds.
	/// </summary>
	private float RunChangeTimeInterval = 0.3f;
	private float RunChangeTime = 0.0f;
	private int CurrentRunIndex = 0;
	
	public int AudioCount;
	private AudioSource[] AudioSources = null;
	
	private AudioSource AudioSource_Run = null;
	private AudioSource AudioSource_Background = null;
	private AudioSource AudioSource_CiTie = null;
	
	public AudioClip Audio_BackgroundSound;
	
	public AudioClip Audio_Congratulation;
	
	public AudioClip Audio_MainMenu;
	
	public AudioClip Audio_BuyItemSuccess;
	public AudioClip Audio_BuyItemFalse;
	public AudioClip Audio_StoreBtnClick;
	
	public SystemControl SystemControlIns;
	
	private bool musicEnable = true;
	
	// Use this for initialization
	void Start () 
	{
		// 预先加入这么多个播放源
		for(int i = 0;i<AudioCount;i++)
		{
			this.gameObject.AddComponent(typeof(AudioSource));
		}
		
		// GetComponents returns every AudioSource on this object, so a source that was already
		// attached also joins the pool with the AudioCount added above.
		AudioSources = this.gameObject.GetComponents<AudioSource>();
		
		GoldChangeTime = GoldChangeTimeInterval;
		// Instance is assigned only here, so a caller that reads it before this Start runs gets
		// null.
		Instance = this;
		
		// The background source sits on its own GameObject, so GetFreeSource never hands it out as
		// a sound-effect source.
		GameObject background = new GameObject();
		background.AddComponent(typeof(AudioSource));
		AudioSource_Background = background.GetComponent(typeof(AudioSource)) as AudioSource;
		AudioSource_Background.volume = 0.5f;
		
		GameObject ciTie = new GameObject();
		ciTie.AddComponent(typeof(AudioSource));
		AudioSource_CiTie = ciTie.GetComponent(typeof(AudioSource)) as AudioSource;
		
	}
	
	private void ClearState()
	{
		CurrentGoldIndex = 0;
	}
	
	/// <summary>
	/// A step plays only after RunChangeTime has counted down to zero, and each played step
	/// restarts the 0.3 s window. Update zeroes the timer and resets CurrentRunIndex in the same
	/// step.
	/// </summary>
	public void PlayRun()
	{
		if(musicEnable && SystemControlIns.CurrentState != GameState.Pause)
		{
			AudioSource source = GetFreeSource();
			if(source != null)
			{
				if(RunChangeTime <= 0.0f)
				{
					source.clip = Audio_Runs[CurrentRunIndex];
					source.Play();
					CurrentRunIndex++;
					if(CurrentRunIndex >= Audio_Runs.Length)
					{
						CurrentRunIndex = Audio_Runs.Length - 1;
					}
					RunChangeTime = RunChangeTimeInterval;
				}
			}
		}
	}
	
	/// <summary>
	/// Each pickup plays the next clip and restarts the 0.5 s window. For example, three coins 0.2
	/// s apart play clips 0, 1 and 2. A gap longer than 0.5 s lets Update reset the index, so the
	/// next coin plays clip 0.
	/// </summary>
	public void PlayGold()
	{
		if(musicEnable && SystemControlIns.CurrentState != GameState.Pause)
		{
			AudioSource source = GetFreeSource();
			
			if(source != null)
			{
				source.clip = Audio_Golds[CurrentGoldIndex];
				source.Play();
				CurrentGoldIndex++;
				if(CurrentGoldIndex >= Audio_Golds.Length)
				{
					// The index stays on the last clip instead of wrapping, so a long streak keeps
					// repeating the highest clip.
					CurrentGoldIndex = Audio_Golds.Length - 1;
				}
				GoldChangeTime = GoldChangeTimeInterval;
			}
		}
	}
	
	public void PlayJump()
	{
		if(musicEnable && SystemControlIns.CurrentState != GameState.Pause)
		{
			AudioSource source = GetFreeSource();
			
			if(source != null)
			{
				source.clip = Audio_Jump;
				source.Play();
			}
		}
	}
	
	public void PlayCongratulation()
	{
		if(musicEnable && SystemControlIns.CurrentState != GameState.Pause)
		{
			AudioSource source = GetFreeSource();
			
			if(source != null)
			{
				source.clip = Audio_Congratulation;
				source.Play();
			}
		}
	}
	
	/// <summary>
	/// UI sounds such as this one, the store sounds and the countdown skip the Pause check, so they
	/// still play while the game is paused.
	/// </summary>
	public void PlayButtonClick()
	{
		AudioSource source = GetFreeSource();
			
		if(musicEnable && source != null)
		{
			source.clip = Audio_ButtonClick;
			source.Play();
		}
	}
	
	public void PlayStoreBtnClick()
	{
		AudioSource source = GetFreeSource();
			
		if(musicEnable && source != null)
		{
			source.clip = Audio_StoreBtnClick;
			source.Play();
		}
	}
	public void PlayBuyItemSuccess()
	{
		AudioSource source = GetFreeSource();
			
		if(musicEnable && source != null)
		{
			source.clip = Audio_BuyItemSuccess;
			source.Play();
		}
	}
	public void PlayBuyItemFalse()
	{
		AudioSource source = GetFreeSource();
			
		if(musicEnable && source != null)
		{
			source.clip = Audio_BuyItemFalse;
			source.Play();
		}
	}
	
	public void PlaySlide()
	{
		if(musicEnable && SystemControlIns.CurrentState != GameState.Pause)
		{
			AudioSource source = GetFreeSource();
			
			if(source != null)
			{
				source.clip = Audio_Slide;
				source.Play();
			}
		}
	}
	
	public void PlayDaoShu()
	{
		AudioSource source = GetFreeSource();
			
		if(musicEnable && source != null)
		{
			source.clip = Audio_DaoJiShi;
			source.Play();
		}
	}
	public void PlayDaoShuLast()
	{
		AudioSource source = GetFreeSource();
			
		if(musicEnable && source != null)
		{
			source.clip = Audio_DaoJiShiZero;
			source.Play();
		}
	}
	
	public void PlayFallInWater()
	{
		AudioSource source = GetFreeSource();
			
		if(musicEnable && source != null)
		{
			source.clip = Audio_FallInWater;
			source.Play();
		}
	}
	
	public void PlayPlayDieSound()
	{
		AudioSource source = GetFreeSource();
			
		if(musicEnable && source != null)
		{
			source.clip = Audio_RenWuJianJiao;
			source.Play();
		}
	}
	
	public void PlayBeginnerComplete()
	{
		AudioSource source = GetFreeSource();
			
		if(musicEnable && source != null)
		{
			source.clip = Audio_BeginnerComplete;
			source.Play();
		}
	}
	
	public void PlayBaiBaoXiang()
	{
		AudioSource source = GetFreeSource();
			
		if(musicEnable && source != null)
		{
			source.clip = Audio_BaiBaoXiang;
			source.Play();
		}
	}
	
	/// <summary>
	/// Scans in order and returns the first source that is not playing. It returns null when every
	/// source is busy or the pool is empty, and callers then skip the sound.
	/// </summary>
	private AudioSource GetFreeSource()
	{
		foreach(AudioSource source in AudioSources)
		{
			if(source.isPlaying)
				continue;
			else
				return source;
		}
		
		return null;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The gold and run timers freeze while paused, so an in-progress streak resumes where it
		// stopped.
		if(SystemControlIns.CurrentState != GameState.Pause)
		{
			if(GoldChangeTime > 0.0f)
			{
				GoldChangeTime -= Time.smoothDeltaTime;
				if(GoldChangeTime <= 0.0f)
				{
					GoldChangeTime = 0.0f;
					CurrentGoldIndex = 0;
				}
			}
			if(RunChangeTime > 0.0f)
			{
				RunChangeTime -= Time.smoothDeltaTime;
				if(RunChangeTime <= 0.0f)
				{
					RunChangeTime = 0.0f;
					CurrentRunIndex = 0;
				}
			}
		}
		// Outside the Normal state the magnet source is left as it is, neither started nor
		// stopped.
		if(SystemControlIns.CurrentState == GameState.Normal)
		{
			// While the magnet is active, the clip is started again whenever it finishes, which
			// keeps it looping. It stops as soon as the flag clears.
			if(Player.CiTieAction)
			{
				if(musicEnable && Audio_CiTie != null && !AudioSource_CiTie.isPlaying)
				{
					AudioSource_CiTie.clip = Audio_CiTie;
					AudioSource_CiTie.volume = 10.0f;
					AudioSource_CiTie.Play();
				}
			}
			else
			{
				if(AudioSource_CiTie.isPlaying)
				{
					AudioSource_CiTie.Stop();
				}
			}
		}
		// Runs every frame in every state, so the background music restarts by itself after it
		// ends or after a state change stops it.
		ReloadBackgroundMusic();
	}
	
	// 播放背景音乐
	public void PlayGameBackground()
	{
		if(musicEnable)
		{
			AudioSource_Background.clip = Audio_BackgroundSound;
			AudioSource_Background.Play();
		}
	}
	
	public void PlayUIBackground()
	{
		if(musicEnable)
		{
			AudioSource_Background.clip = Audio_MainMenu;
			AudioSource_Background.Play();
		}
	}
	
	/// <summary>
	/// In ActivateGame, GameFail and Pause the background music is stopped and nothing else
	/// happens. In other states it only acts when the source is idle and Audio_BackgroundSound is
	/// assigned. It then plays the gameplay clip for the listed run states and the main-menu clip
	/// for any other state. Music that is already playing is never switched here;
	/// PlayGameBackground and PlayUIBackground change the clip directly.
	/// </summary>
	public void ReloadBackgroundMusic()
	{
		if(SystemControl.Instance.CurrentState == GameState.ActivateGame || 
			SystemControl.Instance.CurrentState == GameState.GameFail || 
			SystemControl.Instance.CurrentState == GameState.Pause)
		{
			if(AudioSource_Background.isPlaying)
			{
				AudioSource_Background.Stop();
			}
			return;
		}
		if(Audio_BackgroundSound != null && !AudioSource_Background.isPlaying)
		{
			if(musicEnable && SystemControl.Instance.CurrentState != GameState.Pause)
			{
				if(SystemControl.Instance.CurrentState == GameState.Normal || 
					SystemControl.Instance.CurrentState == GameState.QueryBuyDrag ||
					SystemControl.Instance.CurrentState == GameState.QueryRevive ||
					SystemControl.Instance.CurrentState == GameState.PrepareRun ||
					SystemControl.Instance.CurrentState == GameState.Beginner ||
					SystemControl.Instance.CurrentState == GameState.Waiting)
				{
					AudioSource_Background.clip = Audio_BackgroundSound;
				}
				else
				{
					AudioSource_Background.clip = Audio_MainMenu;
				}
			
				AudioSource_Background.Play();
			}
			else
			{
				if(AudioSource_Background.isPlaying)
				{
					AudioSource_Background.Stop();
				}
			}
		}
	}
	
	/// <summary>
	/// Uses Stop rather than Pause, so RestartBackgroundMusic plays the clip again from its
	/// beginning.
	/// </summary>
	public void PauseBackgroudMusic()
	{
		Debug.Log("---------------------------closeMusicFunc");
		if(AudioSource_Background != null)
		{
			Debug.Log("-------------------------------closeMusic");
			AudioSource_Background.Stop();
		}
	}
	
	public void RestartBackgroundMusic()
	{
		Debug.Log("---------------------------openMusicFunc");
		if(musicEnable)
		{
			Debug.Log("---------------------------openMusic");
			AudioSource_Background.Play();
		}
	}
	
	/// <summary>
	/// Acts only on a real change. Disabling stops the background only; sound effects and the
	/// magnet clip already playing run to their end. Enabling starts the background at once, and in
	/// ActivateGame, GameFail or Pause the next ReloadBackgroundMusic stops it again.
	/// </summary>
	public void SetMusicEnable(bool enable)
	{
		Debug.Log("-----------------------SetMusicEnable");
		if(musicEnable != enable)
		{
			musicEnable = enable;
			if(musicEnable)
			{
				RestartBackgroundMusic();
			}
			else
			{
				PauseBackgroudMusic();
			}
		}
	}
	
	
}
