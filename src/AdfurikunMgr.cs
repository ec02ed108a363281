using UnityEngine;

/// <summary>
/// Base of HintMgr and StageClearMgr: the reward movie. The SDK reports to MovieRewardCallback of
/// the object registered last by AdfrikunInit.
/// </summary>
public class AdfurikunMgr : MonoBehaviour
{
	// 初期化して、このオブジェクトを通知先に登録
	public void AdfrikunInit ()
	{
		AdfurikunMovieRewardUtility.Initialize (gameObject);
	}

	public bool isPreparedMovie ()
	{
		return AdfurikunMovieRewardUtility.IsPrepared ();
	}

	public void PlayMovie ()
	{
		AdfurikunMovieRewardUtility.Play ();
	}
}
