using UnityEngine;

/// <summary>
/// Something AssetPool hands out and takes back.
/// </summary>
public interface IPoolableItem
{
	void OnUsed();
	void OnRecycled();
	GameObject GetGO();
	void SetPool(AssetPool pool);
	AssetPool GetPool();
}
