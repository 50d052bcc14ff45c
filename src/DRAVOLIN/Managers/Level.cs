/*
 * Runs one mission in the scene: it places the player, shows the level's checkpoints one at a
 * time, counts kills and arrests, and runs an optional countdown. Start hides every checkpoint,
 * shows the first and sets up the timer text. Completion is checked whenever a checkpoint, kill or
 * arrest is reported, using rules chosen by MissionType. Success and failure are passed on through
 * the UnityEvent callbacks, except timeout, which goes to GameManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

namespace DRAVOLIN.Managers
{
	public class Level : MonoBehaviour
	{
		public LevelMissionType MissionType;
		public TimerType LevelTimerType;
		public TrafficStatus TrafficIntensity;
		public NavigatorStatus Navigation;

		[Header ("----- Player SpawnPoint  ----")]
		public Transform PlayerSpawnPoint;
		/// <summary>
		/// Must be assigned whenever PlayerSpawnPoint is, because Awake moves this transform to the
		/// spawn point.
		/// </summary>
		public Transform Player;
		public Text TimerTxt;
		[HideInInspector]
		public int currentTask=0;

		[Header ("----- Objective  ----")]
		public GameObject[] LevelCheckPoint;
		public int MaxKills;
		public int currentKills;
		[Space (5)]
		public int MaxArrests;
		public int currentArrests;
		[Space (5)]
		public float LevelTime;
		public string ObjectiveString;
		int CurrentReward;
		/// <summary>
		/// Stays true for mission types other than CheckPointBased, so for them only the kill and
		/// arrest targets decide completion.
		/// </summary>
		bool ObjectiveComplete=true;

		[Header ("Level Reward")]
		public RewardValues Reward=new RewardValues();

		[Header ("----- Call Backs  ----")]
		public UnityEvent LevelCompleteCallBack;
		public UnityEvent LevelFailCallBack;
		public UnityEvent onLevelStart;

		GameManager gm;
		float currentTime=0f;
		bool TimeUp;
		Text TimerValText;

		public GameObject[] cutsceneList;
		int min;
		int seconds;
		int remainingTime;


		void Awake () {
			if (Player != null) 
				Player.gameObject.SetActive (true);
			
			if (PlayerSpawnPoint != null) {
				Player.position = PlayerSpawnPoint.position;
				Player.rotation = PlayerSpawnPoint.rotation;
			}


		}



		void Start () {
			onLevelStart.Invoke ();
			GameConstants.LevelReward=Reward.LevelAttemptReward;
			if (TimerTxt != null)
				TimerTxt.gameObject.SetActive (false);
			currentTime = 0; 
			TimeUp = false;
			currentTask=0;
			// Hides all checkpoints so that only the one at currentTask is visible.
			for (int i = 0; i < LevelCheckPoint.Length; i++) {
				LevelCheckPoint [i].SetActive (false);
			}
			if (LevelCheckPoint.Length != 0)
				ActivateCheckPoint ();
			
			if (MissionType == LevelMissionType.CheckPointBased)
				ObjectiveComplete = false;
			if (LevelTimerType == TimerType.TimeBased)
				
			{
				// The countdown digits are written to the first child's Text, not to TimerTxt
				// itself.
				TimerValText = TimerTxt.transform.GetChild (0).GetComponent<Text> ();
				TimerTxt.gameObject.SetActive (true);
			}
		}



		void CompleteCheckPoint () {
			
			// With 3 checkpoints, currentTask goes 0→1→2; at 2 the test 2 < 2 fails, so nothing
			// new shows and a CheckPointBased mission marks its objective done.
			DeactivateTask ();
			if (currentTask < LevelCheckPoint.Length - 1) {
				currentTask++;
				ActivateCheckPoint ();
			} else if (MissionType == LevelMissionType.CheckPointBased) {
				ObjectiveComplete = true;
			}
			// Because ObjectiveComplete is already true for other mission types, any checkpoint
			// can finish the level once the kill and arrest targets are met.
			if (ObjectiveComplete && currentKills >= MaxKills && currentArrests >= MaxArrests) {
				OnLevelComplete ();
			}
		}

		void ActivateCheckPoint () {
			// Ignores an empty array, a null slot, or a checkpoint that is already active.
			if (LevelCheckPoint.Length != 0 && LevelCheckPoint [currentTask] != null && !LevelCheckPoint [currentTask].activeInHierarchy) {
				LevelCheckPoint [currentTask].SetActive (true);
			}
		}

		void DeactivateTask () {
			if (LevelCheckPoint.Length != 0 && LevelCheckPoint [currentTask] != null && LevelCheckPoint [currentTask].activeInHierarchy) {
				LevelCheckPoint [currentTask].SetActive (false);
			}
		}

		public void IncArrestCount () {
			currentArrests++;
			// A Kill mission never completes through arrests.
			if (MissionType == LevelMissionType.Capture) {
				if (currentArrests >= MaxArrests)
					OnLevelComplete ();
			} else if (MissionType == LevelMissionType.CheckPointBased) {
				if (currentKills >= MaxKills && currentArrests >= MaxArrests && ObjectiveComplete) {
					OnLevelComplete ();
				}
			} else if (MissionType == LevelMissionType.Kill_Capture) {
				if (currentKills >= MaxKills && currentArrests >= MaxArrests)
					OnLevelComplete ();
			}  
		}

		public void IncKillCount () {
			currentKills++;
			// A Capture mission never completes through kills.
			if (MissionType == LevelMissionType.Kill) {
				if (currentKills >= MaxKills)
					OnLevelComplete ();
			} else if (MissionType == LevelMissionType.CheckPointBased) {
				if (currentKills >= MaxKills && currentArrests >= MaxArrests && ObjectiveComplete) {
					OnLevelComplete ();
				}
			} else if (MissionType == LevelMissionType.Kill_Capture) {
				if (currentKills >= MaxKills && currentArrests >= MaxArrests)
					OnLevelComplete ();
			} 
		}


		public void OnCheckPointComplete () {
			CompleteCheckPoint ();
		
		}

		/// <summary>
		/// OnTaskFailed, OnLevelFailed and OnDeath all raise the same fail event.
		/// </summary>
		public void OnTaskFailed () {
			if (LevelFailCallBack != null)
				LevelFailCallBack.Invoke ();
		}

		/// <summary>
		/// Stops the countdown in Update and fails the level for running out of time.
		/// </summary>
		public void OnTimeUp () {
			TimeUp = true;
			GameManager.instance.LevelFailReciever ((int)FailReason.Timeout);
		}

		public void OnLevelComplete () {
			if (LevelCompleteCallBack != null)
				LevelCompleteCallBack.Invoke ();
			
		}

		public void OnLevelFailed () {
			if (LevelFailCallBack != null)
				LevelFailCallBack.Invoke ();
		}

		public void OnDeath () {
			if (LevelFailCallBack != null)
				LevelFailCallBack.Invoke ();
		}



		void Update () {
			if (TimeUp)
				return;
			
			if (LevelTimerType == TimerType.TimeBased && GameConstants.isGameStarted && !GameConstants.isGameOver) {
				currentTime += Time.deltaTime;
				// With LevelTime 90 and currentTime 0.5, CeilToInt(89.5) = 90 gives "1 : 30";
				// seconds are not zero-padded, so 65 shows "1 : 5".
				remainingTime = Mathf.CeilToInt (LevelTime - currentTime);
                seconds = remainingTime % 60;
				min = remainingTime / 60;

				TimerValText.text = "" + min + " : " + seconds;

				// Once the time runs out, the last text shown is "0 : 0", and OnTimeUp sets TimeUp
				// so that later Updates return at once.
				if (currentTime > LevelTime)
					OnTimeUp ();
			}
		}
	}
}
