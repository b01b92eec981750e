using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests
{
    static Transform Player => PlayerCharacterController.pcc.transform;

    [Fact]
    public void TheIntroFadesThenLoadsTheMainScene()
    {
        Scenes.Start();
        Engine.Run(5.4f);
        Assert.Equal("introScene", Game.Scene);
        Assert.Equal(1, Camera.main.GetComponent<CameraBehavior>().CurrentVisionBlockerAlpha);

        Engine.Run(0.2f);
        Assert.Equal("mainScene", Game.Scene);
        Assert.Equal(new Vector3(-4, 0, 0), Player.position);
    }

    [Fact]
    public void WalkingMovesThePlayerTheOverlaysAndTheCamera()
    {
        Game.StartAt("mainScene");
        Game.Play("hold A 0.5");
        Assert.True(Player.position.x < -4.8f);
        Assert.True(Player.GetComponent<SpriteRenderer>().flipX);
        Assert.True(Player.GetChild(0).GetComponent<SpriteRenderer>().enabled);
        Assert.True(Camera.main.transform.position.x < -4);

        Vector3 before = Player.position;
        Game.Play("hold W+D 0.5");
        Assert.True(Player.position.x > before.x + 0.5f && Player.position.y > before.y + 0.8f);

        Game.Play("hold S 0.2");
        Assert.False(Player.GetChild(0).GetComponent<SpriteRenderer>().enabled);
        Assert.True(Player.GetChild(1).GetComponent<SpriteRenderer>().enabled);

        PlayerCharacterController.pcc.canMove = false;
        Game.Play("wait 0.1");
        before = Player.position;
        Game.Play("hold D 0.5");
        Assert.Equal(before, Player.position);
    }

    [Fact]
    public void TheTextBoxTypesPagesBlocksMovementAndRunsItsCommandAfterTheLast()
    {
        Game.StartAt("mainScene");
        Game.Play("hold W 1.2", "wait 0.3");
        string typed = Game.Text("textBox");
        Assert.True(typed.Length > 0 && typed.Length < "A training dummy.".Length);

        Vector3 before = Player.position;
        Game.Play("press E", "hold D 1");
        Assert.Equal(before, Player.position);
        Assert.Equal("A training dummy.", Game.Text("textBox"));

        Game.Play("press Return", "wait 3");
        Assert.Equal("It wants to spar.", Game.Text("textBox"));
        Assert.Null(GameController.gc.nextScene);

        Game.Play("press E", "wait 1.6");
        Assert.Null(Game.Find("textBox"));
        Assert.Equal("dummyFightScene", Game.Scene);
    }

    [Fact]
    public void TheTextBoxIgnoresEmptyTextAndKeepsItsQueueInOrder()
    {
        Game.StartAt("mainScene");
        TextBoxController.tbc.WriteText("");
        TextBoxController.tbc.WriteText(new List<string>());
        Game.Play("wait 0.1");
        Assert.True(TextBoxController.tbc.hidden);
        Assert.True(PlayerCharacterController.pcc.canMove);

        TextBoxController.tbc.WriteText(new List<string> { "one\\ntwo", "three" }, "StartRoomLoop");
        Game.Play("wait 2");
        Assert.Equal("one\ntwo", Game.Text("textBox"));
        Game.Play("press E", "wait 2");
        Assert.Equal("three", Game.Text("textBox"));
        Assert.False(GameController.gc.roomLoop);
        Game.Play("press E", "wait 0.1");
        Assert.True(GameController.gc.roomLoop);
        Assert.True(PlayerCharacterController.pcc.canMove);
    }

    [Fact]
    public void FloatingTextsRiseFadeAndGoAway()
    {
        Game.StartAt("mainScene");
        Game.Play("wait 0.1");
        Assert.Equal("Walk with WASD.", Game.Text("TextAnimation(Clone)"));

        Game.Play("wait 3.1", "hold A 1.2", "hold W 1.1");
        GameObject sign = Game.Find("TextAnimation(Clone)");
        Assert.Equal("A sign.\nIt says nothing.", Game.Text("TextAnimation(Clone)"));
        float y = sign.transform.position.y;

        Game.Play("wait 2");
        Assert.True(sign.transform.position.y > y + 0.15f);
        Assert.InRange(sign.transform.GetChild(0).GetComponent<Text>().color.a, 0.3f, 0.7f);
        Game.Play("wait 2.1");
        Assert.Equal(0, Game.Count("TextAnimation(Clone)"));
    }

    [Fact]
    public void TheTeleporterFadesMovesRearmsAndWaitsForItsText()
    {
        Game.StartAt("mainScene");
        Assert.Contains("background (0.08, 0.11, 0.15)  zoom 5", Host.Screen());
        Game.Play("hold D 1", "hold S 1.3");
        Assert.False(PlayerCharacterController.pcc.canMove);
        Game.Play("wait 1.4");
        Assert.True(Camera.main.GetComponent<CameraBehavior>().CurrentVisionBlockerAlpha > 0.8f);

        Game.Play("wait 0.6");
        Assert.Equal(new Vector3(20, 0, 0), Player.position);
        Assert.Equal(0.1f, Camera.main.backgroundColor.r, 3);
        Assert.Equal(Color.red.g, Camera.main.transform.GetChild(1).GetComponent<SpriteRenderer>().color.g);
        TeleportEntrance teleporter = Game.Find("teleporter").GetComponent<TeleportEntrance>();
        Assert.True(teleporter.triggered);
        Game.Play("wait 1");
        Assert.Contains("background (0.10, 0.05, 0.20)  zoom 6", Host.Screen());
        Assert.False(teleporter.triggered);

        Game.Play("hold W 1");
        Assert.Equal("Back home.", TextBoxController.tbc.targetText);
        Game.Play("wait 3");
        Assert.Equal(20, Player.position.x);
        Game.Play("press E", "wait 2.1");
        Assert.Equal(new Vector3(-1, -1.5f, 0), Player.position);
    }

    [Fact]
    public void TheClosedDoorSpeaksOnce()
    {
        Game.StartAt("mainScene");
        Game.Play("hold A 1.5", "wait 2");
        Assert.Equal("The door is closed.", Game.Text("textBox"));

        Game.Play("press E", "hold D 1", "hold A 1", "wait 1");
        Assert.True(TextBoxController.tbc.hidden);
    }

    // Brain and heart both beaten, as the GameController carries it back from the fights.
    static void ReturnWithBothBeaten(bool heart = true)
    {
        Game.StartAt("mainScene");
        GameController.gc.brainDead = true;
        GameController.gc.heartDead = heart;
        GameController.gc.ReturnToMainWorld();
        Game.Play("wait 0.1");
    }

    [Fact]
    public void TheDoorOpensOnlyOnceBrainAndHeartAreBeaten()
    {
        ReturnWithBothBeaten(heart: false);
        Assert.NotNull(Game.Find("door"));
        Assert.Null(Game.Find("doorOpen"));

        ReturnWithBothBeaten();
        Assert.Null(Game.Find("door"));
        Assert.NotNull(Game.Find("doorOpen"));
    }

    [Fact]
    public void TheOpenDoorLeadsToTheDoorRoomWithClipB()
    {
        ReturnWithBothBeaten();
        Game.Play("hold A 1.5", "wait 1.5");
        Assert.Equal("b", SoundController.sc.audioSource.clip.name);
        Game.Play("wait 2.1");
        Assert.Equal(GameController.gc.doorTeleportPosition, Player.position);
    }

    [Fact]
    public void TheRoomLoopSaysDeeperPausesForTextAndEndsInTheFinalRoomWhereTheSoulWaits()
    {
        ReturnWithBothBeaten();
        Game.Play("hold A 1.5", "wait 3.6", "hold D 1");
        Game.ReadText();
        Assert.True(GameController.gc.roomLoop);
        Vector3 hallway = Player.position;

        Game.Play("wait 15.1");
        Assert.Equal("Deeper.", TextBoxController.tbc.targetText);
        Game.Play("wait 10");
        Assert.Equal(1, GameController.gc.roomLoopPhase);
        Assert.InRange(GameController.gc.countDown, 24.8f, 25f);

        Game.ReadText();
        Game.Play("wait 15");
        Assert.Equal(2, GameController.gc.roomLoopPhase);
        Game.ReadText();
        Game.Play("wait 5");
        Assert.Equal(3, GameController.gc.roomLoopPhase);
        Game.ReadText();
        Assert.Equal(hallway, Player.position);
        Game.Play("wait 7");
        Assert.Equal(GameController.gc.finalRoomTeleportPosition, Player.position);

        Game.Play("hold W 1");
        Game.ReadText();
        Game.Play("wait 1.9");
        Assert.Equal("soulFightScene", Game.Scene);
    }

    [Fact]
    public void FightsStartWithAFadeAndSaveThePlayersPlace()
    {
        Game.StartAt("mainScene");
        Game.Play("hold D 1.5", "wait 1.4");
        Assert.Null(GameController.gc.nextScene);
        Game.Play("wait 0.2");
        Assert.Equal("brainFightScene", GameController.gc.nextScene);
        Vector3 saved = GameController.gc.previousMainWorldPosition;
        Assert.True(saved.x > -1.3f && saved.x < 0);
        Game.Play("wait 1.6");
        Assert.Equal("brainFightScene", Game.Scene);

        Game.StartAt("mainScene");
        Game.Play("hold D 1", "hold A 1", "hold S 1.2");
        Game.Play("wait 2", "press E");
        Assert.True(Game.Find("fridgeOpen") != null && Game.Find("fridge") == null);
        Game.Play("wait 1.9");
        Assert.Equal("heartFightScene", Game.Scene);
    }

    [Fact]
    public void OneSoundControllerKeepsItsSourceAndEachSceneSetsItsClip()
    {
        Scenes.Start();
        AudioSource source = SoundController.sc.audioSource;
        Assert.Equal("stretchedA", source.clip.name);

        Game.Play("wait 6");
        GameController.gc.GoToDummyFight();
        Game.Play("wait 1.6");
        Assert.Equal("dummyFightScene", Game.Scene);
        Assert.Same(source, SoundController.sc.audioSource);
        Assert.Equal(1, Game.Count("SoundController"));
        Assert.Equal(1, Game.Count("GameController"));
        Assert.Equal("dummy", source.clip.name);
    }

    [Fact]
    public void EscapeTwiceWithinTwoSecondsQuits()
    {
        Game.StartAt("mainScene");
        Game.Play("press Escape", "wait 2.1", "press Escape");
        Assert.False(Application.quitting);
        Game.Play("wait 1.9", "press Escape");
        Assert.True(Application.quitting);
    }

    [Fact]
    public void TheSceneryMovesWrapsScrollsSpinsAndBlinks()
    {
        Game.StartAt("mainScene");
        Transform cloud = Game.Find("cloud").transform;
        Game.Play("wait 3.5");
        Assert.Equal(3.5f, cloud.localPosition.x, 1);
        Game.Play("wait 1");
        Assert.Equal(-3.5f, cloud.localPosition.x, 1);

        Assert.Equal(Time.time * 0.5f, Game.Find("sky").GetComponent<Renderer>().material.mainTextureOffset.x, 2);
        Assert.NotEqual(Quaternion.identity.w, Game.Find("teleporter").transform.rotation.w);

        TextBoxController.tbc.WriteText("Hi.");
        Game.Play("wait 1");
        Image marker = Game.Find("continue").GetComponent<Image>();
        float alpha = marker.color.a;
        Game.Play("wait 0.25");
        Assert.Equal(1 - alpha, marker.color.a);
    }
}
