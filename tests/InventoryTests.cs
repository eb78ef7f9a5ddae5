/*
 * Checks clues, pickups, the inventory and the interactions that depend on what is equipped.
 * InventorySystem.current holds the item stacks, and the slots built by Inventory mirror it. A
 * slot's button click equips that slot's item, and E either picks up, throws or uses something
 * depending on reach and equipment. Pickups, the revealed key and the chest act only while the
 * player is within reach of them.
 */
using UnityEngine;
using Xunit;

public class InventoryTests : World
{
	[Fact]
	public void BloodSplatShowsTheClueOnTheFirstEntryOnly()
	{
		PlayerMovement player = Player();
		GameObject zone = Obj("Blood", 0, 1, 3), clue = Obj("ClueUI", active: false);
		Box(zone);
		BloodSplat splat = Add<BloodSplat>(zone, b => { b.blood = Add<ParticleSystem>(zone); b.bloodSound = Sound(zone); b.clue = clue; b.player = player.controller; });
		Run(0.1f, KeyCode.W);
		// After 0.1 s the player has not reached the zone at z 3. By 0.3 s the first entry has
		// shown the clue and started the blood particles and the sound.
		Assert.False(clue.activeSelf);
		Run(0.2f, KeyCode.W);
		Assert.True(clue.activeSelf && splat.blood.isPlaying && splat.bloodSound.isPlaying);

		// The clue is hidden again, and the player leaves and re-enters; the clue must stay
		// hidden.
		clue.SetActive(false);
		Run(0.5f, KeyCode.S);
		Run(0.5f, KeyCode.W);
		Assert.False(clue.activeSelf);
	}

	[Fact]
	public void PickingUpShowsTheOutlineFillsASlotAndEquipsOnClick()
	{
		PlayerMovement player = Player();
		InventorySlots slots = Inventory(player.gameObject);
		GameObject ui = slots.gameObject;
		Add<ShowInventory>(Obj("ShowInventory"), s => { s.inventoryUI = ui; s.mainCamera = Camera.main.gameObject; });
		PickupItem first = Pickup(Rock, player.controller, 0, 3);
		Pickup(Rock, player.controller, 20, 0);
		Frames();
		// The first rock at z 3 is out of reach, so E leaves its outline erased and slot 0 empty.
		// After walking up, the outline shows, and E destroys the pickup and fills slot 0 with the
		// rock and its icon.
		Press(KeyCode.E);
		Assert.True(first && first.outline.eraseRenderer && slots.slots[0].data == null);

		Run(0.2f, KeyCode.W);
		Assert.False(first.outline.eraseRenderer);
		Press(KeyCode.E);
		Assert.True(!first && slots.slots[0].data == Rock && slots.slots[0].button.image.sprite == Rock.icon);
		Place(player, 20, 1, 0);
		Frames();
		Press(KeyCode.E);
		// The second rock at x 20 joins the stack in slot 0, giving a stackSize of 2, instead of
		// taking slot 1.
		Assert.Equal(2, InventorySystem.current.Get(Rock).stackSize);
		Assert.Null(slots.slots[1].data);

		Press(KeyCode.I);
		Assert.True(ui.activeSelf && Cursor.lockState == CursorLockMode.None && !Camera.main.GetComponent<CameraScript>().enabled);
		slots.slots[0].button.onClick.Invoke();
		Assert.True(slots.throwRock.rockEquipped && slots.slots[0].equipUI.sprite == Rock.icon);
		Assert.Equal("Rock", slots.slots[0].equipSlot.name);
		InventoryItemData key = Item("Key");
		InventorySystem.current.Add(key);
		slots.slots[1].button.onClick.Invoke();
		Assert.False(slots.throwRock.rockEquipped);
		Assert.Equal("Key", slots.slots[0].equipSlot.name);
		Press(KeyCode.I);
		Assert.True(!ui.activeSelf && Cursor.lockState == CursorLockMode.Locked);
	}

