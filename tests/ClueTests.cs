using UnityEngine;
using Xunit;

public class ClueTests : World
{
    [Fact]
    public void BloodSplatShowsTheClueOnTheFirstEntryOnly()
    {
        PlayerMovement player = Player();
        GameObject zone = Obj("Blood", 0, 1, 3), clue = Obj("ClueUI", active: false);
        Box<BoxCollider>(zone, 2, 2, 2);
        BloodSplat splat = Add<BloodSplat>(zone, b =>
        {
            b.blood = Add<ParticleSystem>(zone);
            b.bloodSound = Sound(zone);
            b.clue = clue;
            b.player = player.controller;
        });
        Run(0.1f, KeyCode.W);
        Assert.False(clue.activeSelf);
        Run(0.2f, KeyCode.W);
        Assert.True(clue.activeSelf && splat.blood.isPlaying && splat.bloodSound.isPlaying);

        clue.SetActive(false);
        Run(0.5f, KeyCode.S);
        Run(0.5f, KeyCode.W);
        Assert.False(clue.activeSelf);
    }
}
