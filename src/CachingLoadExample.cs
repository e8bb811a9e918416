using UnityEngine;
using System.Collections;

using UnityEngine.UI;

/// <summary>
/// Waits for the Caching system to be ready, then loads an asset bundle from the cache or downloads
/// it, keyed by URL and version.
/// </summary>
public class CachingLoadExample : MonoBehaviour
{
    public string BundleURL;
    public string AssetName;

    public int version;

    public Image image; 

	void Start() {
        Debug.Log("TEST");
        StartCoroutine(DownloadAndCache());
    }

    IEnumerator DownloadAndCache() {
        // Wait for the Caching system to be ready
        while (!Caching.ready)
            yield return null;

    	// Load the AssetBundle file from Cache if it exists with the same version or download and store it in the cache
        using (WWW www = WWW.LoadFromCacheOrDownload(BundleURL, version)) {
            yield return www;
            Debug.Log("TEST");
            if (www.error != null)
                throw new System.Exception("WWW download had an error:" + www.error);
            AssetBundle bundle = www.assetBundle;
            // With an empty AssetName, the texture named "T_C25" becomes a 512x512 sprite taken
            // from its lower-left corner, so the texture must be at least that size.
            if (AssetName == "") {
                Debug.Log("TEST");
                
                Texture2D[] textures = bundle.LoadAllAssets<Texture2D>();
                
                Debug.Log(bundle);
                
                Debug.Log("Loaded Textures Count = " + textures.Length);

                Texture2D tx2D = null;
                
                foreach(Texture2D tx in textures)
                {
                    print("tx.name = " + tx.name);
                    
                        if(tx.name.Equals("T_C25"))
                        {
                            tx2D = tx;
                        }
                }
                
                if(tx2D != null)
                {
                    image.sprite = Sprite.Create(tx2D, new Rect(0f,0f,512f,512f), new Vector2(0.5f, 0.5f));
                }
            }
           else
                {
                    Texture2D[] textures = bundle.LoadAllAssets<Texture2D>();                
                Debug.Log("TEST");
                Debug.Log(textures);                
                Debug.Log("Loaded Textures Count = " + textures.Length);
                    
                }

            // Unload the AssetBundles compressed contents to conserve memory
            bundle.Unload(false);

        } // memory is freed from the web stream (www.Dispose() gets called implicitly)
    }
}
