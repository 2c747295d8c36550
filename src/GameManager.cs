/*
 * Runs the round loop of a goalkeeping game. Each frame, Update reads the public outcome flags
 * isBreak, isHand and isCatch, plays the matching NGUI tween and sound, updates score and lives,
 * and replaces the ball. Results revert after a timed wait. Every ten kicks raise the level.
 * Losing every life saves the best score to PlayerPrefs and notifies the Android activity. The
 * public Onclick methods switch between the start, pause, playing and game-over screens.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	private GameObject theball;
	public GameObject ball;
	public GameObject catachBALL;
	public GameObject gloves;
	public GameObject startPos;
	private Vector3 endPos;
	public Vector3 EndPos {
		set {
			endPos = value;
		}
	}

	/// <summary>
	/// The Broken object is moved back to this spot once a miss has been shown; during the miss it
	/// sits at endPos.
	/// </summary>
	private Vector3 brokenPos=new Vector3(-23.81f,2.36f,22.56f);

	/// <summary>
	/// One timer shared by the isHand, isReback and isSave waits; each branch resets it to 0 when
	/// its own wait ends.
	/// </summary>
	private float timer;
	private float lvUpTimer;
	private bool flag;

	private int level=1;
	private int life=5;
	private int point;
	public float speed=1.1f;
	public int max=2;

	public int kicknum;
	public bool isBreak;
	public bool isCatch;
	public bool isHand;
	private bool isReback;
	private bool isSave;
	private bool isLvUp;
	private int multiple=1;
	public bool isShoot;

	public UILabel lv;
	public UILabel score;
	public UISprite life_0;
	public UISprite life_1;
	public UISprite life_2;
	public UISprite life_3;
	public UISprite life_4;
	public UILabel LabelMultiple;
	public UILabel currentScore;
	public UILabel historyScore;
	public UISprite lvUp;

	public UISprite PAUSE;
	public UISprite GAMEOVER;
	public UISprite START;
	public UISprite PLAYING;

	public bool isPlay;

	public AudioSource _as;
	public AudioClip CatchBall;
	public AudioClip SaveBall;
	public AudioClip LoseBall;
	public AudioClip Whistle;

	public TweenPosition SAVED;
	public TweenPosition CAUGHT;
	public TweenPosition MISS;

	void Awake(){
		theball = GameObject.FindGameObjectWithTag ("Ball");
		_as = GetComponent<AudioSource> ();

	}

	void Update () {
	
		// Catches and saves raise kicknum inside their handlers, which run later in this same
		// Update, so reaching 10 that way levels up here on the next frame.
		if (kicknum >= 10) {
			ToNextLevel();
		}


		// The flags are checked in the order break, hand, catch, so only one outcome is handled
		// per frame and any other set flag waits for a later frame.
		if (isBreak) {
			Camera.main.GetComponent<Moving>().MovingCamera();
			GameObject.FindGameObjectWithTag("Broken").transform.position=endPos;
			MISS.PlayForward();

			kicknum++;
			// A miss on the tenth kick levels up and spawns a ball instead of costing a life
			// through BreakTheWall.
			if(kicknum>=10){
				ToNextLevel();
				CreateNewBall();
			}
			else{
				BreakTheWall();
			}
			isBreak=false;
			isReback=true;
		}
		else if(isHand){
			timer+=Time.deltaTime;
			if(timer>=0.5f){

				SAVED.PlayForward();
				_as.PlayOneShot(SaveBall);

				timer=0;
				isHand=false;
				isSave=true;
			}
		}
		else if (isCatch){
			CAUGHT.PlayForward();
			CatchTheBall();
			isCatch=false;
			isReback=true;
		}

		// One second after a catch or miss, this reverses the result tweens, swaps the held ball
		// back to the empty gloves, moves Broken back and stops the camera animation.
		if (isReback) {
			timer+=Time.deltaTime;
			if(timer>=1){

				CAUGHT.PlayReverse();
				MISS.PlayReverse();

				gloves.SetActive(true);
				catachBALL.SetActive(false);
				GameObject.FindGameObjectWithTag("Broken").transform.position=brokenPos;
				Camera.main.GetComponent<Moving>().StopMovingCamera();
				timer=0;
				isReback=false;
			}
		}

		if (isSave) {
			timer+=Time.deltaTime;
			if(timer>=1){

				SAVED.PlayReverse();
				HandTheBall();

				timer=0;
				isSave=false;
			}
		}

		if (isLvUp) {
			lvUpTimer+=Time.deltaTime;
			if(lvUpTimer>=1){
				lvUp.gameObject.SetActive(false);
				lvUpTimer=0;
				isLvUp=false;
			}
		}

	
	}

	/// <summary>
	/// A miss costs a life and resets the multiplier. At 0 lives it shows game over and saves the
	/// score, but a new ball is still spawned.
	/// </summary>
	private void BreakTheWall(){
		life--;
		_as.PlayOneShot(LoseBall);
		ReturnZeroPoint ();
		if (life <= 0) {
			isPlay=false;
			GAMEOVER.gameObject.SetActive(true);
			MyPlayerPrefs();
			PLAYING.gameObject.SetActive(false);
		}
		ShowLife (life);
		Destroy (theball);
		CreateNewBall ();
	}

	private void CatchTheBall(){
		AddPoint ();
		_as.PlayOneShot (CatchBall);
		score.text = point.ToString ();
		gloves.SetActive (false);
		catachBALL.SetActive (true);
		kicknum++;
		Destroy(theball);
		CreateNewBall ();
	}

	/// <summary>
	/// A save pays a flat 100 and resets the multiplier, so it ends a catch streak.
	/// </summary>
	private void HandTheBall(){
		ReturnZeroPoint ();
		point += 100;
		score.text = point.ToString ();
		kicknum++;
		Destroy(theball);
		CreateNewBall ();
	}

	/// <summary>
	/// A life count from 1 to 5 shows that many icons; any other value matches no case and leaves
	/// the icons as they were.
	/// </summary>
	private void ShowLife(int life){
		switch (life) {
		case 1:
			life_0.gameObject.SetActive(true);
			life_1.gameObject.SetActive(false);
			life_2.gameObject.SetActive(false);
			life_3.gameObject.SetActive(false);
			life_4.gameObject.SetActive(false);
			break;
		case 2:
			life_0.gameObject.SetActive(true);
			life_1.gameObject.SetActive(true);
			life_2.gameObject.SetActive(false);
			life_3.gameObject.SetActive(false);
			life_4.gameObject.SetActive(false);
			break;
		case 3:
			life_0.gameObject.SetActive(true);
			life_1.gameObject.SetActive(true);
			life_2.gameObject.SetActive(true);
			life_3.gameObject.SetActive(false);
			life_4.gameObject.SetActive(false);
			break;
		case 4:
			life_0.gameObject.SetActive(true);
			life_1.gameObject.SetActive(true);
			life_2.gameObject.SetActive(true);
			life_3.gameObject.SetActive(true);
			life_4.gameObject.SetActive(false);
			break;
		case 5:
			life_0.gameObject.SetActive(true);
			life_1.gameObject.SetActive(true);
			life_2.gameObject.SetActive(true);
			life_3.gameObject.SetActive(true);
			life_4.gameObject.SetActive(true);
			break;
		} 
	}

	private void CreateNewBall(){
		theball=Instantiate(ball,startPos.transform.position,transform.rotation)as GameObject;
	}

	private void ToNextLevel(){
		lvUp.gameObject.SetActive(true);
		isLvUp=true;
		kicknum=0;
		speed+=0.1f;
		level++;
		lv.text=level.ToString();
		life=5;
		if(max<=7){
			max++;
		}
		ShowLife(life);
	}

	/// <summary>
	/// Pays 100 times the multiplier, then raises it, so three catches in a row pay 100, 200 and
	/// 300, for 600 in total.
	/// </summary>
	private void AddPoint(){
		point+=multiple*100;
		multiple++;
		LabelMultiple.text=multiple.ToString();
		Debug.Log(multiple);
	}

	private void ReturnZeroPoint(){
		multiple=1;
		LabelMultiple.text = multiple.ToString ();
	}

	/// <summary>
	/// Keeps the higher of the stored best and point under Score; with a stored 800 and a point of
	/// 600, it keeps 800 and shows 600 and 800.
	/// </summary>
	private void MyPlayerPrefs(){
		if (PlayerPrefs.HasKey("Score")) {
			if(PlayerPrefs.GetInt("Score")<point){
				PlayerPrefs.SetInt("Score",point);
			}
		}
		else{
			PlayerPrefs.SetInt("Score",point);
		}
		currentScore.text=point.ToString();
		historyScore.text=PlayerPrefs.GetInt("Score").ToString();
		GameOverToJava();
	}

	/// <summary>
	/// A time scale of 0 makes Time.deltaTime 0, so every Update timer stops until ContinueOnclick
	/// or PauseToMenu sets it back to 1.
	/// </summary>
	public void PauseOnclick(){	
		Time.timeScale=0f;
		PLAYING.gameObject.SetActive(false);
		PAUSE.gameObject.SetActive(true);
	}
	public void PlayOnclick(){
		isPlay=true;

		point=0;
		level=1;
		life=5;
		kicknum=0;
		speed=1f;
		max=2;
		multiple=1;

		ShowLife(life);
		lv.text=level.ToString();
		score.text=point.ToString();
		LabelMultiple.text=multiple.ToString();	
		// Requires theball to carry a HitGoalkeeper component; theball comes from the Ball tag in
		// Awake or from CreateNewBall.
		theball.GetComponent<HitGoalkeeper>().timer=0;

		START.gameObject.SetActive(false);
		PLAYING.gameObject.SetActive(true);
	}
	public void ExitOnclick(){
		ExitToJava();

	}
	public void ContinueOnclick(){
		PLAYING.gameObject.SetActive(true);
		PAUSE.gameObject.SetActive(false);
		Time.timeScale=1f;
	}
	public void PauseToMenu(){
		isPlay=false;
		Destroy(theball);
		CreateNewBall();
		Time.timeScale=1f;
		START.gameObject.SetActive(true);
		PAUSE.gameObject.SetActive(false);
	}
	public void GameoverToMenu(){
		START.gameObject.SetActive(true);
		GAMEOVER.gameObject.SetActive(false);
	}
	public void RetryOnclick(){
		PLAYING.gameObject.SetActive(true);
		GAMEOVER.gameObject.SetActive(false);	

		point=0;
		level=1;
		life=5;
		kicknum=0;
		speed=1f;
		max=2;

		ShowLife(life);
		lv.text=level.ToString();
		score.text=point.ToString();
		LabelMultiple.text=multiple.ToString();

		isPlay=true;
	}
	public void RandOnclick(){
		if (PlayerPrefs.HasKey ("Score")) {
			RankToJava(PlayerPrefs.GetInt("Score"));
		}
		else{
			RankToJava(0);
		}
	}

	//java
	public static void GameOverToJava(){
		// Only on Android, these calls fetch the current activity through UnityPlayer and call its
		// named method with the given argument; on other platforms they do nothing.
		if (Application.platform == RuntimePlatform.Android) {
			
			AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
			obj_Activity.Call ("gameover", new object[]{1});

				
		}
	}
	public static void StartToJava(){
		if (Application.platform == RuntimePlatform.Android) {
			
			AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
			obj_Activity.Call ("start", new object[]{0});
			
			
		}
	}
	public static void ExitToJava(){
		if (Application.platform == RuntimePlatform.Android) {
			
			AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
			obj_Activity.Call ("exit", new object[]{2});
			
			
		}
	}
	public static void RankToJava(int point){
		if (Application.platform == RuntimePlatform.Android) {
			
			AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
			obj_Activity.Call ("rank", new object[]{point});
			
			
		}
	}


}
