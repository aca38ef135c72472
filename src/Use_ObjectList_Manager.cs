using UnityEngine;

/// <summary>
/// Sits on the root of the placed blocks (InGame_Manager.m_Use_BlockListRoot) and switches every
/// placed block between editing and play together.
/// </summary>
public class Use_ObjectList_Manager : MonoBehaviour
{
	private static Use_ObjectList_Manager m_Instance = null;

	public static Use_ObjectList_Manager Shared
	{
		get
		{
			return m_Instance;
		}
	}

	private void OnDestroy()
	{
		m_Instance = null;
	}

	private void Awake()
	{
		// The last Awake wins, and OnDestroy clears Shared, so Shared is null between scenes.
		m_Instance = this;
	}

	/// <summary>
	/// Each child of this root is a placed block with a Block_Object.
	/// </summary>
	public void Set_Play_UseObject(bool _isPlay)
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			Block_Object block = transform.GetChild(i).GetComponent<Block_Object>();
			block.Set_Play_Rigidbody(_isPlay);
		}
	}
}
