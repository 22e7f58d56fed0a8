// Stands in for the minimap asset's item script: the component is the item's marker on the minimap.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
    /// <summary>
    /// Removes the item's marker.
    /// </summary>
    public void DestroyItem(bool inmediate)
    {
        Destroy(this);
    }
}
