using System.Diagnostics.CodeAnalysis;
using UnityEngine;

public class MonoBehaviourHelpers : MonoBehaviour
{
    /// <summary>
    /// Destroy takes effect at the end of the frame, so children can be removed while iterating.
    /// The child count does not drop until then. When skipInactive is true, inactive children are
    /// kept.
    /// </summary>
    public static void RemoveAllChilds(Transform parentTransform, bool skipInactive=false)
    {
        foreach (Transform child in parentTransform)
        {
            if (skipInactive && !child.gameObject.activeSelf)
            {
                continue;
            }    
            Destroy(child.gameObject);
        }
    }
}
