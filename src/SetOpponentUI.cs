/*
 * Runs an opponent picker. characterNumber steps through Opponents from 0 to MAX_CHARACTER_NUMBER,
 * and each step redraws the current, previous and next portraits, sets opponent strength on
 * gameConst and plays the change animation. Opponents at or below gameConst's unlocked number are
 * drawn normally and the rest as black silhouettes; the start button shows only for an unlocked
 * current opponent. UpdateStats stores a level clamped to the skill range, and the stat sliders
 * and reward texts read Opponents[characterNumber] at that level.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetOpponentUI : MonoBehaviour
{
    public Animator playerLevelPanelAnimator;
    public GameObject backCharacter;
    public GameObject nextCharacter;
    public GameObject startButtonUI;
    public GameConst gameConst;
    public Text CharacterName;
    public Sprite[] bodySprites;
    public Sprite[] headSprites;
    public Image headImage;
    public Image headImageBack;
    public Image headImageNext;
    public Image headImageStamina;
    public Image bodyImage;
    public Image bodyImageBack;
    public Image bodyImageNext;
    public Image bodyImageStamina;


    public Slider StrengthSlider;
    public Slider EndurenceSlider;
    public Slider TechniqueSlider;

    //Stats
    public Character[] Opponents;

    public Text CharacterCoinsOutfit;
    public Text CharacterCoinsTraining;
    public GameObject WinPanelUI;
    public Text WinCharacterCoinsOutfit;
    public Text WinCharacterCoinsTraining;

    /// <summary>
    /// Level used by the stat and reward getters. UpdateStats sets it, clamped from MIN_SKILL to
    /// MAX_SKILL.
    /// </summary>
    public int characterLevel;
    public int characterNumber;
    /// <summary>
    /// Highest opponent index. Opponents needs at least MAX_CHARACTER_NUMBER + 1 entries, since
    /// indices up to 7 are read.
    /// </summary>
    public const int MAX_CHARACTER_NUMBER = 7;

    private const int MAX_SKILL = 6;
    private const int MIN_SKILL = 0;


    /// <summary>
    /// Moves to the next opponent unless already at the last. Strength drops by 7 per step: with
    /// unblockStrength 50, opponent 3 gets 50 - 21 = 29.
    /// </summary>
    public void nextCharacterLevel()
    {
        if (characterNumber < MAX_CHARACTER_NUMBER)
        {
            characterNumber++;
            SetCharacter();

                gameConst.setOpponentStrength(GameConst.unblockStrength - characterNumber * 7);

            playAnimation();
        }
    }

    /// <summary>
    /// Mirror of nextCharacterLevel: it stops at 0 and applies the same strength formula.
    /// </summary>
    public void backCharacterLevel()
    {
        if (characterNumber > 0)
        {
            characterNumber--;
            SetCharacter();
            Debug.Log(GameConst.unblockStrength);
            gameConst.setOpponentStrength(GameConst.unblockStrength - characterNumber * 7);
            playAnimation();
        }
    }

    public void playAnimation()
    {
        playerLevelPanelAnimator.Play("CharacterChange");
    }

    /// <summary>
    /// At either end, only the existing neighbour panel is shown and filled, so Opponents is never
    /// read at -1 or 8.
    /// </summary>
    void SetCharacter()
    {
        if (characterNumber == 0)
        {
            backCharacter.SetActive(false);
            nextCharacter.SetActive(true);

            bodyImageNext.sprite = Opponents[characterNumber + 1].Body;
            headImageNext.sprite = Opponents[characterNumber + 1].Head;

        }
        else if (characterNumber == MAX_CHARACTER_NUMBER)
        {
            backCharacter.SetActive(true);
            nextCharacter.SetActive(false);
            bodyImageBack.sprite = Opponents[characterNumber - 1].Body;
            headImageBack.sprite = Opponents[characterNumber - 1].Head;
        }
        else
        {
            backCharacter.SetActive(true);
            nextCharacter.SetActive(true);
            bodyImageNext.sprite = Opponents[characterNumber + 1].Body;
            headImageNext.sprite = Opponents[characterNumber + 1].Head;

            bodyImageBack.sprite = Opponents[characterNumber - 1].Body;
            headImageBack.sprite = Opponents[characterNumber - 1].Head;


        }
        // has means the current opponent is unlocked. next means the following one is, since
        // characterNumber < n is the same as characterNumber + 1 <= n. Example: with unlocked
        // number 2 and opponent 3, the current portrait is black, the start button is hidden, next
        // is locked and back is unlocked.
        bool has = characterNumber <= gameConst.GetUnblockCharacterNumber();
        bool next = characterNumber < gameConst.GetUnblockCharacterNumber();

        headImage.color = has ? Color.white : Color.black;
        bodyImage.color = has ? Color.white : Color.black;
        startButtonUI.SetActive(has);

        CharacterName.text = Opponents[characterNumber].Name;

        headImage.sprite = Opponents[characterNumber].Head;
        bodyImage.sprite = Opponents[characterNumber].Body;

        headImageStamina.sprite = Opponents[characterNumber].Head;
        bodyImageStamina.sprite = Opponents[characterNumber].Body;

        Debug.Log("char level " + characterNumber + " game const " +gameConst.GetUnblockCharacterNumber() );

        // The second child of each neighbour panel is a Text, shown as the lock marker when that
        // neighbour is locked.
        GameObject nextLock = nextCharacter.transform.GetChild(1).GetComponent<Text>().gameObject;
        bodyImageNext.color = next ? Color.white : Color.black;
        headImageNext.color = next ? Color.white : Color.black;
        nextLock.SetActive(!next);


        GameObject backLock = backCharacter.transform.GetChild(1).GetComponent<Text>().gameObject;
        // back means the previous opponent is unlocked.
        bool back = characterNumber - 1 <= gameConst.GetUnblockCharacterNumber();
        bodyImageBack.color = back ? Color.white : Color.black;
        headImageBack.color = back ? Color.white : Color.black;
        backLock.SetActive(!back);
    }

    private void Start()
    {
        SetCharacter();
    }

    /// <summary>
    /// The field must be set before the sliders read the getters, because the getters use
    /// this.characterLevel rather than the parameter. Example: UpdateStats(9) stores and shows
    /// level 6.
    /// </summary>
    public void UpdateStats(int characterLevel)
    {
        characterLevel = Mathf.Clamp(characterLevel, MIN_SKILL, MAX_SKILL);
        this.characterLevel = characterLevel;
        Debug.Log("update stats: " +characterLevel);

        StrengthSlider.value = GetOpponentsStrength;
        EndurenceSlider.value = GetOpponentsEndurence;
        TechniqueSlider.value = GetOpponentsTechnique;

        UpdateWinCoins(characterLevel);

    }

    /// <summary>
    /// The texts come from the getters, so they reflect the stored characterLevel and
    /// characterNumber.
    /// </summary>
    public void UpdateWinCoins(int characterLevel)
    {
        CharacterCoinsOutfit.text = GetDefeatCoinsOutfit + string.Empty;
        CharacterCoinsTraining.text = GetDefeatCoinsTraining + string.Empty;
    }

    /// <summary>
    /// This getter and the ones below delegate to the current opponent at the stored level.
    /// </summary>
    public int GetDefeatCoinsOutfit
    {
        get
        {
            return Opponents[characterNumber].GetDefeatCoinsOutfit(characterLevel);
        }
    }
    public int GetDefeatCoinsTraining
    {
        get
        {
            return Opponents[characterNumber].GetDefeatCoinsTraining(characterLevel);
        }
    }

    public float GetOpponentsStrength
    {
        get
        {
            return Opponents[characterNumber].GetStrength(characterLevel);
        }
    }

    public float GetOpponentsEndurence
    {
        get
        {
            return Opponents[characterNumber].GetEndurence(characterLevel);
        }
    }

    public float GetOpponentsTechnique
    {
        get
        {
            return Opponents[characterNumber].GetTechnique(characterLevel);
        }
    }
}
