/*
 * A MonoBehaviour with a label Text and private item fields; neither method has a body.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectButtonUI : MonoBehaviour {

    public Text ButtonTextUI;
    private int itemNumber;
    private int itemType;
    private int itemPrice;
    private bool hasItem;



    private void SetData() {
    }

    public void OnClickButton() {
    }
}
