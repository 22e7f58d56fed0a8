/*
 * Waits on a GSSAdsServer component on the same object for a package identifier, builds an icon
 * URL from it and downloads the image. The image is shown in a RawImage only if a response header
 * reports PNG and a DNS lookup succeeds. Clicking opens the store page for the same identifier.
 */
using System.Collections;
using System.Collections.Generic;
using System.Net;
using UnityEngine;
using UnityEngine.UI;

public class CrossPromoIcon : MonoBehaviour {
    string packageName;
    public RawImage crossPromoIconImage;
    GSSAdsServer gssServer;
    bool hasTexture;

    string url = "http://www.promo-studio.example/sdk/icon/";

    // Use this for initialization
    void Start() {
        hasTexture = false;
        gssServer = GetComponent<GSSAdsServer>();
        StartCoroutine(GetPackages());
    }

    private IEnumerator GetPackages() {
        yield return new WaitForSeconds(6f);
        packageName = gssServer.GetIconPackage();
        print("PN " + packageName);
        yield return new WaitForSeconds(1f);
        // url is appended to in place, so "com.a.b" gives ".../icon/com.a.b.png", and another run
        // would stack a second suffix.
        url = url + packageName + ".png";
        print("FINAL URL " + url);
        // The download starts only if the URL contains "com."; an empty package name gives
        // ".../icon/.png" and stops here.
        if (url.Contains("com.")) {
            StartCoroutine(GetIcon());
        }
    }

    private IEnumerator GetIcon() {


        WWW www = new WWW(url);
        print("IMAGE GET BeFORE");
        yield return www;
        print("IMAGE GET");

        // Any header value containing "image/png" counts as a usable response.
        foreach (string header in www.responseHeaders.Values) {
            if (header.Contains("image/png")) {
                hasTexture = true;
            }
        }
        if (HasConnection() && hasTexture) {
            crossPromoIconImage.texture = www.texture;
            crossPromoIconImage.enabled = true;
        }
    }

    /// <summary>
    /// A successful blocking DNS resolution counts as being online, and any exception gives false.
    /// </summary>
    public static bool HasConnection() {
        try {
            //DNS domain name system
            Dns.GetHostEntry("www.google.com");
            return true;
        } catch {
            return false;
        }
    }

    void SplitUrl(string fullUrl) {
        string[] urls = fullUrl.Split('*');
        // Random.Range with int bounds excludes the maximum, so the index always stays within the
        // array.
        packageName = urls[Random.Range(0, urls.Length)];
        print(packageName);
    }

    public void CrossPromoClick() {
        // Uses whatever packageName GetPackages or SplitUrl last set.
        Application.OpenURL("market://details?id=" + packageName);
    }

}
