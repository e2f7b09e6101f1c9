/*
 * Exercises the game's own scripts through the same harness as the demos: the splash and menu,
 * save slots, walking, NPC patrol and talk, dialogue events, the overlay scene opened at the well,
 * win and lose screens, pickups, doors, energy, global values, inventory windows, pause, fade and
 * warp requests, y-sorting, language keys, and trigger areas. Most tests open scenes with Play and
 * drive them with Host frames, keys and button clicks. Many checks count logged messages with
 * Count instead of reading internal state. The scriptable actions are built with CreateInstance,
 * and their serialized fields are filled through Host.Set.
 */
using System.Collections.Generic;
using System.IO;
using AlmeDex;
using AlmeDex.Demo;
using AlmeDex.GlobalValue;
using Lowscope.Saving;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

public class GameJobs : GameTest
{
    /// <summary>
    /// The slot's metadata entry "savedata" holds a second JSON document as an escaped string,
    /// which names Village as the last scene. That is why the quotes are escaped twice.
    /// </summary>
    void WriteSlot(int slot) => File.WriteAllText(Path.Combine(dataPath, $"slot{slot}.json"),
        "{\"metaData\":{\"savedata\":\"{\\\"lastScene\\\":\\\"Village\\\"}\"}}");

    /// <summary>
    /// At 50 frames a second, 76 frames is just over 1.5 seconds: the logo is fully shown while the
    /// menu is still invisible. About 3.5 seconds later the logo object is destroyed and the menu
    /// is fully shown.
    /// </summary>
    [Fact]
    public void Splash_FadesLogoInThenCrossfadesToMenu()
    {
        Play("Menu");
        Host.Run(76);
        Assert.Equal(1f, Get<CanvasGroup>("Logo").alpha);
        Assert.Equal(0f, Get<CanvasGroup>("Main Menu").alpha);
        Host.Run(100 + 76);
        Assert.Null(Find("Logo"));
        Assert.Equal(1f, Get<CanvasGroup>("Main Menu").alpha);
    }

    /// <summary>
    /// The logo object has no CanvasGroup. One message mentioning the missing canvas group is
    /// logged, and the menu keeps its 0.5, so the missing group stops the whole crossfade, not only
    /// the logo's part.
    /// </summary>
    [Fact]
    public void Splash_WithoutCanvasGroup_LogsErrorAndFadesNothing()
    {
        Make<CanvasGroup>("Menu", 0, 0).alpha = 0.5f;
        Make<SplashScreen>("Splash", 0, 0, "logoObject", new GameObject("Logo"), "menuObject", Find("Menu"));
        Host.Run(10);
        Assert.Equal(1, Count("Canvas Group"));
        Assert.Equal(0.5f, Get<CanvasGroup>("Menu").alpha);
    }

    /// <summary>
    /// Slot 0 is already taken by a saved game, so New Game must use another slot. The active slot
    /// then has no "savedata" metadata, which shows it is not slot 0.
    /// </summary>
    [Fact]
    public void NewGame_TakesFreeSlotAndLoadsVillageWithPlayer()
    {
        WriteSlot(0);
        Play("Menu");
        Host.Click("New Game");
        Host.Frame();
        Assert.True(Loaded("Village") && Loaded("Player") && !Loaded("Menu"));
        Assert.False(SaveMaster.GetMetaData("savedata", out _));
    }

    /// <summary>
    /// With no slot file, Load Game leaves the menu as it is. Once slot 1 holds a save, the same
    /// click loads the saved scene together with Player and drops the menu.
    /// </summary>
    [Fact]
    public void LoadGame_LoadsSavedSceneAndPlayer_EmptySlotLoadsNothing()
    {
        Play("Menu");
        Host.Click("Load Game");
        Host.Frame();
        Assert.True(Loaded("Menu") && !Loaded("Village"));
        WriteSlot(1);
        Host.Click("Load Game");
        Host.Frame();
        Assert.True(Loaded("Village") && Loaded("Player") && !Loaded("Menu"));
    }

