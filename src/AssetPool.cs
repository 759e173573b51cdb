using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out items by key, the name of the prefab they are copied from. Get reuses an item of that
/// key that was recycled before it makes a new copy.
/// </summary>
public class AssetPool : MonoBehaviour
{
	public GameObject[] prefabs;

	private Dictionary<string, Stack<IPoolableItem>> recycled = new Dictionary<string, Stack<IPoolableItem>>();
	private Dictionary<IPoolableItem, string> keys = new Dictionary<IPoolableItem, string>();

	public IPoolableItem Get(string key)
	{
		IPoolableItem item;
		if (recycled.TryGetValue(key, out Stack<IPoolableItem> free) && free.Count > 0) {
			item = free.Pop();
		} else {
			item = Instantiate(System.Array.Find(prefabs, p => p.name == key)).GetComponent<IPoolableItem>();
			keys[item] = key;
			item.SetPool(this);
		}
		item.GetGO().SetActive(true);
		item.OnUsed();
		return item;
	}

	public void Recycle(IPoolableItem item)
	{
		item.OnRecycled();
		item.GetGO().SetActive(false);
		string key = keys[item];
		if (!recycled.ContainsKey(key))
			recycled[key] = new Stack<IPoolableItem>();
		recycled[key].Push(item);
	}
}
