/*
 * A base class that gives each subclass T one shared instance, found lazily with FindObjectOfType
 * and cached. On Awake, any copy other than that instance destroys its game object.
 */
using UnityEngine;

public abstract class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;
	
	public static T Instance
	{
		get
		{
			if(instance == null)
			{
				instance = (T)FindObjectOfType(typeof(T));
				
				if(instance == null)
				{
					Debug.LogError(typeof(T) + "is nothing");
				}
			}
			return instance;
		}
	}

    /// <summary>
    /// Returns the cached instance without searching, so it may be null.
    /// </summary>
    public static T InstanceFromOtherInstance
    {
        get
        {
            return instance;
        }
    }

	protected void Awake()
	{
		CheckInstance();
	}
	protected bool CheckInstance()
	{
		if(this == Instance)
		{
			return true;
		}
		Destroy(this.gameObject);
		return false;
	}
}
