using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class WerewolfTests : World
{
    static Werewolf_Walk Werewolf(GameObject dest, float z = 20)
    {
        GameObject wolf = Obj("Werewolf", 0, 37.5f, z);
        wolf.tag = "Werewolf";
        Box<BoxCollider>(wolf, 2, 2, 2);
        Add<NavMeshAgent>(wolf, a => a.speed = 10);
        Add<Animator>(wolf);
        Sound(wolf);
        return Add<Werewolf_Walk>(wolf, w => { w.dest = dest; w.howl = w.run = Clip(); w.die = Clip(2); w.werewolf = wolf; w.cable = Obj("Cable", active: false); });
    }

    static GameObject[] Prison(Material off, Material on, out Parent_click puzzle)
    {
        GameObject door = Obj("Prison");
        door.tag = "Prison_door";
        Add<Animation>(door);
        Sound(door);
        var buttons = new GameObject[8];
        var cubes = new Renderer[8];
        for (int i = 0; i < 8; i++)
        {
            buttons[i] = Obj("button" + i, i * 3, 10, 50);
            Box<BoxCollider>(buttons[i], trigger: false);
            Sound(buttons[i]);
            Add<Child_click>(buttons[i]);
            cubes[i] = Add<MeshRenderer>(Obj("cube" + i), r => r.sharedMaterial = off);
        }
        puzzle = Add<Parent_click>(Obj("Parent_button"), p => { p.cubes = cubes; p.materials = new[] { off, on }; p.clicked = new bool[8]; });
        return buttons;
    }

    [Fact]
    public void TheRightButtonsOpenThePrisonAndReleaseTheWerewolf()
    {
        Player();
        Werewolf_Walk wolf = Werewolf(null);
        GameObject dest = Obj("Werewolf_dest", 0, 37.5f, 40);
        Material off = new Material(Shader.Find("Standard")), on = new Material(off);
        GameObject[] buttons = Prison(off, on, out Parent_click puzzle);
        Animation door = GameObject.Find("Prison").GetComponent<Animation>();
        EngineLoop.Run(1);
        foreach (int i in new[] { 0, 2, 5 }) Click(buttons[i]);
        Assert.True(puzzle.cubes[5].sharedMaterial == on && buttons[5].GetComponent<AudioSource>().isPlaying);
        Assert.False(door.IsPlaying("open_door"));
        Click(buttons[0]);
        Click(buttons[6]);
        Assert.True(door.IsPlaying("open_door") && door.GetComponent<AudioSource>().isPlaying);
        AudioSource howl = wolf.GetComponent<AudioSource>();
        Assert.True(howl.clip == wolf.run && howl.loop && howl.isPlaying);
        Assert.Equal(3, wolf.GetComponent<Animator>().speed);
        Run(1);
        Assert.True(wolf.transform.position.z > 29);
    }

    [Fact]
    public void EachPrisonButtonTogglesItsCubeBack()
    {
        Player();
        Werewolf(null);
        Material off = new Material(Shader.Find("Standard")), on = new Material(off);
        GameObject[] buttons = Prison(off, on, out Parent_click puzzle);
        EngineLoop.Run(1);
        for (int i = 0; i < 8; i++)
        {
            Click(buttons[i]);
            Assert.True(puzzle.clicked[i] && puzzle.cubes[i].sharedMaterial == on);
            Click(buttons[i]);
            Assert.True(!puzzle.clicked[i] && puzzle.cubes[i].sharedMaterial == off);
        }
    }

    [Fact]
    public void TheDrawerShowsTheSwordThatKillsTheWerewolfOnAClick()
    {
        Player();
        Werewolf_Walk wolf = Werewolf(null);
        GameObject table = Obj("table", 0, 10, 50), sword = Obj("Sword", active: false);
        table.tag = "Table";
        Box<BoxCollider>(table);
        Add<Animation>(table);
        Sound(table);
        OpenDrawer drawer = Add<OpenDrawer>(table, d => d.sword = sword);
        EngineLoop.Run(1);
        Click(wolf.gameObject);
        Assert.NotEqual(wolf.die, wolf.GetComponent<AudioSource>().clip);

        Click(table);
        Assert.True(table.GetComponent<Animation>().IsPlaying("OpenDrawer") && table.GetComponent<AudioSource>().isPlaying);
        Assert.True(sword.activeSelf && !drawer.enabled);
        Click(wolf.gameObject);
        Assert.Equal(wolf.die, wolf.GetComponent<AudioSource>().clip);
        Assert.True(wolf.cable.activeSelf);
        Run(1);
        Assert.False(wolf);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TheWerewolfChasesAndKillsThePlayerUnlessTheSwordIsEquipped(bool sword)
    {
        PlayerMovement player = Player(groundY: 36);
        Werewolf_Walk wolf = Werewolf(player.gameObject, 30);
        Obj("Werewolf_dest", 0, 37.5f, 15);
        Box<BoxCollider>(Obj("Zone", 0, 37, 15), 4, 4, 4).gameObject.AddComponent<WerewolfAI>();
        GameObject black = Obj("Black", active: false), equip = Obj(sword ? "Sword" : "Rock");
        DeathByWerewolf death = Add<DeathByWerewolf>(wolf.gameObject, d =>
        {
            d.player = player.controller; d.deathSound = Sound(black, 1); d.running = wolf.GetComponent<AudioSource>();
            d.blackSquare = black; d.equippedItem = equip; d.werewolf_Walk = wolf;
        });
        EngineLoop.Run(1);
        wolf.OpenDoor();
        for (int frame = 0; frame < 200 && !black.activeSelf && wolf.cable.activeSelf == false; frame++) EngineLoop.Run(1);
        Assert.True(wolf.transform.position.z < 3);
        Assert.Equal(!sword, black.activeSelf);
        if (!sword)
        {
            Assert.True(death.deathSound.isPlaying && !death.running.enabled && loaded.Count == 0);
            Run(1.1f);
            Assert.Equal(new[] { 0 }, loaded);
            return;
        }
        Assert.True(wolf.cable.activeSelf && wolf.GetComponent<AudioSource>().clip == wolf.die);
        Assert.Equal(0, wolf.GetComponent<Animator>().speed);
        Assert.Equal(wolf.transform.position.y + 0.5f, wolf.cable.transform.position.y, 1);
        float lastY = 0;
        for (int frame = 0; wolf && frame < 500; frame++)
        {
            lastY = wolf.transform.position.y;
            EngineLoop.Run(1);
        }
        Assert.False(wolf);
        Assert.InRange(lastY, 36, 36.3f);
    }
}
