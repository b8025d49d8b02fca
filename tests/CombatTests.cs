/*
 * Checks combat by running whole game scenes. Each test calls StartGame, places enemies with Spawn
 * or fires enemy shots with Fire, then moves time on with Run scripts such as "wait 2". The
 * assertions look for lines like "hearts 9" in the text Run returns, and also read object state:
 * Stats, enemy components, projectiles and positions. Some tests call StartGame a second time to
 * try another case in a fresh game.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests : GameTest
{
    [Fact]
    public void ShotsTakeTheirPowerOffAnEnemyAndAKillScores()
    {
        StartGame();
        int enemies = EnemyStats.enemyCount;
        GameObject totem = Spawn("Totem", 0, 2.5f);
        float hp = totem.GetComponent<EnemyStats>().hp;
        Aim(0, 2.5f);
        Run("hold mouse 0.16");
        // A short hold of the mouse must take exactly 1 off the hp and put the BlinkMat material
        // on the sprite; the longer hold then finishes the totem.
        Assert.Equal(hp - 1, totem.GetComponent<EnemyStats>().hp);
        Assert.Equal("BlinkMat", totem.GetComponent<SpriteRenderer>().material.name);
        Assert.Contains("ScoreText: Score: 10", Run("hold mouse 1.7"));
        // Compared with == and not Assert.Null, because the destroyed object is still a live
        // reference; only the overloaded == of Object counts a destroyed object as null.
        Assert.True(totem == null);
        Assert.Equal(enemies - 1, EnemyStats.enemyCount);
    }

    [Fact]
    public void EnemiesMoveAndShoot()
    {
        StartGame();
        Stats.invulnerable = true;
        // The x positions are 5 * (i - 2), so the five enemies stand at -10, -5, 0, 5 and 10, all
        // at y 6.
        GameObject[] enemies = new[] { "FireMage", "EarthGolem", "AirSpirit", "WaterMage", "Totem" }.Select((n, i) => Spawn(n, 5 * (i - 2), 6)).ToArray();
        Vector3[] start = enemies.Select(e => e.transform.position).ToArray();
        Run("wait 10");
        // Only the first four must move more than 0.5; the Totem at index 4 is left out here but
        // must still be attacking below.
        for (int i = 0; i < 4; i++)
            Assert.True((enemies[i].transform.position - start[i]).magnitude > 0.5f, enemies[i].name);
        // Index 1 is the EarthGolem, which must end within 3 units of the player.
        Assert.True((enemies[1].transform.position - Player.transform.position).magnitude < 3);
        Assert.All(enemies, e => Assert.True(e.GetComponent<Animator>().GetBool("Attack"), e.name));
    }

    [Fact]
    public void StoppedEnemiesStayPutAndObstaclesSendEnemiesOffAtTheirOwnSpeed()
    {
        StartGame();
        Stats.invulnerable = true;
        GameObject wanderer = Spawn("FireMage", -4, 6), homer = Spawn("WaterMage", 4, 6);
        wanderer.GetComponent<BasicEnemyMovement>().StopMovement();
        homer.GetComponent<EnemyMovementAI>().StopMovement();
        Vector3[] start = { wanderer.transform.position, homer.transform.position };
        Run("wait 10");
        // After StopMovement both enemies must be exactly where they started, so no drift at all
        // is allowed.
        Assert.Equal(start, new[] { wanderer.transform.position, homer.transform.position });

        StartGame();
        Stats.invulnerable = true;
        GameObject[] enemies = { Spawn("FireMage", -4, 6), Spawn("WaterMage", 4, 6) };
        Run("wait 10.5");
        foreach (GameObject enemy in enemies)
            Object.Instantiate(Room.obstacles[0], enemy.transform.position + new Vector3(2.8f, 0, 0), Quaternion.identity).GetComponent<Collider2D>().radius = 2.5f;
        Run("wait 0.3");
        // After the hit, no enemy may move faster than its own movementSpeed.
        Assert.All(enemies, e => Assert.True(e.GetComponent<Rigidbody2D>().velocity.magnitude <= e.GetComponent<EnemyStats>().movementSpeed, e.name));
    }

    [Fact]
    public void TheTotemFiresInATurningPattern()
    {
        StartGame();
        TotemShootAI totem = Spawn("Totem", 0, 3).GetComponent<TotemShootAI>();
        for (int i = 0; i < 4; i++)
            totem.Shoot();
        // Atan2 gives -180 to 180 degrees; adding 360 and taking % 360 maps these to 0 up to 360,
        // so -90 becomes 270 and 90 stays 90. The four rounded angles are sorted before the
        // comparison.
        var directions = Object.FindObjectsOfType<Projectile>().Select(p => (System.Math.Round(Mathf.Atan2(p.direction.y, p.direction.x) * Mathf.Rad2Deg) + 360) % 360).OrderBy(a => a);
        Assert.Equal(new double[] { 0, 90, 180, 270 }, directions);
    }

    [Fact]
    public void FireBurnsThePlayerAfterADelay()
    {
        StartGame();
        Fire("FireMage");
        string screen = Run("wait 0.5");
        Assert.Contains("sound fire", screen);
        // The text relies on Color.ToString, so this looks for "effect RGBA(1.000, 0.000, 0.000,
        // 1.000)".
        Assert.Contains("effect " + Color.red, screen);
        // Half a second in, the burn has not yet cost a heart; by 2.5 seconds one heart is gone
        // and the effect is cleared.
        Assert.Contains("hearts 10", screen);
        screen = Run("wait 2");
        Assert.Contains("hearts 9", screen);
        Assert.Contains("effect none", screen);
    }

    [Fact]
    public void WaterFreezesForATimeAndASecondFreezeHurts()
    {
        StartGame();
        Fire("WaterMage");
        string screen = Run("wait 0.5");
        Assert.Contains("sound ice", screen);
        Assert.Contains("effect " + Color.cyan, screen);
        // While frozen, both speeds must be below their unfrozen values of 3 and 2, which are
        // checked three seconds later.
        Assert.True(Stats.movementSpeed < 2.5f && Stats.attackSpeed < 1.7f);
        Run("wait 3");
        Assert.Equal(3, Stats.movementSpeed);
        Assert.Equal(2, Stats.attackSpeed);
        Fire("WaterMage");
        Fire("WaterMage", 4);
        // The second freeze, right after the first, must cost a heart within a second.
        Assert.Contains("hearts 9", Run("wait 1"));
    }

    [Fact]
    public void FireAndWaterPutEachOtherOut()
    {
        StartGame();
        Stats.StartBurning(1, 1, 1);
        Stats.StartFreezing(0.5f, 3);
        // Both orders of burning and freezing are tried, and each must leave no effect, a movement
        // speed of 3 and all 10 hearts.
        Assert.Contains("effect none", Run("wait 2"));
        Assert.Equal(3, Stats.movementSpeed);
        Assert.Contains("hearts 10", Run("wait 0.02"));
        Stats.StartFreezing(0.5f, 3);
        Stats.StartBurning(1, 1, 1);
        Assert.Contains("effect none", Run("wait 2"));
        Assert.Equal(3, Stats.movementSpeed);
        Assert.Contains("hearts 10", Run("wait 0.02"));
    }

    [Fact]
    public void AirKnocksBackAndAFastKnockIntoAWallHurts()
    {
        StartGame();
        float y = Player.transform.position.y;
        Fire("AirSpirit");
        Run("wait 0.4");
        Assert.True(CameraController.instance.shaking);
        Run("wait 0.6");
        Assert.True(Player.transform.position.y < y - 1);
        // The knockback itself must cost no heart.
        Assert.Contains("hearts 10", Run("wait 0.02"));
        Run("wait 1");
        Object.Instantiate(Room.wall, Player.transform.position + new Vector3(0, -0.95f, 0), Quaternion.identity);
        Player.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -6);
        // A set downward velocity of 6 into a wall 0.95 below costs no heart here; a heart is lost
        // in the next case, where an air shot knocks the player back inside a room.
        Assert.Contains("hearts 10", Run("wait 0.1"));

        StartGame(inRoom: true);
        Player.transform.position += new Vector3(1, 2, 0);
        Fire("AirSpirit");
        Assert.Contains("hearts 9", Run("wait 1.5"));
    }

    [Fact]
    public void EarthShotsBounceOffWallsAsManyTimesAsTheirPowerAllows()
    {
        StartGame();
        Object.Instantiate(Room.wall, Player.transform.position + new Vector3(0, 1, 0), Quaternion.identity);
        Object.Instantiate(Room.wall, Player.transform.position + new Vector3(0, 7, 0), Quaternion.identity);
        GameObject golem = Spawn("EarthGolem", 0, 5.5f);
        golem.GetComponent<EnemyStats>()._accuracy = 0;
        // failChance 0 keeps the shot from failing, since failChance 1 gives a FailedProjectile in
        // the test below; the golem is then destroyed so that only its shot is left.
        golem.GetComponent<EnemyShootAi>().failChance = 0;
        golem.GetComponent<EnemyShootAi>().Shoot();
        Object.Destroy(golem);
        Run("wait 6.6");
        Assert.Single(Object.FindObjectsOfType<EarthProjectile>());
        Run("wait 1.4");
        // The shot must still exist at 6.6 seconds and be gone by 8 seconds, once its bounces are
        // spent.
        Assert.Empty(Object.FindObjectsOfType<EarthProjectile>());
    }

    [Fact]
    public void LightningShotsHomeOnThePlayer()
    {
        StartGame();
        Fire("LightningMage", 5);
        Player.transform.position += new Vector3(3, 0, 0);
        Run("wait 0.5");
        // The player moved 3 to the right after the shot was fired, so a homing shot must turn
        // right, with a direction x above 0.1.
        Assert.True(Object.FindObjectsOfType<LightningProjectile>().Single().direction.x > 0.1f);
    }

    [Fact]
    public void AFailedShotCostsItsEnemyManaAndGivesItToThePlayer()
    {
        StartGame();
        GameObject mage = Spawn("FireMage", 0, 2.5f);
        mage.GetComponent<EnemyShootAi>().failChance = 1;
        mage.GetComponent<EnemyShootAi>().Shoot();
        FailedProjectile shot = Object.FindObjectsOfType<FailedProjectile>().Single();
        // The failed shot takes its mana from the mage's 50 at once; after a second the player's
        // mp must be 50 plus that mana, to three decimal places.
        Assert.Equal(50 - shot.mana, mage.GetComponent<EnemyStats>().mp);
        Object.Destroy(mage);
        Run("wait 1");
        Assert.Equal(50 + shot.mana, Stats.mp, 3);
        Assert.Equal(new Color(1, 1, 0), shot.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void TouchingAnEnemyCostsAHeartShakesAndBlinks()
    {
        StartGame();
        Spawn("Totem", 0, 0.5f);
        Assert.Contains("hearts 9", Run("wait 0.04"));
        Assert.True(CameraController.instance.shaking);
        Assert.True(Stats.invulnerable);
        // An alpha of 0 right after the hit shows the player blinking; the invulnerability must be
        // over by 1.14 seconds.
        Assert.Equal(0, Player.GetComponent<SpriteRenderer>().color.a);
        Run("wait 1.1");
        Assert.False(Stats.invulnerable);
    }
}
