/*
 * Gives each manager type a scene singleton that GetInstance finds once with FindObjectOfType and
 * caches, and OnDestroy clears that cache so the next call searches the scene again.
 */
using UnityEngine;

/// <summary>
/// マネージャー
/// </summary>
public abstract class AbstractManager<ManagerType> : MonoBehaviour where ManagerType : MonoBehaviour
{
	/// <summary>
	/// Static in a generic class, so each closed type such as AbstractManager&lt;SoundManager&gt;
	/// holds its own cached instance.
	/// </summary>
	protected static ManagerType instance;

	private static bool mIsCreatedManager = false;

	public static ManagerType GetInstance()
	{
		if (instance == null)
		{
			// シーン中にマネージャーがあるか探します
			instance = FindObjectOfType( typeof( ManagerType ) ) as ManagerType;

			if (instance == null)
			{	
			}
		}
		return instance;
	}

	/// <summary>
	/// 他のマネージャーを取得
	/// </summary>
	public static T GetInstance<T>() where T : MonoBehaviour
	{
		return AbstractManager<T>.GetInstance();
	}

	/// <summary>
	/// 破棄するとnull
	/// </summary>
	public virtual void OnDestroy()
	{
		mIsCreatedManager = true;
		instance = null;
	}

	/// <summary>
	/// 起動時呼ばれます
	/// </summary>
	protected virtual void Awake() { }

	/// <summary>
	/// デストロイイベント
	/// </summary>
	public virtual void Clear(){}

}
