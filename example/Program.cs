/*
 * Does the engine's part, and no more: builds scene 0, the main menu, and, when scene 1 loads, the
 * player in a small world, wired as the scenes would wire them. Then it runs one frame for each line
 * of standard input: a line's words are the keys held in that frame (KeyCode names such as W,
 * LeftShift, E, F, I, Escape, Space) or the name of a button or slot to click in that frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    const int GroundLayer = 8;
    static bool quit;
    static GameObject equipped;

    static void Main()
    {
        EngineLoop.Reset();
        Application.quitting += () => quit = true;
        SceneManager.sceneLoaded += (scene, mode) => { if (scene.buildIndex == 1) BuildWorld(); };
        BuildMenu();
        Console.WriteLine(Status());
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            var keys = new List<KeyCode>();
            foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                Button button = GameObject.Find(word)?.GetComponent<Button>();
                if (button != null) button.onClick.Invoke();
                else if (Enum.TryParse(word, out KeyCode key)) keys.Add(key);
                else Console.WriteLine($"no key or button named {word}");
            }
            EngineLoop.Run(1, keys.ToArray());
            Console.WriteLine(Status());
        }
        if (quit) Console.WriteLine("The game quit.");
    }

    static string Status()
    {
        if (SceneManager.GetActiveScene().buildIndex == 0) return "scene 0: main menu";
        GameObject player = GameObject.Find("First Person Player");
        string items = InventorySystem.current == null ? "" : string.Join(", ", InventorySystem.current.inventory.Select(i => $"{i.data.displayName} x{i.stackSize}"));
        return $"scene 1 | player {player?.transform.position} | flashlight {(GameObject.Find("Flashlight") ? "on" : "off")}"
            + $" | inventory [{items}] {(GameObject.Find("Inventory") ? "shown" : "hidden")} | equipped {equipped.name}"
            + $" | pause menu {(GameObject.Find("Pause Menu") ? "shown" : "hidden")}{(GameObject.Find("Rock(Clone)") is GameObject rock ? $" | thrown rock at {rock.transform.position}" : "")}";
    }

    static T Add<T>(GameObject o, Action<T> set = null) where T : Component, new()
    {
        T component = o.AddComponent<T>();
        set?.Invoke(component);
        return component;
    }

    static GameObject Make(string name, Vector3 position, GameObject parent = null)
    {
        var o = new GameObject(name);
        o.transform.parent = parent?.transform;
        o.transform.localPosition = position;
        return o;
    }

    static AudioSource Sound(GameObject o, float seconds) =>
        Add<AudioSource>(o, s => s.clip = AudioClip.Create(o.name, (int)(seconds * 44100), 1, 44100, false));

    static Button MakeButton(string name, GameObject parent, UnityEngine.Events.UnityAction onClick)
    {
        GameObject o = Make(name, Vector3.zero, parent);
        Button button = Add<Button>(o, b => b.image = Add<Image>(o));
        button.onClick.AddListener(onClick);
        return button;
    }

    static void BuildMenu()
    {
        GameObject canvas = Make("Main Menu", Vector3.zero);
        MainMenu menu = Add<MainMenu>(canvas, m => m.click = Sound(canvas, 0.2f));
        MakeButton("Start", canvas, menu.StartGame);
        MakeButton("Quit", canvas, menu.QuitGame);
    }

    static void BuildWorld()
    {
        GameObject ground = Make("Ground", new Vector3(0, -0.5f, 0));
        ground.layer = GroundLayer;
        Add<BoxCollider>(ground, c => c.size = new Vector3(100, 1, 100));
        Add<MeshCollider>(Make("Water", new Vector3(0, 0, 30)), c => { c.size = new Vector3(10, 4, 10); c.isTrigger = true; });

        GameObject player = Make("First Person Player", new Vector3(0, 1, 0));
        var controller = Add<UnityEngine.CharacterController>(player);
        Add<PlayerMovement>(player, m =>
        {
            m.controller = controller;
            m.groundCheck = Make("GroundCheck", new Vector3(0, -1, 0), player).transform;
            m.groundmask = 1 << GroundLayer;
            m.standingHeight = 2;
            m.crouchHeight = 1;
            m.steps = Sound(Make("Footsteps", Vector3.zero, player), 0.5f);
            m.waterSource = Sound(Make("Splashes", Vector3.zero, player), 0.5f);
            m.waterSounds = new List<AudioClip> { m.waterSource.clip };
        });
        GameObject camera = Make("Main Camera", new Vector3(0, 0.6f, 0), player);
        camera.tag = "MainCamera";
        Add<Camera>(camera);
        Add<CameraScript>(camera, c => c.playerBody = player.transform);
        GameObject flashlight = Make("Flashlight", Vector3.zero, camera);
        Add<Light>(flashlight);
        ToggleFlashLight toggle = Add<ToggleFlashLight>(camera, t => t.click = Sound(camera, 0.1f));
        typeof(ToggleFlashLight).GetField("lightSource", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(toggle, flashlight);

        var empty = Item("Empty");
        var rock = Item("Rock");
        GameObject inventoryUI = Make("Inventory", Vector3.zero);
        equipped = Make(empty.displayName, Vector3.zero);
        Image equipImage = Add<Image>(equipped, i => i.sprite = empty.icon);
        InventorySlots slots = Add<InventorySlots>(inventoryUI, s => s.slots = new List<Slot>());
        Add<InventorySystem>(Make("Inventory System", Vector3.zero), s => { s.inventorySlots = slots; s.emptySlot = empty; });
        for (int i = 0; i < 4; i++)
        {
            GameObject slot = Make("Slot" + i, Vector3.zero, inventoryUI);
            slots.slots.Add(Add<Slot>(slot, s =>
            {
                s.button = Add<Button>(slot, b => b.image = Add<Image>(slot));
                s.emptySlot = empty;
                s.equipSlot = equipped;
                s.equipUI = equipImage;
            }));
        }
        Add<ShowInventory>(Make("Show Inventory", Vector3.zero), s => { s.inventoryUI = inventoryUI; s.mainCamera = camera; });

        GameObject prefabs = Make("Prefabs", Vector3.zero);
        prefabs.SetActive(false);
        GameObject rockPrefab = Make("Rock", Vector3.zero, prefabs);
        Add<BoxCollider>(rockPrefab, c => c.size = new Vector3(0.3f, 0.3f, 0.3f));
        Add<Rigidbody>(rockPrefab);
        slots.throwRock = Add<ThrowRock>(player, t =>
        {
            t.cam = camera.GetComponent<Camera>();
            t.rockPrefab = rockPrefab;
            t.emptySlot = empty;
            t.equipUI = equipped;
            t.equipImage = equipImage;
            t.inventory = inventoryUI;
            t.inventoryItemData = rock;
        });

        GameObject pauseMenu = Make("Pause Menu", Vector3.zero);
        EscMenu escMenu = Add<EscMenu>(Make("Esc Menu", Vector3.zero), m => { m.escapeMenu = pauseMenu; m.mainCamera = camera; });
        EscMenuActions actions = Add<EscMenuActions>(pauseMenu, a =>
        {
            a.click = Sound(pauseMenu, 0.2f);
            a.escapeMenu = pauseMenu;
            a.mainCamera = camera;
            a.menu = escMenu;
        });
        MakeButton("Resume", pauseMenu, actions.ResumeGame);
        MakeButton("Quit", pauseMenu, actions.QuitGame);

        GameObject pickup = Make("Rock to pick up", new Vector3(0, 1, 2));
        Add<BoxCollider>(pickup, c => { c.size = new Vector3(2, 2, 2); c.isTrigger = true; });
        Add<PickupItem>(pickup, p =>
        {
            p.objectOfItem = pickup;
            p.item = rock;
            p.player = controller;
            p.outline = Add<cakeslice.Outline>(pickup);
        });
    }

    static InventoryItemData Item(string name)
    {
        var item = ScriptableObject.CreateInstance<InventoryItemData>();
        item.id = item.displayName = name;
        item.icon = Sprite.Create(null, new Rect(), default);
        return item;
    }
}
