/*
 * Models a restaurant client and its food order as pooled scene objects. Setup fills a queue with
 * random foods from the level, takes a pooled sprite for each, lays them out and hides the order
 * bubble until ShowOrder scales it in. TryServing matches a food against the head of the queue; a
 * match tweens that sprite away, dequeues it, and either lays out the rest again or marks the
 * client served. LeaveIE chooses an exit by skin, and OnUsed and OnRecycled reset the client and
 * hand it back to the AssetPool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityRandom = UnityEngine.Random;

public class OrderItem
{
	public Food type;
	public GameObject sprite;
	public SpriteRenderer renderer;
	public Sequence s;
	public IPoolableItem poolableItem;

	public bool IsAnimating = false;
	public bool IsActive = true;

	/// <summary>
	/// Unparents the sprite so it rises in world space, then runs a sequence: a 1 s rise to y = 10,
	/// a 1 s fade, and finally a recycle of the pooled item. The sequence is built only on the
	/// first call; later calls restart the cached one. Client.OnRecycled skips items with
	/// IsAnimating set and leaves their recycling to this tween.
	/// </summary>
	public void Hide()
	{
		IsAnimating = true;
		// Elevar Sprite
		sprite.transform.parent = null;
		if (s == null) {
			s = DOTween.Sequence();
			s.Append(sprite.transform.DOMoveY(10, 1));
			s.Append (renderer.DOFade (0, 1));

			s.OnComplete (OnCompleteSequence);
			s.Play ();
		} else {
			s.Restart (true);
		}
	}

	public void OnCompleteSequence()
	{
		poolableItem.GetPool ().Recycle (poolableItem);
	}
}

public class Client : MonoBehaviour, IPoolableItem
{
	public IPoolableItem clientItem;
	public ClientMove move;
	public Animator animator;

	public Transform orderContainer;
	public Transform bubbleContainer;

	public SpriteRenderer spriteRenderer;

    /// <summary>
    /// Items still to serve, with the head first; the count drops from OrderSize to zero as items
    /// are served.
    /// </summary>
    public Queue<OrderItem> Order;

    [System.NonSerialized]
    public bool IsServed;
	[System.NonSerialized]
	public bool IsInFront;
	[System.NonSerialized]
	public bool IsOrderVisible;
	[System.NonSerialized]
	public bool IsBig;
    [System.NonSerialized]
    public int OrderSize;

    private LevelView level;
	private AssetPool assetPool;
	/// <summary>
	/// Names that LeaveIE's switch does not list take the normal sideways exit.
	/// </summary>
	public string Skin = string.Empty;

	/// <summary>
	/// Not injected; it must be set before an Alien or Santa special exit, since those play effects
	/// through it.
	/// </summary>
	public AudioService audioService {
		get;
		set;
	}

	/// <summary>
	/// The level must be stored before CreateOrder draws foods from it, and SetPool must already
	/// have run because CreateOrderBubble takes sprites from the pool. The bubble starts inactive
	/// with IsOrderVisible false, so the first ShowOrder animates it in.
	/// </summary>
	public void Setup(int orderSize, Vector3 counterPosition, LevelView level)
	{
        this.level = level;
        this.OrderSize = orderSize;
        CreateOrder (orderSize);
        CreateOrderBubble();
		OrderSprites ();
		orderContainer.gameObject.SetActive (false);
		IsOrderVisible = false;
	}

    public void CreateOrder(int orderSize)
	{
		// Replaces any previous queue. Slots are drawn independently, so the same food can repeat.
		Order = new Queue<OrderItem>();                
        for (int i = 0; i < orderSize; i++)
		{
			OrderItem item = new OrderItem ();
			item.type = GetRandomProduct();

			Order.Enqueue(item);
		}
	}

    public Food GetRandomProduct()
	{    
        // The int overload of Range excludes the upper bound, so indices 0 through Length-1 are
        // possible.
        return level.foods[UnityRandom.Range(0, level.foods.Length)];
	}

    public void CreateOrderBubble()
    {   
		if (orderContainer == null) {
			Debug.LogError ("Order Container not found!");
			return;
		}
        foreach (OrderItem o in Order)
		{
			// The pool key is "Food" plus the enum's integer value. The colour is reset to white
			// because OrderItem.Hide fades a sprite to transparent before it is recycled.
			IPoolableItem item = assetPool.Get ("Food" + (int)o.type);
			GameObject orderPrefabTemp = item.GetGO();
			orderPrefabTemp.transform.parent = bubbleContainer;
			orderPrefabTemp.transform.localScale = new Vector3 (0.7f, 0.7f, 0.7f);

			orderPrefabTemp.transform.localPosition = Vector3.zero;
			o.poolableItem = item;
			o.renderer = orderPrefabTemp.GetComponent<SpriteRenderer> ();
			o.renderer.color = Color.white;
			o.sprite = orderPrefabTemp;
		}
	}

	/// <summary>
	/// The first sprite moves left as the order grows: 0.7 for fewer than 4 items, 0.5 for 4, 0.4
	/// for 5-6, and 0.35 for 7 or more.
	/// </summary>
	public float GetOrderItemsStartOffset(int numItems)
	{


		if (numItems >= 7)
			return 0.35f;
		
		if (numItems >= 5 && numItems < 7)
			return 0.4f;

		if (numItems == 4)
			return 0.5f;


		return 0.7f;
	}

	/// <summary>
	/// The gap between sprites is 0.4 for up to 4 items, 0.3 for 5-6, and 0.2 for 7 or more. For
	/// example, 5 items sit at x 0.4, 0.7, 1.0, 1.3 and 1.6.
	/// </summary>
	public float GetOrderItemsOffset(int numItems)
	{
		if (numItems >= 7)
			return 0.2f;

		if (numItems >= 5 && numItems < 7)
			return 0.3f;

		return 0.4f;
	}

    /// <summary>
    /// Spacing follows the current count, so the layout widens as items are served. For 3 remaining
    /// items the x values are 0.7, 1.1 and 1.5, with sorting orders 99, 98 and 97, so earlier items
    /// draw on top.
    /// </summary>
    public void OrderSprites()
	{   
		int numberOfOrders = Order.Count;
		Vector3 currentPos = Vector3.zero;

		currentPos.x += GetOrderItemsStartOffset(numberOfOrders);

        int currentOrderIndex = 99;

        float offset = GetOrderItemsOffset(numberOfOrders);

        foreach (OrderItem o in Order)
		{
			if (o.IsActive == false)
				continue;

			o.sprite.transform.localPosition = currentPos;
            currentPos.x += offset;

            o.renderer.sortingOrder = currentOrderIndex;
            currentOrderIndex--;
        }
    }

	public void ShowOrder()
	{
		// The guard stops repeated calls from restarting the pop-in. DOKill cancels a running hide
		// tween before scaling from zero to one over 0.2 s.
		if (IsOrderVisible)
			return;
		IsOrderVisible = true;
		orderContainer.gameObject.SetActive (true);
		orderContainer.localScale = Vector3.zero;
		orderContainer.DOKill ();
		orderContainer.DOScale (Vector3.one, 0.2f);
	}

	public void HideOrder()
	{
		if (IsOrderVisible == false)
			return;
		IsOrderVisible = false;
		orderContainer.DOKill ();
		// Hiding shrinks the bubble to zero but leaves it active, unlike Setup, which deactivates
		// it.
		orderContainer.DOScale (Vector3.zero, 0.1f);
	}

	public void LeaveRestaurant()
	{
		HideOrder ();
		StartCoroutine (LeaveIE ());
	}

	public IEnumerator LeaveIE()
	{
		// Super, Star, Rich, Robot and Santa always take the special exit, Alien about 40% of the
		// time and Woman about 20%.
		bool normalBehaviour = true;

		switch(Skin)
		{
			case "Super":
			case "Star":
			case "Rich":
			case "Robot":
			case "Santa":
			normalBehaviour = false;
			break;

			case "Alien":
			normalBehaviour = UnityRandom.value > 0.4f;
			break;

			case "Woman":
			normalBehaviour = UnityRandom.value > 0.2f;
			break;

		}

		if (normalBehaviour) {
			// The normal exit picks left or right with equal odds and mirrors the sprite when
			// walking left.
			var direction = UnityRandom.value > 0.5f ? ClientMoveDirection.RIGHT : ClientMoveDirection.LEFT;
			spriteRenderer.flipX = direction == ClientMoveDirection.LEFT;
			move.SetDirection (direction);
			animator.Play ("Side");
			yield break;
		} else {
			if (Skin == "Alien")
				audioService.PlayFX ("Teleport");

			if (Skin == "Santa")
				audioService.PlayFX ("Santa");

			move.SetDirection (ClientMoveDirection.IDLE);
			animator.Play ("BeforeLeave");
			// The special exit idles for 1 s by default. Super and Robot wait 0.6 s and Santa 0.8
			// s, each at five times the speed, so a speed of 2 becomes 10.
			float waitTime = 1;

			if (Skin == "Super" || Skin == "Robot") {
				waitTime = 0.6f;
				SetSpeed (move.speed * 5);
			}

			if (Skin == "Santa") {
				waitTime = 0.8f;
				SetSpeed (move.speed * 5);
			}

			yield return new WaitForSeconds (waitTime);

			if (Skin == "Alien") {
				Vector3 pos = transform.position;
				// Alien jumps to x = 10 and stays with the IDLE direction set above.
				pos.x = 10;
				transform.position = pos;
				yield break;
			}

			if (Skin == "Super") {
				move.SetDirection (ClientMoveDirection.UP);
				yield break;
			}

			if (Skin == "Robot") {
				move.SetDirection (ClientMoveDirection.UP);
				yield break;
			}

			if (Skin == "Santa") {
				move.SetDirection (ClientMoveDirection.DIAGONAL);
				yield break;
			}
		}
		// Only Star, Rich and Woman reach this point after the wait, and they walk off sideways.
		var direction2 = UnityRandom.value > 0.5f ? ClientMoveDirection.RIGHT : ClientMoveDirection.LEFT;
		spriteRenderer.flipX = direction2 == ClientMoveDirection.LEFT;
		move.SetDirection (direction2);
		animator.Play ("Side");
		yield return null;
	}

	public bool TryServing(Food p)
	{
		// Only the head can be served. Callers must stop once IsServed is set, because Peek on an
		// empty Queue throws. A wrong food returns false and changes nothing.
		OrderItem item = Order.Peek ();

		if (item.type == p) {

			item.Hide ();
			item.IsActive = false;
			GetNextOrderItem ();
			return true;
		}

		return false;
	}

	public void GetNextOrderItem()
    {
		Order.Dequeue();

		if (Order.Count == 0){
            IsServed = true;
        }
        else{
            OrderSprites();
        }
	}

	public void UpdateSortOrder()
	{
		// Below y = 5.972, lower clients get a higher sorting order. For y = 3.972 the adjusted
		// distance is |3.9 - 5.9| = 2, which gives an order of about 300.
		float maxY = 5.9f;
		float currentValue = transform.position.y - 0.072f;

		currentValue -= maxY;
		currentValue = Mathf.Abs(currentValue);
		currentValue *= 100;

		spriteRenderer.sortingOrder = 100 + (int)Mathf.Ceil(currentValue);
	}

	public void Update()
	{
		// Only clients flagged IsInFront recompute their sorting each frame.
		if (IsInFront)
			UpdateSortOrder ();
	}

	public void SetSpeed( float speed )
	{
		move.speed = speed;
	}

	// IPooleableItem
	public void OnUsed()
	{
		// These per-visit flags are reset when the client leaves the pool. Order is rebuilt by
		// Setup, and Skin is left as it was.
		IsBig = false;
		IsServed = false;
		IsInFront = false;
		IsOrderVisible = false;
		move.direction = ClientMoveDirection.DOWN;
	}

	public void OnRecycled()
	{
		// The animator and spriteRenderer references are nulled below, so they must be reassigned
		// before this client is reused.
		clientItem.GetGO().transform.parent = null;
		assetPool.Recycle (clientItem);

		if (Order != null) {
			foreach (OrderItem o in Order) {
				if (o.IsAnimating)
					continue;
				assetPool.Recycle (o.poolableItem);
			}
			Order.Clear ();
		}

		animator = null;
		spriteRenderer = null;
	}

	public GameObject GetGO()
	{
		return gameObject;
	}
	
	public void SetPool(AssetPool pool)
	{
		// This must be set before Setup, since CreateOrderBubble and OnRecycled both use the pool.
		assetPool = pool;
	}

	public AssetPool GetPool()
	{
		return assetPool;
	}
}
