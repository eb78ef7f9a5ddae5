/*
 * Checks the lake, where a spectre reacts to thrown rocks, to noise made by wading and to the
 * player's hints and actions. Most tests first call Lake, which builds the lake under the object
 * names its scripts look up and stores the parts in the fields. The speed passed to Lake sets how
 * fast the spectre moves. Throw supplies and throws one rock at a time, and the assertions read
 * the hint text, the sources, AnimateGhost's framesBetweenSwap and the scene reloads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LakeTests : World
{
	/// <summary>
	/// These are filled by Lake, so only the tests that call it may use them.
	/// </summary>
	PlayerMovement player;
	SpectreBehaviour spectre;
	Text text;
	SpectreUI ui;
	InventorySlots slots;
	GameObject black;

	/// <summary>
	/// Gives the SpectreUI object a Text and an Animator. The tests read the hints from that Text,
	/// and Played checks the Animator under the name SpectreText.
	/// </summary>
	static SpectreUI Hints() => Add<SpectreUI>(Obj("SpectreText"), u => { Add<Text>(u.gameObject); Add<Animator>(u.gameObject); });

	// The lake under the names its scripts find: the player on a bank above the water, the spectre, its hints and the boulders.
	void Lake(int speed)
	{
		player = Player(groundY: 5);
		GameObject.Find("Ground").GetComponent<BoxCollider>().size = new Vector3(10, 1, 10);
		GameObject bed = Obj("Lakebed", 0, -1.5f, 35), water = GameObject.Find("Water"), ghost = Obj("Spectre", 0, 6, 14);
		bed.layer = GroundLayer;
		Box(bed, 60, 1, 40, false);
		Place(water.transform, 0, -1, 35);
		// The water box spans x −30 to 30, y −3 to 1 and z 15 to 55. The lakebed, with its top at
		// y −1, lies inside it over the same x and z span.
		water.GetComponent<Collider>().size = new Vector3(60, 4, 40);
		slots = Inventory(player.gameObject);
		GameObject rock = slots.throwRock.rockPrefab;
		Add<ParticleSystem>(rock);
		Add<RockCollision>(rock, r => r.splashSource = Sound(rock));
		ui = Hints();
		text = ui.GetComponent<Text>();
		// Frame0 starts visible and Frame1 hidden, both as children of the ghost; AnimateGhost
		// swaps between them.
		var frames = new List<GameObject> { Obj("Frame0", parent: ghost), Obj("Frame1", parent: ghost, active: false) };
		Box(ghost, 6, 6, 6);
		Add<Animator>(ghost);
		Add<Floater>(ghost, f => f.amplitude = 0.01f);
		Add<AnimateGhost>(ghost, a => a.frames = frames);
		black = Obj("Black", active: false);
		spectre = Add<SpectreBehaviour>(ghost, s =>
		{
			s.meshes = frames; s.player = player.gameObject; s.spectreUI = ui; s.speed = speed;
			s.spectreRestSource = Sound(ghost); s.spectreAlertSource = Sound(ghost);
			s.spectreRestSounds = s.spectreAlertSounds = s.spectreHurtSounds = s.spectreKillSounds = new List<AudioClip> { Clip() };
			s.deathBySpectre = Add<DeathBySpectre>(Obj("SpectreKill"), d => { d.deathSound = Sound(black, 1); d.blackSquare = black; });
		});
		frames.ForEach(f => Add<MeshRenderer>(f));
		Add<BoulderCollapse>(Obj("CollapsingBoulderContainer"), b => b.spectreUI = ui);
		for (int i = 1; i <= 5; i++) Add<Animator>(Obj("CollapseBoulder" + i));
		Sound(GameObject.Find("CollapseBoulder2"));
		Add<ParticleSystem>(Obj("BoulderCollapseParticles"));
		Frames();
	}

	/// <summary>
	/// Adds one rock, equips it from slot 0 and throws it with E. A rock must be added first,
	/// because a throw spends one.
	/// </summary>
	void Throw()
	{
		InventorySystem.current.Add(Rock);
		slots.slots[0].button.onClick.Invoke();
		Press(KeyCode.E);
	}

	AnimateGhost Ghost => spectre.GetComponent<AnimateGhost>();

	[Fact]
	public void TheSpectreAppearsOnTheFirstEntryOnly()
	{
		PlayerMovement player = Player();
		Animator animator = Add<Animator>(Obj("Spectre"));
		SpectreUI hints = Hints();
		Add<SpectreStartCollision>(Box(Obj("SpectreStart", 0, 1, 3)).gameObject, s => { s.player = player.gameObject; s.spectreUI = hints; });
		Frames();
		// Before entry, the spectre waits at its start point with animator speed 0. Entry moves it
		// through fixed points over about 6 s and leaves its speed at 1. A second entry does not
		// move it again.
		Assert.True(animator.transform.position == new Vector3(0, 1.7f, 36.61f) && animator.speed == 0);
		Run(0.2f, KeyCode.W);
		Assert.True(Played("SpectreText", "TextAppear"));
		Assert.Equal(new Vector3(-3.51f, 1.3697777f, 15.73999f), animator.transform.position);
		Run(3);
		Assert.Equal(new Vector3(25.96f, 4.8420906f, -31.76001f), animator.transform.position);
		Run(3);
		Assert.True(animator.transform.position == new Vector3(-6.79f, -0.32f, -19.13f) && animator.speed == 1);
		Run(0.5f, KeyCode.S);
		Run(0.5f, KeyCode.W);
		Assert.Equal(new Vector3(-6.79f, -0.32f, -19.13f), animator.transform.position);
	}

	[Fact]
	public void RocksHurtTheSpectreCollapsingTheBouldersInTurnAndOneInTheWaterDrawsIt()
	{
		Lake(1);
		Assert.True(Ghost.framesBetweenSwap == 10 && spectre.spectreRestSource.isPlaying && !spectre.spectreAlertSource.isPlaying);
		for (int i = 0; i < 5; i++)
		{
			Throw();
			Run(0.6f);
		}
		// After five throws, each 0.6 s apart, the hint reads "Nothing is happening...", the alert
		// sound is playing and the spectre has come nearer.
		Assert.Equal("Nothing is happening...", text.text);
		Assert.True(spectre.spectreAlertSource.isPlaying && spectre.transform.position.z < 13);
		Run(0.6f);
		// The first boulder collapses within 0.6 s while the second has not yet, and all five have
		// collapsed 3 s later.
		Assert.True(Played("CollapseBoulder1", "Boulder1Collapse") && !Played("CollapseBoulder2", "Boulder2Collapse"));
		Run(3);
		for (int i = 2; i <= 5; i++) Assert.True(Played("CollapseBoulder" + i, $"Boulder{i}Collapse"));
		Run(5);
		Assert.Equal(10, Ghost.framesBetweenSwap);

		spectre.speed = 4;
		Throw();
		Run(1.5f);
		// At speed 4, a rock in the water draws the spectre, which sets getRock and raises the
		// frame rate of the swaps from every 10 frames to every 2.
		Assert.True(spectre.getRock && Ghost.framesBetweenSwap == 2);
		Transform rock = GameObject.Find("Rock(Clone)").transform;
		Run(6);
		Assert.Equal(-0.85f, rock.position.y, 3);
		// After 6 s the rock has sunk to y −0.85, getRock is cleared and the spectre is within 6
		// of the rock.
		Assert.True(!spectre.getRock && Vector3.Distance(spectre.transform.position, rock.position) < 6);
		spectre.speed = 0;
		Place(spectre, 4, 0, 20);
		Throw();
		Run(1.5f);
		// With the spectre stopped and placed at x 4, z 20, and later at z 40, a new throw leaves
		// getRock false.
		Assert.False(spectre.getRock);
		Place(spectre, 0, 0, 40);
		Throw();
		Run(11.5f);
		Assert.False(spectre.getRock);
	}

	[Fact]
	public void WadingUprightAlertsTheSpectreWhichComesAndKillsButCrouchingDoesNot()
	{
		Lake(3);
		Place(player, 0, 0, 30);
		Place(spectre, 0, 0, 45);
		Run(1, KeyCode.S, KeyCode.LeftControl);
		// Crouching in the water for 1 s leaves the spectre at rest at z 45.
		Assert.True(player.isInWater && Ghost.framesBetweenSwap == 10);
		Assert.Equal(45, spectre.transform.position.z, 3);
		Run(1.2f);
		// Standing upright for 1.2 s alerts the spectre. It starts coming nearer, tints its first
		// frame red and shows the hurt hint.
		Assert.True(Ghost.framesBetweenSwap == 2 && spectre.spectreAlertSource.isPlaying && spectre.transform.position.z < 42);
		Assert.True(spectre.meshes[0].GetComponent<Renderer>().material.color.r > 0.6f);
		Assert.Equal("The sound is hurting him!", text.text);
		Assert.False(black.activeSelf);
		Run(4.5f);
		// The kill blacks out the screen 4.5 s later, and scene 0 is reloaded one second after
		// that.
		Assert.True(black.activeSelf && loaded.Count == 0);
		Run(1);
		Assert.Equal(new[] { 0 }, loaded);
	}

	[Fact]
	public void HintsShowOnceAndTheBoulderPushedOnceTheSpectreIsBeatenAtTheTempleKillsIt()
	{
		Lake(0);
		GameObject boulder = Obj("FallingBoulder", 0, 10, 0), blade = Obj("Blade Root");
		Renderer keys = Add<MeshRenderer>(Obj("KeyMapping"));
		Add<Animator>(Obj("SpectreExtraGround"));
		Rigidbody body = Add<Rigidbody>(boulder, r => r.useGravity = false);
		Box(boulder, trigger: false);
		Add<ParticleSystem>(boulder);
		Add<FallingBoulderEvent>(boulder, f => { f.splashSource = Sound(boulder); f.risingGroundSound = Clip(); f.spectreUI = ui; });
		Add<PickupItem>(blade, p => p.outline = Add<cakeslice.Outline>(blade));
		var hints = new Dictionary<string, string> { ["Fireplace"] = "He appears", ["Boulder"] = "That boulder", ["Item"] = "He may be", ["ThrowBoulder"] = "I should lure" };
		int x = -4;
		foreach (string checkpoint in hints.Keys)
			Add<TextCheckpoints>(Box(Obj(checkpoint, x += 2, 6, 3), 1, 2, 1).gameObject, c => { c.checkpoint = checkpoint; c.spectreUI = ui; });
		Frames();
		x = -4;
		foreach (string checkpoint in hints.Keys)
		{
			Place(player, x += 2, 6, 3);
			Frames(2);
			Assert.StartsWith(hints[checkpoint], text.text);
			text.text = "";
			Place(player, x, 6, 0);
			Frames(2);
			Place(player, x, 6, 3);
			Frames(2);
			// Leaving and re-entering a checkpoint whose hint has already shown leaves the cleared
			// text empty.
			Assert.Equal("", text.text);
		}
		Assert.True(keys.enabled);

		Place(spectre, 0, 0, 30);
		// The loop runs with hits of 0 and then 4. With the spectre at z 30, neither pass lets E
		// push the boulder: the wait hint shows and the boulder does not spin.
		for (int hits = 0; hits <= 4; hits += 4)
		{
			for (int i = 0; i < hits; i++) spectre.HurtSpectre();
			Run(5.1f);
			Press(KeyCode.E);
			Assert.Equal("Wait for Spectre before pushing the boulder...", text.text);
			Assert.Equal(0, body.angularVelocity.magnitude);
		}
		// Moved to z 28, the spectre is close enough. E then gives the boulder spin and hides the
		// KeyMapping renderer.
		spectre.transform.localPosition = new Vector3(0, 0, 28);
		Run(0.1f);
		Press(KeyCode.E);
		Assert.True(body.angularVelocity.magnitude > 0 && !keys.enabled);

		Place(boulder.transform, 0, 0, 35);
		Frames();
		// The boulder dropped at z 35 kills the spectre: it plays the death and rising-ground
		// animations, stops the ghost animation and the float, and enables the blade pickup and
		// its outline.
		Assert.True(Played("Spectre", "Spectre_Death") && Played("SpectreExtraGround", "RiseGround"));
		Assert.False(Ghost.enabled || spectre.GetComponent<Floater>().enabled);
		Assert.True(blade.GetComponent<PickupItem>().enabled && blade.GetComponent<cakeslice.Outline>().enabled);
		Run(5.1f);
		Assert.Equal("It worked, his spell is broken...", text.text);
	}

	[Fact]
	public void TheGhostShowsItsNextFrameEveryFramesBetweenSwapFramesUntilDisabled()
	{
		GameObject ghost = Obj("Ghost");
		var frames = new List<GameObject> { Obj("A", parent: ghost), Obj("B", parent: ghost, active: false), Obj("C", parent: ghost, active: false) };
		AnimateGhost animate = Add<AnimateGhost>(ghost, a => { a.frames = frames; a.framesBetweenSwap = 2; });
		// With framesBetweenSwap 2, the first frame still shows A and then each frame holds for
		// two, wrapping from C back to A. Exactly one frame is active at any time.
		foreach (int shown in new[] { 0, 1, 1, 2, 2, 0 })
		{
			Frames();
			Assert.True(frames[shown].activeSelf && frames.FindAll(f => f.activeSelf).Count == 1);
		}
		animate.enabled = false;
		Frames(4);
		// Once AnimateGhost is disabled, four more frames leave A showing.
		Assert.True(frames[0].activeSelf);
	}
}
