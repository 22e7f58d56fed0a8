/*
 * Runs the level scripts, from the opening cut scene, hints, fish and animals to enemies, doors,
 * level goals, boats and the pterodactyl, through the test engine. It checks their timing, spawned
 * clones and saved counters. Count finds spawned copies by their "(Clone)" names. Walker builds an
 * agent with an Animation, a NavMeshAgent and a trigger collider for the chase and hit code to
 * use. Hits come from Touch, which moves a tagged body onto the target for one frame and away for
 * the next, so each call is a single entry into a trigger.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class WorldTests : EngineTest
{
    static int Count(string name) => EngineHost.Objects.Count(o => o.name == name);

    /// <summary>
    /// The trigger radius is set per walker. The bear's is 10, so it notices a player 10 away but
    /// not one 30 away.
    /// </summary>
    static T Walker<T>(string name, float x, float radius = 0.5f) where T : Component, new()
    {
        var walker = Make<T>(name);
        Put(walker.gameObject, x);
        walker.gameObject.AddComponent<Animation>();
        walker.gameObject.AddComponent<NavMeshAgent>().stoppingDistance = 2;
        var trigger = walker.gameObject.AddComponent<Collider>();
        trigger.isTrigger = true;
        trigger.radius = radius;
        return walker;
    }

    /// <summary>
    /// On the first frame the UI and players hide, and by 2.1 s the camera animator is on. Between
    /// 2.1 and 6.2 s a PainFade copy appears, the plane crash object is destroyed and the wreck and
    /// tempPlayer show. The UI and players return between 11.0 and 11.3 s, when tempPlayer hides.
    /// </summary>
    [Fact]
    public void CutSceneHidesPlayersThenCrashesThePlaneAndHandsOver()
    {
        var cut = Make<CutSceneManager>();
        cut.Player = Row(2, true);
        cut.UIs.SetActive(true);
        cut.PlaneCrash.SetActive(true);
        cut.PainFade.SetActive(true);
        var animator = cut.CutCamera.AddComponent<Animator>();
        animator.enabled = false;

        EngineHost.Step();
        Assert.False(cut.UIs.activeSelf || cut.Player.Any(p => p.activeSelf));
        EngineHost.Run(2.1f);
        Assert.True(animator.enabled);
        Assert.Equal(0, Count("PainFade(Clone)"));
        EngineHost.Run(4.1f);
        Assert.Equal(1, Count("PainFade(Clone)"));
        Assert.False(cut.PlaneCrash);
        Assert.True(cut.Planerack.activeSelf && cut.tempPlayer.activeSelf);
        EngineHost.Run(4.8f);
        Assert.False(cut.UIs.activeSelf);
        EngineHost.Run(0.3f);
        Assert.True(cut.UIs.activeSelf && cut.Player.All(p => p.activeSelf));
        Assert.False(cut.tempPlayer.activeSelf);
    }

    /// <summary>
    /// A hint shows on the first frame and then every 5 s. Clearing it and running 4.9 s leaves the
    /// text empty, and another 0.2 s brings a new hint. Once all three have shown, 10 more seconds
    /// bring none.
    /// </summary>
    [Fact]
    public void HintsComeEveryFiveSecondsOncePerHint()
    {
        var hints = Make<HintText>();
        hints.Hintstxt = new[] { "Drink water", "Build a base", "Craft a bow" };
        EngineHost.Step();
        for (int i = 1; i < 3; i++)
        {
            Assert.Contains(hints.AssignedText.text, hints.Hintstxt);
            hints.AssignedText.text = null;
            EngineHost.Run(4.9f);
            Assert.Null(hints.AssignedText.text);
            EngineHost.Run(0.2f);
        }
        Assert.NotNull(hints.AssignedText.text);
        hints.AssignedText.text = null;
        EngineHost.Run(10);
        Assert.Null(hints.AssignedText.text);
    }

    [Fact]
    public void FishSpawnThreeAtATimeForEightWaves()
    {
        // Maxfish is static, so it is cleared before the generator is built.
        FishGenerator.Maxfish = 0;
        var generator = Make<FishGenerator>();
        generator.SpawnPositions = Row(4, true);
        for (int i = 0; i < 4; i++)
            Put(generator.SpawnPositions[i], i * 10);

        // After 5.1 s there are three fish on the first three of the four spawn points. After 60 s
        // more there are 24, eight waves of three.
        EngineHost.Step();
        EngineHost.Run(5.1f);
        var fish = EngineHost.Objects.Where(o => o.name == "Fish(Clone)").Select(f => f.transform.position.x);
        Assert.Equal(new[] { 0f, 10f, 20f }, fish);
        EngineHost.Run(60);
        Assert.Equal(24, Count("Fish(Clone)"));
    }

    [Fact]
    public void FishHitDuringAStabIsCaughtOnceForTwoFood()
    {
        var player = Player();
        Put(player.gameObject, 100);
        var stab = player.gameObject.AddComponent<Animator>();
        var fish = Make<Fishing>("Fish");
        fish.gameObject.AddComponent<Collider>().isTrigger = true;
        fish.Player = player.gameObject;
        var rod = fish.FishOnRod.AddComponent<SkinnedMeshRenderer>();
        rod.enabled = false;
        fish.target = new[] { new GameObject("Target").transform };
        Put(fish.target[0].gameObject, 50);
        var spear = Body("spear", 1000);
        void Strike() => Touch(spear, fish.transform.position.x);

        // Within 1 s the fish has moved toward its target at x 50.
        EngineHost.Run(1);
        Assert.True(fish.transform.position.x > 1);
        // A spear touch does nothing until the player's animator plays Stab. During Stab, two
        // touches catch the fish and the food count ends at 2, not 4.
        Strike();
        Assert.False(fish.fishCaught);
        stab.Play("Stab");
        Strike();
        Strike();
        Assert.True(fish.fishCaught);
        // After 1.5 s the fish shows on the rod and Food is 2 both saved and shown. After 1.5 s
        // more the fish is destroyed and the rod hidden.
        EngineHost.Run(1.5f);
        Assert.True(rod.enabled);
        Assert.Equal(("2", 2), (player.FoodText.text, PlayerPrefs.GetInt("Food")));
        EngineHost.Run(1.5f);
        Assert.False(fish);
        Assert.False(rod.enabled);
    }

    [Fact]
    public void RabbitHopsToWalkPointsAndAnArrowKillsIt()
    {
        var rabbit = Walker<Animals>("Rabbit", 0);
        rabbit.gameObject.tag = "Rabbit";
        rabbit.walkPoints = Row(1, true);
        Put(rabbit.walkPoints[0], 20);
        var arrow = Body("Arrow", 1000);

        // Within 1 s the rabbit plays hop and has passed x 3 on its way to the walk point at x 20.
        EngineHost.Run(1);
        Assert.True(rabbit.GetComponent<Animation>().IsPlaying("hop"));
        var x = rabbit.transform.position.x;
        Assert.True(x > 3);
        // After two arrow touches, TargetReached is 1, one Food clone exists and death plays. The
        // rabbit then stays put and is destroyed between 2.9 and 3.1 s later.
        Touch(arrow, x);
        Touch(arrow, x);
        Assert.Equal(1, PlayerPrefs.GetInt("TargetReached"));
        Assert.Equal(1, Count("Food(Clone)"));
        Assert.True(rabbit.GetComponent<Animation>().IsPlaying("death"));
        EngineHost.Run(2.9f);
        Assert.Equal(x, rabbit.transform.position.x, 1);
        Assert.True(rabbit);
        EngineHost.Run(0.2f);
        Assert.False(rabbit);
    }

    [Fact]
    public void BearChasesBitesAndDiesAfterFifteenVisibleHits()
    {
        var ui = Make<UIController>("UIController");
        var player = Make<PlayerScript_R>("Player");
        player.gameObject.tag = "Player";
        player.gameObject.AddComponent<Collider>();
        Put(player.gameObject, 30);
        var bear = Walker<FoxAI>("BEAR", 0, 10);
        bear.gameObject.AddComponent<Collider>();
        bear.Player = player.gameObject;
        var weapon = Body("weapon", 1000);
        var mesh = weapon.AddComponent<MeshRenderer>();
        void Hit() => Touch(weapon, bear.transform.position.x);

        // The bear finds no target at distance 30. At distance 10, inside its radius, TargetFound
        // is set on the next frame, and after 3 s more it is biting, with player health at 0.95.
        EngineHost.Run(1);
        Assert.False(bear.TargetFound);
        Put(player.gameObject, 10);
        EngineHost.Step();
        Assert.True(bear.TargetFound);
        EngineHost.Run(3);
        Assert.True(bear.GetComponent<Animation>().IsPlaying("4LegsBiteAttack"));
        Assert.Equal(0.95f, player.Health.fillAmount, 3);

        // A hit from a weapon whose mesh is hidden does not count, leaving Health at 15. With the
        // mesh shown, the 15th hit plays the death animation and the 14th does not.
        mesh.enabled = false;
        Hit();
        Assert.Equal(15, bear.Health);
        mesh.enabled = true;
        for (int i = 0; i < 14; i++)
            Hit();
        Assert.False(bear.GetComponent<Animation>().IsPlaying("4LegsDeath"));
        Hit();
        Assert.True(bear.GetComponent<Animation>().IsPlaying("4LegsDeath"));
        // About a second after death, TargetReached is 1, one Food clone exists and the bear is
        // destroyed, while the level has not failed.
        EngineHost.Run(1.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("TargetReached"));
        Assert.Equal(1, Count("Food(Clone)"));
        Assert.False(bear);
        Assert.False(ui.FailPanel.activeSelf);
    }

    [Fact]
    public void PlayerHealthFallsAndFailsTheLevelAtZero()
    {
        var ui = Make<UIController>("UIController");
        var player = Make<PlayerScript_R>();
        // GetHit takes from the health fill: 0.25 leaves 0.75, and a further 1 empties it and
        // opens the fail panel.
        player.GetHit(0.25f);
        Assert.Equal(0.75f, player.Health.fillAmount);
        Assert.False(ui.FailPanel.activeSelf);
        player.GetHit(1);
        Assert.True(ui.FailPanel.activeSelf);
    }

    [Fact]
    public void CastleDoorTrapsAtZeroTargetsOpensAtTwoAndIgnoresOne()
    {
        var door = Make<CloseDoorCastle>();
        door.gameObject.AddComponent<Collider>().isTrigger = true;
        door.gameObject.AddComponent<bl_MiniMapItem>();
        door.TrapDoor.SetActive(true);
        var trap = door.TrapDoor.AddComponent<Animation>();
        var player = Body("Player", 1000);
        void Enter(int targets)
        {
            PlayerPrefs.SetInt("TargetReached", targets);
            Touch(player, 0);
        }

        // Entry is judged by TargetReached. At 1 nothing changes. At 0 the trap plays, the bears
        // show and the minimap marker is removed. At 2 the trap door hides and the RedIndians
        // group shows.
        Enter(1);
        Assert.False(trap.isPlaying || door.Bears.activeSelf || door.RedIndians.activeSelf || !door.TrapDoor.activeSelf);
        Enter(0);
        Assert.True(trap.isPlaying && door.Bears.activeSelf);
        Assert.Null(door.GetComponent<bl_MiniMapItem>());
        Enter(2);
        Assert.False(door.TrapDoor.activeSelf);
        Assert.True(door.RedIndians.activeSelf);
    }

    [Fact]
    public void ExitShowsOnceEachItemIsMoreThanThreeAboveTheStart()
    {
        // Counts are taken on the first frame: 5 wood, and 0 stone and rope. The exit shows only
        // when each count is more than 3 above its start. Wood 9 and stone 4 pass, rope 3 does
        // not, and rope 4 does.
        var level = Make<CollectItemsLevel>();
        PlayerPrefs.SetInt("Woods", 5);
        EngineHost.Step();
        PlayerPrefs.SetInt("Woods", 9);
        PlayerPrefs.SetInt("Stones", 4);
        PlayerPrefs.SetInt("Rope", 3);
        EngineHost.Step();
        Assert.False(level.EndPoint.activeSelf);
        PlayerPrefs.SetInt("Rope", 4);
        EngineHost.Step();
        Assert.True(level.EndPoint.activeSelf);
    }

    [Fact]
    public void BoatWarnsWithoutWoodAndIsBuiltWithSixteenMore()
    {
        // The starting wood, 10, is taken on the boat's first frame.
        PlayerPrefs.SetInt("Woods", 10);
        var boat = Make<Level8Boat>("OldBoat");
        boat.gameObject.AddComponent<Collider>().isTrigger = true;
        var player = Body("Player", 1000);
        EngineHost.Step();

        // Entering the boat's trigger shows the warning, and leaving it hides the warning again.
        Put(player, 0);
        EngineHost.Step();
        Assert.True(boat.Warn.activeSelf);
        Put(player, 1000);
        EngineHost.Step();
        Assert.False(boat.Warn.activeSelf);
        // The build needs 16 wood above the start and does not need the player present. At 25
        // (+15) the old boat stays, and at 26 (+16) the new boat and end point show and the old
        // one is destroyed.
        PlayerPrefs.SetInt("Woods", 25);
        EngineHost.Step();
        Assert.True(boat);
        PlayerPrefs.SetInt("Woods", 26);
        EngineHost.Step();
        Assert.True(boat.EndPoint.activeSelf && boat.Boatnew.activeSelf);
        Assert.False(boat);
    }

    [Fact]
    public void RescueBoatPatrolsThenHeadsForThePlayerOnceTheFireIsLit()
    {
        var ui = Make<UIController>("UIController");
        var boat = Walker<BoatMovement>("Boat", 0);
        boat.GetComponent<NavMeshAgent>().speed = 5;
        boat.GetComponent<NavMeshAgent>().stoppingDistance = 0.5f;
        boat.Target = Row(2, true);
        Put(boat.Target[0], 10);
        Put(boat.Target[1], -10);
        boat.Player = Body("Player", 0);
        boat.Player.transform.position = new Vector3(0, 0, 40);

        // At speed 5 the boat patrols between x 10 and x -10, past x 8 by 2.1 s and past x -8 4 s
        // later.
        EngineHost.Run(2.1f);
        Assert.True(boat.transform.position.x > 8);
        EngineHost.Run(4);
        Assert.True(boat.transform.position.x < -8);
        // Once the fire is lit, the complete panel is still hidden after 6 s and shows by 10 s,
        // the boat having reached the player 40 away on z.
        boat.fire.SetActive(true);
        EngineHost.Run(6);
        Assert.False(ui.CompletePanel.activeSelf);
        EngineHost.Run(4);
        Assert.True(ui.CompletePanel.activeSelf);
    }

    /// <summary>
    /// Each pterodactyl starts at x 60 with slow motion allowed and health 1. A Text child under
    /// description receives the prompt.
    /// </summary>
    static PteroAttack Ptero()
    {
        var ptero = Make<PteroAttack>();
        Put(ptero.gameObject, 60);
        ptero.isSLowMo = true;
        ptero.gameObject.AddComponent<Animator>();
        ptero.gameObject.AddComponent<AudioSource>();
        ptero.gameObject.AddComponent<Collider>().isTrigger = true;
        ptero.gameObject.AddComponent<DinosaurHealth>().health = 1;
        Make<Text>().transform.parent = ptero.description.transform;
        return ptero;
    }

    [Fact]
    public void PterodactylDivesInSlowMotionThenTurnsToADetour()
    {
        var ptero = Ptero();
        var sounds = new List<float>();
        // Every frame up to 9 s is sampled for the dive sound.
        while (Time.time < 9)
        {
            EngineHost.Step();
            if (ptero.GetComponent<AudioSource>().isPlaying)
                sounds.Add(Time.time);
        }
        // The sound is seen on exactly two frames, 4 s apart. The attack flag is set while time
        // still runs at normal speed.
        Assert.Equal(2, sounds.Count);
        Assert.Equal(4, sounds[1] - sounds[0], 1);
        Assert.True(ptero.GetComponent<Animator>().GetBool("attack"));
        Assert.Equal(1, Time.timeScale);

        // By 10 s time has slowed and the "Attack Now!!." prompt shows. By 20 s time is back to 1,
        // the prompt is hidden and currentDest is no longer the target.
        EngineHost.Run(1);
        Assert.True(Time.timeScale < 1);
        Assert.True(ptero.description.activeSelf);
        Assert.Equal("Attack Now!!.", ptero.description.GetComponentInChildren<Text>().text);
        EngineHost.Run(10);
        Assert.Equal(1, Time.timeScale);
        Assert.False(ptero.description.activeSelf);
        Assert.NotEqual(ptero.target.position, ptero.currentDest.position);
    }

    [Fact]
    public void KillingThePterodactylInSlowMotionRestoresTimeAndStopsTheAttack()
    {
        var ptero = Ptero();
        EngineHost.Run(10);
        Assert.True(Time.timeScale < 1);
        // A visible weapon on the pterodactyl for two frames during slow motion sets time back to
        // 1 and clears attack, and the body stays still for the next second.
        var weapon = Body("weapon", ptero.transform.position.x);
        weapon.AddComponent<MeshRenderer>();
        EngineHost.Step();
        EngineHost.Step();
        Assert.Equal(1, Time.timeScale);
        Assert.False(ptero.GetComponent<Animator>().GetBool("attack"));
        var x = ptero.transform.position.x;
        EngineHost.Run(1);
        Assert.Equal(x, ptero.transform.position.x);
    }
}
