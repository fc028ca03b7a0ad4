/*
 * Drives the game's scripts from text commands. Main feeds each input line to Run, which applies
 * it and then advances one frame of the player loop, and Screen prints what is showing. Loading a
 * scene raises sceneLoaded, and Build answers by creating that scene's objects and wiring their
 * references. It also registers the scene's buttons in a shared table, which Run's default case
 * looks up by name. The table is emptied on each Single load, so only the buttons of the scenes
 * now loaded answer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: builds each scene's objects and Inspector references when it loads, binds
/// the buttons as the scenes' OnClick lists would, runs frames and tells what the screen shows.
/// </summary>
public static class Game
{
    /// <summary>
    /// Seconds per frame for every frame Run steps; wait turns its seconds into frames of this
    /// length.
    /// </summary>
    public const float FrameStep = 0.02f;

    /// <summary>
    /// Only these names pass the load command; PauseMenu is one, though Build creates nothing for
    /// it.
    /// </summary>
    static readonly string[] Scenes = { "NewGame", "Saves", "MainScreen", "PauseMenu" };
    /// <summary>
    /// Button name to handler, filled by the Build methods; each handler gets the rest of the
    /// command line as its argument, and handlers that need none ignore it.
    /// </summary>
    static readonly Dictionary<string, Action<string>> buttons = new Dictionary<string, Action<string>>();

    static Game()
    {
        // Runs once, when Game is first used, so a scene loaded before any use of Game gets no
        // objects or buttons.
        SceneManager.sceneLoaded += Build;
    }

    /// <summary>
    /// Reads the player's commands, one a line, and prints the screen after each.
    /// </summary>
    public static void Main()
    {
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Blank lines are skipped without running a frame.
            if (line.Trim().Length == 0) continue;
            try
            {
                Run(line);
                Console.Write(Screen());
            }
            catch (Exception e)
            {
                // A failing command prints only its message and the loop goes on to the next line;
                // no screen is printed for it, and whatever it changed before failing stays
                // changed.
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    /// <summary>
    /// Runs one command, then one frame: load, key, axis, wait, or a button with its argument.
    /// </summary>
    public static void Run(string command)
    {
        // Splits at the first space only, so an argument keeps its inner spaces: "ChangeName Big
        // Rex" gives "ChangeName" and "Big Rex".
        string[] words = command.Trim().Split(new[] { ' ' }, 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        Action<string> press;
        switch (words[0])
        {
            case "load":
                // Checked here because the stub LoadScene accepts any name.
                if (!Scenes.Contains(arg)) throw new ArgumentException("no scene " + arg);
                SceneManager.LoadScene(arg);
                break;
            case "key":
                // The name must match a KeyCode member exactly; the release is seen only by the
                // frame at the end of Run, which then clears it.
                Input.ReleaseKey((KeyCode)Enum.Parse(typeof(KeyCode), arg));
                break;
            case "axis":
                // Expects two numbers, horizontal then vertical, e.g. "axis -1 1"; with only one,
                // axes[1] throws. The values hold for every later frame until set again.
                string[] axes = arg.Split(' ');
                Input.SetAxis("Horizontal", float.Parse(axes[0], CultureInfo.InvariantCulture));
                Input.SetAxis("Vertical", float.Parse(axes[1], CultureInfo.InvariantCulture));
                break;
            case "wait":
                // Makes round(seconds / FrameStep) frames in all: the loop runs one fewer and the
                // frame after the switch adds the last, so "wait 1" gives 49 + 1 = 50 frames. Zero
                // or a negative number still gives that one closing frame.
                for (int n = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / FrameStep); n > 1; n--)
                {
                    PlayerLoop.RunFrame(FrameStep);
                }
                break;
            default:
                // Any other first word must be a button registered by a loaded scene's build.
                if (!buttons.TryGetValue(words[0], out press)) throw new ArgumentException("no command or button " + words[0]);
                press(arg);
                break;
        }
        // Every command ends with one frame, so a load runs Start on the new objects and a
        // button's effects pass through Update before Screen reads them.
        PlayerLoop.RunFrame(FrameStep);
    }

    /// <summary>
    /// The loaded scenes, then a line for each active object that shows something.
    /// </summary>
    public static string Screen()
    {
        StringBuilder screen = new StringBuilder("[");
        for (int i = 0; i < SceneManager.sceneCount; i++)
        {
            // The first line lists loaded scenes in load order, e.g. "[MainScreen, PauseMenu]".
            screen.Append(i > 0 ? ", " : "").Append(SceneManager.GetSceneAt(i).name);
        }
        screen.AppendLine("]");
        // Active objects of loaded scenes in creation order, so lines come out in the order the
        // Build methods made the objects.
        foreach (Transform shown in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            List<string> parts = new List<string>();
            SpriteRenderer renderer = shown.GetComponent<SpriteRenderer>();
            Image image = shown.GetComponent<Image>();
            TextMeshProUGUI text = shown.GetComponent<TextMeshProUGUI>();
            Rigidbody2D body = shown.GetComponent<Rigidbody2D>();
            if (renderer != null) parts.Add(Look(renderer.sprite, renderer.color));
            // An Image with no sprite is shown as a bar by its fill, as the need gauges are.
            if (image != null) parts.Add(image.sprite != null ? Look(image.sprite, image.color) : "fill=" + Number(image.fillAmount));
            if (text != null) parts.Add("text=" + text.text);
            // Position is printed only away from the origin, and z is never shown.
            if (shown.position.x != 0f || shown.position.y != 0f) parts.Add("pos=(" + Number(shown.position.x) + "," + Number(shown.position.y) + ")");
            if (shown.localScale.x < 0f) parts.Add("mirrored");
            if (body != null) parts.Add(body.bodyType.ToString());
            // Objects with nothing to show, such as plain script holders, get no line.
            if (parts.Count > 0) screen.AppendLine(shown.gameObject.name + ": " + string.Join(" ", parts));
        }
        return screen.ToString();
    }

    static string Look(Sprite sprite, Color32 color)
    {
        // Alpha is left out; no sprite prints an empty name.
        return "sprite=" + (sprite == null ? "" : sprite.name) + " color=(" + color.r + "," + color.g + "," + color.b + ")";
    }

    static string Number(float value)
    {
        // At most three decimals, rounded, with a point in any locale: 0.29951 prints 0.3,
        // -0.70710677 prints -0.707, 2 prints 2.
        return value.ToString("0.###", CultureInfo.InvariantCulture);
    }

    static T Make<T>(string name, Transform parent = null) where T : Component, new()
    {
        // The new object joins the scene loaded last; a null parent leaves it at the root.
        GameObject made = new GameObject(name);
        made.transform.SetParent(parent);
        return made.AddComponent<T>();
    }

    /// <summary>
    /// Blank placeholder art, each sprite named after what it shows.
    /// </summary>
    static SpriteDB Sprites()
    {
        SpriteDB sprites = Make<SpriteDB>("SpriteDB");
        // Each public Sprite field gets a sprite named after the field, so species lookups show as
        // sprite=Cat, sprite=Invalid and so on.
        foreach (var field in typeof(SpriteDB).GetFields().Where(f => f.FieldType == typeof(Sprite)))
        {
            field.SetValue(sprites, new Sprite(field.Name));
        }
        return sprites;
    }

    static void Build(Scene scene, LoadSceneMode mode)
    {
        // A Single load drops the old scene's buttons; an Additive load keeps them beside the new
        // scene's.
        if (mode == LoadSceneMode.Single) buttons.Clear();
        // Scenes with no case here build nothing.
        switch (scene.name)
        {
            case "NewGame":
                BuildNewGame();
                break;
            case "Saves":
                BuildSaves();
                break;
            case "MainScreen":
                BuildMainScreen();
                break;
        }
    }

    static void BuildNewGame()
    {
        // Objects are made in this order, which is also the order their Start methods run in
        // during the load's frame.
        PetCreation creation = Make<PetCreation>("PetCreation");
        MyDataBase database = Make<MyDataBase>("MyDataBase");
        NewGameMenu menu = Make<NewGameMenu>("NewGameMenu");
        menu.PetImage = Make<Image>("preview");
        menu.player = Sprites();
        menu.pt = creation;
        buttons["ChangeName"] = creation.ChangeName;
        buttons["ChangeColor"] = creation.ChangeColor;
        buttons["ChangeType"] = creation.ChangeType;
        buttons["ChangePersonality"] = creation.ChangePersonality;
        buttons["ChangeAccessory"] = creation.ChangeAccessory;
        // The typed argument is ignored. MyDataBase opens its connection in Start, which the load
        // command's own frame has already run, so the insert finds a connection.
        buttons["CreatePet"] = arg => creation.CreatePet(database);
    }

    static void BuildSaves()
    {
        SpriteDB sprites = Sprites();
        GoTo goTo = Make<GoTo>("GoTo");
        GetSaveFromDatabase[] slots = new GetSaveFromDatabase[3];
        for (int i = 0; i < slots.Length; i++)
        {
            // Slots are numbered from 1, and each has its own Image on its own object, so Screen
            // shows one line per slot.
            slots[i] = Make<GetSaveFromDatabase>("slot " + (i + 1));
            slots[i].id = i + 1;
            slots[i].spr = slots[i].gameObject.AddComponent<Image>();
            slots[i].sprdb = sprites;
            slots[i].goTo = goTo;
        }
        // The argument is the 1-based slot number, used both to pick the slot and as the id passed
        // on; 0 or 4 fails with an index error and a non-number with a parse error, which Main
        // prints.
        buttons["PlayerInfGoTo"] = arg => slots[int.Parse(arg) - 1].PlayerInfGoTo(int.Parse(arg));
    }

    static void BuildMainScreen()
    {
        SpriteDB sprites = Sprites();
        PlayerInfo info = Make<PlayerInfo>("pet");
        GameObject pet = info.gameObject;
        // Renderer, body and mover share one object, so the pet's Screen line shows sprite,
        // position, mirroring and body type together.
        info.spr = pet.AddComponent<SpriteRenderer>();
        info.sprdb = sprites;
        pet.AddComponent<Rigidbody2D>();
        pet.AddComponent<PlayerMovement>();

        PlayerNeeds needs = Make<PlayerNeeds>("PlayerNeeds");
        needs.player = info;
        needs.mdb = Make<MyDataBase>("MyDataBase");
        PlayerNeedsGauge gauge = Make<PlayerNeedsGauge>("PlayerNeedsGauge");
        gauge.player = needs;
        // These Images have no sprite, so Screen prints them as hunger: fill=... and so on.
        gauge.hungerBar = Make<Image>("hunger");
        gauge.thirstBar = Make<Image>("thirst");
        gauge.sleepBar = Make<Image>("sleep");
        gauge.funBar = Make<Image>("fun");

        ItemScripts items = Make<ItemScripts>("ItemScripts");
        items.player = info;
        items.needs = needs;
        InventoryItemPanel panel = Make<InventoryItemPanel>("inventory");
        panel.Parent = panel.gameObject;
        panel.ItmScr = items;
        // Starts below the view at y -512; the inventory test expects it at 512 once opened.
        panel.transform.position = new Vector3(0f, -512f, 0f);
        // k runs 1 to 11, giving eleven child texts named Text 1 to Text 11.
        for (int k = 1; k < 12; k++)
        {
            Make<TextMeshProUGUI>("Text " + k, panel.transform);
        }

        CheckMoney money = Make<CheckMoney>("CheckMoney");
        // The coin count is shown by a child text named coins.
        Make<TextMeshProUGUI>("coins", money.transform);
        Make<PauseMenu>("PauseMenu").player = pet;

        DOTweenAnimate animate = Make<DOTweenAnimate>("DOTweenAnimate");
        animate.bg = Make<SpriteRenderer>("background");
        animate.bg.sprite = new Sprite("Room");
        SpriteRenderer curtains = Make<SpriteRenderer>("curtains");
        curtains.sprite = new Sprite("Curtains");
        // The curtains rest at y -8.6; the location change takes them down and back to here.
        curtains.transform.position = new Vector3(0f, -8.6f, 0f);
        animate.curtains = curtains.gameObject;
        animate.InventoryScreen = panel.gameObject;

        buttons["UseItem"] = panel.UseItem;
        buttons["Save"] = arg =>
        {
            needs.PlayerEndNeeds();
            info.Save();
        };
        buttons["OpenInventory"] = arg => animate.OpenInventory();
        buttons["CloseInventory"] = arg => animate.CloseInventory();
        // The argument becomes the new background's sprite name, e.g. "ChangeLocationAnim Park"
        // gives sprite=Park.
        buttons["ChangeLocationAnim"] = arg => animate.ChangeLocationAnim(new Sprite(arg));
    }
}
