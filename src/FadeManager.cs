using System.Collections;
using UnityEngine;

/// <summary>
/// Loads a scene after a short wait and stays alive across scene loads.
/// </summary>
public class FadeManager : SingletonMonoBehaviour<FadeManager>
{
	new void Awake()
	{
		if (!CheckInstance())
		{
			return;
		}
		DontDestroyOnLoad(gameObject);
	}

	public void LoadLevel(string scene, float interval)
	{
		StartCoroutine(LoadAfter(scene, interval));
	}

	IEnumerator LoadAfter(string scene, float interval)
	{
		yield return new WaitForSeconds(interval);
		Application.LoadLevel(scene);
	}
}