    /// <summary>
    /// The Website button and the StringVariable overload each log one OpenURL message carrying
    /// their own address.
    /// </summary>
    [Fact]
    public void OpenURL_BothOverloadsOpenTheUrl()
    {
        Play("Menu");
        Host.Click("Website");
        var variable = ScriptableObject.CreateInstance<StringVariable>();
        variable.Value = "https://example.org/";
        Program.OpenURL.Load(variable);
        Assert.Equal(1, Count("OpenURL: " + Program.WebsiteUrl));
        Assert.Equal(1, Count("OpenURL: https://example.org/"));
    }

    /// <summary>
    /// The scene is loaded in single mode, so after the queued frame Race is active and Menu is
    /// gone.
    /// </summary>
    [Fact]
    public void OpenScene_ReplacesActiveScene()
    {
        Play("Menu");
        ScriptableObject.CreateInstance<ActionOpenScene>().LoadScene("Race");
        Host.Frame();
        Assert.Equal("Race", SceneManager.GetActiveScene().name);
        Assert.False(Loaded("Menu"));
    }

    /// <summary>
    /// 50 frames, or one second, holding D and W move the player by 4 on each axis. The diagonal is
    /// not normalised. Once the player is frozen, holding A leaves x at 4.
    /// </summary>
    [Fact]
    public void Walk_MovesFourUnitsASecond_NotWhileFrozen()
    {
        Play("Player");
        Host.Run(50, KeyCode.D, KeyCode.W);
        Assert.Equal(new Vector3(4, 4), Find("Player").transform.position);
        Get<Mover>("Player").FreezeMovement(true);
        Host.Run(10, KeyCode.A);
        Assert.Equal(4f, Find("Player").transform.position.x, 4);
    }

    /// <summary>
    /// Releasing A gives the Move action a zero value, which the stub raises as canceled, and that
    /// clears InputX and isWalking on the next frame.
    /// </summary>
    [Fact]
    public void WalkAnimation_FollowsMoveAction()
    {
        Play("Player");
        var animator = Get<Animator>("Player");
        Host.Run(1, KeyCode.A);
        Assert.Equal(-1f, animator.GetFloat("InputX"));
        Assert.True(animator.GetBool("isWalking"));
        Host.Frame();
        Assert.Equal(0f, animator.GetFloat("InputX"));
        Assert.False(animator.GetBool("isWalking"));
    }

    /// <summary>
    /// The NPC's position is recorded each frame for 1000 frames. The first frame with x below 6.61
    /// is where it is blocked, and it is still in the same place 20 frames later. On the way to (4,
    /// 3) it passes above the box x 5.5–6.5, y beyond 3.9, and it never enters the wall area x
    /// 5.4–6.6, y 2.1–3.9. It then stands still from 3 to 45 frames after arriving, and later
    /// reaches (6, 6).
    /// </summary>
    [Fact]
    public void Patrol_SidestepsWallWaitsAndWalksOn()
    {
        Play("Village");
        var npc = Find("NPC").transform;
        var path = new List<Vector3>();
        for (int i = 0; i < 1000; i++)
        {
            Host.Frame();
            path.Add(npc.position);
        }
        int blocked = path.FindIndex(p => p.x < 6.61f);
        Assert.Equal(path[blocked], path[blocked + 20]);
        int arrived = path.FindIndex(p => Vector2.Distance(p, new Vector2(4, 3)) < 0.2f);
        Assert.InRange(arrived, 1, 400);
        Assert.Contains(path.GetRange(0, arrived), p => p.x > 5.5f && p.x < 6.5f && p.y > 3.9f);
        Assert.DoesNotContain(path, p => p.x > 5.4f && p.x < 6.6f && p.y > 2.1f && p.y < 3.9f);
        Assert.Equal(path[arrived + 3], path[arrived + 45]);
        Assert.Contains(path.GetRange(arrived, 1000 - arrived), p => Vector2.Distance(p, new Vector2(6, 6)) < 0.2f);
    }

