/*
 * Downloads a remote asset bundle picked by a short key and stores it in Unity's download cache,
 * optionally keeping the loaded bundle for other scripts. The object renames itself and survives
 * scene loads, so one instance serves the whole session. DownloadAssets only fills the cache,
 * while PrepareAssets also publishes the bundle in the static bundle field. The static loading
 * flag is true from the call until the download ends or fails, so callers can poll it.
 */
using UnityEngine;
using System.Collections;


public class DownloadManager : MonoBehaviour {

    private string Space2Bundle = "https://downloads.example/bundles/content.unity3d";
    private string Space3Bundle = "https://downloads.example/bundles/content.unity3d";
    private string ExtraBundle = "https://downloads.example/bundles/content.unity3d";
    /// <summary>
    /// Shared by every caller: a second download started before the first ends sets the flag false
    /// as soon as either one finishes.
    /// </summary>
    public static bool loading = false;

    public static AssetBundle bundle = null;

    static DownloadManager instance;

    void Awake()
    {
        // A copy made when the manager's scene loads again goes, so the first one stays the only
        // one.
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        name = "DownloadManager";
        DontDestroyOnLoad(gameObject);
    }

    public void DownloadAssets(string what)
    {
        loading = true;
        StartCoroutine(DownloadAndCache(what));
    }

    public void PrepareAssets(string what)
    {
        loading = true;
        StartCoroutine(DownloadAndCacheAndBundle(what));
    }

    IEnumerator DownloadAndCache(string what)
    {
        string url = string.Empty;
        // A key other than the three listed leaves url empty.
        switch (what)
        {
            case "mapa1":
                url = Space2Bundle; break;
            case "mapa2":
                url = Space3Bundle; break;
            case "extra":
                url = ExtraBundle; break;
        }

        // LoadFromCacheOrDownload needs the cache system ready, so each frame is skipped until it
        // is.
        while (!Caching.ready)
        {
            yield return null;
        }
        
        // Version 0 means a copy already cached under version 0 is reused instead of being
        // downloaded again.
        using (WWW www = WWW.LoadFromCacheOrDownload(url, 0))
        {
            yield return www;
            if (www.error != null)
            {
                // Cleared before the throw, because the exception ends the coroutine and the later
                // reset would never run.
                loading = false;
                throw new System.Exception("WWW download had an error:" + www.error);

            }
            www.Dispose();
            loading = false;
        }
    }

    IEnumerator DownloadAndCacheAndBundle(string what)
    {
        string url = string.Empty;
        switch (what)
        {
            case "mapa1":
                url = Space2Bundle; break;
            case "mapa2":
                url = Space3Bundle; break;
            case "extra":
                url = ExtraBundle; break;
        }

        while (!Caching.ready)
        {
            yield return null;
        }
        
        using (WWW www = WWW.LoadFromCacheOrDownload(url, 0))
        {
            yield return www;
            if (www.error != null)
            {
                loading = false;
                throw new System.Exception("WWW download had an error:" + www.error);

            }
            // The bundle published before is unloaded first, or the same content cannot load
            // again; objects already taken from it stay.
            if (bundle != null)
            {
                bundle.Unload(false);
            }
            bundle = www.assetBundle;
            www.Dispose();

            loading = false;
        }
    }
}
