/*
 * Scales this RectTransform evenly so its height fits the parent's height, shrinking only. The
 * scale is recalculated on Start and OnEnable, in edit mode too.
 */
using UnityEngine;
using UnityEngine.UI;


[ExecuteInEditMode]
public class MainPanelUI : MonoBehaviour
{
    public float width;
    public float height;

    RectTransform rectTransform;
    RectTransform referenceRectTransform;

    public Canvas canvas;
    public float targetRatio = 1.57f;

    void Start()
    {
        FixUI();
    }
    
    
   
    private void OnEnable()
    {
        FixUI();
    }

    void FixUI()
    {
        rectTransform = GetComponent<RectTransform>();
        referenceRectTransform = transform.parent.GetComponent<RectTransform>();

        width = referenceRectTransform.rect.size.x;
        height = referenceRectTransform.rect.size.y;
        
        // For example, a parent 540 high and a panel 1080 high give 0.5; a taller parent gives
        // more than 1, which is clamped to 1.
        float scaleValue = height / rectTransform.rect.size.y;
        scaleValue = Mathf.Min(scaleValue, 1);

        rectTransform.localScale =  new Vector3(scaleValue, scaleValue, scaleValue);
    }
}