    /// <summary>
    /// Standing 2 units below the NPC puts the player in the talk zone, so the "Press E" prompt
    /// appears. Setting the start node to "2" makes E open the dialogue at that node's line.
    /// Leaving the zone removes the prompt again.
    /// </summary>
    [Fact]
    public void Talk_PromptInZone_EStartsDialogue_PromptHidesOnLeaving()
    {
        Play("Village", "Player");
        Vector3 npc = Find("NPC").transform.position;
        Place("Player", npc.x, npc.y - 2);
        Assert.NotNull(Find("Press E"));
        Get<BaseInteraction>("NPC").startNodeID = "2";
        Host.Run(1, KeyCode.E);
        Assert.Equal("I opened the hidden door for you.", Get<TMPro.TMP_Text>("Line").text);
        Place("Player", -20, -20);
        Assert.Null(Find("Press E"));
    }

    /// <summary>
    /// A bare zone with a tagged player body inside it is enough to take E. The frame before the
    /// key lets the trigger register the player. With no DialogueManager in the scene, one error
    /// naming it is logged.
    /// </summary>
    [Fact]
    public void Talk_WithoutDialogueManager_LogsError()
    {
        Make<BoxCollider2D>("Zone", 0, 0);
        Make<BaseInteraction>("Zone", 0, 0, "dialogueContainer", Program.NpcDialogue);
        Make<Rigidbody2D>("Player", 0, 0).gameObject.tag = "Player";
        Make<BoxCollider2D>("Player", 0, 0);
        Host.Frame();
        Host.Run(1, KeyCode.E);
        Assert.Equal(1, Count("Error: DialogueManager"));
    }

    /// <summary>
    /// The first Space reaches a node whose event reveals the hidden door, and the third Space ends
    /// the dialogue and removes the canvas. The second dialogue chains two nodes: the known event
    /// ActivateQuestNPC sets the NPC's Talk flag, while the unknown name Dance only logs one
    /// warning.
    /// </summary>
    [Fact]
    public void Dialogue_SpaceAdvances_EventsReachHandler_EndHidesCanvas()
    {
        Play("Village", "Player");
        var line = DialogueManager.Instance.dialogueUIManager.lineText;
        DialogueManager.Instance.StartDialogue(Program.NpcDialogue);
        Assert.Equal("Hello, traveller.", line.text);
        Press(KeyCode.Space);
        Assert.NotNull(Find("Hidden Door"));
        Press(KeyCode.Space);
        Press(KeyCode.Space);
        Assert.Null(Find("Dialogue Canvas"));

        var events = ScriptableObject.CreateInstance<DialogueContainerSO>();
        events.nodes.Add(new DialogueNode { ID = "a", eventName = "ActivateQuestNPC", nextID = "b" });
        events.nodes.Add(new DialogueNode { ID = "b", eventName = "Dance" });
        DialogueManager.Instance.StartDialogue(events);
        Press(KeyCode.Space);
        Assert.True(Get<Animator>("NPC").GetBool("Talk"));
        Assert.Equal(1, Count("Warning: Получено неизвестное событие из диалога: Dance"));
    }

    /// <summary>
    /// A nearby player makes the NPC stop as soon as dialogue starts. A distant player lets it keep
    /// walking. Each pass of the loop has the player walk up, press E, and check that the NPC stays
    /// still for 250 frames. The first pass ends the talk by switching off the canvas and the
    /// second by reading to the end; both let the NPC move again within 20 frames.
    /// </summary>
    [Fact]
    public void NpcStopsToTalkWhenClose_AndWalksOnAtEndOrWhenCanvasCloses()
    {
        Play("Village", "Player");
        var npc = Find("NPC").transform;
        Place("Player", 8, 1);
        DialogueManager.Instance.StartDialogue(Program.NpcDialogue);
        Assert.False(Get<Animator>("NPC").GetBool("isMoving"));
        for (int i = 0; i < 3; i++) Press(KeyCode.Space);
        Place("Player", -20, -20);
        DialogueManager.Instance.StartDialogue(Program.NpcDialogue);
        Vector3 before = npc.position;
        Host.Run(250);
        Assert.NotEqual(before, npc.position);
        for (int end = 0; end < 2; end++)
        {
            Host.Run(80);
            Place("Player", npc.position.x, npc.position.y - 2);
            Host.Run(1, KeyCode.E);
            Vector3 stopped = npc.position;
            Host.Run(250);
            Assert.Equal(stopped, npc.position);
            if (end == 0) Find("Dialogue Canvas").SetActive(false);
            else for (int i = 0; i < 3; i++) Press(KeyCode.Space);
            Host.Run(20);
            Assert.NotEqual(stopped, npc.position);
        }
    }

