/*
 * Drives the player-side scripts through the simulated engine loop and checks what they do: menus,
 * the escape pause, walking, crouching, water, jumping, mouse look, free movement, footstep and
 * hiding zones, and the flashlight. Each test builds its scene with the World helpers and sets
 * fields in the builder callbacks. It then advances time with Run, Frames or Press and asserts on
 * transforms, audio sources, cursor state and the build indices collected in loaded.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : World
{
	[Fact]
	public void MainMenuStartLoadsTheNextSceneAndQuitQuits()
	{
		GameObject canvas = Obj("Canvas");
		MainMenu menu = Add<MainMenu>(canvas, m => m.click = Sound(canvas));
		Button start = Add<Button>(Obj("Start", parent: canvas)), quit = Add<Button>(Obj("Quit", parent: canvas));
		start.onClick.AddListener(menu.StartGame);
		quit.onClick.AddListener(menu.QuitGame);
		// Quit is invoked before Start. After Start and one frame, build index 1 is loaded and the
		// Canvas no longer exists.
		Assert.Equal(1, Quits(quit.onClick.Invoke));

		start.onClick.Invoke();
		Assert.True(menu.click.isPlaying);
		Frames();
		Assert.Equal(new[] { 1 }, loaded);
		Assert.Null(GameObject.Find("Canvas"));
	}

	[Fact]
	public void EscapePausesAndResumeOrEscapeResumes()
	{
		Player();
		GameObject camera = Camera.main.gameObject, ui = Obj("EscapeMenu");
		EscMenu menu = Add<EscMenu>(Obj("EscMenu"), m => { m.escapeMenu = ui; m.mainCamera = camera; });
		EscMenuActions actions = Add<EscMenuActions>(ui, a => { a.click = Sound(ui); a.escapeMenu = ui; a.mainCamera = camera; a.menu = menu; });
		Button resume = Add<Button>(Obj("Resume", parent: ui)), quit = Add<Button>(Obj("Quit", parent: ui));
		resume.onClick.AddListener(actions.ResumeGame);
		quit.onClick.AddListener(actions.QuitGame);
		CameraScript look = camera.GetComponent<CameraScript>();
		Frames();
		Assert.False(ui.activeSelf);
		// Escape closes the menu on the first pass and the Resume button closes it on the second.
		// Each opening must show and unlock the cursor and disable CameraScript, and each closing
		// must restore all three.
		foreach (bool byResume in new[] { false, true })
		{
			Press(KeyCode.Escape);
			Assert.True(ui.activeSelf && Cursor.visible && !look.enabled && Cursor.lockState == CursorLockMode.None);
			if (byResume) resume.onClick.Invoke();
			else Press(KeyCode.Escape);
			Assert.True(!ui.activeSelf && !Cursor.visible && look.enabled && Cursor.lockState == CursorLockMode.Locked);
		}
		Press(KeyCode.Escape);
		Assert.True(ui.activeSelf);
		Assert.Equal(1, Quits(quit.onClick.Invoke));
	}

	[Fact]
	public void WalkingMovesOnTheGroundWithFootstepsSwappingSides()
	{
		PlayerMovement player = Player();
		// 0.02 s of W starts the footstep source panned to 0.3. After 0.68 s more with W and D the
		// pan has flipped to -0.3, and then 0.3 s without keys lets the player coast.
		Run(0.02f, KeyCode.W);
		Assert.True(player.steps.isPlaying && player.steps.panStereo == 0.3f);
		Run(0.68f, KeyCode.W, KeyCode.D);
		Assert.Equal(-0.3f, player.steps.panStereo);
		Run(0.3f);
		Vector3 at = player.transform.position;
		// The player must stay at y 1, the height Player() spawns it at above the ground top at 0.
		Assert.True(at.z > 6 && at.x > 5 && Mathf.Abs(at.y - 1) < 0.01f, at.ToString());
	}

	[Fact]
	public void CrouchingIsLowerAndSlowerAndQuieterInWater()
	{
		PlayerMovement player = Player();
		// Compare the walking test: one second of crouched walking ends between z 3.4 and 3.8,
		// with the capsule at crouchHeight 1 and no footsteps. 0.1 s after Ctrl is released the
		// height is back to standingHeight 2.
		Run(1, KeyCode.W, KeyCode.LeftControl);
		Assert.True(player.isCrouching && player.controller.height == 1 && !player.steps.isPlaying);
		Assert.InRange(player.transform.position.z, 3.4f, 3.8f);
		Run(0.1f);
		Assert.Equal(2, player.controller.height);

		// z 60 is where Player() puts the Water trigger. Walking there plays the water source at
		// volume 0.7, crouching backwards drops it to 0.1, and returning to the origin clears
		// isInWater.
		Place(player, 0, 1, 60);
		Run(0.1f, KeyCode.W);
		Assert.True(player.isInWater && player.waterSource.isPlaying);
		Assert.Equal(0.7f, player.waterSource.volume);
		Run(0.6f, KeyCode.S, KeyCode.LeftControl);
		Assert.Equal(0.1f, player.waterSource.volume);
		Place(player, 0, 1, 0);
		Run(0.1f);
		Assert.False(player.isInWater);
	}

	[Fact]
	public void JumpingOnlyLeavesTheGround()
	{
		PlayerMovement player = Player();
		Frames();
		float highest = 0;
		for (int frame = 0; frame < 100; frame++)
		{
			// Space is sent on frame 0 and again on frame 20. Over 100 frames the peak from y 1
			// must stay between 3.5 and 4.05, and the player must end back at y 1 to two decimals.
			EngineLoop.Run(1, frame == 0 || frame == 20 ? new[] { KeyCode.Space } : new KeyCode[0]);
			highest = System.Math.Max(highest, player.transform.position.y);
		}
		Assert.InRange(highest, 3.5f, 4.05f);
		Assert.Equal(1, player.transform.position.y, 2);
	}

	[Fact]
	public void MouseLookPitchesTheCameraWithinNinetyDegreesAndTurnsTheBody()
	{
		PlayerMovement player = Player();
		Transform camera = Camera.main.transform;
		// A vertical delta of 100 in one frame is clamped. Pitch ends at 270, which Unity reports
		// for -90, and a delta of -300 then pins it at 90. The horizontal delta of 1 turns the
		// body 2 degrees.
		EngineLoop.mouseDelta = new Vector2(1, 100);
		Frames();
		Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
		Assert.Equal(270, camera.localEulerAngles.x, 2);
		Assert.Equal(2, player.transform.eulerAngles.y, 2);
		EngineLoop.mouseDelta = new Vector2(0, -300);
		Frames();
		Assert.Equal(90, camera.localEulerAngles.x, 2);
	}

	[Fact]
	public void SmoothedMouseLookPitchesTheCameraAndTurnsItsParent()
	{
		GameObject body = Obj("Body"), camera = Obj("Camera", parent: body);
		Add<MouseCamLook>(camera);
		EngineLoop.mouseDelta = new Vector2(1, 2);
		// Over two frames with delta (1, 2), the parent yaws 12.5 degrees and the camera pitches
		// to 335, that is -25 degrees.
		Frames(2);
		Assert.Equal(12.5f, body.transform.eulerAngles.y, 2);
		Assert.Equal(335, camera.transform.localEulerAngles.x, 2);
	}

	[Fact]
	public void FreeMoveSprintsWithShiftAndEscapeUnlocksTheCursor()
	{
		GameObject mover = Obj("Mover");
		// This CharacterController is the project's own type with a sprintSpeed field, not the
		// UnityEngine one that Player() adds.
		Add<CharacterController>(mover, c => c.sprintSpeed = 20);
		Run(1, KeyCode.W);
		Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
		Assert.Equal(10, mover.transform.position.z, 1);
		// One second of W reaches z 10. One second of S with Shift covers 20 units at sprintSpeed
		// 20, ending at -10.
		Run(1, KeyCode.S, KeyCode.LeftShift);
		Assert.Equal(-10, mover.transform.position.z, 1);
		Press(KeyCode.Escape);
		Assert.Equal(CursorLockMode.None, Cursor.lockState);
	}

	[Fact]
	public void SurfaceAndHidingZonesSwapTheFootstepAndHide()
	{
		PlayerMovement player = Player();
		AudioClip grass = Clip(), wood = Clip(), stone = Clip();
		GameObject woodZone = Obj("Wood", 0, 1, 10), stoneZone = Obj("Stone", 0, 1, 20), hideZone = Obj("Bush", 0, 1, 30);
		Add<ChangeFootstep>(woodZone, z => { z.footstepGrass = grass; z.footstepWood = wood; z.player = player; z.playerCollider = player.controller; });
		Add<ChangeFootStepStone>(stoneZone, z => { z.footstepGrass = grass; z.footstepStone = stone; z.player = player; z.playerCollider = player.controller; });
		Add<HideCheck>(hideZone, z => { z.player = player; z.playerCollider = player.controller; });
		// The zones sit at z 10, 20 and 30 with 2-unit boxes, so the origin is outside all of
		// them. Inside any zone isHiding must be set, and the hiding zone keeps the grass clip.
		foreach ((GameObject zone, AudioClip clip) in new[] { (woodZone, wood), (stoneZone, stone), (hideZone, grass) })
		{
			Box(zone);
			player.transform.position = zone.transform.position;
			Frames();
			Assert.True(player.isHiding && player.steps.clip == clip);
			Place(player, 0, 1, 0);
			Frames();
			Assert.True(!player.isHiding && player.steps.clip == grass);
		}
	}

	[Fact]
	public void FlashlightTogglesTheLightAndTheFog()
	{
		Player();
		GameObject light = Obj("Flashlight");
		Add<Light>(light);
		// lightSource is not public, so Set writes it by reflection. After the first frame the
		// light is off, and each F toggles it, with fog density 0.1 while it is on and 0.2 while
		// it is off.
		ToggleFlashLight toggle = Add<ToggleFlashLight>(Camera.main.gameObject, t => { Set(t, "lightSource", light); t.click = Sound(light); });
		Frames();
		Assert.False(light.activeSelf);
		Press(KeyCode.F);
		Assert.True(light.activeSelf && toggle.click.isPlaying);
		Assert.Equal(0.1f, RenderSettings.fogDensity);
		Press(KeyCode.F);
		Assert.False(light.activeSelf);
		Assert.Equal(0.2f, RenderSettings.fogDensity);
	}
}
