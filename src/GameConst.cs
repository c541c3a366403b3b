/*
 * Acts as a per-scene controller for menus, HUD and the fight start, and branches on the active
 * scene's name. In the one-player scenes, Awake reads the unlocked strength and tutorial flag from
 * PlayerPrefs, derives the opponent character at seven strength levels per character, and fills
 * the strength buttons. In "2Player" it reads a separate tutorial flag, and Start begins the fight
 * at once. In "Start" it sets the music icon and the rated flag. Static fields carry strength,
 * mode and coin counts to other scripts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameConst : MonoBehaviour
{
	[Header("HUD")]
	public Image[] strengthButton;
    public Image musicButton;
    public Sprite strActiveSprite;
	public Sprite strUnactiveSprite;
    public Sprite strUnaviableSprite;
    public Sprite musicOffSprite;
	public Sprite musicOnSprite;
    public GameObject playerLevelPanelUI;
    public GameObject tutorialPanelUI;
    public GameObject isRatedPanelUI;
    public GameObject playePanelUI;
    public GameObject topBarPanelUI;
    public GameObject AdsContainerUI;

	public TouchLogic touchLogic;
	public SetOpponentUI setOpponentUI;

    public bool isTutorialDone;

    [Header("Topbar")]
    public GameObject BackButton;
    public Text StrengthCoins;
    public Text SkinCoins;


    int _unblockStrength;
    int _unblockCharacter;
    bool _isOnePlayer;
    bool _isRated;

    /// <summary>
    /// These are static, so other scripts can read them and they outlive this object;
    /// setOpponentStrength writes both strength values.
    /// </summary>
    public static int currentStrength;
    public static int unblockStrength;
    public static bool isOnePlayer;

    string rate_GooglePlay = "https://play.google.com/store/apps/details?id=com.example.armwrestling.vs.twoplayers";
    string rate_Amazon = "https://www.amazon.com/gp/mas/dl/android?p=com.example.armwrestling.vs.twoplayers";
    string more_GooglePlay = "https://play.google.com/store/apps/developer?id=ExampleDev";
    string more_Amazon = "https://www.amazon.com/gp/mas/dl/android?p=com.example.armwrestling.vs.twoplayers&showAll=1";

    /// <summary>
    /// Coin counts change only through SetStrengthCoins and SetSkinCoins; SetCoinTopbar copies them
    /// into the topbar texts.
    /// </summary>
    public static int iStrengthCoins
    {
        get;
        private set;
    }
    public static int iSkinCoins
    {
        get;
        private set;
    }
    public static void SetStrengthCoins(int coins)
    {
        iStrengthCoins = coins;
    }
    public static void SetSkinCoins(int coins)
    {
        iSkinCoins = coins;
    }

    void Awake()
	{
        
        // vSync is turned off so that the target of 60 frames per second takes effect.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;

        if (SceneManager.GetActiveScene().name == "1Player" || SceneManager.GetActiveScene().name == "1PlayerNEW")
		{
			// When nothing is saved, the unlocked strength starts at 1.
			if (PlayerPrefs.HasKey ("UnblockStrength")) 
				_unblockStrength = PlayerPrefs.GetInt ("UnblockStrength");
			else
				_unblockStrength = 1;

            if (PlayerPrefs.HasKey("TutorialDone"))
                isTutorialDone = PlayerPrefs.GetInt("TutorialDone") == 1 ? true : false;
            else
                isTutorialDone = false;

            _isOnePlayer = true;
            isOnePlayer = true;

            // Unlocked strength 1–7 gives character 0 and 8–14 gives character 1; for example, 10
            // gives (10-1)/7 = 1, and the starting local strength is 10 - 7 = 3.
            _unblockCharacter = (_unblockStrength - 1) / 7;
			setOpponentUI.characterNumber = _unblockCharacter;
			setOpponentStrength (_unblockStrength - setOpponentUI.characterNumber * 7);

		}
		else if (SceneManager.GetActiveScene().name == "2Player")
		{
            AdsScript.Instance.HideBanner();
            _isOnePlayer = false;
            isOnePlayer = false;

            if (PlayerPrefs.HasKey("TutorialDone2"))
                isTutorialDone = PlayerPrefs.GetInt("TutorialDone2") == 1 ? true : false;
            else
                isTutorialDone = false;
        }
        else if (SceneManager.GetActiveScene().name == "Start")
        {
            if (MusicScript.musicVolume == 0)
                musicButton.sprite = musicOffSprite;
            else
                musicButton.sprite = musicOnSprite;

            if (PlayerPrefs.HasKey("IsRated"))
                _isRated = PlayerPrefs.GetInt("IsRated") == 1 ? true : false;
            else
                _isRated = false;
        }


        // This runs for every scene, after the scene-specific branch.
        GameManager.GetAllPlayerPrefs();
    }

    void Start ()
    {
        if(SceneManager.GetActiveScene().name == "2Player")
        {
            AdsScript.Instance.HideBanner();
            // With true, the tutorial panel appears only if the two-player tutorial has not been
            // done.
            startFight(true);
        }

		if( SceneManager.GetActiveScene().name == "1Player" || SceneManager.GetActiveScene().name == "1PlayerNEW")
		{
            AdsScript.Instance.ShowBanner(); /// Показываем
        }
        else if(SceneManager.GetActiveScene().name == "Start")
        {
            AdsScript.Instance.ShowBanner();
        }
	}

    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            backButton();
        }
    }

    public void backButton()
    {
        if (SceneManager.GetActiveScene().name == "Start")
        {
            // The app quits only after it has been rated; otherwise the rating panel is shown
            // instead.
            if (_isRated)
                Application.Quit();
            else
                isRatedPanelUI.SetActive(true);
        }
        else
        {
            // Every other scene returns to build index 1.
            SceneManager.LoadScene(1);
        }


    }

    public void OpenShop()
    {
        SceneManager.LoadScene("PlayerShop");
    }

    public void openScene(int sceneNumber)
	{
		SceneManager.LoadScene (sceneNumber);
	}

	/// <summary>
	/// strength is the 1-based level within the current character; when it is above that
	/// character's unlocked maximum, the call changes nothing.
	/// </summary>
	public void setOpponentStrength(int strength)
	{

        // maxStr counts the unlocked levels of the current character and can exceed 7 when a later
        // character is unlocked; for example, unblock 10 with character 0 gives 10.
        float maxStr = _unblockStrength - setOpponentUI.characterNumber * 7;
        Debug.Log(strength + " | " + maxStr + " | " + setOpponentUI.characterNumber);
        if (strength <= maxStr)
          {
            for (int i = 0; i < strengthButton.Length; i++)
            {
                bool show = false;
                // Levels up to strength are shown bright, unlocked levels above it are dim, and
                // levels beyond maxStr get the unavailable sprite and show their first child.
                if (i < strength)
                {
                    strengthButton[i].sprite = strActiveSprite;
                    strengthButton[i].color = new Color32(255, 255, 255, 255);
                }
                else
                {
                    if (i < maxStr)
                    {
                        strengthButton[i].sprite = strUnactiveSprite;
                    }
                    else
                    {
                        strengthButton[i].sprite = strUnaviableSprite;
                        show = true;
                    }
                    strengthButton[i].color = new Color32(73, 80, 96, 255);
                }
                strengthButton[i].transform.GetChild(0).transform.gameObject.SetActive(show);
            }

            // The global strength is the local level plus character*7, capped at the character's
            // last level: character 1 with strength 3 gives 10, and strength 7 or more gives 14.
            if (strength >= 7)
            {
                currentStrength = (setOpponentUI.characterNumber + 1) * 7;
            }
            else
            {
                currentStrength = strength + setOpponentUI.characterNumber * 7;
            }
            Debug.Log(currentStrength);
            unblockStrength = _unblockStrength;
            // UpdateStats receives a zero-based index.
            setOpponentUI.UpdateStats(strength - 1);
        }
    }

    /// <summary>
    /// false means the fight starts immediately without the tutorial; true shows the play panel and
    /// adds the tutorial only when it has not been done.
    /// </summary>
    public void startFight(bool tutorialValue)
	{
        AdsScript.Instance.HideBanner();
        if (!tutorialValue)
        {
            Handheld.Vibrate();
            tutorialPanelUI.SetActive(false);
            touchLogic.startScene(tutorialValue);
        }
        else
        {
            if (!isTutorialDone)
            {
                playePanelUI.SetActive(true);
                tutorialPanelUI.SetActive(true);

                // The flag is saved as soon as the tutorial appears, so each mode shows it only
                // once.
                if (_isOnePlayer)
                {
                    PlayerPrefs.SetInt("TutorialDone", 1);
                    PlayerPrefs.Save();
                }
                else
                {
                    PlayerPrefs.SetInt("TutorialDone2", 1);
                    PlayerPrefs.Save();
                }
            }
            else
            {
                Handheld.Vibrate();
                playePanelUI.SetActive(true);
                tutorialPanelUI.SetActive(false);
            }
            // touchLogic is told whether the tutorial is now on screen.
            touchLogic.startScene(!isTutorialDone);
            
        }

        // In one-player mode, the level, topbar and ads panels are hidden for the fight.
        if (_isOnePlayer)
        {
            playerLevelPanelUI.SetActive(false);
            topBarPanelUI.SetActive(false);
            AdsContainerUI.SetActive(false);
        }


	}

    public void rateApp()
    {
        // Rated is stored before the store page opens, so a later Escape on "Start" quits
        // directly.
        _isRated = true;
        PlayerPrefs.SetInt("IsRated", 1);
        PlayerPrefs.Save();
        Application.OpenURL(rate_GooglePlay);
    }

    public void closeApp()
    {
        Application.Quit();
    }

    public void moreApp()
    {
        Application.OpenURL(more_GooglePlay);
    }

    public void facebookApp()
    {
        Application.OpenURL("https://www.facebook.com/exampledev");
    }

    public void musicApp()
    {
        // Any non-zero volume mutes the music; zero restores musicMaxVolume, and the icon is
        // updated to match.
        if (MusicScript.musicVolume != 0)
        {
            MusicScript.musicVolume = 0;
            musicButton.sprite = musicOffSprite;
        }
        else
        {
            MusicScript.musicVolume = MusicScript.musicMaxVolume;
            musicButton.sprite = musicOnSprite;
        }
    }

    public int GetUnblockCharacterNumber()
    {
        return _unblockCharacter;
    }

    public void SetCoinTopbar()
    {
        StrengthCoins.text = iStrengthCoins.ToString();
        SkinCoins.text = iSkinCoins.ToString();
    }
}
