/*
 * Plays the first level through typed input. Loading shows the level number, then the room is
 * built with the player inside the entrance and the clock running. Runes show their element before
 * turning into enemies. Keys, aim, scroll and the mouse button move, turn, zoom and shoot.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CinematicEffects;
using Xunit;

public class PlayTests : GameTest
{
    [Fact]
    public void ALevelShowsItsNumberThenBuildsTheRoomWithThePlayerInsideTheEntrance()
    {
        Assert.Contains("LevelText: Level 1", Run("click Canvas LoadByIndex 1"));
        string screen = Run("wait 1.1");
        Assert.DoesNotContain("LevelText", screen);
        Assert.True(GameObject.Find("Room").transform.Cast<Transform>().Count(t => t.gameObject.tag == "Obstacle") > 30);
        Assert.Equal(Room.door_in_instance.transform.position + new Vector3(0, 1, 0), Player.transform.position);
        // The clock reads two seconds after 2 more seconds, so the 1.1 seconds of level text are
        // not counted.
        Assert.Contains("TimeText: 00:02", Run("wait 2"));
    }

    [Fact]
    public void RunesShowTheirElementThenSpawnTheirEnemies()
    {
        StartGame(runes: true, inRoom: true);
        RuneSpawn[] runes = Object.FindObjectsOfType<RuneSpawn>();
        Assert.NotEmpty(runes);
        foreach (RuneSpawn rune in runes)
            Assert.Equal(ElementalTypes.GetRuneType(rune.enemy.GetComponent<EnemyStats>().element), rune.GetComponent<Animator>().GetInteger("elementalType"));
        Assert.Equal(runes.Length, Count(Run("wait 3"), "enemy "));
        Assert.Empty(Object.FindObjectsOfType<RuneSpawn>());
    }

    [Fact]
    public void KeysMoveThePlayerAndTheMouseAimsAndZooms()
    {
        StartGame();
        Vector3 start = Player.transform.position;
        Run("hold d 1");
        Assert.InRange(Player.transform.position.x - start.x, 2, 3);
        Assert.True(Player.GetComponent<Animator>().GetBool("Velocity"));
        Run("wait 1");
        // Aiming at (-3, 3) from the player flips the x scale to -1 and turns the weapon to 135
        // degrees.
        Aim(-3, 3);
        Run("wait 0.02");
        Assert.Equal(-1, Player.transform.localScale.x);
        Assert.Equal(135, GameObject.Find("Weapon").GetComponent<WeaponRotate>().angle * Mathf.Rad2Deg, 0);
        Assert.Equal(Input.mousePosition, GameObject.Find("Crosshair").transform.position);
        Assert.InRange(((Vector2)(Camera.main.transform.position - Player.transform.position)).magnitude, 0, 0.2f);
        for (int i = 0; i < 8; i++)
            Run("scroll -1");
        Run("wait 1");
        Assert.Equal(10, Camera.main.orthographicSize, 1);
    }

    [Fact]
    public void HoldingTheButtonShootsAtAttackSpeedAndShotsFadeAtTheirRange()
    {
        StartGame();
        Aim(0, 5);
        // Holding for one second gives two shot sounds yet leaves one projectile, the earlier shot
        // having faded out at its range.
        string screen = Run("hold mouse 1");
        Assert.Equal(2, Count(screen, "sound shot"));
        PlayerProjectile shot = Object.FindObjectsOfType<PlayerProjectile>().Single();
        // The shot flies within 5 degrees of straight up, toward the aim point.
        Assert.InRange(Mathf.Atan2(shot.direction.y, shot.direction.x) * Mathf.Rad2Deg, 85, 95);
        Assert.Equal(1, shot.transform.localScale.x);
        Run("wait 0.3");
        Assert.True(shot.transform.localScale.x < 1);
        Assert.Contains("shots 0", Run("wait 0.3"));
    }
}
