/*
 * Runs the front-end flow from the main menu through team, fight type, player and arena selection,
 * then loads the Loading scene for gameplay. Every choice is stored in static GameContants fields.
 * Forward and back steps set Animator bools and start showMenuWithDelay, which swaps the team
 * models after one 0.65 s wait and shows the next panel after a second one. isMenuInTransaction
 * blocks Escape until that coroutine ends. Coins and arena unlock flags are read from PlayerPrefs
 * on the first Start of an app run and written back when an arena is bought.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenus : MonoBehaviour
{    
    /// <summary>
    /// Index 0 is shown at team selection, 1 at fight type selection and 2 at player selection, so
    /// each array needs at least three entries.
    /// </summary>
    public GameObject[] teamA, teamB;
	/// <summary>
	/// Child 0 and child 1 each hold one child per arena, in arena index order; ShowArean switches
	/// both groups together.
	/// </summary>
	public Transform arenas;
	public GameObject mainMenu, teamSelectionMenu, fightTypeSelectionMenu, playerSelectionMenu, arenaSelectionMenu,rateUsBtn,gameStartBtn,lockArenaImg,instructionMenu;
	public Button[] playerSelectionBtn;
	public Animator mAnimator;
	public Text cointInHandTxt, coinRequiredForArenaTxt;
    public Material[] skyBoxes;


    /// <summary>
    /// Set by SelectTeam and SelectFightingType and cleared at the end of showMenuWithDelay; while
    /// it is true, Update ignores Escape.
    /// </summary>
    private bool isMenuInTransaction;
    /// <summary>
    /// Next slot of GameContants.selectedPlayerIDs to fill; SelectFightingType resets it to 0.
    /// </summary>
    private int currentPlayerIndex;

    /// <summary>
    /// Created once and reused by every run of showMenuWithDelay, so a transition takes 1.3 s in
    /// total.
    /// </summary>
    private WaitForSeconds menuShowDelay1st = new WaitForSeconds(0.65f), menuShowDelay2nd = new WaitForSeconds(0.65f);


	#region Private Methods
	// Use this for initialization
	void Start ()
	{
        // WaitForSeconds uses scaled time, so the menu delays would stall if the time scale were
        // left at 0.
        Time.timeScale = 1;

        mainMenu.SetActive(true);

        ResetAnimationStates();

        // The static flag survives scene loads, so PlayerPrefs are read only once per app run;
        // returning to the menu later shows an interstitial instead.
        if (!GameContants.isPrefInitialized) 
		{
			GameContants.isPrefInitialized = true;

			// The loop starts at 1, so arena 0 keeps the value already in UnlockedArenasStatus[0].
			for(int i = 1; i < GameContants.Total_Arenas; i++)
			{
				// The key is the enum name followed by the index, for example UNLOCK_ARENA plus 3
				// gives "UNLOCK_ARENA3". A stored 0 or a missing key means locked.
				GameContants.UnlockedArenasStatus [i] = PlayerPrefs.GetInt ("" + GameContants.PlayPrefNames.UNLOCK_ARENA+i, 0) == 0 ? false : true;
			}

			GameContants.coinsInHand = PlayerPrefs.GetInt ("" + GameContants.PlayPrefNames.COINS_IN_HAND, GameContants.Default_Coins_In_Hand);

			PlayerPrefs.Save ();
		} 
		else 
		{
			AdsManager.Instance.showChartBoostInterstitial();
		}
		cointInHandTxt.text = "" + GameContants.coinsInHand;

		// The button stays visible until RateUs stores 1 under "RateUs".
		if (PlayerPrefs.GetInt ("RateUs", 0) == 0) 
		{
			rateUsBtn.SetActive (true);
		} 
		else 
		{
			rateUsBtn.SetActive (false);
		}

		SoundManager.Instance.PlayMusic (0);

        // skyBoxes needs one material per arena index.
        RenderSettings.skybox = skyBoxes[GameContants.currentArena];
    }

	// Update is called once per frame
	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(!isMenuInTransaction)
			{
				BackKeyPressed();
			}
		}
        else
        {
            // The angle grows by 2 degrees per second of game time, so after 90 s it is 180.
            RenderSettings.skybox.SetFloat("_Rotation", Time.time * 2f);
        }
	}


	/// <summary>
	/// pMenuID 0 returns to team selection, 1 goes to fight type selection and 2 goes to player
	/// selection. The first wait lets the camera animation play before the models change. The
	/// second wait shows the panel and clears the forward animator bools so the next selection can
	/// set them again.
	/// </summary>
	IEnumerator showMenuWithDelay(int pMenuID)
	{
		yield return menuShowDelay1st;

        if (pMenuID == 0)
        {
            teamA[1].SetActive(false);
            teamB[1].SetActive(false);

            teamA[0].SetActive(true);
        }
        else if(pMenuID == 1)
		{
			teamA[2].SetActive(false);
			teamB[2].SetActive(false);

            teamA[0].SetActive(false);
            teamB[0].SetActive(false);

            // This hides the arena models when coming back from arena selection.
            arenas.gameObject.SetActive(false);

            // Only the chosen team's model for the next step is shown.
            if (GameContants.currentTeam == 0)
			{
				teamA[1].SetActive(true);
			}
			else
			{
				teamB[1].SetActive(true);
			}
		}
		else if(pMenuID == 2)
		{
			teamA[1].SetActive(false);
			teamB[1].SetActive(false);

            teamA[0].SetActive(false);
            teamB[0].SetActive(false);

            if (GameContants.currentTeam == 0)
			{
				teamA[2].SetActive(true);
			}
			else
			{
				teamB[2].SetActive(true);
			}
		}

		yield return menuShowDelay2nd;

		if (pMenuID == 0)
		{
            teamSelectionMenu.SetActive(true);
        }
		else if(pMenuID == 1)
		{
			fightTypeSelectionMenu.SetActive(true);

            mAnimator.SetBool("isFightTypeSelA", false);
            mAnimator.SetBool("isFightTypeSelB", false);
        }
		else if(pMenuID == 2)
		{
			playerSelectionMenu.SetActive(true);
            arenaSelectionMenu.SetActive(false);

            mAnimator.SetBool("isPlayerSelectionA", false);
            mAnimator.SetBool("isPlayerSelectionB", false);
        }

        isMenuInTransaction = false;
	}


    #endregion

    #region Public Methods
    #region On Click UI Button Events

    /// <summary>
    /// A new run always starts with team 0's model shown.
    /// </summary>
    public void PlayGame()
	{
        SoundManager.Instance.PlaySound(0);
        ResetAnimationStates();

        GameContants.currentTeam = 0;
        teamA[GameContants.currentTeam].SetActive(true);

        teamSelectionMenu.SetActive(true);
        mainMenu.SetActive(false);
    }

    /// <summary>
    /// pTeamID 0 plays the A animation; any other value plays the B animation.
    /// </summary>
    public void SelectTeam(int pTeamID)
    {
        SoundManager.Instance.PlaySound(0);
        isMenuInTransaction = true;

        GameContants.currentTeam = pTeamID;
        teamSelectionMenu.SetActive(false);

        if (GameContants.currentTeam == 0)
        {
            mAnimator.SetBool("isFightTypeSelA", true);
        }
        else
        {
            mAnimator.SetBool("isFightTypeSelB", true);
        }

        mAnimator.SetBool("isBackToTeamSel", false);

        StartCoroutine(showMenuWithDelay(1));
    }

	/// <summary>
	/// IDs 0, 1 and 2 map to the three fight types; any other ID leaves the previous type in place.
	/// Earlier picks are cleared to -1 and every player button is re-enabled.
	/// </summary>
	public void SelectFightingType(int pFightingTypeID)
	{
        SoundManager.Instance.PlaySound(0);
        isMenuInTransaction = true;

        if (pFightingTypeID == 0)
		{
			GameContants.currentFightType = GameContants.FightType.ONE_TO_ONE;

		}
		else if(pFightingTypeID == 1)
		{
			GameContants.currentFightType = GameContants.FightType.ONE_TO_MANY;
		}
		else if(pFightingTypeID == 2)
		{
			GameContants.currentFightType = GameContants.FightType.MANAY_TO_MANY;
		}

		fightTypeSelectionMenu.SetActive(false);

		for (int i = 0; i < GameContants.selectedPlayerIDs.Length; i++) {
			GameContants.selectedPlayerIDs [i] = -1;
		}

		for(int i = 0 ; i < playerSelectionBtn.Length ; i++)
		{
			playerSelectionBtn[i].interactable = true;
		}

		currentPlayerIndex = 0;

        if (GameContants.currentTeam == 0)
        {
            mAnimator.SetBool("isPlayerSelectionA", true);
        }
        else
        {
            mAnimator.SetBool("isPlayerSelectionB", true);
        }

        mAnimator.SetBool("isBackToFightSel", false);

        StartCoroutine(showMenuWithDelay(2));
    }

	/// <summary>
	/// In ONE_TO_ONE and ONE_TO_MANY one pick opens the arena screen. In MANAY_TO_MANY three picks
	/// are needed. For example, picks 4, 1 and 7 fill slots 0 to 2 and the arena shows after the
	/// third. Each picked button is disabled so it can't be chosen twice.
	/// </summary>
	public void SelectPlayer(int pPlayerID)
	{
		if (GameContants.currentFightType == GameContants.FightType.ONE_TO_ONE) 
		{
			GameContants.selectedPlayerIDs [currentPlayerIndex] = pPlayerID;
			playerSelectionBtn [pPlayerID].interactable = false;
            
            ShowArean(GameContants.currentArena);
        } 
		else if(GameContants.currentFightType == GameContants.FightType.ONE_TO_MANY)
		{
			GameContants.selectedPlayerIDs [currentPlayerIndex] = pPlayerID;
            playerSelectionBtn[pPlayerID].interactable = false;

            ShowArean(GameContants.currentArena);
		}
		else if(GameContants.currentFightType == GameContants.FightType.MANAY_TO_MANY)
		{
			GameContants.selectedPlayerIDs [currentPlayerIndex] = pPlayerID;
			playerSelectionBtn [pPlayerID].interactable = false;

			if (currentPlayerIndex == 2) {
				ShowArean(GameContants.currentArena);
			}
		}
		currentPlayerIndex++;
    }

	/// <summary>
	/// Only arenaID's child in both arena groups is shown. A locked arena shows the lock image and
	/// price and disables the start button.
	/// </summary>
	void ShowArean(int arenaID)
	{
        teamA [2].SetActive (false);
		teamB [2].SetActive (false);

        playerSelectionMenu.SetActive (false);
		arenaSelectionMenu.SetActive (true);
		arenas.gameObject.SetActive (true);

        for (int i = 0; i < GameContants.Total_Arenas; i++)
        {
            if (arenaID == i)
            {
                arenas.GetChild(0).GetChild(i).gameObject.SetActive(true);
                arenas.GetChild(1).GetChild(i).gameObject.SetActive(true);

				if (GameContants.UnlockedArenasStatus [i]) 
				{
					lockArenaImg.SetActive (false);
					gameStartBtn.GetComponent<Button> ().interactable = true;
				} 
				else 
				{
					coinRequiredForArenaTxt.text = GameContants.arenaPrices[i];

					lockArenaImg.SetActive (true);
					gameStartBtn.GetComponent<Button> ().interactable = false;
				}
            }
            else
            {
                arenas.GetChild(0).GetChild(i).gameObject.SetActive(false);
                arenas.GetChild(1).GetChild(i).gameObject.SetActive(false);
            }
        }
	}

	/// <summary>
	/// Commas are removed before parsing, so "1,500" becomes 1500. If the player can afford it,
	/// coins and the unlock flag are saved and the lock image is released to physics. Otherwise the
	/// instruction panel is replayed.
	/// </summary>
	public void UnlockArena()
	{
        SoundManager.Instance.PlaySound(0);

        int arenaPrice = int.Parse(GameContants.arenaPrices [GameContants.currentArena].Replace (",", ""));

		if (arenaPrice <= GameContants.coinsInHand) {
            SoundManager.Instance.PlaySound(6);

            GameContants.coinsInHand -= arenaPrice;
			PlayerPrefs.SetInt (""+GameContants.PlayPrefNames.COINS_IN_HAND, GameContants.coinsInHand);
			PlayerPrefs.SetInt (""+GameContants.PlayPrefNames.UNLOCK_ARENA+GameContants.currentArena, 1);
			PlayerPrefs.Save ();
			GameContants.UnlockedArenasStatus [GameContants.currentArena] = true;

			lockArenaImg.GetComponent<Rigidbody2D> ().simulated = true;
			StartCoroutine (HideArenaLockImage ());

			gameStartBtn.GetComponent<Button> ().interactable = true;
		} 
		else
		{
			// Turning the object and its Animator off and on again makes the instruction animation
			// play from its start on each failed attempt.
			instructionMenu.SetActive (false);
			instructionMenu.GetComponent<Animator>().enabled = false;
			instructionMenu.GetComponent<Animator>().enabled = true;
			instructionMenu.SetActive (true);
		}

		cointInHandTxt.text = "" + GameContants.coinsInHand;
	}

	/// <summary>
	/// After the lock image falls for 1.5 s, it is hidden, its physics is stopped and its position,
	/// rotation and offsets are reset so it is back in place for the next locked arena.
	/// </summary>
	IEnumerator HideArenaLockImage()
	{
		yield return new WaitForSeconds (1.5f);

		lockArenaImg.SetActive (false);
		lockArenaImg.GetComponent<Rigidbody2D> ().simulated = false;


		lockArenaImg.GetComponent<RectTransform>().SetPositionAndRotation (new Vector3 (0, 0, 0), Quaternion.Euler (new Vector3 (0, 0, 0)));
		lockArenaImg.GetComponent<RectTransform> ().offsetMax = new Vector2 (0,0);
		lockArenaImg.GetComponent<RectTransform> ().offsetMin = new Vector2 (0,0);
    }

    /// <summary>
    /// id is added to the arena index. A result below 0 is set to 4 and the modulo wraps the top
    /// end. For example, with 5 arenas, 4 plus 1 gives 0 and 0 minus 1 gives 4.
    /// </summary>
    public void showNextPreviousArena(int id)
    {
        SoundManager.Instance.PlaySound(0);

        GameContants.currentArena += id;

        if (GameContants.currentArena < 0)
        {
            GameContants.currentArena = 4;
        }

        GameContants.currentArena %= GameContants.Total_Arenas;

        ShowArean(GameContants.currentArena);

        RenderSettings.skybox = skyBoxes[GameContants.currentArena];
    }

    /// <summary>
    /// The target scene is stored before the Loading scene is loaded by build index.
    /// </summary>
    public void GameStart()
	{
		GameContants.currentScene = GameContants.SceneNames.GamePlay;
		SceneManager.LoadScene ((int)GameContants.SceneNames.Loading);
	}

	public void MoreGames()
	{
        SoundManager.Instance.PlaySound(0);
        Application.OpenURL(GameContants.MoreGames);
	}

	public void RateUs()
	{
        SoundManager.Instance.PlaySound(0);

        Application.OpenURL(GameContants.RateUS);

		PlayerPrefs.SetInt ("RateUs",	1);
		PlayerPrefs.Save ();

		rateUsBtn.SetActive (false);
	}

	public void PrivacyPolice()
	{
        SoundManager.Instance.PlaySound(0);
        Application.OpenURL(GameContants.PrivacyPolicy);
	}

	/// <summary>
	/// This quits only when the main menu is active, because it uses the same back logic.
	/// </summary>
	public void ExistGame()
    {
        SoundManager.Instance.PlaySound(0);
        BackKeyPressed();
    }
    #endregion

    /// <summary>
    /// Goes back one step, chosen by which panel is active. From the main menu it quits. From team
    /// selection it returns to the main menu. From fight type it returns to team selection. From
    /// player or arena selection it returns to fight type.
    /// </summary>
    public void BackKeyPressed()
    {
        SoundManager.Instance.PlaySound(0);

        if (mainMenu.activeSelf)
        {
            Application.Quit();
        }
        else if (teamSelectionMenu.activeSelf)
        {
            mainMenu.SetActive(true);
            teamSelectionMenu.SetActive(false);

            if (GameContants.isPrefInitialized)
            {
                AdsManager.Instance.showChartBoostInterstitial();
            }
        }
        else if (fightTypeSelectionMenu.activeSelf)
        {
            fightTypeSelectionMenu.SetActive(false);
            mAnimator.SetBool("isBackToTeamSel", true);

            StartCoroutine(showMenuWithDelay(0));
        }
        else if (playerSelectionMenu.activeSelf || arenaSelectionMenu.activeSelf)
		{
            playerSelectionMenu.SetActive(false);
			arenaSelectionMenu.SetActive(false);
            // Leaving arena selection resets the arena to 0 and restores its skybox.
            GameContants.currentArena = 0;
            RenderSettings.skybox = skyBoxes[GameContants.currentArena];
            mAnimator.SetBool("isBackToFightSel", true);

            StartCoroutine(showMenuWithDelay(1));
        }
	}

    /// <summary>
    /// Clears all six transition bools so no animation from an earlier visit plays again.
    /// </summary>
    public void ResetAnimationStates()
    {
        mAnimator.SetBool("isFightTypeSelA", false);
        mAnimator.SetBool("isBackToTeamSel", false);
        mAnimator.SetBool("isFightTypeSelB", false);
        mAnimator.SetBool("isPlayerSelectionA", false);
        mAnimator.SetBool("isPlayerSelectionB", false);
        mAnimator.SetBool("isBackToFightSel", false);
    }
	#endregion
}
