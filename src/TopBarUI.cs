/*
 * Writes both coin balances into their labels every frame and exposes the latest instance through
 * a static field, which OnDestroy clears.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopBarUI : MonoBehaviour
{
    public static TopBarUI Instance;


    public Text PlayerCoinsOutfit;
    public Text PlayerCoinsTrain;


    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    // Update is called once per frame
    void Update()
    {
        PlayerCoinsOutfit.text = GameManager.PlayerCoinsOutfit + string.Empty;
        PlayerCoinsTrain.text = GameManager.PlayerCoinsTrain + string.Empty;
    }
}
