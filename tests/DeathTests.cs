/*
 * Checks the three deaths: the wendigo, a fall and smoke. Each test builds a fresh scene with the
 * World helpers, drives it with time and held keys, and asserts on game state. Every death follows
 * the same pattern: blackSquare is activated and the death sound plays, while scene 0 shows up in
 * loaded only a while later.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class DeathTests : World
{
	[Fact]
	public void TheWendigoRunsUnlessThePlayerHidesCrouchedThenChasesAndKills()
	{
		PlayerMovement player = Player();
		GameObject wendigo = Obj("Wendigo", 0, 1, 30), black = Obj("Black", active: false);
		AudioSource scream = Sound(wendigo);
		Box(wendigo);
		Add<NavMeshAgent>(wendigo, a => a.speed = 10);
		Animator animator = Add<Animator>(wendigo);
		Enemy enemy = Add<Enemy>(wendigo, e => { e.player = player; e.wendigoAnimator = animator; e.stomp = Sound(wendigo); e.enabled = false; });
		DeathByWendigo death = Add<DeathByWendigo>(wendigo, d => { d.player = player.controller; d.deathSound = Sound(Obj("Death"), 1); d.running = scream; d.blackSquare = black; });
		Add<EnteredTerritory>(Box(Obj("Territory", 0, 1, 10), 4, 2, 4).gameObject, t => { t.playerCollider = player.controller; t.player = player; t.animator = animator; });
		Add<HideCheck>(Box(Obj("Bush", 0, 1, 5), 4, 2, 14).gameObject, h => { h.playerCollider = player.controller; h.player = player; });
		Run(3, KeyCode.W, KeyCode.LeftControl);
		// Crouching through the bush at z 5 into the territory at z 10 leaves the player hiding,
		// so the wendigo's IdleToRun animation must not start.
		Assert.True(player.isHiding && player.transform.position.z > 8 && !Played("Wendigo", "IdleToRun"));
		// The player goes back to the origin and then re-enters the territory without crouching;
		// only this second entry starts IdleToRun.
		Place(player, 0, 1, 0);
		Run(0.1f);
		Place(player, 0, 1, 10);
		Run(0.1f);
		Assert.True(Played("Wendigo", "IdleToRun"));
		wendigo.SendMessage("startScream");
		wendigo.SendMessage("Stomp");
		Assert.True(scream.isPlaying && enemy.stomp.isPlaying);
		wendigo.SendMessage("startChase");
		Run(2);
		Assert.True(black.activeSelf && death.deathSound.isPlaying && !scream.enabled);
		Run(1);
		// The reload of scene 0 comes only after a further second, not together with the blackout.
		Assert.Equal(new[] { 0 }, loaded);
	}

	[Fact]
	public void FallingBlacksOutAndReloadsOnlyOnceTheSoundEnds()
	{
		PlayerMovement player = Player();
		GameObject pit = Obj("Pit", 0, 1, 3), black = Obj("Black", active: false);
		Box(pit);
		DeathByFall fall = Add<DeathByFall>(pit, d => { d.player = player.controller; d.deathSound = Sound(pit, 1); d.blackSquare = black; });
		// The blackout comes within 0.3 s. Another 0.6 s, about 0.9 s in all, is still before the
		// reload. The extra 0.5 s after that brings the single load of scene 0.
		Run(0.3f, KeyCode.W);
		Assert.True(black.activeSelf && fall.deathSound.isPlaying);
		Run(0.6f);
		Assert.Empty(loaded);
		Run(0.5f);
		Assert.Equal(new[] { 0 }, loaded);
	}

	[Fact]
	public void SmokeHurtsUntilHealthRegeneratesToItsMaximumOrThePlayerDies()
	{
		PlayerMovement player = Player();
		GameObject smoke = Obj("Smoke", 0, 1, 0), black = Obj("Black", active: false);
		Image red = Add<Image>(Obj("RedCircle"), i => i.color = new Color(1, 0, 0, 0));
		HealthController health = Add<HealthController>(player.gameObject, h =>
		{
			Set(h, "redCircleImage", red); Set(h, "cough", Clip(0.3f)); Set(h, "regenHeavyBrething", Clip(1));
			h.deathSound = Sound(black, 1); h.blackSquare = black;
		});
		Box(smoke);
		ParticleSystem particles = Add<ParticleSystem>(smoke);
		particles.Play();
		Run(0.1f);
		particles.Stop();
		// A 0.1 s exposure to the playing smoke takes 10 off the 255 maximum. The red circle's
		// alpha then shows that loss as 10/255.
		Assert.Equal(245, health.currentHealth);
		Assert.Equal(10 / 255f, red.color.a, 4);
		Assert.True(player.steps.isPlaying);
		Run(3.5f);
		// After 3.5 s, regeneration has begun but has given back less than one point.
		Assert.InRange(health.currentHealth, 245.1f, 246);
		Run(10);
		Assert.Equal(255, health.currentHealth);
		Assert.Equal(0, red.color.a, 2);

		// At 4 health, one more exposure kills: the blackout and death sound start,
		// HealthController is disabled, and the reload follows 1.1 s later.
		health.currentHealth = 4;
		particles.Play();
		Run(0.1f);
		Assert.True(black.activeSelf && health.deathSound.isPlaying && !health.enabled);
		Assert.Empty(loaded);
		Run(1.1f);
		Assert.Equal(new[] { 0 }, loaded);
	}
}
