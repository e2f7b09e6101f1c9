// The start: does the Unity player's part for the game's scripts on the engine stand-in. It registers
// the build list, whose scenes are made in code (objects, serialized fields and event wiring as the
// Inspector would hold them), loads the scene named on the command line (default: build index 0) and
// plays standard input, one line a frame: held keys (W A S D E U P Space), `mouse X Y`, `click`,
// `press NAME` (a UI button), with a leading `N*` to repeat the line N frames. At the end of input it
// prints what is on the screen.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using AlmeDex;
using AlmeDex.Demo;
using AlmeDex.GlobalValue;
using FunkyCode;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Layer numbers become masks as 1 &lt;&lt; layer. ObstacleLayer 8 gives mask 256, used for the
    /// Wall and the patrol's obstacleLayers. NpcLayer 9 gives 512, used for the Guide and
    /// DialogPlayer2D's npcLayer.
    /// </summary>
    public const int NpcLayer = 9, ObstacleLayer = 8;
    /// <summary>
    /// Passed to OpenURL.Load by the Menu scene's Website button.
    /// </summary>
    public const string WebsiteUrl = "https://example.com/";

    // Assets shared by the scenes, made once by Register.
    public static ItemData Gold, HealthItem;
    /// <summary>
    /// Dialogue builds these from pairs of a line and an event name, and the Village scene builder
    /// reads all three.
    /// </summary>
    public static DialogueContainerSO NpcDialogue, WellDialogue, GuideDialogue;
    public static ActionNewGame NewGame;
    public static ActionLoadGame LoadGame;
    public static ActionOpenURL OpenURL;

    public static void Main(string[] args)
    {
        // Register adds the scenes that LoadScene looks up by name or build index. It also fills
        // the asset fields the scene builders read, so it has to come first.
        Register();
        // A name such as Village picks that scene; with no argument, build index 0, the Demos
        // scene, loads.
        if (args.Length > 0) SceneManager.LoadScene(args[0]);
        else SceneManager.LoadScene(0);
        // A frame runs before the first input line is read, with no input set by Play yet.
        Host.Frame();
        string line;
        while ((line = Console.ReadLine()) != null) Play(line);
        PrintScreen();
    }

    static void Play(string line)
    {
        int repeat = 1;
        // A leading count and star, optionally after spaces, sets the repeat: "30*W D" runs 30
        // frames with W and D held. A star later in the line is not a repeat.
        Match m = Regex.Match(line, @"^\s*(\d+)\*(.*)$");
        if (m.Success)
        {
            // Digits past the int range make int.Parse throw an OverflowException, and a count of
            // 0 runs no frame for the line.
            repeat = int.Parse(m.Groups[1].Value);
            line = m.Groups[2].Value;
        }
        // Only spaces split words and empty words are dropped, so an empty line or "5*" still runs
        // its frames with nothing held.
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < repeat; i++)
        {
            // Keys and the click are cleared for each frame, so they count only on frames whose
            // line names them. The mouse position is kept until a later mouse word.
            Host.Keys.Clear();
            Host.Mouse = false;
            // mouse moves w past its two numbers. press takes every later word as one button name,
            // so "press New Game" clicks New Game and ends the scan. Any other word must name a
            // KeyCode, such as W or Space, or it is reported and skipped.
            for (int w = 0; w < words.Length; w++)
            {
                // The two numbers are the next two words, so "mouse 400 300" sets the position to
                // (400, 300, 0); a missing number throws.
                if (words[w] == "mouse") Host.MousePosition = new Vector3(float.Parse(words[++w]), float.Parse(words[++w]));
                else if (words[w] == "click") Host.Mouse = true;
                else if (words[w] == "press") { Host.Click(string.Join(" ", words.Skip(w + 1))); break; }
                else if (Enum.TryParse(words[w], out KeyCode key)) Host.Keys.Add(key);
                else Console.WriteLine("unknown input: " + words[w]);
            }
            // The frame runs once per repeat, so a repeated press line clicks on every one of its
            // frames.
            Host.Frame();
        }
    }

    static void PrintScreen()
    {
        Console.WriteLine("--- screen");
        // Host gives each scene with its objects; only objects active in the hierarchy are listed.
        foreach (var (scene, objects) in Host.Scenes())
        {
            Console.WriteLine("[" + scene + "]");
            foreach (GameObject go in objects.Where(g => g.activeInHierarchy))
            {
                // Three extras can follow an object: a CanvasGroup's alpha, a SpriteRenderer
                // colour other than the default white, and the Gold stack of an Inventory. A
                // missing Inventory or Gold stack yields null, which the pattern skips.
                string extra = go.GetComponent<CanvasGroup>() is CanvasGroup g ? " alpha " + g.alpha : "";
                if (go.GetComponent<SpriteRenderer>() is SpriteRenderer r && !r.color.Equals(Color.white)) extra += " " + r.color;
                if (go.GetComponent<Inventory>()?.GetItem(Gold, out _) is InventoryItem gold) extra += " Gold " + gold.Amount;
                Console.WriteLine("  " + go.name + " " + go.transform.position + extra);
            }
        }
        // Legacy Text and TMP_Text are listed separately, each only while active and enabled.
        foreach (var t in Host.Components<Text>().Where(t => t.isActiveAndEnabled)) Console.WriteLine("text " + t.name + ": " + t.text);
        foreach (var t in Host.Components<TMP_Text>().Where(t => t.isActiveAndEnabled)) Console.WriteLine("text " + t.name + ": " + t.text);
        // Labels and buttons are the texts that GUI.Label and GUI.Button handed to Host.
        foreach (string label in Host.Labels) Console.WriteLine("label: " + label);
        foreach (string button in Host.Buttons) Console.WriteLine("button: " + button);
    }

    /// <summary>
    /// The position is set first, z 0 unless given, and the parent is attached afterwards.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, z);
        if (parent != null) go.transform.SetParent(parent.transform);
        return go;
    }

    /// <summary>
    /// fields alternate a field name and its value, as in Add&lt;Health&gt;(player,
    /// "currentHealth", 0.25f). Host.Set returns the component, so the call can be stored or
    /// chained.
    /// </summary>
    static T Add<T>(GameObject go, params object[] fields) where T : Component => Host.Set(go.AddComponent<T>(), fields);

    /// <summary>
    /// Assets exist only in memory; the name is set before the fields, which use the same name and
    /// value pairs as Add.
    /// </summary>
    static T Asset<T>(string name, params object[] fields) where T : ScriptableObject
    {
        T asset = ScriptableObject.CreateInstance<T>();
        asset.name = name;
        return Host.Set(asset, fields);
    }

    /// <summary>
    /// width and height are the full box size around the object's position, so 2 by 1 reaches 1
    /// unit each way in x and 0.5 in y.
    /// </summary>
    static BoxCollider2D Box(GameObject go, float width, float height, bool trigger) => Add<BoxCollider2D>(go, "size", new Vector2(width, height), "isTrigger", trigger);

    /// <summary>
    /// The button is a child object named name under parent, with onClick as its only listener;
    /// Play's press line names such a button.
    /// </summary>
    static void Button(GameObject parent, string name, UnityAction onClick) => Make(name, parent: parent).AddComponent<Button>().onClick.AddListener(onClick);

    /// <summary>
    /// T is Text or TMP_Text. The GameObject is returned, so callers that want the text component
    /// fetch it with GetComponent.
    /// </summary>
    static GameObject Text<T>(string name, string text, GameObject parent = null) where T : Graphic
    {
        var go = Make(name, parent: parent);
        Host.Set(go.AddComponent<T>(), "text", text);
        return go;
    }

    /// <summary>
    /// The camera sits at z -10 and is tagged MainCamera, which Camera.main needs in order to find
    /// it.
    /// </summary>
    static Camera MainCamera(float size)
    {
        var go = Make("Main Camera", z: -10);
        go.tag = "MainCamera";
        return Add<Camera>(go, "orthographicSize", size);
    }

    /// <summary>Nodes 1..n in order, from pairs of line and event name.</summary>
    static DialogueContainerSO Dialogue(string name, params string[] linesAndEvents)
    {
        var dialogue = Asset<DialogueContainerSO>(name);
        // Each step of 2 makes one node. NpcDialogue's six strings give nodes 1, 2 and 3, with
        // node 2 carrying event OpenDoor; node 3 gets nextID "" because 6 is not less than 6. An
        // odd count would throw at the last pair.
        for (int i = 0; i < linesAndEvents.Length; i += 2)
            dialogue.nodes.Add(new DialogueNode { ID = (i / 2 + 1).ToString(), text = linesAndEvents[i], eventName = linesAndEvents[i + 1], nextID = i + 2 < linesAndEvents.Length ? (i / 2 + 2).ToString() : "" });
        return dialogue;
    }

    /// <summary>The build list: 0 Demos, 1 Dungeon, 2 Lights, 3 Race, 4 Menu, 5 Village, 6 Player, 7 Overlay.</summary>
    public static void Register()
    {
        Gold = Asset<ItemData>("Gold", "ItemName", "Gold");
        HealthItem = Asset<ItemData>("Health", "ItemName", "Health");
        // Both hold scene names from the build list and are shared by the New Game and Load Game
        // actions.
        var firstScene = Asset<StringVariable>("First Scene", "Value", "Village");
        var playerScene = Asset<StringVariable>("Player Scene", "Value", "Player");
        NewGame = Asset<ActionNewGame>("New Game", "firstScene", firstScene, "playerScene", playerScene);
        LoadGame = Asset<ActionLoadGame>("Load Game", "playerScene", playerScene);
        OpenURL = Asset<ActionOpenURL>("Open URL");
        NpcDialogue = Dialogue("NPC Dialogue", "Hello, traveller.", "", "I opened the hidden door for you.", "OpenDoor", "Good luck!", "");
        WellDialogue = Dialogue("Well Dialogue", "An old well.", "", "You look inside...", "");
        GuideDialogue = Dialogue("Guide Dialogue", "Welcome to the village!", "");

        Host.AddScene("Demos", () => Add<MainDemoManager>(Make("MainDemoManager"), "scenesCount", 3));

        Host.AddScene("Dungeon", () =>
        {
            MainCamera(5).gameObject.AddComponent<GUIFPS>();
            var player = Make("Player");
            player.AddComponent<SpriteRenderer>();
            player.AddComponent<DungeonPlayerController>();
            player.AddComponent<SortingOrderByY>();
            var light = Make("Light");
            light.AddComponent<Light2D>();
            light.AddComponent<DemoFollowMouse>();
        });

        Host.AddScene("Lights", () =>
        {
            var light = Make("Light");
            Add<Light2D>(light, "size", 3f);
            Add<DemoLightColorChange>(light, "colors", new[] { Color.red, Color.green, new Color(0, 0, 1) });
            // The light of size 3 sits at the origin, so Box Near at distance 2 is within its
            // reach and Box Far at 8 is not.
            foreach (var (name, x) in new[] { ("Box Near", 2f), ("Box Far", 8f) })
            {
                var box = Make(name, x);
                box.AddComponent<SpriteRenderer>();
                box.AddComponent<LightCollider2D>();
                box.AddComponent<BasicEvents>();
            }
            Add<LightSpriteSample>(Make("LightSpriteSample"), "sprite", Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f)));
        });

        Host.AddScene("Race", () =>
        {
            MainCamera(30).gameObject.AddComponent<FollowRacer>();
            var racer = Make("Racer");
            Add<RacerController>(racer, "audioSource", racer.AddComponent<AudioSource>());
            Make("Road 1").AddComponent<RacerRoad>();
            Make("Road 2", 0, 64).AddComponent<RacerRoad>();
            foreach (var (name, x, type) in new[] { ("Traffic Forward", -3f, RacerOtherController.Type.Forward), ("Traffic Backward", 3f, RacerOtherController.Type.Backward) })
            {
                var car = Make(name, x, 40);
                // Oncoming traffic faces down, so its local moves run down the road.
                if (type == RacerOtherController.Type.Backward) car.transform.Rotate(0, 0, 180);
                Add<RacerOtherController>(car, "type", type, "audioSource", car.AddComponent<AudioSource>());
            }
        });

        Host.AddScene("Menu", () =>
        {
            var logo = Make("Logo");
            logo.AddComponent<CanvasGroup>();
            var menu = Make("Main Menu");
            menu.AddComponent<CanvasGroup>();
            Add<SplashScreen>(Make("SplashScreen"), "logoObject", logo, "menuObject", menu);
            Button(menu, "New Game", NewGame.Execute);
            Button(menu, "Load Game", () => LoadGame.Execute(1));
            Button(menu, "Website", () => OpenURL.Load(WebsiteUrl));
        });

        Host.AddScene("Village", () =>
        {
            var camera = MainCamera(5);
            var listener = camera.gameObject.AddComponent<AudioListener>();

            var manager = Make("DialogueManager");
            var canvas = Make("Dialogue Canvas", parent: manager);
            // The canvas is hidden until a dialogue starts; DialogueManager shows it on
            // StartDialogue and hides it after the last node.
            canvas.SetActive(false);
            var ui = Add<DialogueUIManager>(manager, "dialogueCanvas", canvas, "lineText", Text<TMP_Text>("Line", "", canvas).GetComponent<TMP_Text>());
            // The manager and its UI share one object, which the Guide's BaseContainerDialog is
            // given below.
            Add<DialogueManager>(manager, "dialogueUIManager", ui);

            // The patrol starts at its first point and heads for the second, through the wall.
            var points = new[] { Make("Waypoint 1", 8, 3), Make("Waypoint 2", 4, 3), Make("Waypoint 3", 6, 6) };
            var wall = Make("Wall", 6, 3);
            // On layer 8, so the patrol's obstacle mask of 256 covers it. Its 0.4-wide solid box
            // spans x 5.8 to 6.2, between Waypoint 1 and Waypoint 2.
            wall.layer = ObstacleLayer;
            Box(wall, 0.4f, 1f, false);
            var npc = Make("NPC", 8, 3);
            npc.AddComponent<Rigidbody2D>();
            // The NPC gets two boxes: a 9 by 9 trigger reaching 4.5 units each way, and a 0.8
            // solid box for the body.
            Box(npc, 9, 9, true);
            Box(npc, 0.8f, 0.8f, false);
            var npcAnimator = npc.AddComponent<Animator>();
            npc.AddComponent<SpriteRenderer>();
            Add<NPCWaypointPatrol>(npc, "waypoints", points.Select(p => p.transform).ToArray(), "isRunning", true, "obstacleLayers", (LayerMask)(1 << ObstacleLayer));
            Add<NPCAlmeDexBridge>(npc, "interactionRadius", 5f);
            Add<BaseInteraction>(npc, "dialogueContainer", NpcDialogue, "interactionPromptUI", Text<TMP_Text>("Press E", "Press E", npc));

            var well = Make("Well", -4, 2);
            // sceneToLoad 7 is the Overlay scene in the build list.
            well.tag = "GotoScene";
            Box(well, 2, 2, true);
            Add<GoToEndDialogue>(well, "sceneToLoad", 7, "mainCamera", camera, "audioListener", listener);
            well.AddComponent<GlobalVChange>();
            Add<BaseInteraction>(well, "dialogueContainer", WellDialogue);

            var door = Make("Hidden Door", 10, 0);
            // The door starts inactive. The handler gets it and the NPC's Animator, and
            // NpcDialogue's second node raises the event name OpenDoor.
            door.SetActive(false);
            Add<SceneDialogEventHandler>(Make("Dialogue Events"), "doorObject", door, "npcAnimator", npcAnimator);

            var slidingDoor = Make("Sliding Door", 0, 4);
            Box(slidingDoor, 2, 1, true);
            Add<SlidingDoor>(slidingDoor, "doorAnimator", slidingDoor.AddComponent<Animator>());

            // Each pickup is a 1 by 1 trigger at y -3 that holds the item it gives.
            foreach (var (name, x, item) in new[] { ("Gold Pickup", 0f, Gold), ("Health Pickup", 2f, HealthItem) })
            {
                var pickup = Make(name, x, -3);
                Box(pickup, 1, 1, true);
                Add<CollectionItem>(pickup, "itemToGive", item);
            }

            var guide = Make("Guide", -3, -6);
            // On NpcLayer 9, so the Player scene's npcLayer mask of 512 matches it; Physics2D
            // queries only see colliders whose layer is in the mask.
            guide.layer = NpcLayer;
            Box(guide, 1, 1, false);
            Add<DemoInteraction>(guide, "InteractionText", "Talk to the guide (E)");
            Add<BaseContainerDialog>(guide, "containerSO", GuideDialogue, "manager", manager.GetComponent<DialogueManager>());
        });

        Host.AddScene("Player", () =>
        {
            var player = Make("Player");
            player.tag = "Player";
            player.AddComponent<DungeonPlayerController>();
            player.AddComponent<Rigidbody2D>();
            Box(player, 1, 1, false);
            player.AddComponent<Inventory>();
            // Health starts at 0.25 of the default maxHealth of 1, so Heal has room to raise it.
            Add<Health>(player, "currentHealth", 0.25f);
            player.AddComponent<PlayerEnergy>();
            player.AddComponent<Animator>();
            var animation = player.AddComponent<PlayerAnimation>();
            // performed and canceled both call Move, so it hears both a move and its end; the
            // action raises nothing until Enable is called.
            var move = new InputAction("Move");
            move.performed += animation.Move;
            move.canceled += animation.Move;
            move.Enable();
            var prompt = Text<TMP_Text>("Interaction UI", "");
            // One prompt object serves as InteractionUI and, through its TMP_Text, as
            // InteractionText.
            Add<DialogPlayer2D>(player, "Lanuage", Text<TMP_Text>("Language", "").GetComponent<TMP_Text>(), "npcLayer", (LayerMask)(1 << NpcLayer),
                "InteractionUI", prompt, "InteractionText", prompt.GetComponent<TMP_Text>());
            var bar = Make("Energy Bar");
            bar.AddComponent<Image>();
            bar.AddComponent<EnergyBarUI>();
        });

        Host.AddScene("Overlay", () =>
        {
            var win = Make("WinUI");
            // The Text helper returns the GameObject, and that object is what continueText gets
            // here.
            var winUI = Add<WinUI>(win, "continueText", Text<Text>("Continue Text", "You can go on.", win), "itemToGive", Gold);
            Button(win, "Continue", winUI.Continue);
            var lose = Make("LoseUI");
            var loseUI = Add<LoseUI>(lose, "itemToGive", Gold);
            Button(lose, "Restart", loseUI.BtnRestart);
            Button(lose, "Exit", loseUI.BtnExit);
        });
    }
}