    /// <summary>
    /// While the overlay is shown the main camera is gone and W does not move the player, who stays
    /// at y 2. With sceneToLoad set to 2, the well's dialogue opens Lights and replaces the
    /// overlay. Unloading it brings the camera back.
    /// </summary>
    [Fact]
    public void Overlay_LoadsNearWell_FreezesPlayer_HidesCamera()
    {
        ShowOverlay();
        Assert.Equal("Overlay", SceneManager.GetActiveScene().name);
        Assert.Null(Find("Main Camera"));
        Host.Run(10, KeyCode.W);
        Assert.Equal(2f, Find("Player").transform.position.y);

        var well = Get<GoToEndDialogue>("Well");
        well.UnloadOverlayScene();
        Host.Frame();
        Host.Set(well, "sceneToLoad", 2);
        DialogueManager.Instance.StartDialogue(Program.WellDialogue);
        Press(KeyCode.Space);
        Press(KeyCode.Space);
        Assert.Equal("Lights", SceneManager.GetActiveScene().name);
        Assert.False(Loaded("Overlay"));
        well.UnloadOverlayScene();
        Host.Frame();
        Assert.False(Loaded("Lights"));
        Assert.NotNull(Find("Main Camera"));
    }

    /// <summary>
    /// Away from the well, the dialogue only logs the refusal naming scene 7. With taskId 6, above
    /// the bound of five, the dialogue logs that bound and switches on the inactive
    /// CollectionHealth object instead of loading the overlay, even from a spot by the well.
    /// </summary>
    [Fact]
    public void Overlay_FarFromWell_OrWithTaskAboveFive_DoesNotLoad()
    {
        Play("Village", "Player");
        DialogueManager.Instance.StartDialogue(Program.WellDialogue);
        Press(KeyCode.Space);
        Press(KeyCode.Space);
        Assert.Equal(1, Count("Not transaction to Scene 7"));

        Resources.Load<GlobalValueManager>("GlobalValue").Set("taskId", "6");
        Host.Set(Get<GoToEndDialogue>("Well"), "sceneToLoad", 0);
        var health = new GameObject("CollectionHealth");
        health.SetActive(false);
        Place("Player", -4, 2);
        DialogueManager.Instance.StartDialogue(Program.WellDialogue);
        Press(KeyCode.Space);
        Press(KeyCode.Space);
        Assert.Equal(1, Count("Bigest value 5"));
        Assert.True(health.activeSelf);
        Assert.False(Loaded("Overlay"));
    }

    /// <summary>
    /// Continue pays 20 gold, closes the overlay, restores the camera, and unfreezes the player, so
    /// W now moves the player past 2.5.
    /// </summary>
    [Fact]
    public void Win_ContinueGivesGoldAndBringsBackMovementAndCamera()
    {
        ShowOverlay();
        WinUI.m_Current.Restart();
        Assert.NotNull(Find("Continue Text"));
        Host.Click("Continue");
        Host.Frame();
        Assert.Equal(20, Gold());
        Assert.False(Loaded("Overlay"));
        Assert.NotNull(Find("Main Camera"));
        Host.Run(10, KeyCode.W);
        Assert.True(Find("Player").transform.position.y > 2.5f);
    }

