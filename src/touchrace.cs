/*
 * Runs a sniper round and the main menu from one script, keeping most of its state in PlayerPrefs
 * keys rather than fields. In a level, Start picks a random mission and begins a countdown. loopy
 * then hands off to timeClock, and Update watches the EnemyCount and GameOver keys each frame to
 * build the game-over screen once. Each frame, touches are raycast from Camra into the scene. A
 * touch that begins dims a button, and a touch that ends acts on the button it ends over. The
 * coroutines at the end delay pausing and scene loads.
 */
using System;
using System.Collections;
using UnityEngine;
public class touchrace : MonoBehaviour
{
	public GameObject pause;
	public GameObject unpause;
	public Camera Camra;
	private RaycastHit hit;
	private Ray myRay;
	public Touch touch;
	private int myTouchCount;
	/// <summary>
	/// Countdown value shown before the race. It starts at 3 and loopy lowers it once per second.
	/// </summary>
	private int _count = 3;
	public TextMesh _CountDown;
	public Transform back_ground;
	public GameObject _GameOverUI;
	public TextMesh totalDeer;
	public TextMesh timeRemaining;
	public TextMesh deerLeft;
	public int enemyCount;
	public TextMesh missionObjective;
	public int time;
	/// <summary>
	/// Stays true until the game-over screen has been built, so that block in Update runs only once
	/// per round.
	/// </summary>
	private bool _GameOverFlag = true;
	private static bool addFlag = true;
	/// <summary>
	/// Score currently shown on the game-over screen. It starts at 0 and scoreloopy raises it one
	/// step at a time to GamePlayScore.
	/// </summary>
	private int tempScore;
	public AudioClip adio;
	public AudioClip adioCountDown;
	public Transform pauseDialog;
	public Transform pausebutton;
	public Transform loading;
	private void Awake()
	{
		if (Application.loadedLevelName == "Main Menu")
		{
			// Keeps the screen from dimming; it is set only when the main menu loads.
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
		}
	}
	private void Start()
	{
		if (Application.loadedLevelName != "Main Menu")
		{
			GoogleAnalyticsV4.instance.LogScreen(Application.loadedLevelName);
			PlayerPrefs.SetInt("GamePlayScore", 0);
			PlayerPrefs.SetInt("headshots", 0);
			// Random.Range with int bounds excludes the upper bound, so the mode is 0 (head shots)
			// or 1 (any shot).
			PlayerPrefs.SetInt("headshotORnot", UnityEngine.Random.Range(0, 2));
			if (PlayerPrefs.GetInt("headshotORnot") == 0)
			{
				// Head-shot rounds use 3 to 7 enemies at 22 s each, so 5 enemies give 110 s.
				this.enemyCount = UnityEngine.Random.Range(3, 8);
				this.time = this.enemyCount * 22;
			}
			else
			{
				// Any-shot rounds use 5 to 14 enemies at 14 s each, so 10 enemies give 140 s.
				this.enemyCount = UnityEngine.Random.Range(5, 15);
				this.time = this.enemyCount * 14;
			}
			// EnemyCount holds the enemies still left, so it starts equal to the total.
			PlayerPrefs.SetInt("EnemyCount", this.enemyCount);
			if (PlayerPrefs.GetInt("headshotORnot") == 0)
			{
				this.missionObjective.text = "Shoot " + this.enemyCount.ToString() + " enemies with head shots in " + this.time + " sec";
			}
			else
			{
				this.missionObjective.text = "Shoot " + this.enemyCount.ToString() + " enemies in " + this.time + " sec";
			}
			PlayerPrefs.SetString("GameOver", string.Empty);
			// Since EnemyCount was just set to the total, this first shows "0 / total".
			this.totalDeer.text = (this.enemyCount - PlayerPrefs.GetInt("EnemyCount")).ToString() + " / " + this.enemyCount.ToString();
			this.deerLeft.text = PlayerPrefs.GetInt("EnemyCount").ToString();
			if (PlayerPrefs.GetString("GameOver") == string.Empty)
			{
				PlayerPrefs.SetInt("WrongGearDecreaseSpeed", 0);
			}
			PlayerPrefs.SetInt("shootnow", 0);
			PlayerPrefs.SetInt("zoomnotzoom", 0);
			// _count is still 3 when Start runs, so the countdown begins for every level.
			if (this._count == 3)
			{
				PlayerPrefs.SetFloat("differenceTime", Time.timeSinceLevelLoad);
				this._CountDown.gameObject.SetActive(true);
				base.audio.PlayOneShot(this.adioCountDown);
				PlayerPrefs.SetInt("startCounting", 1);
				// loopy first runs 1 s from now and then every second.
				base.InvokeRepeating("loopy", 1f, 1f);
			}
		}
	}
	/// <summary>
	/// Runs each second once the race has started. When it reaches zero it writes TimesUp, which
	/// Update turns into the game-over screen, and CancelInvoke stops every invoke on this script.
	/// </summary>
	private void timeClock()
	{
		this.time--;
		if (this.time > 0)
		{
			this.timeRemaining.text = this.time.ToString();
		}
		else
		{
			PlayerPrefs.SetString("GameOver", "TimesUp");
			this.timeRemaining.text = "0";
			base.CancelInvoke();
			if (PlayerPrefs.GetString("gameover") == "lose")
			{
				AdMediator.showInterstitial();
			}
		}
	}
	/// <summary>
	/// Trace from _count 3: the first call shows "2", the next "1", then "KILL !" at 0. The fourth
	/// call brings it to -1 and starts the race, about 4 s after Start. This hides the countdown
	/// and objective, shows the child HUD objects, and stops loopy through CancelInvoke before
	/// timeClock is scheduled.
	/// </summary>
	private void loopy()
	{
		this._count--;
		if (this._count > 0)
		{
			this._CountDown.text = this._count.ToString();
			return;
		}
		if (this._count == 0)
		{
			this._CountDown.text = "KILL !";
			return;
		}
		PlayerPrefs.SetInt("race", 1);
		this._CountDown.gameObject.SetActive(false);
		this.back_ground.gameObject.SetActive(false);
		this.missionObjective.gameObject.SetActive(false);
		for (int i = 0; i < base.transform.childCount; i++)
		{
			base.transform.GetChild(i).gameObject.SetActive(true);
		}
		base.CancelInvoke();
		base.InvokeRepeating("timeClock", 1f, 1f);
	}
	/// <summary>
	/// Each call raises tempScore by one until it equals GamePlayScore. For a score of 3 the text
	/// reads $ 1, $ 2, $ 3, and the next call plays the child animation and stops. With a score of
	/// 0 the first call finishes at once.
	/// </summary>
	private void scoreloopy()
	{
		if (this.tempScore != PlayerPrefs.GetInt("GamePlayScore"))
		{
			this.tempScore++;
			this._GameOverUI.transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().text = "$ " + this.tempScore.ToString();
			return;
		}
		this._GameOverUI.transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().text = "$ " + this.tempScore.ToString();
		this._GameOverUI.transform.GetChild(0).GetChild(0).GetChild(0).animation.Play();
		// CancelInvoke stops every repeating invoke on this script, timeClock included if it is
		// still running.
		base.CancelInvoke();
	}
	private void Update()
	{
		if (Application.loadedLevelName == "Main Menu")
		{
			if (Input.GetKey(KeyCode.Escape))
			{
				Application.Quit();
			}
		}
		else
		{
			// Shows enemies killed over the total. With 7 enemies and EnemyCount at 4 it reads "3
			// / 7".
			this.totalDeer.text = (this.enemyCount - PlayerPrefs.GetInt("EnemyCount")).ToString() + " / " + this.enemyCount.ToString();
			// No enemies left counts as a win even while time remains.
			if (PlayerPrefs.GetInt("EnemyCount") <= 0)
			{
				PlayerPrefs.SetString("GameOver", "LevelCompleted");
			}
			// Any non-empty GameOver value ends the round: LevelCompleted, TimesUp, or some other
			// value, which is treated as a wrong shot.
			if (this._GameOverFlag && PlayerPrefs.GetString("GameOver") != string.Empty)
			{
				this._GameOverFlag = false;
				AdMediator.showInterstitial();
				// The HUD children are hidden so only the game-over UI remains.
				for (int i = 0; i < base.transform.childCount; i++)
				{
					base.transform.GetChild(i).gameObject.SetActive(false);
				}
				if (PlayerPrefs.GetString("GameOver") == "LevelCompleted")
				{
					GoogleAnalyticsV4.instance.LogScreen("LevelCompleted = " + PlayerPrefs.GetInt("Level"));
					this._GameOverUI.transform.GetChild(1).gameObject.SetActive(true);
					// ACU marks that some level has been won, which changes where the main menu's
					// play button leads.
					PlayerPrefs.SetInt("ACU", 1);
					if (PlayerPrefs.GetInt("Level") == 1)
					{
						// Each level keeps its own win counter. A level-1 win adds one to
						// TRWCount.
						PlayerPrefs.SetInt("TRWCount", PlayerPrefs.GetInt("TRWCount") + 1);
						// The thresholds are 5, 8, 12, 15 and 20 wins for levels 1 to 5. Because
						// the test is ==, the unlock happens once, on the win that reaches the
						// threshold, and UnlockedLevel never rises past 6.
						if (PlayerPrefs.GetInt("TRWCount") == 5 && PlayerPrefs.GetInt("UnlockedLevel") < 6)
						{
							PlayerPrefs.SetInt("UnlockedLevel", PlayerPrefs.GetInt("UnlockedLevel") + 1);
						}
					}
					else
					{
						if (PlayerPrefs.GetInt("Level") == 2)
						{
							PlayerPrefs.SetInt("TRWCount2", PlayerPrefs.GetInt("TRWCount2") + 1);
							if (PlayerPrefs.GetInt("TRWCount2") == 8 && PlayerPrefs.GetInt("UnlockedLevel") < 6)
							{
								PlayerPrefs.SetInt("UnlockedLevel", PlayerPrefs.GetInt("UnlockedLevel") + 1);
							}
						}
						else
						{
							if (PlayerPrefs.GetInt("Level") == 3)
							{
								PlayerPrefs.SetInt("TRWCount3", PlayerPrefs.GetInt("TRWCount3") + 1);
								if (PlayerPrefs.GetInt("TRWCount3") == 12 && PlayerPrefs.GetInt("UnlockedLevel") < 6)
								{
									PlayerPrefs.SetInt("UnlockedLevel", PlayerPrefs.GetInt("UnlockedLevel") + 1);
								}
							}
							else
							{
								if (PlayerPrefs.GetInt("Level") == 4)
								{
									PlayerPrefs.SetInt("TRWCount4", PlayerPrefs.GetInt("TRWCount4") + 1);
									if (PlayerPrefs.GetInt("TRWCount4") == 15 && PlayerPrefs.GetInt("UnlockedLevel") < 6)
									{
										PlayerPrefs.SetInt("UnlockedLevel", PlayerPrefs.GetInt("UnlockedLevel") + 1);
									}
								}
								else
								{
									if (PlayerPrefs.GetInt("Level") == 5)
									{
										PlayerPrefs.SetInt("TRWCount5", PlayerPrefs.GetInt("TRWCount5") + 1);
										if (PlayerPrefs.GetInt("TRWCount5") == 20 && PlayerPrefs.GetInt("UnlockedLevel") < 6)
										{
											PlayerPrefs.SetInt("UnlockedLevel", PlayerPrefs.GetInt("UnlockedLevel") + 1);
										}
									}
								}
							}
						}
					}
				}
				else
				{
					// TimesUp shows child 2 and any other result shows child 3. Both hide child
					// 6's first child.
					if (PlayerPrefs.GetString("GameOver") == "TimesUp")
					{
						this._GameOverUI.transform.GetChild(6).GetChild(0).gameObject.SetActive(false);
						this._GameOverUI.transform.GetChild(2).gameObject.SetActive(true);
						GoogleAnalyticsV4.instance.LogScreen("TimesUp = " + PlayerPrefs.GetInt("Level"));
					}
					else
					{
						GoogleAnalyticsV4.instance.LogScreen("wrongshot = " + PlayerPrefs.GetInt("Level"));
						this._GameOverUI.transform.GetChild(6).GetChild(0).gameObject.SetActive(false);
						this._GameOverUI.transform.GetChild(3).gameObject.SetActive(true);
					}
				}
				this._GameOverUI.SetActive(true);
				// The round's score is added to the saved total before the total is displayed.
				PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning") + PlayerPrefs.GetInt("GamePlayScore"));
				this._GameOverUI.transform.GetChild(0).GetChild(1).GetComponent<TextMesh>().text = PlayerPrefs.GetInt("headshots").ToString();
				this._GameOverUI.transform.GetChild(0).GetChild(2).GetComponent<TextMesh>().text = "$ " + PlayerPrefs.GetInt("TotalEarning").ToString();
				// Starts the score count-up 1 s later, repeating at a very short interval.
				base.InvokeRepeating("scoreloopy", 1f, 0.00005f);
			}
		}
		// Every touch is raycast each frame. Touches that hit no collider are ignored.
		for (int j = 0; j < Input.touchCount; j++)
		{
			this.touch = Input.GetTouch(j);
			this.myRay = this.Camra.ScreenPointToRay(this.touch.position);
			if (Physics.Raycast(this.myRay, out this.hit))
			{
				// Began only dims the touched button to 30% alpha. The action waits for the touch
				// to end.
				if (Input.GetTouch(j).phase == TouchPhase.Began)
				{
					if (Application.loadedLevelName != "Main Menu")
					{
						if (this.hit.collider.tag == "shootButton")
						{
							// Flags are set to 1 here and reset to 0 by Start for each round.
							PlayerPrefs.SetInt("shootnow", 1);
							this.hit.collider.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.3f);
						}
						if (this.hit.collider.tag == "zoomButton")
						{
							PlayerPrefs.SetInt("zoomnotzoom", 1);
							this.hit.collider.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.3f);
						}
						if (this.hit.collider.tag == "restartButton")
						{
							this.hit.collider.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.3f);
						}
						if (this.hit.collider.transform == this.pausebutton)
						{
							this.pausebutton.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.3f);
						}
					}
				}
				// Ended or Canceled restores full alpha and performs the button's action.
				if (Input.GetTouch(j).phase == TouchPhase.Ended || Input.GetTouch(j).phase == TouchPhase.Canceled)
				{
					if (Application.loadedLevelName != "Main Menu")
					{
						// Objects tagged race are switched off when tapped.
						if (this.hit.collider.tag == "race")
						{
							this.hit.collider.gameObject.SetActive(false);
						}
						if (this.hit.collider.tag == "zoomButton")
						{
							this.hit.collider.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
						}
						if (this.hit.collider.tag == "shootButton")
						{
							this.hit.collider.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
						}
						if (this.hit.collider.tag == "restartButton")
						{
							// A freeze still pending from waitact is stopped, as resume and menu do.
							base.StopCoroutine("waitact");
							Time.timeScale = 1f;
							this.loading.gameObject.SetActive(true);
							base.StartCoroutine("waittt");
							this.hit.collider.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
						}
						if (this.hit.collider.transform == this.pausebutton)
						{
							// Audio pauses at once, while the time freeze comes from waitact 0.2 s
							// after the dialog animation starts.
							AudioListener.pause = true;
							this.pauseDialog.gameObject.SetActive(true);
							this.pauseDialog.animation.Play();
							base.StartCoroutine("waitact");
							this.pausebutton.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
							AdMediator.showInterstitial();
						}
						// The dialog's first child goes to the main menu. timeScale is restored
						// first because WaitForSeconds in waitttt counts scaled time and would
						// never finish while time is frozen.
						if (this.hit.collider.transform == this.pauseDialog.GetChild(0))
						{
							base.StopCoroutine("waitact");
							Time.timeScale = 1f;
							this.loading.gameObject.SetActive(true);
							base.StartCoroutine("waitttt");
							this.pauseDialog.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
						}
						// The dialog's second child resumes the game, and waitt hides the dialog
						// right after.
						if (this.hit.collider.transform == this.pauseDialog.GetChild(1))
						{
							// Stops the freeze waitact has pending when resume comes within 0.2 s.
							base.StopCoroutine("waitact");
							Time.timeScale = 1f;
							AudioListener.pause = false;
							base.StartCoroutine("waitt");
							this.pauseDialog.GetChild(1).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
						}
						if (this.hit.collider.name == "next")
						{
							Debug.Log("Called");
							this.loading.gameObject.SetActive(true);
							base.StartCoroutine("levelSelectionCall");
						}
						// Only acts after a win. It reloads the current scene, which rolls a new
						// random mission in Start.
						if (this.hit.collider.name == "nexti" && PlayerPrefs.GetString("GameOver") == "LevelCompleted")
						{
							if (PlayerPrefs.GetInt("AdColony") == 0)
							{
								PlayerPrefs.SetInt("AdColony", 1);
							}
							this.loading.gameObject.SetActive(true);
							base.StartCoroutine("waittt");
						}
						// Also restores time and plays the loading animations before waittt
						// reloads the scene.
						if (this.hit.collider.name == "restarti")
						{
							Time.timeScale = 1f;
							this.loading.gameObject.SetActive(true);
							this.loading.transform.animation.Play();
							this.loading.GetChild(0).animation.Play();
							base.StartCoroutine("waittt");
						}
						if (this.hit.collider.name == "rateus")
						{
							Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.sniper&hl=en");
						}
						// Closes child 5 of the game-over UI.
						if (this.hit.collider.name == "later")
						{
							this._GameOverUI.transform.GetChild(5).gameObject.SetActive(false);
						}
						if (this.hit.collider.name == "FB")
						{
							Application.OpenURL("https://www.facebook.com/examplegamespage");
						}
						if (this.hit.collider.name == "zmenu")
						{
							base.StartCoroutine("waitttt");
						}
					}
					else
					{
						// Main menu touches are matched by collider name.
						if (this.hit.collider.name == "play")
						{
							this.loading.gameObject.SetActive(true);
							GoogleAnalyticsV4.instance.LogScreen(Application.loadedLevelName);
							if (Application.platform == RuntimePlatform.Android)
							{
								AdMediator.showInterstitial();
							}
							// Until a level has been won (ACU 0), play sets Level to 1 and loads
							// the scene named "Level1". Otherwise it opens level selection.
							if (PlayerPrefs.GetString("GameOver") != "LevelComplete" && PlayerPrefs.GetInt("ACU") == 0)
							{
								PlayerPrefs.SetInt("Vehicle", 1);
								if (PlayerPrefs.GetInt("UnlockedLevel") == 0)
								{
									PlayerPrefs.SetInt("UnlockedLevel", 1);
								}
								PlayerPrefs.SetInt("Level", 1);
								PlayerPrefs.SetInt("First0", 1);
								Application.LoadLevel("Level" + 1);
							}
							else
							{
								Application.LoadLevel("Level Selection");
							}
						}
						if (this.hit.collider.name == "rate")
						{
							Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.sniper&hl=en");
						}
						if (this.hit.collider.name == "moreGames")
						{
							Application.OpenURL("https://play.google.com/store/search?q=examplestudio");
						}
						// The audio key 0 means sound on and 1 means muted. Each tap flips it and
						// swaps the pause and unpause icons.
						if (this.hit.collider.name == "Volume")
						{
							if (PlayerPrefs.GetInt("audio") == 0)
							{
								PlayerPrefs.SetInt("audio", 1);
								AudioListener.pause = true;
								AudioListener.volume = 0f;
								this.pause.gameObject.SetActive(true);
								this.unpause.gameObject.SetActive(false);
							}
							else
							{
								if (PlayerPrefs.GetInt("audio") == 1)
								{
									PlayerPrefs.SetInt("audio", 0);
									AudioListener.pause = false;
									this.unpause.gameObject.SetActive(true);
									this.pause.gameObject.SetActive(false);
									AudioListener.volume = 1f;
								}
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// After 0.2 s of scaled time it freezes the game and audio. Resume, menu and restart stop it
	/// if they come sooner.
	/// </summary>
	private IEnumerator waitact()
	{
		yield return new WaitForSeconds(0.2f);
		Time.timeScale = 0f;
		AudioListener.pause = true;
		base.StopCoroutine("waitact");
		yield break;
	}
	/// <summary>
	/// Hides the pause dialog after a near-zero delay. This relies on timeScale already being back
	/// to 1.
	/// </summary>
	private IEnumerator waitt()
	{
		yield return new WaitForSeconds(0.00001f);
		this.pauseDialog.gameObject.SetActive(false);
		base.StopCoroutine("waitt");
		yield break;
	}
	/// <summary>
	/// Loads the main menu 1.2 s after the tap, giving the loading screen time to show.
	/// </summary>
	private IEnumerator waitttt()
	{
		yield return new WaitForSeconds(1.2f);
		Application.LoadLevel("Main Menu");
		yield break;
	}
	/// <summary>
	/// After 1.2 s it may show an interstitial on Android, then loads level selection.
	/// </summary>
	private IEnumerator levelSelectionCall()
	{
		yield return new WaitForSeconds(1.2f);
		if (Application.platform == RuntimePlatform.Android)
		{
			AdMediator.showInterstitial();
		}
		Application.LoadLevel("Level Selection");
		yield break;
	}
	/// <summary>
	/// Reloads the current scene after 2 s. Used for restart and next.
	/// </summary>
	private IEnumerator waittt()
	{
		yield return new WaitForSeconds(2f);
		Application.LoadLevel(Application.loadedLevel);
		yield break;
	}
}
