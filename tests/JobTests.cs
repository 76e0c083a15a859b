/*
 * xUnit tests drive the example scene through Game's Build, Touch, Click and Wait. They check the
 * title flow, the enemy ruining buildings, rebuilds by clicking, the damage slider with the
 * enemy's speed-up, and the game-over delay. Most tests start from FirstLoss, which plays until
 * the enemy's first target is down. Until steps frame by frame, stops after at most 3000 frames
 * (60 s of game time), and fails if the condition still does not hold.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// One class: the engine's state is static, so these never run in parallel.
public class JobTests
{
    static void Until(Func<bool> done)
    {
        for (int frames = 0; frames < 3000 && !done(); frames++)
        {
            Game.Wait(Game.Frame);
        }
        Assert.True(done());
    }

    // A new game, played until the enemy's first target is down.
    static Building FirstLoss()
    {
        Game.Build();
        Game.Touch();
        Game.Wait(Game.Frame);
        var building = Game.Enemy.target.GetComponent<Building>();
        Until(() => !building.Integrity);
        return building;
    }

    static void Click(Building building) => Game.Click(building.transform.position.x, building.transform.position.z);

    [Fact]
    public void TitleShowsUntilTouchThenBothUfosGo()
    {
        Game.Build();
        var enemy = Game.Enemy.transform.position;
        var player = Game.Player.transform.position;
        // Before Touch, a click on a building must move neither UFO.
        Click(Game.Buildings[0]);
        Game.Wait(1);
        Assert.Equal(enemy, Game.Enemy.transform.position);
        Assert.Equal(player, Game.Player.transform.position);
        Assert.True(Game.Level.title.activeSelf && !Game.Level.uii.activeSelf && !Game.Level.gameover.activeSelf);

        Game.Touch();
        Click(Game.Buildings[0]);
        Game.Wait(0.5f);
        Assert.True(Game.Level.uii.activeSelf && !Game.Level.title.activeSelf && !Game.Level.touch.activeSelf);
        Assert.NotEqual(enemy, Game.Enemy.transform.position);
        Assert.NotEqual(player, Game.Player.transform.position);
    }

    [Fact]
    public void EnemyDestroysTheBuildingItReaches()
    {
        var building = FirstLoss();
        Assert.False(building.BldGood.activeSelf);
        Assert.True(building.BldBad.activeSelf && building.fire.isPlaying && building.bld_animator.GetBool("Destruido"));
    }

    [Fact]
    public void PlayerUfoRebuildsTheBuildingClicked()
    {
        var building = FirstLoss();
        var player = Game.Player.transform.position;
        // Neither a click with no box under (50, 50) nor one on the Ground box may move the
        // player. Ground's 9 by 9 base at the origin lies under no building.
        Game.Click(50, 50);
        new GameObject("Ground").AddComponent<BoxCollider>().size = new Vector3(9, 0, 9);
        Game.Click(0, 0);
        Game.Wait(0.5f);
        Assert.Equal(player, Game.Player.transform.position);

        Click(building);
        Game.Wait(1);
        Assert.False(building.fire.isPlaying || building.Integrity);
        Game.Wait(1);
        Assert.True(building.Integrity && building.BldGood.activeSelf);
        Assert.False(building.BldBad.activeSelf);
    }

    [Fact]
    public void SliderShowsTheDamageAndEachRebuildSpeedsTheEnemyUp()
    {
        var building = FirstLoss();
        float speed = Game.Enemy.speed;
        // With one of three buildings down, the expected value is 1 - 2/3 + 0.03, about 0.363,
        // compared to three decimal places.
        Assert.Equal(1 - 2 / 3f + 0.03f, Game.Level.sld.value, 3);

        Click(building);
        Game.Wait(1.5f);
        Assert.Equal(0, Game.Level.sld.value, 3);
        // One rebuild raises the enemy's speed by exactly Dificultad.
        Assert.Equal(speed + Game.Enemy.Dificultad, Game.Enemy.speed);
    }

    [Fact]
    public void GameOverShowsFiveSecondsAfterTheLastBuildingFalls()
    {
        FirstLoss();
        Until(() => Game.Buildings.All(b => !b.Integrity));
        // 4.9 s is 245 frames and 0.2 s is 10 more, so game over must appear between 4.9 and 5.1 s
        // after the frame on which the last building fell.
        Game.Wait(4.9f);
        Assert.False(Game.Level.gameover.activeSelf || Game.Level.title.activeSelf);
        Game.Wait(0.2f);
        Assert.True(Game.Level.gameover.activeSelf && Game.Level.title.activeSelf);
    }
}