    /// <summary>
    /// Each button costs 10 gold. Restart takes 30 down to 20 and reloads the overlay, logging the
    /// restart message once and keeping the overlay active. Exit then takes it down to 10 and
    /// unloads the overlay.
    /// </summary>
    [Fact]
    public void Lose_RestartTakesGoldAndReloads_ExitTakesGoldAndUnloads()
    {
        ShowOverlay();
        Get<Inventory>("Player").AddItem(Program.Gold, 30);
        Host.Click("Restart");
        Host.Run(5);
        Assert.Equal(20, Gold());
        Assert.Equal(1, Count("Сцена Overlay успешно перезапущена!"));
        Assert.Equal("Overlay", SceneManager.GetActiveScene().name);
        Host.Click("Exit");
        Host.Frame();
        Assert.Equal(10, Gold());
        Assert.False(Loaded("Overlay"));
    }

    /// <summary>
    /// The player enters the gold spot, leaves, and enters again, and ends with 10 gold. Stepping
    /// on the health pickup heals to 0.75 and stores nothing, so GetItem gives null and index −1.
    /// </summary>
    [Fact]
    public void Pickups_GoldStacks_HealthHeals()
    {
        Play("Village", "Player");
        Place("Player", 0, -3);
        Place("Player", 0, 0);
        Place("Player", 0, -3);
        Assert.Equal(10, Gold());
        Place("Player", 2, -3);
        Assert.Equal(0.75f, Get<Health>("Player").CurrentHealth);
        Assert.Null(Get<Inventory>("Player").GetItem(Program.HealthItem, out int index));
        Assert.Equal(-1, index);
    }

    /// <summary>
    /// A player with an inventory but no Health component gets no health item from the pickup.
    /// </summary>
    [Fact]
    public void Pickups_HealthWithoutHealthComponent_GivesNothing()
    {
        Play("Village");
        Make<Rigidbody2D>("Player", 0, 0).gameObject.tag = "Player";
        Make<BoxCollider2D>("Player", 0, 0);
        Make<Inventory>("Player", 0, 0);
        Place("Player", 2, -3);
        Assert.Null(Get<Inventory>("Player").GetItem(Program.HealthItem, out _));
    }

    /// <summary>
    /// Two Player-tagged bodies stand in the doorway and then leave one after the other, yet
    /// exactly one opening and one closing message are logged.
    /// </summary>
    [Fact]
    public void SlidingDoor_OpensOnEnterClosesOnLeave_NeverTwice()
    {
        Play("Village", "Player");
        Place("Player", 0, 4);
        Make<Rigidbody2D>("Second", 0, 4).gameObject.tag = "Player";
        Make<BoxCollider2D>("Second", 0, 4);
        Host.Frame();
        Assert.True(Get<Animator>("Sliding Door").GetBool("Open"));
        Place("Player", 0, 0);
        Place("Second", 0, 0);
        Assert.Equal(1, Count("Дверь открывается"));
        Assert.Equal(1, Count("Дверь закрывается"));
    }

    /// <summary>
    /// Energy starts full at 100. Using 70 succeeds, while using 40 from the remaining 30 fails and
    /// takes nothing. The smoothed bar reaches 0.3 = 30/100 within 100 frames. One second of rest
    /// regains 5, and restoring is capped at 100. With smoothing off, the bar jumps to 0.5 at once.
    /// </summary>
    [Fact]
    public void Energy_UseAllOrNothing_RestoreCapped_RestRegains_BarFollows()
    {
        Play("Player");
        var energy = Get<PlayerEnergy>("Player");
        var bar = Get<Image>("Energy Bar");
        Assert.True(energy.UseEnergy(70));
        Assert.False(energy.UseEnergy(40));
        Assert.Equal(30f, energy.CurrentEnergy);
        Host.Run(100);
        Assert.Equal(0.3f, bar.fillAmount, 3);
        energy.SetResting(true);
        Host.Run(50);
        Assert.Equal(35f, energy.CurrentEnergy, 3);
        energy.RestoreEnergy(100);
        Host.Run(20);
        Assert.Equal(100f, energy.CurrentEnergy);
        Host.Set(Get<EnergyBarUI>("Energy Bar"), "smoothUpdate", false);
        energy.UseEnergy(50);
        Assert.Equal(0.5f, bar.fillAmount);
    }

