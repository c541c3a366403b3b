/*
 * Toggles the assigned Picked object's active state through IsOn.
 */
using UnityEngine;

public class ItemPicked : MonoBehaviour
{
    public GameObject Picked;
    void Start()
    {
    }

    public void IsOn(bool isOn)
    {
        Picked.gameObject.SetActive(isOn);
    }
}
