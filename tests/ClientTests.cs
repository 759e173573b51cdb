/*
 * Drives pooled clients through the player loop and checks their order bubble, serving, leaving
 * and recycling. The constructor boots the game and builds a level, the audio service and a pool
 * of inactive prefabs. Spawn then wires a client the way the game's spawner does. Each test
 * advances time with Run, which turns seconds into frames of 1/60 s, so timings below add up
 * across calls.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

public class ClientTests : GameTest
{
	private AssetPool pool;
	private LevelView level;
	private AudioService audio;

	/// <summary>
	/// The scene's audio, a level offering two foods, and a pool of food sprites, skins and clients.
	/// </summary>
	public ClientTests()
	{
		StartGame();
		audio = Find<AudioService>();
		level = new GameObject("Level").AddComponent<LevelView>();
		level.foods = new[] { Food.Burger, Food.Soda };
		pool = new GameObject("Pool").AddComponent<AssetPool>();
		// The prefab names are FoodN, after each food's enum number, then the five skins, then
		// Client; pool.Get takes these names.
		pool.prefabs = level.foods.Select(f => Prefab("Food" + (int)f))
			.Concat(new[] { "Man", "Super", "Robot", "Santa", "Alien" }.Select(Prefab))
			.Append(ClientPrefab()).ToArray();
	}

	private static GameObject Prefab(string name)
	{
		var prefab = new GameObject(name);
		// Inactive, so the template stays out of the player loop, which only starts and updates
		// behaviours on objects active in the hierarchy.
		prefab.SetActive(false);
		prefab.AddComponent<SpriteRenderer>();
		prefab.AddComponent<Animator>();
		prefab.AddComponent<PoolableItem>();
		return prefab;
	}

	private static GameObject ClientPrefab()
	{
		var prefab = new GameObject("Client");
		prefab.SetActive(false);
		var client = prefab.AddComponent<Client>();
		client.move = prefab.AddComponent<ClientMove>();
		client.orderContainer = new GameObject("Order").transform;
		client.orderContainer.parent = prefab.transform;
		client.bubbleContainer = new GameObject("Bubble").transform;
		client.bubbleContainer.parent = client.orderContainer;
		return prefab;
	}

	/// <summary>
	/// What the game's spawner does: a client from the pool, dressed in a pooled skin, with an order.
	/// </summary>
	private Client Spawn(string skin, int orderSize)
	{
		var client = (Client)pool.Get("Client");
		IPoolableItem skinItem = pool.Get(skin);
		skinItem.GetGO().transform.parent = client.transform;
		client.clientItem = skinItem;
		client.Skin = skin;
		// The animator and renderer come from the skin object, so the later checks of animation
		// state, flipX and sorting order read the skin.
		client.animator = skinItem.GetGO().GetComponent<Animator>();
		client.spriteRenderer = skinItem.GetGO().GetComponent<SpriteRenderer>();
		client.audioService = audio;
		client.Setup(orderSize, Vector3.zero, level);
		return client;
	}

	[Fact]
	public void SetupShowsEachFoodOfTheOrderByItsOwnPooledSpriteLaidOutUnderTheHiddenBubble()
	{
		Client client = Spawn("Man", 4);

		Assert.Equal(4, client.Order.Count);
		// The bubble starts hidden: the order container stays inactive until ShowOrder.
		Assert.False(client.orderContainer.gameObject.activeSelf);
		int i = 0;
		foreach (OrderItem item in client.Order) {
			Assert.Contains(item.type, level.foods);
			Assert.Equal("Food" + (int)item.type + "(Clone)", item.sprite.name);
			Assert.Same(client.bubbleContainer, item.sprite.transform.parent);
			// Expected layout is x = 0.5 + 0.4·i, so 0.5, 0.9, 1.3 and 1.7, with sorting orders 99
			// down to 96 so that the head draws on top.
			Assert.Equal(0.5f + 0.4f * i, item.sprite.transform.localPosition.x, 4);
			Assert.Equal(99 - i, item.renderer.sortingOrder);
			i++;
		}
		// There are four distinct sprites though only two foods exist, so each item has its own
		// pooled instance.
		Assert.Equal(4, client.Order.Select(o => o.sprite).Distinct().Count());

		client.ShowOrder();
		Assert.True(client.orderContainer.gameObject.activeSelf);
		Run(0.1f);
		float halfway = client.orderContainer.localScale.x;
		Assert.InRange(halfway, 0.2f, 0.8f);
		// A second ShowOrder while the bubble is growing leaves the scale where it was rather than
		// restarting it.
		client.ShowOrder();
		Assert.Equal(halfway, client.orderContainer.localScale.x);
		// After 0.25 s in all the scale reaches 1, and HideOrder takes it back to 0 within 0.15 s.
		Run(0.15f);
		Assert.Equal(1, client.orderContainer.localScale.x);
		client.HideOrder();
		Run(0.15f);
		Assert.Equal(0, client.orderContainer.localScale.x);
	}

	[Fact]
	public void ServingTheFoodAtTheHeadHidesItAndTheLastOneServesTheClient()
	{
		Client client = Spawn("Man", 3);
		OrderItem first = client.Order.Peek();

		// Any food other than the head's is refused and changes nothing, and the head's animation
		// does not start either.
		Assert.False(client.TryServing(level.foods.First(f => f != first.type)));
		Assert.Equal(3, client.Order.Count);
		Assert.False(first.IsAnimating);

		Assert.True(client.TryServing(first.type));
		Assert.Equal(2, client.Order.Count);
		Assert.Null(first.sprite.transform.parent);
		// The two items left are expected at 0.7 and 1.1 and renumbered 99 and 98 as the new head
		// and second.
		Assert.Equal(new[] { 0.7f, 1.1f }, client.Order.Select(o => (float)System.Math.Round(o.sprite.transform.localPosition.x, 4)));
		Assert.Equal(new[] { 99, 98 }, client.Order.Select(o => o.renderer.sortingOrder));
		// After one second the served sprite has risen to world y 10 and is still shown; by 2.05 s
		// it has faded to alpha 0 and been deactivated.
		Run(1f);
		Assert.Equal(10, first.sprite.transform.position.y, 3);
		Assert.True(first.sprite.activeSelf);
		Run(1.05f);
		Assert.Equal(0, first.renderer.color.a);
		Assert.False(first.sprite.activeSelf);

		// Only emptying the whole order marks the client served.
		Assert.False(client.IsServed);
		while (client.Order.Count > 0)
			client.TryServing(client.Order.Peek().type);
		Assert.True(client.IsServed);
	}

	[Fact]
	public void PlainSkinsWalkOffToARandomSideFacingTheirWay()
	{
		var sides = new System.Collections.Generic.HashSet<ClientMoveDirection>();
		for (int seed = 0; seed < 10; seed++) {
			Client client = Spawn("Man", 1);
			// Seeding, drawing the value the client will draw, then seeding again predicts its
			// side: a value above 0.5 means right.
			Random.InitState(seed);
			var expected = Random.value > 0.5f ? ClientMoveDirection.RIGHT : ClientMoveDirection.LEFT;
			Random.InitState(seed);
			float x = client.transform.position.x;

			client.LeaveRestaurant();
			// One frame is enough to set the direction, flip when going left, play Side and step
			// that way.
			Engine.Frame();

			Assert.Equal(expected, client.move.direction);
			Assert.Equal(expected == ClientMoveDirection.LEFT, client.spriteRenderer.flipX);
			Assert.Equal("Side", client.animator.state);
			Assert.Equal(expected == ClientMoveDirection.RIGHT, client.transform.position.x > x);
			sides.Add(expected);
			// Recycled so that the next seed reuses the client; ten seeds are expected to cover
			// both sides.
			pool.Recycle(client);
		}
		Assert.Equal(2, sides.Count);
	}

	[Fact]
	public void SpecialSkinsWaitThenLeaveTheirOwnWay()
	{
		foreach (string skin in new[] { "Super", "Robot" }) {
			Client client = Spawn(skin, 1);
			client.LeaveRestaurant();
			Assert.Equal(ClientMoveDirection.IDLE, client.move.direction);
			Assert.Equal("BeforeLeave", client.animator.state);
			Assert.Equal(5, client.move.speed);
			// Still idle at 0.55 s and moving up by 0.65 s; a further 0.2 s at speed 5 then raises
			// y by 5 × 0.2 = 1.
			Run(0.55f);
			Assert.Equal(ClientMoveDirection.IDLE, client.move.direction);
			Run(0.1f);
			Assert.Equal(ClientMoveDirection.UP, client.move.direction);
			float y = client.transform.position.y;
			Run(0.2f);
			Assert.Equal(y + 1, client.transform.position.y, 1);
		}

		Client santa = Spawn("Santa", 1);
		santa.LeaveRestaurant();
		// Santa plays its own clip, stays idle through 0.75 s and is moving diagonally by 0.85 s.
		Assert.Equal("Santa", audio.fxSource.lastPlayed.name);
		Run(0.75f);
		Assert.Equal(ClientMoveDirection.IDLE, santa.move.direction);
		Run(0.1f);
		Assert.Equal(ClientMoveDirection.DIAGONAL, santa.move.direction);

		// Finds a seed whose first value is at most 0.4, the draw expected to make the alien
		// teleport; reseeding just before LeaveRestaurant hands that value to the alien.
		int seed = Enumerable.Range(0, 50).First(s => { Random.InitState(s); return Random.value <= 0.4f; });
		Client alien = Spawn("Alien", 1);
		Random.InitState(seed);
		alien.LeaveRestaurant();
		Assert.Equal("Teleport", audio.fxSource.lastPlayed.name);
		// The alien stays at x 0 through 0.95 s and is at x 10 by 1.05 s.
		Run(0.95f);
		Assert.Equal(0, alien.transform.position.x);
		Run(0.1f);
		Assert.Equal(10, alien.transform.position.x);
	}

	[Fact]
	public void RecycledClientsGiveBackTheirSkinAndSpritesAndComeBackReset()
	{
		// With one food only, the respawned order can draw on the same pooled food sprites that
		// recycling gave back.
		level.foods = new[] { Food.Burger };
		Client client = Spawn("Man", 2);
		GameObject skin = client.clientItem.GetGO();
		OrderItem served = client.Order.Peek();
		client.TryServing(served.type);
		GameObject waiting = client.Order.Peek().sprite;
		client.IsBig = client.IsInFront = true;

		// Recycling deactivates the client and its skin and detaches the skin; the waiting sprite
		// goes inactive at once, while the served one keeps animating until its fade ends.
		pool.Recycle(client);
		Assert.False(client.gameObject.activeSelf);
		Assert.False(skin.activeSelf);
		Assert.Null(skin.transform.parent);
		Assert.False(waiting.activeSelf);
		Assert.True(served.sprite.activeSelf);
		Run(2.1f);
		Assert.False(served.sprite.activeSelf);

		// The pool hands back the same client and skin with the flags cleared and walking down
		// again. Its order is made of the two returned sprites at full alpha, and OrderBy puts the
		// served sprite last.
		Client again = Spawn("Man", 2);
		Assert.Same(client, again);
		Assert.Same(skin, again.clientItem.GetGO());
		Assert.False(again.IsBig || again.IsInFront || again.IsServed);
		Assert.Equal(ClientMoveDirection.DOWN, again.move.direction);
		Assert.Equal(new[] { waiting, served.sprite }, again.Order.Select(o => o.sprite).OrderBy(s => s == served.sprite));
		Assert.All(again.Order, o => Assert.Equal(1, o.renderer.color.a));

		again.move.direction = ClientMoveDirection.IDLE;
		again.IsInFront = true;
		// With the client held still in front at y 5, one frame is expected to set the skin's
		// sorting order to 198.
		again.transform.position = new Vector3(0, 5.0f);
		Engine.Frame();
		Assert.Equal(198, again.spriteRenderer.sortingOrder);
	}
}
