using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game as a player starts it: the start program's scenes, frame loop and typed commands.
/// </summary>
public abstract class GameTest
{
    static bool started;

    protected GameTest()
    {
        if (!started)
            Program.Start();
        started = true;
        Program.quit = false;
        Random.InitState(5);
        SceneManager.LoadScene(0);
    }

    protected static string Run(params string[] lines)
    {
        string screen = "";
        foreach (string line in lines)
            screen = Program.Run(line);
        return screen;
    }

    protected static GameObject Player => GameObject.Find("Player");
    protected static PlayerStats Stats => Player.GetComponent<PlayerStats>();
    protected static RoomGenerator Room => GameObject.Find("Room").GetComponent<RoomGenerator>();

    // The game scene with its first room built; without its runes unless asked, and with the
    // player out in the open unless asked.
    protected static void StartGame(bool runes = false, bool inRoom = false)
    {
        SceneManager.LoadScene(0);
        Run("click Canvas LoadByIndex 1", "wait 1.1");
        if (!runes)
            foreach (RuneSpawn rune in Object.FindObjectsOfType<RuneSpawn>())
                Object.Destroy(rune.gameObject);
        if (!inRoom)
            Player.transform.position = new Vector3(50, 50, 0);
        Run("wait 2");
    }

    // An enemy from the room's prefabs, put where a rune would put it.
    protected static GameObject Spawn(string name, float dx, float dy)
    {
        GameObject prefab = Room.enemies.First(e => e.name == name);
        GameObject enemy = Object.Instantiate(prefab, Player.transform.position + new Vector3(dx, dy, 0), Quaternion.identity);
        Run("wait 0.02");
        return enemy;
    }

    // An item lying where the player stands, as GenerateItems lays it.
    protected static GameObject Lay(Item item)
    {
        GameObject go = Object.Instantiate(Room.genericItem, Player.transform.position, Quaternion.identity);
        go.GetComponent<ItemHolder>().item = item;
        go.transform.SetParent(GameObject.Find("Items").transform);
        Run("wait 0.02");
        return go;
    }

    protected static string Aim(float dx, float dy)
    {
        Vector3 p = Player.transform.position;
        return Run("aim " + (p.x + dx).ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + (p.y + dy).ToString(System.Globalization.CultureInfo.InvariantCulture));
    }

    // One straight shot of an enemy of the room's prefabs, from above the player; the enemy goes
    // at once.
    protected static void Fire(string name, float dy = 2.5f)
    {
        GameObject enemy = Spawn(name, 0, dy);
        enemy.GetComponent<EnemyStats>()._accuracy = 0;
        enemy.GetComponent<EnemyShootAi>().failChance = 0;
        enemy.GetComponent<EnemyShootAi>().Shoot();
        Object.Destroy(enemy);
    }

    protected static int Count(string screen, string line) => screen.Split('\n').Count(l => l.StartsWith(line));
}