    /// <summary>
    /// Both scripts work on the shared values asset that Resources.Load returns, the same one the
    /// overlay test edits. After task 3 is added, Biggest is true for 2 and false for 3. An empty
    /// value name makes Increase do nothing and log no warning.
    /// </summary>
    [Fact]
    public void GlobalValues_ChangeAndHelper()
    {
        var change = Make<GlobalVChange>("Values", 0, 0);
        var helper = Make<GlobalValueEventHelper>("Values", 0, 0, "GlobalValueName", "plantId");
        var values = Resources.Load<GlobalValueManager>("GlobalValue");
        change.AddTask("3");
        Assert.True(change.Biggest(2));
        Assert.False(change.Biggest(3));
        change.Increase("5");
        change.Decrease("2");
        change.IncreaseCountCrop("4");
        helper.Increase("2");
        helper.Decrease("1");
        Assert.Equal("3", values.Get("DEMO_Level"));
        Assert.Equal("5", values.Get("plantId"));
        helper.Set("9");
        Assert.Equal("9", values.Get("plantId"));
        helper.GlobalValueName = "";
        helper.Increase("1");
        Assert.Equal(0, Count("Warning"));
    }

    /// <summary>
    /// Without a window reference, Execute does nothing and no pause is raised. With the window
    /// set, the listener named Target gets the chest and the one named Source gets the player, the
    /// pause event is raised once, and the window is switched on.
    /// </summary>
    [Fact]
    public void ItemStorageWindow_WiresListenersPausesAndShows_NoWindowDoesNothing()
    {
        var window = new GameObject("Window");
        var target = Make<InventoryListener>("Target", 0, 0);
        var source = Make<InventoryListener>("Source", 0, 0);
        target.transform.SetParent(window.transform);
        source.transform.SetParent(window.transform);
        window.SetActive(false);
        var player = Make<Inventory>("Player", 0, 0);
        var chest = Make<Inventory>("Chest", 0, 0);
        var windowRef = ScriptableObject.CreateInstance<ScriptableReference>();
        var playerRef = ScriptableObject.CreateInstance<ScriptableReference>();
        playerRef.Reference = player.gameObject;
        var pause = ScriptableObject.CreateInstance<GameEvent>();
        int pauses = 0;
        pause.OnRaised += () => pauses++;
        var action = Host.Set(ScriptableObject.CreateInstance<ActionDisplayItemStorageWindow>(),
            "itemStorageWindow", windowRef, "player", playerRef, "requestPauze", pause);
        action.Execute(chest);
        Assert.Equal(0, pauses);
        windowRef.Reference = window;
        action.Execute(chest);
        Assert.Same(chest, target.Target);
        Assert.Same(player, source.Target);
        Assert.Equal(1, pauses);
        Assert.True(window.activeSelf);
    }

    /// <summary>
    /// Each Execute raises the bool event with its own argument, and listeners receive the values
    /// in call order.
    /// </summary>
    [Fact]
    public void PauseRequest_ReachesListenersWithState()
    {
        var pauseEvent = ScriptableObject.CreateInstance<BoolEvent>();
        var states = new List<bool>();
        pauseEvent.OnRaised += states.Add;
        var action = Host.Set(ScriptableObject.CreateInstance<ActionPauzeGame>(), "pauzeEvent", pauseEvent);
        action.Execute(true);
        action.Execute(false);
        Assert.Equal(new[] { true, false }, states);
    }

