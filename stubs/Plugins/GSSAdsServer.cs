// Stands in for the cross-promotion ad server: the package to promote is set on it in the scene.
using UnityEngine;

public class GSSAdsServer : MonoBehaviour
{
    public string iconPackage;

    public string GetIconPackage()
    {
        return iconPackage;
    }
}
