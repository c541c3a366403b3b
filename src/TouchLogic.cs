/*
 * Runs an arm-wrestling bout where long swipes in the lower half of the screen score for red and
 * in the upper half score for blue. Update pairs each touch's start and end within one half, and
 * the slide methods add points scaled by CharacterPower or OpponentPower. In one-player mode
 * FixedUpdate pushes for blue on a timer. Each frame the signed score gap drives the animator and
 * sliders, and a big enough lead ends the bout with results, rewards and the ad counter. Nothing
 * scores until a countdown coroutine sets the static startFight.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TouchLogic : MonoBehaviour
{

    public Text redCountUI, blueCountUI, redFinishedTextUI, blueFinishedTextUI, countOnePlayerTextUI,
        countSecPlayerTextUI;

    public GameObject finishedUI, countPanelUI, slidePlayerHelperRedUI, slidePlayerHelperBlueUI, armWrestler, playPanelUI,
        camera;

    public Slider sliderLeft, sliderRight, staminaSlider;

    /// <summary>
    /// Last touch start and end in each half: 01 is the lower (red) half, 02 the upper (blue) half;
    /// a newer touch in the same half overwrites them.
    /// </summary>
    private Vector2 _touchBegin01, _touchBegin02, _touchEnded01, _touchEnded02;
    private int _screenHeight, _screenWidth;
    /// <summary>
    /// _diffPointsRange is the lead that ends the bout: red 7.2 against blue 1.0 gives a gap of
    /// 6.2, which reaches 6, so red wins.
    /// </summary>
    private float _bluePoints, _redPoints, _diffPoints, _diffPointsRange = 6;
    private bool _isAndroid, _isOnePlayer;
    [HideInInspector] public bool isFinished;
    public AudioClip audio321go;
    private Animator _armWrestlerAnimator, _playPanelAnimatorUI, _cameraAnimator;
    private float _currentTime, _strengthPower;
    
    private float[] _strengthArray = new float[]
        {0.5f, 0.4f, 0.34f, 0.32f, 0.3f, 0.29f, 0.28f, 0.27f, 0.25f, 0.24f, 0.23f, 0.22f, 0.21f, 0.2f, 0.19f, 0.18f, 0.175f, 0.17f, 0.165f, 0.16f, 0.155f, 0.15f, 0.145f, 0.14f, 0.135f, 0.13f, 0.125f, 0.12f, 0.115f, 0.11f, 0.105f, 0.1f, 0.1f, 0.09f, 0.08f, 0.07f, 0.06f, 0.05f, 0.04f, 0.03f, 0.02f, 0.01f};

    public GameConst GameConst;
    public GameObject WinPanelUI;
    public Text WinCharacterCoinsOutfit;
    public Text WinCharacterCoinsTraining;
    /// <summary>
    /// Scales the player's strength terms in CharacterPower; it is set back to 1 by the one-player
    /// countdown.
    /// </summary>
    private float playerStamina = 1;
    private float baseStrenghtValue = 0.4f;
    /// <summary>
    /// Static, so all instances share it; Start clears it, the countdowns set it, and no swipe or
    /// simulated push counts while it is false.
    /// </summary>
    public static bool startFight;

    void Awake()
    {
        QualitySettings.shadowDistance = 3;
    }

    void Start()
    {
        // Screen size is read only here, so the half split and swipe length keep the size from
        // scene start.
        _screenHeight = Screen.height;
        _screenWidth = Screen.width;
        _bluePoints = 0f;
        _redPoints = 0f;
        _currentTime = 0f;
        isFinished = false;
        startFight = false;
        _armWrestlerAnimator = armWrestler.GetComponent<Animator>();
        _playPanelAnimatorUI = playPanelUI.GetComponent<Animator>();
        _cameraAnimator = camera.GetComponent<Animator>();


        if (Application.platform == RuntimePlatform.Android)
        {
            _isAndroid = true;
            print("android");
        }
        else
        {
            _isAndroid = false;
            print("nie android");
        }

        // Any other scene runs as two players, where both powers are 1.
        if (SceneManager.GetActiveScene().name == "1Player" ||
            SceneManager.GetActiveScene().name == "1PlayerNEW")
        {
            _isOnePlayer = true;
            staminaSlider.value = 1;
        }
        else
        {
            _isOnePlayer = false;
        }
    }

    void FixedUpdate()
    {
        if (_isOnePlayer && startFight && !isFinished)
        {
            if (staminaSlider.value > 0)
            {
                _currentTime += Time.deltaTime;
                // Slider drain per second: endurance 0 gives 0.05 (empty in 20 s), 0.8 gives 0.01,
                // and 1 or more is clamped to 0.00005.
                var opponentRest = Mathf.Clamp(1f - GameConst.setOpponentUI.GetOpponentsEndurence, 0.001f, 1) * 0.05f;
                staminaSlider.value -= Time.deltaTime * opponentRest;
                // The push delay grows as the slider empties: 0.4 s when full, 0.7 s at half, 1.0
                // s near empty; at 0 the pushes stop.
                var currentDelay = baseStrenghtValue +
                                   (1 - staminaSlider.value) * (baseStrenghtValue * 1.5f);
                if (_currentTime >= currentDelay
                )
                {
                    // This fakes a rightward swipe across the whole screen width.
                    slideDirectionBlue(0, _screenWidth);
                    _currentTime = 0f;
                }
            }

            // This runs every physics step of a running bout, even after the slider is empty. It
            // lowers CharacterPower over time, down to 0 at the least, and is reset to 1 only when
            // the one-player countdown ends.
            playerStamina = Mathf.Max(0f, playerStamina - GameManager.PlayerEnduranceValue * 0.001f);
        }
    }

    void Update()
    {
        if (Input.touches.Length > 0)
        {
            // A touch exactly on the middle line belongs to neither half and is ignored.
            for (int i = 0; Input.touchCount > i; i++)
            {
                if (Input.GetTouch(i).phase == TouchPhase.Began)
                {
                    if (_screenHeight / 2f > Input.GetTouch(i).position.y)
                    {
                        _touchBegin01 = Input.GetTouch(i).position;
                    }

                    if (_screenHeight / 2f < Input.GetTouch(i).position.y)
                    {
                        _touchBegin02 = Input.GetTouch(i).position;
                    }
                }

                if (Input.GetTouch(i).phase == TouchPhase.Ended)
                {
                    if (_screenHeight / 2f > Input.GetTouch(i).position.y)
                    {
                        // An end is paired with the last start stored for the half it ends in, so
                        // a finger crossing the middle line is matched with that half's stored
                        // start.
                        _touchEnded01 = Input.GetTouch(i).position;

                        if (!isFinished && startFight)
                        {
                            slideDirectionRed(_touchBegin01.x, _touchEnded01.x);
                        }
                    }

                    if (_screenHeight / 2f < Input.GetTouch(i).position.y)
                    {
                        _touchEnded02 = Input.GetTouch(i).position;

                        if (!isFinished && startFight)
                        {
                            slideDirectionBlue(_touchBegin02.x, _touchEnded02.x);
                        }
                    }
                }
            }
        }

        // Off Android a mouse click counts as one full push, with no swipe needed. A touch that
        // the engine also reports as a mouse click is read as a touch alone.
        if (!_isAndroid && Input.touchCount == 0 && Input.GetMouseButtonDown(0))
        {
            if (!isFinished && startFight)
            {
                if (_screenHeight / 2f > Input.mousePosition.y)
                {
                    slideDirectionRed(_screenWidth, 0);
                }

                if (_screenHeight / 2f < Input.mousePosition.y)
                {
                    slideDirectionBlue(0, _screenWidth);
                }
            }
        }

        // Runs every frame, before and after the fight, so the sliders keep easing and a finished
        // bout keeps retrying its result screen.
        checkIfFinished();
    }

    public float OpponentPower
    {
        get
        {
            if (!_isOnePlayer)
                return 1;
            return 5f * GameConst.setOpponentUI.GetOpponentsStrength;
        }
    }

    public float CharacterPower
    {
        get
        {
            if (!_isOnePlayer)
                return 1;
            // Example: strength 0.4, technique 0.5 against 0.3 gives techDiff 0.2, so 0.06 + (1.0
            // + 0.08) * stamina, which is 1.14 at full stamina.
            var techDiff = GameManager.PlayerTechniqueValue - GameConst.setOpponentUI.GetOpponentsTechnique;

            return 0.06f + (2.5f * GameManager.PlayerStrenghtValue +
                            GameManager.PlayerStrenghtValue * techDiff) * playerStamina;
        }
    }

    private void slideDirectionRed(float touchBegin, float touchEnded)
    {
        // Positive when the finger moved left; it must exceed width / 3.5, about 308.6 px on a
        // 1080 px screen, so x 900 to 500 (400) scores and 900 to 650 (250) does not.
        var _touchDirection = touchBegin - touchEnded;

        if (_screenWidth / 3.5f < _touchDirection)
        {
            _redPoints += 1 * CharacterPower;

            redCountUI.text = _redPoints.ToString("0.0");
        }
    }

    private void slideDirectionBlue(float touchBegin, float touchEnded)
    {
        // Blue needs a rightward swipe, so the sign is flipped: x 200 to 600 gives -400, negated
        // to 400.
        var _touchDirection = touchBegin - touchEnded;

        if (_screenWidth / 3.5f < -_touchDirection)
        {
            _bluePoints += 1 * OpponentPower;

            blueCountUI.text = _bluePoints.ToString("0.0");
        }
    }

    private void checkIfFinished()
    {
        _diffPoints = Mathf.Abs(_bluePoints - _redPoints);
        float _pointsWithSign = _redPoints - _bluePoints;

        // The animator gets the gap truncated toward zero: 6.2 becomes 6, -2.7 becomes -2.
        _armWrestlerAnimator.SetInteger("diffPoints", (int) _pointsWithSign);
        setSlider(_pointsWithSign);

        if (_diffPoints >= _diffPointsRange)
        {
            if (_bluePoints < _redPoints)
            {
                setFinished(0);
            }
            else
            {
                setFinished(1);
            }
        }
    }

    private void setFinished(int winner)
    {
        // Scoring stops at once, but the result screen waits for the Done animation; once
        // finishedUI is active this block is skipped.
        isFinished = true;

        if (_armWrestlerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Done") && finishedUI.activeSelf == false)
        {
            if (WinPanelUI != null)
            {
                WinPanelUI.gameObject.SetActive(false);
            }

            slidePlayerHelperRedUI.SetActive(false);

            if (!_isOnePlayer)
            {
                slidePlayerHelperBlueUI.SetActive(false);
            }

            finishedUI.SetActive(true);

            if (winner == 0)
            {
                redFinishedTextUI.text = "WINNER";
                blueFinishedTextUI.text = "LOSER";

                if (_isOnePlayer)
                {
                    WinPanelUI.gameObject.SetActive(true);
                    WinCharacterCoinsOutfit.text = GameConst.setOpponentUI.GetDefeatCoinsOutfit + string.Empty;
                    WinCharacterCoinsTraining.text = GameConst.setOpponentUI.GetDefeatCoinsTraining + string.Empty;
                    GameManager.SetPlayerCoinsOutfit(GameConst.setOpponentUI.GetDefeatCoinsOutfit);
                    GameManager.SetPlayerCoinsTrain(GameConst.setOpponentUI.GetDefeatCoinsTraining);
                    // Only beating the highest unlocked strength unlocks and saves the next one.
                    if (GameConst.currentStrength == GameConst.unblockStrength)
                    {
                        GameConst.unblockStrength++;
                        PlayerPrefs.SetInt("UnblockStrength", GameConst.unblockStrength);
                        PlayerPrefs.Save();
                    }
                }
            }
            else
            {
                redFinishedTextUI.text = "LOSER";
                blueFinishedTextUI.text = "WINNER";
            }

            // Every fourth shown result sets showAds and restarts the count.
            AdsScript.showAdsCount++;

            if (AdsScript.showAdsCount == 4)
            {
                AdsScript.showAds = true;
                AdsScript.showAdsCount = 0;
            }
            else
            {
                AdsScript.showAds = false;
            }
        }
    }

    public void replayLevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void setSlider(float value)
    {
        // Each call moves both sliders 10% toward the gap: from 0 toward 5 they read 0.5, 0.95,
        // 1.355.
        sliderLeft.value = Mathf.Lerp(sliderLeft.value, value, 0.1F);
        sliderRight.value = Mathf.Lerp(sliderRight.value, value, 0.1F);
    }

    public void startScene(bool isTutorial)
    {
        // A tutorial start plays only the camera animation, so startFight stays false.
        if (!isTutorial)
        {
            _playPanelAnimatorUI.SetBool("start", true);

            if (_isOnePlayer)
            {
                StartCoroutine(countOnePlayer());
            }
            else
            {
                StartCoroutine(countTwoPlayer());
            }
        }

        _cameraAnimator.SetBool("start", true);
    }

    private IEnumerator countOnePlayer()
    {
        countPanelUI.SetActive(true);
        

        if (MusicScript.musicVolume != 0f && MusicScript.Instance != null) 
            MusicScript.Instance.playSingle(audio321go);

        var counterImage = countOnePlayerTextUI.transform.parent.GetComponent<Image>();
        // Each digit lasts about one real second: every 0.03 s of unscaled time the fill drops by
        // 0.03, from 1 to about 0.01.
        for (var i = 3; i > 0; i--)
        {
            float time = 0;
            float waitTime = 0.03f;

            countOnePlayerTextUI.text = i + string.Empty;
            do
            {
                yield return new WaitForSecondsRealtime(waitTime);

                counterImage.fillAmount = 1 - time;

                time += waitTime;
            } while (time < 1);
        }

        playerStamina = 1;
        Handheld.Vibrate();
        countPanelUI.SetActive(false);
        slidePlayerHelperRedUI.SetActive(true);
        startFight = true;
    }

    private IEnumerator countTwoPlayer()
    {
        countPanelUI.SetActive(true);

        if (MusicScript.musicVolume != 0f && MusicScript.Instance != null)
            MusicScript.Instance.playSingle(audio321go);

        countOnePlayerTextUI.text = "3";
        countSecPlayerTextUI.text = "3";
        // These waits use scaled time, unlike the one-player countdown.
        yield return new WaitForSeconds(1);
        
        countOnePlayerTextUI.text = "2";
        countSecPlayerTextUI.text = "2";
        yield return new WaitForSeconds(1);
        
        countOnePlayerTextUI.text = "1";
        countSecPlayerTextUI.text = "1";
        yield return new WaitForSeconds(1);
        
        Handheld.Vibrate();
        countPanelUI.SetActive(false);
        slidePlayerHelperRedUI.SetActive(true);
        slidePlayerHelperBlueUI.SetActive(true);
        startFight = true;
    }
}
