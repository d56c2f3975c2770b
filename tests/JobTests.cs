/*
 * These tests build the game scene with Start, which can first save one tag. They then step time
 * with Host.Frame and check components, save data and everything written to the console. The
 * constructor gives each test its own temporary persistent-data folder and sends Console output to
 * a StringWriter, so lines from analytics, the store, audio and social can be compared as exact
 * text. Dispose clears the hosted scene and deletes the folder. Parallel runs are turned off
 * because the console, the data path and StoreController.paid are shared static state.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs, on the scene the example builds; each test clears the scene.
/// </summary>
public class JobTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new class instance for every test, so each test gets a fresh empty folder
    /// and no save file from an earlier test.
    /// </summary>
    readonly string folder = Directory.CreateTempSubdirectory().FullName;
    readonly StringWriter output = new StringWriter();

    public JobTests()
    {
        Application.persistentDataPath = folder;
        // Assertions compare the whole captured text, so any earlier console line would break an
        // exact match such as the empty string in MutedGamePlaysNoSound.
        Console.SetOut(output);
    }

    public void Dispose()
    {
        // The scene is cleared before the folder is deleted, so the next test rebuilds from
        // nothing.
        Host.Clear();
        Directory.Delete(folder, true);
    }

    /// <summary>
    /// The optional tag is written to "break.sav" before Scene.Build, so the scene starts with that
    /// save. For example, Start("stdleveltag", 30) makes GetCurrentLevel return 30. One 0.1 s frame
    /// then lets components finish starting up.
    /// </summary>
    static Scene Start(string tag = null, object value = null)
    {
        if (tag != null)
        {
            var writer = ES2Writer.Create("break.sav");
            writer.Write(value, tag);
            writer.Save();
        }
        var scene = Scene.Build();
        Host.Frame(0.1f);
        return scene;
    }

    static T Under<T>(Component parent, string name = "Part") where T : Component, new() => Scene.Make<T>(name, parent.transform);

    /// <summary>
    /// Several tests index into this array, such as [1] and [0], so they depend on the order of the
    /// hierarchy.
    /// </summary>
    static T[] All<T>(Component root) => root.GetComponentsInChildren<T>();

    [Fact]
    public void APickIsSavedAndLoadedAtTheNextStartWhereMissingTagsGiveTheStartValues()
    {
        Start("stdleveltag", 30);
        // Nothing has saved a ship id yet, so the load fails and the current ship stays at ship1.
        Assert.Equal((false, ShipId.ship1), (SaveGameManager.Instance.LoadShipId().success, GameManager.Instance.CurrentShipId));
        GameManager.Instance.SetCurrentShipId(ShipId.ship1);
        // Picking ship1 again does not set the picked-other-ship achievement.
        Assert.False(SaveGameManager.Instance.LoadShipPickedAchievement().value);
        GameManager.Instance.SetCurrentShipId(ShipId.ship2);
        // Clearing the scene and rebuilding with no tag makes everything come from the save file.
        // That gives ship2, picked, level 30 and no ads bought.
        Host.Clear();
        Start();
        var game = GameManager.Instance;
        Assert.Equal((ShipId.ship2, true, 30, false), (game.CurrentShipId, game.HasPickedOtherShip(), game.GetCurrentLevel(), game.BoughtNoAds()));
    }

    [Fact]
    public void ShipsUnlockByLevelShip5ByNoAdsAndUnknownIdsFallBack()
    {
        Start("stdleveltag", 25);
        var ships = ShipManager.Instance;
        // An unknown id such as 9 gets the highest possible price, and GetShipFromId falls back to
        // the first ship.
        Assert.Equal(int.MaxValue, ShipIdsAndPrices.PriceIntFromShipId((ShipId)9));
        // At level 25 ship2 is unlocked but ship3 is not. Ship5 stays locked until no ads is
        // bought.
        Assert.Equal((true, false, false), (ships.IsShipBought(ShipId.ship2), ships.IsShipBought(ShipId.ship3), ships.IsShipBought(ShipId.ship5)));
        Assert.Same(ships.GetShips()[0].ship, ships.GetShipFromId((ShipId)9));
    }

    [Fact]
    public void ShopShowsEachShipBoughtOrLocked()
    {
        var scene = Start("stdleveltag", 30);
        scene.shop.Show();
        var rows = scene.Rows();
        // There are five rows, two units apart, from y = 4 down to y = -4.
        Assert.Equal(new float[] { 4, 2, 0, -2, -4 }, rows.Select(r => r.transform.localPosition.y));
        // Row 1 (ship2, bought) shows its second sprite with particles playing. Row 2 (ship3,
        // locked) does not.
        Assert.Equal(new[] { true, false }, rows.Skip(1).Take(2).Select(r => All<SpriteRenderer>(r)[1].enabled && All<ParticleSystem>(r)[0].isPlaying));
        // The locked ship3 row shows the price "50". The no-ads tag count on row 4 plus the text
        // count on bought row 1 comes to exactly 1.
        Assert.Equal(("50", 1), (All<TextMesh>(rows[2])[0].text, All<ShipShopPriceTagNoAds>(rows[4]).Length + All<TextMesh>(rows[1]).Length));
        scene.shop.Hide();
        Assert.False(scene.shop.IsOn());
    }

    [Fact]
    public void TappingABoughtShipPicksItAndLockedShipsDoNot()
    {
        var rows = Start("stdleveltag", 30).Rows();
        // Clicking locked row 3 leaves no trace. Row 4 asks the store for noads, which answers
        // unpaid, so the saved ship stays ship2.
        rows[1].OnClick();
        rows[3].OnClick();
        rows[4].OnClick();
        Assert.Equal(ShipId.ship2, SaveGameManager.Instance.LoadShipId().value);
        Assert.Equal("analytics: ship_pick id=ship2\nstore: purchase noads unpaid\n", output.ToString());
    }

    [Fact]
    public void StoreAnswersUnpaidUnlessATestPays()
    {
        var scene = Start();
        // With paid false, neither the purchase nor the restore reaches the listener, so nothing
        // is saved.
        InappManager.Instance.BuyNoAds();
        scene.restore.OnClick();
        Assert.False(SaveGameManager.Instance.SaveGameExists());
        // Once paid is set, restore passes back every product the controller was given. That saves
        // no ads and unlocks ship5.
        StoreController.paid = true;
        scene.restore.OnClick();
        Assert.True(SaveGameManager.Instance.LoadNoAds().value && ShipManager.Instance.IsShipBought(ShipId.ship5));
    }

    [Fact]
    public void OverlayButtonsTakeTheSchemeColourAndOpenTheirScreens()
    {
        var scene = Start();
        scene.achievements.OnClick();
        scene.highScore.OnClick();
        Assert.Equal("social: achievements shown\nsocial: leaderboard shown\n", output.ToString());
        // The high-score button takes the scheme colour (0.2, 0.4, 0.8). In this scene the restore
        // button's object is inactive, yet the earlier test could still call its OnClick directly.
        Assert.Equal((new Color(0.2f, 0.4f, 0.8f), false), (scene.highScore.GetComponent<UnityEngine.UI.Image>().color, scene.restore.gameObject.activeSelf));
    }

    [Fact]
    public void ShipShieldsDiesAndRevives()
    {
        var parent = Start().shop;
        var ship = UnityEngine.Object.Instantiate(ShipManager.Instance.GetShipFromId(ShipId.ship1), parent.transform);
        Assert.Equal(new[] { new Color(1, 0.8f, 0.2f), Color.white }, All<SpriteRenderer>(ship).Take(2).Select(x => x.color));
        Host.Frame(0.1f);
        ship.TurnOnShield();
        // The shield ties the ship to the global clock key "Ship".
        Assert.Equal(("Ship", true), (ship.Time.globalClockKey, ship.IsShieldOn()));
        ship.Revive();
        Assert.False(ship.IsShieldOn());
        ship.transform.position = new Vector3(3, 1, 0);
        // Dying on a right-side line puts particles at the ship's x = 3, turned 180° about y.
        // Dying on an arm moves the ship to x = -90 and puts unrotated particles there.
        ship.KillOnLine(Game.ShipSide.Right);
        ship.KillOnArm();
        Assert.Equal(-90, ship.transform.position.x);
        var particles = All<DestroyOneShotParticleSystem>(parent).Select(x => (x.transform.position.x, x.transform.rotation));
        Assert.Equal(new[] { (3f, Quaternion.Euler(0, 180, 0)), (-90f, Quaternion.identity) }, particles);
        Assert.Equal("audio: shieldOn\naudio: die\naudio: dieArm\n", output.ToString());
        // After 5 s and one more frame, both one-shot particle systems have removed themselves.
        Host.Frame(5f);
        Host.Frame(0.1f);
        Assert.Empty(All<DestroyOneShotParticleSystem>(parent));
    }

    [Fact]
    public void MutedGamePlaysNoSound()
    {
        // With the saved mute flag set to true, PlaySfx writes no audio line.
        Start("mute", true);
        SoundManager.Instance.PlaySfx(SoundManager.Instance.die);
        Assert.Equal("", output.ToString());
    }

    /// <summary>
    /// Builds an animator under the prefabs with a 2 s "LineAnimation" clip and one sprite child
    /// for each name given.
    /// </summary>
    static Animator Line(Scene scene, params string[] parts)
    {
        var line = Under<Animator>(scene.prefabs.transform);
        line.states.Add(new AnimationClip { name = "LineAnimation", length = 2 });
        Array.ForEach(parts, x => Under<SpriteRenderer>(line, x));
        return line;
    }

    [Fact]
    public void BlinkerStartsInStepWithItsClockKillsItsLightsAndLineAWhenOff()
    {
        var line = Line(Start(), "LineA", "LeftLight", "Debris", "Frame");
        _ = line.gameObject.AddComponent<Chronos.Timeline>().clock;
        var blinker = line.gameObject.AddComponent<LineBlinker>();
        // After 7.4 s the right outer light is on and the left one is off.
        Host.Frame(7.4f);
        line.transform.SetParent(null);
        Assert.True(blinker.OuterIsOn(Game.ShipSide.Right) && !blinker.OuterIsOn(Game.ShipSide.Left));
        Assert.Equal(new[] { "LineA", "Debris" }, blinker.GetDebris().Select(x => x.name));
        // Kill turns off LeftLight only. LineA stays on until an "Off" child exists, and then the
        // next Kill turns it off.
        blinker.Kill();
        Assert.Equal(new[] { "LineA", "Debris", "Frame" }, All<SpriteRenderer>(line).Where(x => x.enabled).Select(x => x.name));
        // LineDouble counts four debris pieces on the same children, while LineBlinker counts two.
        Assert.Equal(4, line.gameObject.AddComponent<LineDouble>().GetDebris().Count);
        Under<SpriteRenderer>(line, "Off");
        blinker.Kill();
        Assert.False(All<SpriteRenderer>(line)[0].enabled);
    }

    [Fact]
    public void ShieldLineFreezesUnusedAndStopsAfterItsDestroyAnimation()
    {
        var line = Line(Start());
        line.states.Add(new AnimationClip { name = "LineShieldDestroy", length = 0.5f, events = new[] { new AnimationEvent { time = 0.5f, functionName = "OnUseEnd" } } });
        var shield = line.gameObject.AddComponent<LineShield>();
        line.transform.SetParent(null);
        shield.Kill();
        Host.Frame(0.5f);
        Assert.Equal(5, line.GetCurrentAnimatorStateInfo(0).normalizedTime);
        shield.Use();
        // The destroy clip fires OnUseEnd at 0.5 s. The second 0.3 s frame reaches 0.6 s and stops
        // the clip, and the third frame does not move it. That gives 0.6 / 0.5 = 1.2.
        Host.Frame(0.3f);
        Host.Frame(0.3f);
        Host.Frame(0.3f);
        shield.Kill();
        Assert.Equal(0.6f / 0.5f, line.GetCurrentAnimatorStateInfo(0).normalizedTime);
    }

    [Fact]
    public void SpeedUpLineSpawnsParticlesSizedToItsSpriteAndTurnsThemOff()
    {
        var scene = Start();
        var line = Line(scene, "Sprite");
        // The particles take their y scale from this sprite, so the assertion below expects 0.5.
        All<SpriteRenderer>(line)[0].transform.localScale = new Vector3(8, 0.5f, 1);
        line.gameObject.AddComponent<Line>();
        var speedUp = line.gameObject.AddComponent<LineSpeedUp>();
        speedUp.particles = Under<SpeedUpParticles>(scene.prefabs.transform);
        speedUp.particles.gameObject.AddComponent<ParticleSystem>();
        line.transform.SetParent(null);
        Host.Frame(0.1f);
        var system = All<ParticleSystem>(line).Single();
        Assert.Equal((0.5f, true), (system.transform.localScale.y, system.isPlaying));
        speedUp.Kill();
        Assert.False(system.isPlaying);
    }

    [Theory]
    [InlineData(Game.Direction.Right, -1f)]
    [InlineData(Game.Direction.Left, 1f)]
    public void ScorePopupWaitsMovesMirroredAndGoesOnceBelowTheView(Game.Direction direction, float sign)
    {
        var score = Under<Score>(Start().shop);
        Under<TextMesh>(score).gameObject.AddComponent<Renderer>();
        score.singleDef = new ScoreDef { delay = 0.5f, duration = 1, startOffset = new Vector3(1, 1, 0), movement = new Vector3(2, -20, 0), endScale = 1 };
        score.StartAnimation(12, new Vector3(1, 0, 0), direction, Score.ScoreType.single);
        // The start x is 1 + startOffset.x * sign: 0 for Right and 2 for Left.
        Assert.Equal(("12", 1 + sign), (All<TextMesh>(score)[0].text, score.transform.position.x));
        Host.Frame(0.25f);
        // At 0.25 s the 0.5 s delay has not ended, so the popup is still hidden.
        Assert.False(score.gameObject.activeSelf);
        Host.Frame(2f);
        // The end position is 1 + (1 + 2) * sign in x and 0 + 1 - 20 = -19 in y. For Right, x =
        // -2.
        Assert.Equal((new Vector3(1 + 3 * sign, -19, 0), new Vector3(2, 2, 2)), (score.transform.position, score.transform.localScale));
        Host.Frame(0.1f);
        // At y = -19 the popup is below the view, so one more frame destroys it.
        Assert.True(score == null);
    }

    [Fact]
    public void LevelUpTargetShowsTheOldLevelThenTheNewAndHides()
    {
        var animator = Under<Animator>(Start("stdleveltag", 6).prefabs.transform);
        animator.states.Add(new AnimationClip { name = "LevelUp", events = new[] { new AnimationEvent { time = 0.4f, functionName = "OnLevelTextChange" }, new AnimationEvent { time = 1, functionName = "OnLevelUpAnimationEnd" } } });
        Under<TextMesh>(animator);
        Under<SpriteRenderer>(animator, "Title");
        Under<SpriteRenderer>(animator, "TargetHighlight");
        var target = animator.gameObject.AddComponent<ScoreTarget>();
        animator.transform.SetParent(null);
        target.gameObject.SetActive(false);
        target.StartLevelUpAnimation();
        // At level 6 the text first shows the old level, 5.
        Assert.Equal("5", All<TextMesh>(target)[0].text);
        Assert.Equal(new[] { new Color(1, 1, 0.6f), Color.white }, All<SpriteRenderer>(target).Select(x => x.color));
        Host.Frame(0.5f);
        // The 0.5 s frame passes the event at 0.4 s, which switches the score to 6. The next frame
        // passes the end event at 1 s and hides the target.
        Assert.Equal(6, target.GetScore());
        Host.Frame(0.6f);
        Assert.False(target.gameObject.activeSelf);
    }

    [Fact]
    public void MinMaxDrawsWithinAndIncludesItsBounds()
    {
        var range = new MinMax(2, 3);
        Assert.InRange(range.GetRandomValue(), 2, 3);
        // Both bounds count as inside, and values just outside them do not.
        Assert.Equal(new[] { true, true, false, false }, new[] { 2, 3, 3.01f, 1.99f }.Select(range.IsInside));
    }
}
