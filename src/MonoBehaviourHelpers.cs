using System.Diagnostics.CodeAnalysis;
using UnityEngine;

public class MonoBehaviourHelpers : MonoBehaviour
{
    /// <summary>
    /// Destroy takes effect at the end of the frame, so children can be removed while iterating.
    /// The child count does not drop until then. When skinInActive is true, inactive children are
    /// kept.
    /// </summary>
    public static void RemoveAllChilds(Transform parentTransform, bool skinInActive=false)
    {
        foreach (Transform child in parentTransform)
        {
            if (skinInActive && !child.gameObject.activeSelf)
            {
                continue;
            }    
            Destroy(child.gameObject);
        }
    }
}
