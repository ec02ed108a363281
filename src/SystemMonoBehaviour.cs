using UnityEngine;

/// <summary>
/// Base of the app's singletons. Instance is the live T: the one known while it is alive, else one
/// found among the loaded objects, else a new GameObject named after T, kept across scene loads.
/// </summary>
public class SystemMonoBehaviour<T> : MonoBehaviour where T : SystemMonoBehaviour<T>
{
	private static T sInstance;

	public static T Instance {
		get {
			if (sInstance == null) {
				sInstance = FindObjectOfType<T> ();
			}
			if (sInstance == null) {
				GameObject obj = new GameObject (typeof(T).Name);
				DontDestroyOnLoad (obj);
				sInstance = obj.AddComponent<T> ();
			}
			return sInstance;
		}
	}

	// 初期処理
	public virtual void Initialize ()
	{
	}

	// 後処理
	public virtual void Release ()
	{
	}
}