    /// <summary>
    /// The fade is started just before a single-mode load of Race. Half alpha after 24 frames fits
    /// a one-second fade at 50 frames a second, and alpha is zero by 54 frames. The Fade object
    /// survives the scene change.
    /// </summary>
    [Fact]
    public void FadeScreen_FadesOutAndSurvivesSceneLoad()
    {
        Play("Menu");
        var fade = Make<FadeImage>("Fade", 0, 0);
        var reference = ScriptableObject.CreateInstance<ScriptableReference>();
        reference.Reference = fade.gameObject;
        Host.Set(ScriptableObject.CreateInstance<ActionFadeScreen>(), "fadeScreenReference", reference).FadeScreen(1);
        SceneManager.LoadScene("Race");
        Host.Run(24);
        Assert.Equal(0.5f, fade.GetComponent<Image>().color.a, 2);
        Host.Run(30);
        Assert.Equal(0f, fade.GetComponent<Image>().color.a);
        Assert.True(Loaded("Race") && Find("Fade") != null);
    }

    /// <summary>
    /// The player collider is a tagged trigger starting at x 5. Entering while the warper has no
    /// Target raises nothing. After the target is set, entering again raises it exactly once, and
    /// its Scene and Position read back the fields set through Host.Set.
    /// </summary>
    [Fact]
    public void WarpRequest_PlayerEnteringRaisesTarget_NoTargetNothing()
    {
        var warpEvent = ScriptableObject.CreateInstance<WarpEvent>();
        var warps = new List<WarpLocation>();
        warpEvent.OnRaised += warps.Add;
        var target = Host.Set(ScriptableObject.CreateInstance<WarpLocation>(), "scene", "Village", "position", new Vector2(1, 2));
        var warper = Make<SceneWarper>("Warper", 0, 0, "warpRequest", warpEvent);
        Make<BoxCollider2D>("Player", 5, 0, "isTrigger", true).gameObject.tag = "Player";
        Place("Player", 0, 0);
        Place("Player", 5, 0);
        warper.Target = target;
        Place("Player", 0, 0);
        Assert.Equal(new[] { target }, warps);
        Assert.Equal("Village", warps[0].Scene);
        Assert.Equal(new Vector2(1, 2), warps[0].Position);
    }

    /// <summary>
    /// At y 1.25 the player's sorting order is −12, so objects higher on screen are drawn behind
    /// lower ones.
    /// </summary>
    [Fact]
    public void YSorting_OrderFollowsY()
    {
        Play("Dungeon");
        Place("Player", 0, 1.25f);
        Assert.Equal(-12, Get<SpriteRenderer>("Player").sortingOrder);
    }

    /// <summary>
    /// Holding U for two frames switches the language label to Russian, and P switches it back. The
    /// guide's prompt shows at (−3, −5.4), and E there opens the welcome line.
    /// </summary>
    [Fact]
    public void DialogPlayer_LanguageKeys_DemoPrompt_EStartsDialogue()
    {
        Play("Village", "Player");
        Assert.Equal("English", Get<TMPro.TMP_Text>("Language").text);
        Host.Run(2, KeyCode.U);
        Assert.Equal("Russian", Get<TMPro.TMP_Text>("Language").text);
        Host.Run(2, KeyCode.P);
        Assert.Equal("English", Get<TMPro.TMP_Text>("Language").text);
        Place("Player", -3, -5.4f);
        Assert.Equal("Talk to the guide (E)", Get<TMPro.TMP_Text>("Interaction UI").text);
        Host.Run(1, KeyCode.E);
        Assert.Equal("Welcome to the village!", Get<TMPro.TMP_Text>("Line").text);
    }

    /// <summary>
    /// These are 3D colliders, and a ball moved in and then out of the trigger area calls enter and
    /// then exit, each once.
    /// </summary>
    [Fact]
    public void TriggerArea_RaisesEnterAndExit()
    {
        var area = Make<triggerArea>("Area", 0, 0);
        Make<BoxCollider>("Area", 0, 0).isTrigger = true;
        Make<BoxCollider>("Ball", 5, 0);
        var calls = new List<string>();
        area.OnEnter.AddListener(() => calls.Add("enter"));
        area.OnExit.AddListener(() => calls.Add("exit"));
        Place("Ball", 0.5f, 0);
        Place("Ball", 5, 0);
        Assert.Equal(new[] { "enter", "exit" }, calls);
    }
}
