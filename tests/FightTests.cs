using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FightTests
{
    [Fact]
    public void ABulletThatTouchesThePlayerCostsOneHpAndShakesTheCamera()
    {
        Game.StartAt("dummyFightScene");
        // The player cannot be hit in the first second.
        Engine.Run(1.1f);
        Vector3 rest = Camera.main.transform.position;
        FightController.fc.CreateBullet(FightPlayerController.fpc.transform.position + Vector3.left, Vector3.right * 2);

        Engine.Run(0.5f);
        Assert.Equal(2, FightController.fc.PlayerHp);
        Assert.Equal("2/3", Game.Text("playerBar"));
        Assert.NotEqual(rest, Camera.main.transform.position);

        Engine.Run(1);
        Assert.Equal(rest, Camera.main.transform.position);
    }
}
