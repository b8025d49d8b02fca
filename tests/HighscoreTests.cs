/*
 * Runs the high score flow against a separate local server process. A module initializer points
 * http_proxy at a free loopback port before the game makes any request, and StartServer launches
 * the built server on that same port. One test sends a score and reads it back in the game over
 * list and the menu's score columns. The other test stops the server and checks the printed error
 * and the empty columns. The process sits in a static field, so a second start is skipped and a
 * stop clears it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;
using Xunit;

public class HighscoreTests : GameTest
{
    /// <summary>
    /// The port is chosen once per run and shared by the proxy setting and the server.
    /// </summary>
    static readonly int port = FreePort();
    static Process server;

    // The game's setting, made before it asks anything: its requests go to the stand-in server.
    [ModuleInitializer]
    internal static void PointTheGameAtTheServer()
    {
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
    }

    static int FreePort()
    {
        // Binding port 0 makes the system pick an unused port, which is read back and then
        // released.
        TcpListener listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
        listener.Start();
        int free = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return free;
    }

    static void StartServer()
    {
        if (server != null)
            return;
        // The parent of the output folder names the build configuration, so the server is taken
        // from the same configuration's output.
        string bin = AppContext.BaseDirectory, configuration = new DirectoryInfo(bin).Parent.Name;
        string dll = Path.Combine(bin, "../../../../stubs/HighscoreServer/bin", configuration, "net10.0/HighscoreServer.dll");
        server = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" --urls http://127.0.0.1:" + port) { RedirectStandardOutput = true });
        server.BeginOutputReadLine();
        // Killing the process when the test host exits keeps it from outliving the run.
        AppDomain.CurrentDomain.ProcessExit += (s, e) => StopServer();
        // The loop tries up to 200 connections 100 ms apart, about 20 seconds, and returns without
        // error if none succeeds.
        for (int i = 0; i < 200; i++)
            try
            {
                new TcpClient("127.0.0.1", port).Dispose();
                return;
            }
            catch (SocketException)
            {
                Thread.Sleep(100);
            }
    }

    static void StopServer()
    {
        server?.Kill();
        server?.WaitForExit();
        server = null;
    }

    [Fact]
    public void ASentScoreComesBackInTheGameOverListAndTheMenusColumns()
    {
        StartServer();
        StartGame();
        // Adding 40 points directly gives the sent entry a known score.
        GameObject.Find("GameManager").GetComponent<GameManager>().addScore(40);
        Run("click PauseMenu endGame", "type NameInput Zed Q");
        Assert.Contains("Zed Q\t40", Run("click GameManager sendHighscore"));
        Run("click GameManager NewGame");
        // The menu handler really is spelled dispaly. It shows the score columns in place of the
        // title.
        string screen = Run("click Canvas dispaly");
        Assert.Contains("ScoreNames: ", screen);
        Assert.Contains("Zed Q", screen);
        Assert.Contains("40", screen);
        Assert.DoesNotContain("Title", screen);
        Assert.Contains("Title: Main menu", Run("click Canvas returnFromScore"));
        Assert.DoesNotContain("ScoreNames", Run("wait 0"));
    }

    [Fact]
    public void WithTheServerDownTheErrorIsPrintedAndTheColumnsKeepTheirText()
    {
        // Stopping first makes the post fail even if an earlier test started the server. Console
        // output is captured so the printed error can be found.
        StopServer();
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        try
        {
            StartGame();
            Run("click PauseMenu endGame", "type NameInput Zed", "click GameManager sendHighscore");
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("There was an error posting the high score", log.ToString());
        Run("click GameManager NewGame");
        // Carriage returns are removed so the empty names column reads as its label followed
        // directly by a newline.
        Assert.Contains("ScoreNames: \n", Run("click Canvas dispaly").Replace("\r", ""));
    }
}
