/*
 * Runs the gameplay screen: a per-second countdown, the objective, pause, failure, completion and
 * rating dialogs, the health bars and portraits, and the buttons that leave the scene. Every
 * show...WithDelay call sets the shared game state to Pause and starts showDialogWithDelay. That
 * coroutine hides the controls, slows time for the delay, and then opens the panel with the chosen
 * dialog. Other scripts report deaths through PlayerDeathTrigger and OpponentDeathTrigger. Of the
 * methods here, only gameResumed sets the state back to GamePlay. Leaving the scene destroys the
 * controls and fighters, then loads the Loading scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HUD : MonoBehaviour {
	public enum Dialogs{Objective,Paused, Failed, Complete, RateUs}
	public Dialogs currentDialog;

	public GameObject dialogPanel;
	public GameObject levelCompleteDialog;
	public GameObject levelFailedDialog;
	public GameObject levelPausedDialog;
	public GameObject levelObjectiveDialog;
	public GameObject rateUSDialog;
	public Text objectiveTxt;
	public Text rateUsTxt;
	public Text timmerTxt;
	public Text levelFailTitleTxt;
	public int TimeInHand=300; 

	public GameObject[] userControls;

	public GameObject mPlayer;
	public GameObject mOpponent;
	public Slider playerSlider;
	public Slider opponentSlider;
	public Sprite[] playerImages;
	public Sprite[] opponentImages;
	public Image player;
	public Image opponent;
	public GameObject[] envProps;
	/// <summary>
	/// Counts opponent deaths in the current fight. SetCurrentOpponent resets it to zero.
	/// </summary>
	private int opponentDiedCounter=0;

	void Awake()
	{
		GameContants.isPrefInitialized = true;
	}

	void Start () {
		// Time.timeScale is engine-wide and survives scene loads, so it is reset here after
		// dialogs have changed it.
		Time.timeScale = 1;
		TimeInHand = 300;
		SoundManager.Instance.PlayMusic (1);
		ShowTimmer ();
		if (envProps != null) {
			for (int i = 0; i < envProps.Length; i++) {
				// Of the values 0 to 9999, those leaving remainder 5 on division by 11 come up
				// about once in eleven draws. Each prop is hidden with roughly that chance.
				if(Random.Range(0,10000)%11==5)
				{
					envProps[i].SetActive(false);
				}else{
					envProps[i].SetActive(true);
				}
			}
		}
	}

	void ShowTimmer ()
	{	
		// The state stays Pause until gameResumed sets it to GamePlay.
		GameContants.currentGameState = GameContants.GameStates.Pause;
		StartCoroutine (showTimeState ());
	}
	private WaitForSeconds timeDelay = new WaitForSeconds(1);
	/// <summary>
	/// Counts down once per scaled second and restarts itself; it stops when time runs out or
	/// once the complete or failed dialog is open.
	/// </summary>
	IEnumerator showTimeState()
	{
		
		// WaitForSeconds counts scaled time. While the pause dialog holds timeScale at 0.001, one
		// tick takes about 1000 real seconds.
		yield return timeDelay;
		if (levelCompleteDialog.activeSelf || levelFailedDialog.activeSelf)
			yield break;
		TimeInHand--;
		if (TimeInHand <= 0) {
			levelFailTitleTxt.text = "Time's Up!";
			showLevelFailedDialogWithDelay(1f);
		} else {
			if(timmerTxt!=null)
				timmerTxt.text = TimeInHand+string.Empty;
			StartCoroutine(showTimeState());
		}
	}

	IEnumerator showDungeonLevelObjectiveWithDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		showLevelObjectiveDialogWithDelay(0f);
	}

	void LateUpdate()
	{
		// Uses scaled Time.time, so the skybox turns 2 degrees per game second and slows down
		// along with timeScale.
		RenderSettings.skybox.SetFloat ("_Rotation", Time.time * 2);
	}

	void HideAndShowUserControls(bool isState)
	{
		foreach (GameObject user in userControls) {
			user.SetActive(isState);
		}
	}

	public void showLevelObjectiveDialogWithDelay(float delay)
	{
		GameContants.currentGameState = GameContants.GameStates.Pause;
		StartCoroutine(showDialogWithDelay(delay, Dialogs.Objective));
	}

	public void showLevelPausedDialogWithDelay(float delay)
	{ 
		SoundManager.Instance.PlaySound (0);
		GameContants.currentGameState = GameContants.GameStates.Pause;
		StartCoroutine(showDialogWithDelay(delay, Dialogs.Paused));
	}
	
	public void showLevelFailedDialogWithDelay(float delay)
	{
		GameContants.currentGameState = GameContants.GameStates.Pause;
		StartCoroutine(showDialogWithDelay(delay, Dialogs.Failed));
	}
	
	public void showLevelCompleteDialogWithDelay(float delay)
	{	
		GameContants.currentGameState = GameContants.GameStates.Pause;
		StartCoroutine(showDialogWithDelay(delay, Dialogs.Complete));
	}

	public void showLevelRateUsDialogWithDelay(float delay)
	{	
		GameContants.currentGameState = GameContants.GameStates.Pause;
		StartCoroutine(showDialogWithDelay(delay, Dialogs.RateUs));
	}

	IEnumerator showDialogWithDelay(float delay, Dialogs ID)
	{ 
		HideAndShowUserControls (false);
		// WaitForSeconds counts scaled time, so at 0.2 the wait lasts five times longer in real
		// time: a delay of 1 takes about 5 real seconds.
		Time.timeScale =0.2f;
		yield return new WaitForSeconds(delay);
		Time.timeScale = 1;
		dialogPanel.SetActive(true);
		switch (ID){
		case Dialogs.Objective:{
			showLevelObjectiveDialog();
			break;
		}
		case Dialogs.Paused:{
			// Pause uses 0.001 rather than 0, so scaled timers and physics still advance, only
			// very slowly.
			Time.timeScale = 0.001f;
			showLevelPausedDialog();
			break;
		}
		case Dialogs.Failed:{
 			showLevelFailedDialog();
			break;
		}
		case Dialogs.Complete:{
			showLevelCompleteDialog();
			break;
		}
		case Dialogs.RateUs:{
			showLevelRateUsDialog();
			break;
		}
		}
	}
	
	public void showLevelObjectiveDialog()
	{
		SoundManager.Instance.PlayMusic (1);
		levelFailedDialog.SetActive (false);
		levelCompleteDialog.SetActive (false);
		levelPausedDialog.SetActive (false);
		rateUSDialog.SetActive (false);
		HideAndShowUserControls (false);
		levelObjectiveDialog.SetActive (true);

	}

	public void HideObjectiveDialog()
	{
		SoundManager.Instance.PlaySound (0);
		HideAndShowUserControls (true);
		levelFailedDialog.SetActive (false);
		levelCompleteDialog.SetActive (false);
		levelPausedDialog.SetActive (false);
		rateUSDialog.SetActive (false);
		levelObjectiveDialog.SetActive (false);
		dialogPanel.SetActive (false);
	}

	public void showLevelPausedDialog()
	{
		AdsManager.Instance.showInterstitialAdsInCounter ();
		levelFailedDialog.SetActive (false);
		levelCompleteDialog.SetActive (false);
		levelObjectiveDialog.SetActive (false);
		rateUSDialog.SetActive (false);
		levelPausedDialog.SetActive (true);
		// GameObject.Find returns only active objects. Pause disables only the Image, so
		// gameResumed can still find the object and re-enable it. Failure and completion
		// deactivate the whole object, after which Find no longer returns it.
		GameObject lockOnObject = GameObject.Find ("lockOnSprite(Clone)");
		if (lockOnObject != null) {
			lockOnObject.GetComponent<Image>().enabled =false;
		}
	}
	
	public void showLevelFailedDialog()
	{
		AdsManager.Instance.showInterstitialAdsInCounter ();
		SoundManager.Instance.PlaySound (1);
		levelPausedDialog.SetActive (false);
		levelCompleteDialog.SetActive (false);
		levelObjectiveDialog.SetActive (false);
		rateUSDialog.SetActive (false);
		levelFailedDialog.SetActive (true);
		GameObject lockOnObject = GameObject.Find ("lockOnSprite(Clone)");
		if (lockOnObject != null) {
			lockOnObject.SetActive(false);
		}
	}
	
	public void showLevelCompleteDialog()
	{
		AdsManager.Instance.showInterstitialAdsInCounter ();
		SoundManager.Instance.PlaySound (2);
		// Destroys the controls and both fighters before the dialog is shown.
		DestroyExtraAssets ();
		levelPausedDialog.SetActive (false);
		levelFailedDialog.SetActive (false);
		levelObjectiveDialog.SetActive (false);
		rateUSDialog.SetActive (false);
		// Each completion adds 500 coins and saves them at once under the key "COINS_IN_HAND".
		GameContants.coinsInHand += 500;
		PlayerPrefs.SetInt (GameContants.PlayPrefNames.COINS_IN_HAND+string.Empty, GameContants.coinsInHand);
		PlayerPrefs.Save ();
		levelCompleteDialog.SetActive (true);
		GameContants.gamePlayCounter++;
		// Every second completion in a session offers the rating dialog. That dialog itself
		// appears only once, because of the RateUs flag.
		if (GameContants.gamePlayCounter % 2 == 0) {
						showLevelRateUsDialog ();
				}
		GameObject lockOnObject = GameObject.Find ("lockOnSprite(Clone)");
		if (lockOnObject != null) {
			lockOnObject.SetActive(false);
		}
	}

	public void showLevelRateUsDialog()
	{
		// The flag is saved before the dialog appears, so the dialog shows at most once while the
		// stored preferences last, whether or not the player rates.
		if(PlayerPrefs.GetInt("RateUs",0)==0){	
			PlayerPrefs.SetInt("RateUs",1);
			PlayerPrefs.Save();
			rateUsTxt.text = GameContants.rateUsText;
			rateUSDialog.SetActive(true);
		}
	}
	
	public void gameResumed()
	{
		Time.timeScale = 1;
		SoundManager.Instance.PlaySound (0);
		HideAndShowUserControls (true);
		GameContants.currentGameState = GameContants.GameStates.GamePlay;
		levelPausedDialog.SetActive (false);
		levelFailedDialog.SetActive (false);
		levelObjectiveDialog.SetActive (false);
		rateUSDialog.SetActive (false);
		levelCompleteDialog.SetActive (false);
		dialogPanel.SetActive (false);
		GameObject lockOnObject = GameObject.Find ("lockOnSprite(Clone)");
		if (lockOnObject != null) {
			lockOnObject.GetComponent<Image>().enabled =true;
		}
	}
	
	public void gameRestart()
	{
		SoundManager.Instance.PlaySound (0);
		DestroyExtraAssets ();
		// Loading then loads GameContants.currentScene. This method leaves that value unchanged,
		// so the same scene starts again.
		SceneManager.LoadScene ((int)GameContants.SceneNames.Loading);
	}

	void DestroyExtraAssets()
	{
		// DestroyImmediate removes the objects now rather than at the end of the frame, before the
		// scene change begins.
		for (int i=0; i<userControls.Length; i++) {
			if(userControls[i]!=null)
			DestroyImmediate(userControls[i]);
		}
		DestroyImmediate (mPlayer);
		DestroyImmediate (mOpponent);
	}

	public void showHomeScreen()
	{
		SoundManager.Instance.PlaySound (0);
		DestroyExtraAssets ();
		GameContants.currentScene = GameContants.SceneNames.MainMenu;
		SceneManager.LoadScene ((int)GameContants.SceneNames.Loading);
	}

	public void showNextLevel()
	{
		SoundManager.Instance.PlaySound (0);
		DestroyExtraAssets ();
		GameContants.currentScene = GameContants.SceneNames.MainMenu;
		// Differs from showHomeScreen only by setting isLevelSelectionMenu before loading.
		GameContants.isLevelSelectionMenu = true;        
		SceneManager.LoadScene ((int)GameContants.SceneNames.Loading);
	}

	public void CloseCurrentDialog(GameObject currentDialog)
	{
		SoundManager.Instance.PlaySound (0);
		currentDialog.SetActive (false);
	}

	public void RateUs(GameObject currentDialog)
	{
		SoundManager.Instance.PlaySound (0);
		CloseCurrentDialog (currentDialog);
		Application.OpenURL (GameContants.RateUS);
	}

	public void ToggleCameraState()
	{
		SoundManager.Instance.PlaySound (0);
		GameContants.isGPCameraFixed = !GameContants.isGPCameraFixed;
		// Stores the toggle in the shared flag and applies it to the main camera's lockCamera.
		Camera.main.GetComponent<vThirdPersonCamera> ().lockCamera = GameContants.isGPCameraFixed;
	}
	
	public void SetCurrentPlayer(GameObject pPlayer, int pPlayerID, Sprite[] pPlayerImages)
	{
		mPlayer = pPlayer;
		playerImages = pPlayerImages;
		// The ID indexes the given sprite array. changePlayerHealth later indexes the stored array
		// the same way, so IDs must stay within its bounds.
		player.sprite = playerImages [pPlayerID];
	}

	public void SetCurrentOpponent(GameObject pOpponent, int pOpponentID, Sprite[] pOpponentImages)
	{
		mOpponent = pOpponent;
		opponentImages = pOpponentImages;
		opponent.sprite = opponentImages [pOpponentID];
		opponentDiedCounter = 0;
	}
	public void changePlayerHealth(float pMax, float pCurrentVal, int pPlayerID)
	{
		playerSlider.maxValue = pMax;  
		playerSlider.value = pCurrentVal;
		player.sprite = playerImages [pPlayerID];
	}
	
	public void changeOpponentHealth(float pMax, float pCurrentVal, int pOpponentID)
	{
		opponentSlider.maxValue = pMax;  
		opponentSlider.value = pCurrentVal;
		opponent.sprite = opponentImages [pOpponentID];
	}


	public void PlayerDeathTrigger(bool isFriend)
	{
		// Deaths reported as friends are ignored. Only a non-friend death fails the level, with
		// the title "You Lost!".
		if (isFriend == false) {
			levelFailTitleTxt.text = "You Lost!";
			showLevelFailedDialogWithDelay(1);	
		}

	}

	/// <summary>
	/// The death counts needed here (1, 2 and 3) match the number of opponents LevelLoader spawns
	/// for each fight type. In ONE_TO_MANY, the second death completes the level.
	/// </summary>
	public void OpponentDeathTrigger()
	{
		if (GameContants.currentFightType == GameContants.FightType.ONE_TO_ONE) {
			showLevelCompleteDialogWithDelay (1);
		}else if(GameContants.currentFightType == GameContants.FightType.ONE_TO_MANY){
			opponentDiedCounter++;
			if(opponentDiedCounter>=2)
			{
				showLevelCompleteDialogWithDelay (1);
			}
		}else if(GameContants.currentFightType == GameContants.FightType.MANAY_TO_MANY){
			opponentDiedCounter++;
			if(opponentDiedCounter>=3)
			{
				showLevelCompleteDialogWithDelay (1);
			}
		}
	}
}
