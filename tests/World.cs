/*
 * Base class for the tests. Each test instance resets EngineLoop and records loaded scene build
 * indices. Static builders create GameObjects, colliders, generated audio clips, the player rig
 * and the inventory, then fill their fields through a callback. The active scene, main camera,
 * cursor, render settings and EngineLoop are static state shared by every test, and the assembly
 * attribute makes xUnit run the tests one at a time.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The one scene helper: it builds what a scene would hold and sets the fields as the Inspector would.
public abstract class World
{
	/// <summary>
	/// groundmask selects exactly this layer: 1 &lt;&lt; 8 = 256.
	/// </summary>
	protected const int GroundLayer = 8;
	protected readonly List<int> loaded = new List<int>();

	/// <summary>
	/// xUnit builds a new instance for each test, so each test starts from a reset EngineLoop with
	/// an empty loaded list.
	/// </summary>
	protected World()
	{
		EngineLoop.Reset();
		SceneManager.sceneLoaded += (scene, mode) => loaded.Add(scene.buildIndex);
	}

	protected static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null, bool active = true)
	{
		var o = new GameObject(name);
		// A null parent leaves the object at the scene root. The position is local, so a child is
		// placed relative to its parent.
		o.transform.parent = parent?.transform;
		o.transform.localPosition = new Vector3(x, y, z);
		o.SetActive(active);
		return o;
	}

	/// <summary>
	/// The callback runs right after AddComponent, so fields are set before the next frame runs.
	/// </summary>
	protected static T Add<T>(GameObject o, Action<T> set = null) where T : Component, new()
	{
		T component = o.AddComponent<T>();
		set?.Invoke(component);
		return component;
	}

	/// <summary>
	/// Defaults to a 2-unit trigger cube. Pass trigger false for solid colliders such as the
	/// ground, buttons or rocks.
	/// </summary>
	protected static BoxCollider Box(GameObject o, float x = 2, float y = 2, float z = 2, bool trigger = true) =>
		Add<BoxCollider>(o, c => { c.size = new Vector3(x, y, z); c.isTrigger = trigger; });

	/// <summary>
	/// Mono at 1000 samples per second, so the sample count equals the length in milliseconds: 0.5
	/// s gives 500 samples.
	/// </summary>
	protected static AudioClip Clip(float seconds = 0.5f) => AudioClip.Create("clip", (int)(seconds * 1000), 1, 1000, false);

	protected static AudioSource Sound(GameObject o, float seconds = 0.5f) => Add<AudioSource>(o, s => s.clip = Clip(seconds));

	// Sets a private serialized field, as the Inspector does.
	protected static void Set(object target, string field, object value) =>
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);

	protected static void Run(float seconds, params KeyCode[] keys) => EngineLoop.RunFor(seconds, keys);

	protected static void Frames(int count = 1) => EngineLoop.Run(count);

	protected static void Place(Component thing, float x, float y, float z) => thing.transform.position = new Vector3(x, y, z);

	protected static void Press(KeyCode key)
	{
		// One frame with the key held, then one more frame with no key.
		EngineLoop.Run(1, key);
		Frames();
	}

	// Points the main camera at the object and clicks it.
	protected static void Click(GameObject target)
	{
		// The camera stands 2 units behind the target with identity rotation, so its forward axis,
		// +z, points straight at the target.
		Camera.main.transform.position = target.transform.position - new Vector3(0, 0, 2);
		Camera.main.transform.rotation = Quaternion.identity;
		Press(KeyCode.Mouse0);
	}

	// A ground, the lake's "Water" trigger and "First Person Player" with its camera, standing at (x, groundY, z).
	protected static PlayerMovement Player(float x = 0, float z = 0, float groundY = 0)
	{
		// The ground box is 1 unit thick and centred at groundY - 0.5, so its top is at groundY.
		// The player stands 1 above that, and its GroundCheck sits 1 below the player, on the
		// ground top.
		GameObject ground = Obj("Ground", 0, groundY - 0.5f, z);
		ground.layer = GroundLayer;
		Box(ground, 100, 1, 100, false);
		Add<MeshCollider>(Obj("Water", 0, 0, 60), c => { c.size = new Vector3(10, 4, 10); c.isTrigger = true; });
		GameObject player = Obj("First Person Player", x, groundY + 1, z);
		var controller = Add<UnityEngine.CharacterController>(player);
		GameObject camera = Obj("Main Camera", 0, 0.6f, 0, player);
		camera.tag = "MainCamera";
		Add<Camera>(camera);
		Add<CameraScript>(camera, c => c.playerBody = player.transform);
		return Add<PlayerMovement>(player, m =>
		{
			m.controller = controller; m.groundCheck = Obj("GroundCheck", 0, -1, 0, player).transform; m.groundmask = 1 << GroundLayer;
			m.standingHeight = 2; m.crouchHeight = 1; m.steps = Sound(player); m.waterSource = Sound(player); m.waterSounds = new List<AudioClip> { Clip() };
		});
	}

	protected static bool Played(string name, string state) => GameObject.Find(name).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);

	/// <summary>
	/// The counter is removed after act, so quitting events raised later are not counted.
	/// </summary>
	protected static int Quits(Action act)
	{
		int quits = 0;
		Action count = () => quits++;
		Application.quitting += count;
		act();
		Application.quitting -= count;
		return quits;
	}

	protected static InventoryItemData Item(string name)
	{
		var item = ScriptableObject.CreateInstance<InventoryItemData>();
		item.displayName = item.id = name;
		item.icon = Sprite.Create(null, new Rect(), default);
		return item;
	}

	/// <summary>
	/// Shared by all tests. displayName and id both equal the given name.
	/// </summary>
	protected static readonly InventoryItemData Empty = Item("Empty"), Rock = Item("Rock");

	// The inventory: InventorySystem, the UI's sixteen slots, the equip slot and ThrowRock on the player.
	protected static InventorySlots Inventory(GameObject player)
	{
		GameObject ui = Obj("InventoryUI"), equip = Obj("Empty");
		InventorySlots slots = Add<InventorySlots>(ui, s => s.slots = new List<Slot>());
		Add<InventorySystem>(Obj("InventorySystem"), s => { s.inventorySlots = slots; s.emptySlot = Empty; });
		Image equipImage = Add<Image>(equip);
		for (int i = 0; i < 16; i++)
		{
			GameObject slot = Obj("Slot" + i, parent: ui);
			slots.slots.Add(Add<Slot>(slot, s => { s.button = Add<Button>(slot, b => b.image = Add<Image>(slot)); s.emptySlot = Empty; s.equipSlot = equip; s.equipUI = equipImage; }));
		}
		// The rock template sits under an inactive parent, so it stays inactive in the hierarchy
		// while ThrowRock holds it as rockPrefab.
		GameObject rock = Obj("Rock", parent: Obj("Prefabs", active: false));
		Box(rock, 0.3f, 0.3f, 0.3f, false);
		Add<Rigidbody>(rock);
		// Camera.main is read here, so Player() must be built first for cam to be set.
		slots.throwRock = Add<ThrowRock>(player, t => { t.cam = Camera.main; t.rockPrefab = rock; t.emptySlot = Empty; t.equipUI = equip; t.equipImage = equipImage; t.inventoryItemData = Rock; });
		return slots;
	}

	protected static PickupItem Pickup(InventoryItemData item, Collider player, float x, float z)
	{
		GameObject o = Obj(item.displayName, x, 1, z);
		Box(o);
		return Add<PickupItem>(o, p => { p.objectOfItem = o; p.item = item; p.player = player; p.outline = Add<cakeslice.Outline>(o); });
	}
}
