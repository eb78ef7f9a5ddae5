/*
 * Checks the world scripts: placing windmill parts, the opening and closing cutscenes, random
 * ambient sound, showcase teleport keys, the shadow bias setter, and the rotating and floating
 * props. Each test steps the clock with Run and Press and checks transforms, active flags, audio,
 * fade alpha and RenderSettings fog at fixed times.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests : World
{
	[Fact]
	public void PlacingCableBatteryAndWingCompletesTheWindmill()
	{
		PlayerMovement player = Player();
		GameObject mill = Obj("Windmill"), equip = Obj("Empty"), end = Obj("EndCamera", active: false), walls = Obj("Walls"), fog = Obj("Fog");
		AudioSource sound = Sound(mill);
		Rotate rotor = Add<Rotate>(Obj("Pivot"), r => r.enabled = false);
		RotateLD rotorLD = Add<RotateLD>(Obj("PivotLD"), r => r.enabled = false);
		string[] names = { "Cable", "Battery", "Wing" };
		var parts = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// The spots sit at x 5, 10 and 15 with 2-unit trigger boxes, so the player at the
			// origin is outside all of them.
			GameObject spot = Obj(names[i] + "Spot", 5 * i + 5, 1, 0), placeholder = Obj(names[i] + "Placeholder");
			Box(spot);
			Add<cakeslice.Outline>(placeholder, o => o.eraseRenderer = true);
			parts[i] = Obj(names[i], active: false);
			Add<PlacePart>(spot, p => { p.windmillPart = parts[i]; p.placeholderItem = placeholder; p.equipSlot = equip; p.player = player.controller; p.neededItem = names[i]; });
		}
		Add<WindMIll>(mill, w =>
		{
			w.cable = parts[0]; w.battery = parts[1]; w.wing = parts[2]; w.pivot = rotor.gameObject; w.pivotLD = rotorLD.gameObject;
			w.zidovi = walls; w.fogOkolo = fog; w.kamera = end; w.Player = player.gameObject;
		});
		// An item is equipped by renaming the equip object. neededItem holds the name each spot
		// asks for.
		equip.name = "Cable";
		Place(player, 5, 1, 0);
		Frames();
		Place(player, 0, 1, 0);
		Frames();
		// Pressing E after leaving the cable spot places nothing.
		Press(KeyCode.E);
		Assert.False(parts[0].activeSelf);
		// At i = -1 the player brings the Battery to the Cable spot: the placeholder outline stays
		// hidden and E leaves the placeholder in place. Each later pass brings the matching part,
		// so the outline shows and E destroys the placeholder. Only the third part activates the
		// end camera.
		for (int i = -1; i < 3; i++)
		{
			equip.name = names[i < 0 ? 1 : i];
			Place(player, 5 * System.Math.Max(i, 0) + 5, 1, 0);
			Frames();
			GameObject placeholder = GameObject.Find(names[System.Math.Max(i, 0)] + "Placeholder");
			Assert.Equal(i < 0, placeholder.GetComponent<cakeslice.Outline>().eraseRenderer);
			Press(KeyCode.E);
			Assert.Equal(i >= 0, (bool)!placeholder);
			Assert.Equal(i == 2, end.activeSelf);
			Place(player, 0, 1, 0);
			Frames();
		}
		// Completion plays the mill sound, hides the walls and fog, and deactivates the player.
		// One second later the rotor has turned about 10 degrees on z and the second rotor 100 to
		// 105 degrees on y, and the sound has stopped.
		Assert.True(sound.isPlaying && !walls.activeSelf && !fog.activeSelf && !player.gameObject.activeSelf);
		Run(1);
		Assert.InRange(rotor.transform.eulerAngles.z, 10, 10.5f);
		Assert.InRange(rotorLD.transform.eulerAngles.y, 100, 105);
		Assert.False(sound.isPlaying);
	}

	[Fact]
	public void TheOpeningCutsceneFadesThenThePlayerGetsUpAndTakesControl()
	{
		PlayerMovement player = Player();
		CameraScript look = Camera.main.GetComponent<CameraScript>();
		// The player starts with control off and rolled 270 degrees onto its side.
		player.enabled = look.enabled = false;
		player.transform.rotation = Quaternion.Euler(0, 0, 270);
		GameObject ui = Obj("UI"), info = Obj("PlayerInfo", active: false);
		Image fade = Add<Image>(ui, i => i.color = Color.black);
		Add<OpeningCutscene>(Obj("Cutscene"), c => { c.player = player.gameObject; c.cameraScript = look; c.fade = fade; c.UI = ui; c.playerInfo = info; });
		// At 2.5 s the black fade is half transparent. At 14.5 s the roll is between 280 and 350
		// and the UI is still up. At 17.5 s the UI is gone, PlayerInfo shows, control returns and
		// the roll is back near 360.
		Run(2.5f);
		Assert.Equal(0.5f, fade.color.a, 1);
		Run(12);
		Assert.InRange(player.transform.eulerAngles.z, 280, 350);
		Assert.True(ui.activeSelf && !player.enabled);
		Run(3);
		Assert.True(!ui.activeSelf && info.activeSelf && player.enabled && look.enabled);
		Assert.InRange(player.transform.eulerAngles.z, 359, 360);
	}

	[Fact]
	public void TheClosingCutsceneGlidesThroughThinningFogAndFadesToTheEndText()
	{
		GameObject camera = Obj("EndCamera"), ui = Obj("PlayerUI"), fadeUI = Obj("FadeUI", active: false), end = Obj("TheEnd", active: false);
		Image fade = Add<Image>(fadeUI, i => i.color = new Color(0, 0, 0, 0));
		ClosingCutscene cutscene = Add<ClosingCutscene>(camera, c => { c.PositionB = Obj("PositionB", 0, 0, 200); c.fade = fade; c.PlayerUi = ui; c.fadeUI = fadeUI; c.text = end; });
		// At 1 s the camera is at z 3 and fog density is 0.14. At 21.9 s speed is 10, fog is 0.007
		// and there is no fade yet. At 22.1 s the fade shows without the text, and at 23.2 s the
		// text is up with alpha at least 1.
		Run(1);
		Assert.False(ui.activeSelf);
		Assert.Equal(3, camera.transform.position.z, 1);
		Assert.Equal(0.14f, RenderSettings.fogDensity, 2);
		Run(20.9f);
		Assert.True(cutscene.speed == 10 && RenderSettings.fogDensity == 0.007f && !fadeUI.activeSelf);
		Run(0.2f);
		Assert.True(fadeUI.activeSelf && !end.activeSelf);
		Run(1.1f);
		Assert.True(end.activeSelf && fade.color.a >= 1);
	}

	[Fact]
	public void AmbientSoundPlaysAClipAfterEachRandomWait()
	{
		GameObject ambience = Obj("Ambience");
		AudioSource source = Add<AudioSource>(ambience);
		// prviRand and drugiRand are set to 1 and 2. The checks fall at 0.9, 1.1, 2.4 and 2.7 s
		// and expect silent, playing, silent, playing, with 0.5 s clips.
		Add<PlaySoundAtRandomInterval>(ambience, p => { Set(p, "clips", new[] { Clip(), Clip() }); p.prviRand = 1; p.drugiRand = 2; });
		foreach ((float seconds, bool playing) in new[] { (0.9f, false), (0.2f, true), (1.3f, false), (0.3f, true) })
		{
			Run(seconds);
			Assert.Equal(playing, source.isPlaying);
		}
	}

	[Fact]
	public void ShowcaseKeysTeleportThePlayerAndToggleFogAndLight()
	{
		GameObject player = Obj("Player"), light = Obj("Light");
		var teleports = new Transform[4];
		for (int i = 0; i < 4; i++) teleports[i] = Obj("Teleport" + i, i, 2 * i, 3 * i).transform;
		Add<teleportZaPrikaz>(Obj("Showcase"), t => { t.teleport0 = teleports[0]; t.teleport1 = teleports[1]; t.teleport2 = teleports[2]; t.teleport3 = teleports[3]; t.Player = player; t.svijetlo = light; });
		// Alpha1 + i is the key for digit i + 1, pressed from 4 down to 1, and teleport i sits at
		// (i, 2i, 3i). Alpha5 then turns the fog on with the light off, and a second press turns
		// it back.
		for (int i = 3; i >= 0; i--)
		{
			Press(KeyCode.Alpha1 + i);
			Assert.Equal(teleports[i].position, player.transform.position);
		}
		Press(KeyCode.Alpha5);
		Assert.True(RenderSettings.fog && !light.activeSelf);
		Press(KeyCode.Alpha5);
		Assert.True(!RenderSettings.fog && light.activeSelf);
	}

	[Fact]
	public void ShadowBiasFollowsSetBias()
	{
		GameObject lamp = Obj("Lamp");
		Light light = Add<Light>(lamp);
		LightImprove improve = Add<LightImprove>(lamp);
		Frames();
		// Before setBias is changed the bias reads -1. One frame after setBias becomes 0.5, the
		// light's bias reads 0.5.
		Assert.Equal(-1, light.shadowBias);
		improve.setBias = 0.5f;
		Frames();
		Assert.Equal(0.5f, light.shadowBias);
	}

	[Fact]
	public void RotorsTurnAtTheirSpeedAndTheFloaterAlsoBobs()
	{
		Rotate rotor = Add<Rotate>(Obj("Rotor"));
		RotateLD rotorLD = Add<RotateLD>(Obj("RotorLD"));
		Floater floater = Add<Floater>(Obj("Floater"));
		// Rates follow from the two-second total. The rotor's 20 degrees on z is 10 per second,
		// the second rotor's 200 on y is 100 per second, and the floater's yaw of 30 is 15 per
		// second. The floater's height reads 0.5 at 0.5 s and stays within ±0.5.
		Run(0.5f);
		Assert.Equal(0.5f, floater.transform.position.y, 3);
		Run(1.5f);
		Assert.Equal(20, rotor.transform.eulerAngles.z, 1);
		Assert.Equal(200, rotorLD.transform.eulerAngles.y, 1);
		Assert.Equal(30, floater.transform.eulerAngles.y, 1);
		Assert.InRange(floater.transform.position.y, -0.5f, 0.5f);
	}
}