	[Fact]
	public void ThrowingAnEquippedRockSpawnsItAndEmptiesTheEquipSlot()
	{
		PlayerMovement player = Player();
		InventorySlots slots = Inventory(player.gameObject);
		Frames();
		InventoryItemData key = Item("Key");
		InventorySystem.current.Add(Rock);
		InventorySystem.current.Add(Rock);
		InventorySystem.current.Add(key);
		Press(KeyCode.E);
		// E with nothing equipped throws nothing, even with two rocks in the inventory.
		Assert.Null(GameObject.Find("Rock(Clone)"));

		slots.slots[0].button.onClick.Invoke();
		Press(KeyCode.E);
		GameObject thrown = GameObject.Find("Rock(Clone)");
		// The thrown clone flies forward at over 14 along z. The stack drops to 1 but stays in
		// slot 0, and the equip slot is reset to Empty.
		Assert.True(thrown.GetComponent<Rigidbody>().velocity.z > 14);
		Assert.True(InventorySystem.current.Get(Rock).stackSize == 1 && slots.slots[0].data == Rock && !slots.throwRock.rockEquipped);
		Assert.True(slots.throwRock.equipUI.name == "Empty" && slots.throwRock.equipImage.sprite == Empty.icon);
		Run(0.5f);
		Assert.True(thrown.transform.position.z > 8);
		slots.slots[0].button.onClick.Invoke();
		Press(KeyCode.E);
		// Throwing the last rock removes the item and empties slot 0, while the key keeps slot 1.
		// A rock added afterwards takes the free slot 0 again.
		Assert.True(InventorySystem.current.Get(Rock) == null && slots.slots[0].data == null && slots.slots[1].data == key);
		InventorySystem.current.Add(Rock);
		Assert.True(slots.slots[0].data == Rock && slots.slots[1].data == key);
	}

	[Fact]
	public void LookingAtAnOutlinedObjectShowsItsOutline()
	{
		GameObject eye = Obj("Eye"), chest = Obj("Chest", 0, 0, 5), wall = Obj("Wall", 5, 0, 0);
		chest.tag = "Outline";
		Box(chest, trigger: false);
		Box(wall, trigger: false);
		cakeslice.Outline outline = Add<cakeslice.Outline>(chest, o => o.enabled = false);
		Add<OutlineObject>(eye);
		Frames();
		// Eye looks along +z at the chest 5 ahead, which is tagged Outline, so the chest's outline
		// turns on. Turning Eye 90 degrees makes it face the wall at x 5 instead, and the outline
		// turns off.
		Assert.True(outline.enabled);
		eye.transform.rotation = Quaternion.Euler(0, 90, 0);
		Frames();
		Assert.False(outline.enabled);
	}

	[Fact]
	public void TheKeyShowsOnlyAfterTheClue()
	{
		PlayerMovement player = Player();
		GameObject stone = Obj("Stone", 0, 1, 3), key = Obj("Key", active: false), clue = Obj("ClueUI", active: false);
		Box(stone);
		RevealKey reveal = Add<RevealKey>(stone, r =>
		{
			r.objectOfItem = stone; r.key = key; r.clue = clue; r.player = player.controller; r.outline = Add<cakeslice.Outline>(stone);
		});
		Run(0.2f, KeyCode.W);
		Press(KeyCode.E);
		// E before the clue is active leaves the stone in place, the key hidden and the outline
		// erased.
		Assert.True(stone && !key.activeSelf && reveal.outline.eraseRenderer);

		Run(0.3f, KeyCode.S);
		clue.SetActive(true);
		Run(0.3f, KeyCode.W);
		// Once the clue is active, re-entering shows the outline, and E destroys the stone and
		// shows the key.
		Assert.False(reveal.outline.eraseRenderer);
		Press(KeyCode.E);
		Assert.True(!stone && key.activeSelf);
	}

	[Fact]
	public void TheChestOpensOnlyWithTheNeededItemEquipped()
	{
		PlayerMovement player = Player();
		GameObject chest = Obj("Chest", 0, 1, 3), opened = Obj("OpenedChest", active: false), inside = Obj("Sword", active: false), equip = Obj("Rock");
		Box(chest);
		Add<UnlockChest>(chest, c => { c.equippedItem = equip; c.openedChest = opened; c.itemInside = inside; c.playerCollider = player.controller; c.neededItem = "Key"; });
		Run(0.2f, KeyCode.W);
		Press(KeyCode.E);
		Assert.True(chest && !opened.activeSelf);

		Run(0.3f, KeyCode.S);
		equip.name = "Key";
		// Equip is renamed Key, but E after backing away is out of reach and the chest stays. Only
		// E pressed in reach with Key equipped opens it and shows the item inside.
		Run(0.3f, KeyCode.W);
		Run(0.3f, KeyCode.S);
		Press(KeyCode.E);
		Assert.True(chest);
		Run(0.3f, KeyCode.W);
		Press(KeyCode.E);
		Assert.True(!chest && opened.activeSelf && inside.activeSelf);
	}
}
