using UnityEngine;

/// <summary>
/// Lets AssetPool hand out a plain object, such as a food sprite or a client's skin.
/// </summary>
public class PoolableItem : MonoBehaviour, IPoolableItem
{
	private AssetPool pool;

	public void OnUsed() { }

	public void OnRecycled() { }

	public GameObject GetGO()
	{
		return gameObject;
	}

	public void SetPool(AssetPool pool)
	{
		this.pool = pool;
	}

	public AssetPool GetPool()
	{
		return pool;
	}
}
