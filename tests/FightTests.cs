using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FightTests
{
    static FightController Fight => FightController.fc;
    static Transform Player => FightPlayerController.fpc.transform;

    // The player cannot be hit in the first second of a fight.
    static void StartFight(string scene)
    {
        Game.StartAt(scene);
        Game.Play("wait 1.1");
    }

    static bool Near(Vector3 a, Vector3 b) => (a - b).magnitude < 0.15f;

    static void Bullet() => Fight.CreateBullet(Player.position + Vector3.left, Vector3.right * 2);

    [Fact]
    public void ABulletThatTouchesThePlayerCostsOneHpShakesTheCameraAndGoes()
    {
        StartFight("dummyFightScene");
        Vector3 rest = Camera.main.transform.position;
        Bullet();
        Game.Play("wait 0.5");
        Assert.Equal(2, Fight.PlayerHp);
        Assert.Equal("2/3", Game.Text("playerBar"));
        Assert.Equal(0, Game.Count("Bullet(Clone)"));
        Assert.NotEqual(rest, Camera.main.transform.position);

        Game.Play("wait 1");
        Assert.Equal(rest, Camera.main.transform.position);
    }

    [Fact]
    public void AHitGivesASecondOfInvulnerability()
    {
        StartFight("dummyFightScene");
        Bullet();
        Game.Play("wait 0.5");
        Bullet();
        Game.Play("wait 0.5");
        Assert.Equal(2, Fight.PlayerHp);
        Game.Play("wait 0.5");
        Bullet();
        Game.Play("wait 0.5");
        Assert.Equal(1, Fight.PlayerHp);
    }

    [Fact]
    public void TheHeadHurtsButStays()
    {
        StartFight("youFightScene");
        Game.Play("hold W 1");
        Assert.Equal(2, Fight.PlayerHp);
        Assert.NotNull(Game.Find("youHead"));
    }

    [Fact]
    public void ThePlayerSteersInsideTheDiamondAndDriftsBackToItsMiddle()
    {
        StartFight("dummyFightScene");
        Game.Play("hold D 1");
        Assert.True(Near(new Vector3(FightDeltoid.fd.LengthX, 0, 0), Player.position));
        Game.Play("hold W+A 1.5");
        Assert.True(Near(new Vector3(-2.125f, 2.125f, 0), Player.position));
        Game.Play("wait 1.5");
        Assert.True(Near(Vector3.zero, Player.position));
    }

    [Fact]
    public void AtZeroHpTheFightStartsOver()
    {
        Game.StartAt("dummyFightScene");
        FightController first = Fight;
        first.PlayerHp = 1;
        Game.Play("wait 1.1");
        Bullet();
        Game.Play("wait 0.6");
        Assert.Equal("dummyFightScene", Game.Scene);
        Assert.NotSame(first, Fight);
        Assert.Equal("3/3", Game.Text("playerBar"));
        Assert.Equal(0, Game.Find("boss").GetComponent<DummyFight>().phase);
    }

    [Fact]
    public void TheDummyTeachesDodgingAndStrikingThenBreaks()
    {
        Game.StartAt("mainScene");
        Game.Play("hold W 1.2");
        Vector3 saved = PlayerCharacterController.pcc.transform.position;
        Game.ReadText();
        Game.Play("wait 1.6");
        Assert.Equal("dummyFightScene", Game.Scene);

        Game.Play("wait 5", "hold W 3", "wait 1");
        Assert.True(Game.Shows("Nice dodge! You learn fast!"));
        Game.Play("wait 7");
        Assert.Equal("3/3", Game.Text("enemyBar"));
        Game.WinFight();

        Assert.Equal("mainScene", Game.Scene);
        Assert.True(GameController.gc.dummyDead);
        Assert.Null(Game.Find("dummy"));
        Assert.NotNull(Game.Find("dummyBroken"));
        Assert.Equal(saved, PlayerCharacterController.pcc.transform.position);
        Assert.Equal("stretchedA", SoundController.sc.audioSource.clip.name);
        Color background = Camera.main.backgroundColor;
        Assert.Equal(new[] { 0.078f, 0.106f, 0.149f }, new[] { background.r, background.g, background.b }, new FloatTolerance());
    }

    [Fact]
    public void TheDummyApologisesWhenItsBulletHits()
    {
        Game.StartAt("dummyFightScene");
        Game.Play("wait 7");
        Assert.Equal(2, Fight.PlayerHp);
        Assert.True(Game.Shows("Oops, I forgot to tell you how to\n dodge before I used my attack!\nSorry!\n\nMove using WASD."));
    }

    [Fact]
    public void TheBrainDropsVolleysAndTheMoonReturns()
    {
        Game.StartAt("brainFightScene");
        Game.Play("wait 4");
        Assert.True(Game.Count("TargetsBullet(Clone)") > 0);
        Game.WinFight();

        Assert.True(GameController.gc.brainDead);
        Assert.Equal("The moon returned to it's place.", TextBoxController.tbc.targetText);
        Assert.NotNull(Game.Find("moon"));
        Assert.Null(Game.Find("brain"));
    }

    [Fact]
    public void TheHeartExplodesAndTheSunReturns()
    {
        Game.StartAt("heartFightScene");
        Game.Play("wait 2");
        Assert.EndsWith("warnings: " + FightDeltoid.fd.Mid, Host.Screen());
        Game.Play("wait 0.8");
        Assert.Equal(2, Fight.PlayerHp);
        Game.WinFight();

        Assert.True(GameController.gc.heartDead);
        Assert.Equal("The fridge also contained the Sun.\nThe Sun returned to it's place.", TextBoxController.tbc.targetText);
        Assert.NotNull(Game.Find("sun"));
        Assert.NotNull(Game.Find("fridgeOpen"));
    }

    [Fact]
    public void TheSoulTurnsTheWorldWhiteAndYourBedLeadsToTheLastFight()
    {
        Game.StartAt("soulFightScene");
        Game.WinFight();

        Assert.True(GameController.gc.soulDead);
        Assert.Equal(Color.white, Camera.main.backgroundColor);
        Assert.Equal(Color.gray, Camera.main.transform.GetChild(1).GetComponent<SpriteRenderer>().color);
        Assert.Equal("?", TextBoxController.tbc.targetText);
        Assert.Equal(new Vector3(73, 0, -5), PlayerCharacterController.pcc.transform.position);
        Assert.Null(Game.Find("soul"));
        Assert.Equal("stretchedB", SoundController.sc.audioSource.clip.name);

        Game.ReadText();
        Game.Play("hold D 0.8");
        Game.ReadText();
        Game.Play("wait 1.9");
        Assert.Equal("youFightScene", Game.Scene);
    }

    [Fact]
    public void YouFightsThroughNinePhasesThenTheGameEndsWithItsTime()
    {
        Game.StartAt("youFightScene");
        YouFight you = Game.Find("boss").GetComponent<YouFight>();
        var hpByPhase = new List<int>();
        for (int phase = 1; phase <= 9; phase++)
        {
            for (int frames = 0; you.phase <= phase && frames < 60 * 30; frames++)
            {
                FightPlayerController.fpc.invulnerability = 1000;
                Engine.Frame();
            }
            hpByPhase.Add(Fight.EnemyHp);
        }
        Assert.Equal(new List<int> { 4, 2, -1, -6, -16, -41, -291, -792, -1791 }, hpByPhase);

        Game.Play("wait 3.1");
        Assert.Equal("endScene", Game.Scene);
        Assert.True(GameController.gc.stopTimer);
        float time = GameController.gc.gameTimer;
        Game.Play("wait 1");
        Assert.Equal(time, GameController.gc.gameTimer);
        Assert.StartsWith("Completion time: 00:02:", Game.Text("completionTime"));
    }

    [Fact]
    public void FightObjectsMoveGrowShrinkAndGo()
    {
        StartFight("dummyFightScene");
        Fight.CreateBullet(new Vector3(20, 0, 0), Vector3.right * 10);
        Fight.CreateTargetsBullet(new Vector3(0, -3, 0), new List<Vector3> { new Vector3(1, -3, 0), new Vector3(1, -4, 0) }, 2);
        Fight.CreateWarning(new Vector3(2, -2, 0), 0.5f, Fight.ExplosionPrefab);
        Fight.CreateAttack(new Vector3(3, 0, 0));
        Game.Play("wait 0.1");
        Assert.False(Game.Find("Attack(Clone)").GetComponent<Collider2D>().enabled);
        Assert.True(Game.Find("Attack(Clone)").transform.localScale.x < 0.6f);
        Assert.True(Game.Find("Warning(Clone)").transform.localScale.x < 1);

        Game.Play("wait 0.5");
        Assert.Equal(26, Game.Find("Bullet(Clone)").transform.position.x, 0);
        Assert.True(Near(new Vector3(1, -3.2f, 0), Game.Find("TargetsBullet(Clone)").transform.position));
        Assert.Null(Game.Find("Warning(Clone)"));
        Assert.Equal(new Vector3(2, -2, 0), Game.Find("Explosion(Clone)").transform.position);
        Assert.True(Game.Find("Explosion(Clone)").GetComponent<Collider2D>().enabled);
        Assert.True(Game.Find("Attack(Clone)").GetComponent<Collider2D>().enabled);
        Assert.True(Game.Find("Attack(Clone)").transform.localScale.x >= 1);

        Game.Play("wait 1");
        Assert.Null(Game.Find("Bullet(Clone)"));
        Assert.Null(Game.Find("TargetsBullet(Clone)"));
        Assert.False(Game.Find("Explosion(Clone)").GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void TheLazerStretchesFromItsSourceThenShrinksAndGoes()
    {
        StartFight("dummyFightScene");
        GameObject source = new GameObject("source");
        source.transform.position = new Vector3(2, 1, 0);
        GameObject lazer = new GameObject("lazer");
        lazer.transform.position = new Vector3(2, 4, 0);
        lazer.AddComponent<LazerScript>().from = source;
        Game.Play("wait 0.1");
        Assert.Equal(new Vector3(2, 1, -0.5f), lazer.transform.position);
        Assert.Equal(20, lazer.transform.localScale.y);
        Assert.True(Near(Vector3.up, lazer.transform.rotation * Vector3.up));
        Assert.True(Near(Vector3.forward, lazer.transform.rotation * Vector3.forward));

        Game.Play("wait 1.05");
        Assert.Equal(1, lazer.transform.localScale.y);
        Assert.True(lazer.transform.localScale.x < 1);
        Game.Play("wait 0.2");
        Assert.Null(Game.Find("lazer"));
    }

    class FloatTolerance : IEqualityComparer<float>
    {
        public bool Equals(float a, float b) => Mathf.Abs(a - b) < 0.001f;
        public int GetHashCode(float f) => 0;
    }
}
