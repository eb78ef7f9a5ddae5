/*
 * Checks the werewolf scripts: the button puzzle that opens the prison and sends the werewolf
 * running, the drawer that reveals the sword, and the chase. The chase ends in the player's death
 * or, with the sword equipped, the werewolf's. The Werewolf helper builds a tagged werewolf with a
 * trigger box, a NavMeshAgent at speed 10, an Animator, an AudioSource and its clips. The tests
 * act through World.Click and advance frames.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class WerewolfTests : World
{
	/// <summary>
	/// howl and run share one 0.5 s clip and die lasts 2 s, so an assertion can tell the die clip
	/// apart. The cable starts inactive.
	/// </summary>
	static Werewolf_Walk Werewolf(GameObject dest, float z = 20)
	{
		GameObject wolf = Obj("Werewolf", 0, 37.5f, z);
		wolf.tag = "Werewolf";
		Box(wolf);
		Add<NavMeshAgent>(wolf, a => a.speed = 10);
		Add<Animator>(wolf);
		Sound(wolf);
		return Add<Werewolf_Walk>(wolf, w => { w.dest = dest; w.howl = w.run = Clip(); w.die = Clip(2); w.werewolf = wolf; w.cable = Obj("Cable", active: false); });
	}

	[Fact]
	public void EachButtonTogglesItsCubeAndOnlyTheRightSetOpensThePrisonAndReleasesTheWerewolf()
	{
		Player();
		Werewolf_Walk wolf = Werewolf(null);
		GameObject door = Obj("Prison"), dest = Obj("Werewolf_dest", 0, 37.5f, 40);
		door.tag = "Prison_door";
		Animation opening = Add<Animation>(door);
		Material off = new Material(Shader.Find("Standard")), on = new Material(off);
		var buttons = new GameObject[8];
		var cubes = new Renderer[8];
		for (int i = 0; i < 8; i++)
		{
			buttons[i] = Obj("button" + i, i * 3, 10, 50);
			Box(buttons[i], trigger: false);
			Sound(buttons[i]);
			Add<Child_click>(buttons[i]);
			cubes[i] = Add<MeshRenderer>(Obj("cube" + i), r => r.sharedMaterial = off);
		}
		Parent_click puzzle = Add<Parent_click>(Obj("Parent_button"), p => { p.cubes = cubes; p.materials = new[] { off, on }; p.clicked = new bool[8]; });
		Sound(door);
		Frames();
		// i / 2 picks the button and i % 2 tells first click from second, so every button is
		// turned on and back off, leaving all eight off.
		for (int i = 0; i < 16; i++)
		{
			Click(buttons[i / 2]);
			Assert.True(puzzle.clicked[i / 2] == (i % 2 == 0) && cubes[i / 2].sharedMaterial == (i % 2 == 0 ? on : off));
		}
		// Buttons 2 and 5 alone only play the button sound. Adding 6 opens the door, and the
		// werewolf then loops its run clip with the Animator at speed 3.
		Click(buttons[2]);
		Click(buttons[5]);
		Assert.True(buttons[5].GetComponent<AudioSource>().isPlaying && !opening.IsPlaying("open_door"));
		Click(buttons[6]);
		Assert.True(opening.IsPlaying("open_door") && door.GetComponent<AudioSource>().isPlaying);
		AudioSource howl = wolf.GetComponent<AudioSource>();
		Assert.True(howl.clip == wolf.run && howl.loop && howl.isPlaying && wolf.GetComponent<Animator>().speed == 3);
		// Starting from z 20 at agent speed 10, one second must carry it past z 29.
		Run(1);
		Assert.True(wolf.transform.position.z > 29);
	}

	[Fact]
	public void TheDrawerShowsTheSwordThatKillsTheWerewolfOnAClick()
	{
		Player();
		Werewolf_Walk wolf = Werewolf(null);
		GameObject table = Obj("table", 0, 10, 50), sword = Obj("Sword", active: false);
		table.tag = "Table";
		Box(table);
		Add<Animation>(table);
		Sound(table);
		OpenDrawer drawer = Add<OpenDrawer>(table, d => d.sword = sword);
		Frames();
		// Clicking the werewolf before the drawer is opened must not switch it to the die clip.
		Click(wolf.gameObject);
		Assert.NotEqual(wolf.die, wolf.GetComponent<AudioSource>().clip);

		Click(table);
		Assert.True(table.GetComponent<Animation>().IsPlaying("OpenDrawer") && table.GetComponent<AudioSource>().isPlaying);
		Assert.True(sword.activeSelf && !drawer.enabled);
		Click(wolf.gameObject);
		Assert.Equal(wolf.die, wolf.GetComponent<AudioSource>().clip);
		Assert.True(wolf.cable.activeSelf);
		Run(1);
		// A destroyed Unity object converts to false, so this checks that the werewolf was
		// destroyed within the second.
		Assert.False(wolf);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void TheWerewolfChasesAndKillsThePlayerUnlessTheSwordIsEquipped(bool sword)
	{
		// groundY 36 puts the ground top at 36 and the player at y 37, below the werewolf's 37.5.
		// The werewolf starts at z 30 with the player as its dest.
		PlayerMovement player = Player(groundY: 36);
		Werewolf_Walk wolf = Werewolf(player.gameObject, 30);
		Obj("Werewolf_dest", 0, 37.5f, 15);
		Box(Obj("Zone", 0, 37, 15), 4, 4, 4).gameObject.AddComponent<WerewolfAI>();
		// The two cases differ only in the equipped object's name, Sword or Rock.
		GameObject black = Obj("Black", active: false), equip = Obj(sword ? "Sword" : "Rock");
		DeathByWerewolf death = Add<DeathByWerewolf>(wolf.gameObject, d =>
		{
			d.player = player.controller; d.deathSound = Sound(black, 1); d.running = wolf.GetComponent<AudioSource>();
			d.blackSquare = black; d.equippedItem = equip; d.werewolf_Walk = wolf;
		});
		Frames();
		wolf.OpenDoor();
		// Frames run until the black screen shows, the cable appears, or 200 frames pass.
		for (int frame = 0; frame < 200 && !black.activeSelf && !wolf.cable.activeSelf; frame++) Frames();
		Assert.True(wolf.transform.position.z < 3);
		Assert.Equal(!sword, black.activeSelf);
		if (!sword)
		{
			// Without the sword no scene is loaded at first, and after 1.1 s build index 0 is
			// loaded.
			Assert.True(death.deathSound.isPlaying && !death.running.enabled && loaded.Count == 0);
			Run(1.1f);
			Assert.Equal(new[] { 0 }, loaded);
			return;
		}
		Assert.True(wolf.cable.activeSelf && wolf.GetComponent<AudioSource>().clip == wolf.die);
		Assert.Equal(0, wolf.GetComponent<Animator>().speed);
		// The cable appears 0.5 above the werewolf. The werewolf's last y before destruction must
		// lie between 36 and 36.3, the ground level.
		Assert.Equal(wolf.transform.position.y + 0.5f, wolf.cable.transform.position.y, 1);
		float lastY = 0;
		for (int frame = 0; wolf && frame < 500; frame++)
		{
			lastY = wolf.transform.position.y;
			Frames();
		}
		Assert.False(wolf);
		Assert.InRange(lastY, 36, 36.3f);
	}
}
