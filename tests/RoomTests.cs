/*
 * Checks how a room is cleared and left. Killing the last enemy opens the exit, lays an item and
 * pauses on the help text. Walking into the open exit starts the next level in a larger, turned
 * room, and the clock leaves out the gap between a cleared room and the next one.
 */
using UnityEngine;
using Xunit;

public class RoomTests : GameTest
{
    [Fact]
    public void ClearingTheRoomOpensTheExitAndTheFirstItemShowsTheHelp()
    {
        StartGame();
        // A count of 1 makes the totem the last enemy, and reseeding with 3 fixes the random rolls
        // of this fight.
        EnemyStats.enemyCount = 1;
        Random.InitState(3);
        Spawn("Totem", 0, 2.5f);
        Aim(0, 2.5f);
        string screen = Run("hold mouse 1.8");
        Assert.Contains("sound success", screen);
        Assert.True(Room.door_out_instance.GetComponent<Animator>().GetBool("isOpen"));
        Assert.Contains("item ", screen);
        Assert.Contains("HelpText", screen);
        Assert.Contains("time scale 0.00", screen);
        Assert.Contains("cursor shown", screen);
        screen = Run("click HelpPanel ExitText");
        Assert.DoesNotContain("HelpText", screen);
        Assert.Contains("time scale 1.00", screen);
        Assert.NotNull(GameObject.Find("Crosshair"));
    }

    [Fact]
    public void TheOpenExitDoorStartsTheNextLevelInATurnedLargerRoom()
    {
        StartGame(inRoom: true);
        GameObject door = Room.door_out_instance;
        Player.transform.position = door.transform.position - new Vector3(1.2f, 0, 0);
        // While enemies are left the door stays shut, and walking into it does nothing.
        Assert.DoesNotContain("Level 2", Run("hold d 0.5"));
        EnemyStats.enemyCount = 0;
        // A zero count opens the door. The help panel shown on clearing is closed so play goes on.
        Run("wait 0.1", "click HelpPanel ExitText");
        // A door closed again by hand must also block the way, and only reopening it lets the walk
        // start level 2.
        door.GetComponent<DoorController>().closeDoor();
        Player.transform.position = door.transform.position - new Vector3(1.2f, 0, 0);
        Assert.DoesNotContain("Level 2", Run("hold d 0.5"));
        door.GetComponent<DoorController>().openDoor();
        Player.transform.position = door.transform.position - new Vector3(1.2f, 0, 0);
        Assert.Contains("LevelText: Level 2", Run("hold d 0.5"));
        Run("wait 1.1");
        Assert.Equal(2, GameObject.Find("GameManager").GetComponent<GameManager>().level);
        // The level 2 room is 17 wide and its entrance is turned 90 degrees about z. The player
        // stands one unit to the right of the entrance instead of above it.
        Assert.Equal(17, Room.maxWidth);
        Assert.Equal((Room.door_in_instance.transform.position + new Vector3(1, 0, 0)).ToString(), Player.transform.position.ToString());
        Assert.Equal(Quaternion.AngleAxis(90, new Vector3(0, 0, 1)).z, Room.door_in_instance.transform.rotation.z, 3);
    }

    [Fact]
    public void TheClockLeavesOutTheTimeBetweenADoorOpeningAndTheNextRoom()
    {
        StartGame(inRoom: true);
        Assert.Contains("TimeText: 00:02", Run("wait 0.1"));
        EnemyStats.enemyCount = 0;
        Run("wait 3");
        // OnLevelLoad is called directly after the clear. The clock still reads 00:02, so neither
        // the 3 seconds after the door opened nor the load is counted.
        GameObject.Find("GameManager").GetComponent<GameManager>().OnLevelLoad();
        Assert.Contains("TimeText: 00:02", Run("wait 1.5"));
    }
}
