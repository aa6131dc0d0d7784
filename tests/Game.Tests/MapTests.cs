// The level map, its missions, events, downloads and notifications (J10, J11, J13, J14, J15), and
// the rules they rest on: panning and zooming, unlocking through the planets file, the download
// cache and its error path.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test opens a Run on a scene, drives it with text commands and reads back what they print,
/// while Load, Drain and the saved planets file set up or check state between the commands.
/// </summary>
public class MapTests
{
    [Fact]
    public void PlanetShowsItsMissionAndPlayStartsIt()
    {
        // The map for universe 1 starts with only Planet#1 playable in the shipped data.
        using (var run = new Run("LevelSelectScene"))
        {
            // Play is tapped on a locked planet on purpose, and the wait gives a scene load the
            // time it would need, so the later asserts show that nothing was loaded.
            run.Do("tap Planet#2", "tap playLevel", "wait 0.2");
            Assert.StartsWith("Locked", Text("levelDescription"));
            Assert.False(Engine.Existing("playLevel").GetComponent<Collider>().enabled);
            Assert.Equal("LevelSelectScene", Application.loadedLevelName);

            run.Do("tap Planet#1");
            // Text strips white space, so the description is compared with its wrapping removed.
            Assert.Equal("Planet1.Destroyeveryenemyship.", Text("levelDescription"));
            Assert.True(Engine.Existing("playLevel").GetComponent<Collider>().enabled);
            // Do returns what the commands print, and the scene command prints the current scene's
            // name.
            Assert.Contains("scene TestGame", run.Do("tap playLevel", "wait 0.2", "scene"));
            // The mission started from the map is kept in a static on TestGameScript, so it can be
            // read once the game scene is up.
            Assert.Equal("Mission 1-1", TestGameScript.currentMission.Name);
        }
    }

    [Fact]
    public void UnlockedPlanetWithALockedMissionCannotBePlayed()
    {
        using (var run = new Run("LevelSelectScene"))
        {
            // The planet is unlocked but its first mission is not, which is the case the play
            // button has to refuse.
            var universe = Load(1);
            universe.levels[1].Unlocked = true;
            universe.levels[1].FirstMission.Unlocked = false;
            // SaveLevels writes the changes to persistent data, and the scene is reloaded next so
            // that the map reads them instead of its in-memory copy.
            Drain(universe.SaveLevels());
            // Planet#1 is chosen first, which turns the play button on, so the assert shows that
            // choosing Planet#2 turns it off again.
            run.Do("load LevelSelectScene", "wait 0.2", "tap Planet#1", "tap Planet#2", "tap playLevel", "wait 0.2");
            Assert.False(Engine.Existing("playLevel").GetComponent<Collider>().enabled);
            Assert.Equal("LevelSelectScene", Application.loadedLevelName);
        }
    }

    [Fact]
    public void DragPansInsideTheBoundsAndDoubleTapZooms()
    {
        using (var run = new Run("LevelSelectScene"))
        {
            var camera = Camera.main;
            // The size at scene start is the zoomed-out size that double taps return to.
            var zoomedOut = camera.orthographicSize;
            var start = camera.transform.position;
            // The drag moves 50 across and 100 up, so only the vertical part may move the camera
            // while the whole width is in view.
            run.Do("press Background1", "drag 50 100", "release", "wait 1");
            // The map follows the finger; zoomed out, the view spans the width, so only y moves.
            Assert.True(camera.transform.position.y < start.y - 1);
            Assert.Equal(start.x, camera.transform.position.x);

            // Background1 is 30 high, so the view's lower edge stays within 3 units below -15.
            run.Do("press Background1", "drag 0 3000", "release", "wait 3");
            // Lower edge = y - orthographicSize; the bound is -15 - 3 = -18, with half a unit of
            // slack, even though a 3000 drag would carry the view far past it.
            Assert.True(camera.transform.position.y - camera.orthographicSize > -18.5f);

            // The two taps are half a second apart, so they count as single taps and the zoom does
            // not change.
            run.Do("tap Background1", "wait 0.5", "tap Background1");
            Assert.Equal(zoomedOut, camera.orthographicSize);
            // Two taps with no wait between them are a double tap, which zooms in to size 5.
            run.Do("wait 0.5", "tap Background1", "tap Background1");
            Assert.Equal(5, camera.orthographicSize);
            // A further double tap zooms back out to the starting size.
            run.Do("wait 0.5", "tap Background1", "tap Background1");
            Assert.Equal(zoomedOut, camera.orthographicSize);
            // After zooming out, the camera's x is 2.
            Assert.Equal(2, camera.transform.position.x);
        }
    }

    [Fact]
    public void MatchingButtonCompletesTheMissionAndUnlocksItsLevels()
    {
        using (var run = new Run("LevelSelectScene"))
        {
            // The saved copy lives in persistent data and only appears once something is saved.
            var saved = Path.Combine(Application.persistentDataPath, "planets1Info.xml");
            // In the test game, button 2 ends the mission without completing it: the map comes
            // back and nothing is saved.
            run.Do("tap Planet#1", "tap playLevel", "wait 0.2", "tap 2", "wait 0.2");
            Assert.Equal("LevelSelectScene", Application.loadedLevelName);
            Assert.False(File.Exists(saved));

            // Button 1 completes the mission, and that is what writes the saved copy.
            run.Do("tap Planet#1", "tap playLevel", "wait 0.2", "tap 1", "wait 0.2");
            Assert.Equal("LevelSelectScene", Application.loadedLevelName);
            var levels = Load(1).levels;
            // Level 1's UnlocksLevels is "2:3", so completing it unlocks levels 2 and 3 as well as
            // keeping level 1 open.
            Assert.Equal(new[] { true, true, true }, levels.Select(l => l.Unlocked));
            Assert.Equal(1, levels[0].FirstMission.Passed);
            run.Do("tap Planet#3");
            // Planet#3 was unlocked only by the save, so its mission text and its enabled button
            // show that the map read the saved copy.
            Assert.Equal("Planet3.Destroyeveryenemyship.", Text("levelDescription"));
            Assert.True(Engine.Existing("playLevel").GetComponent<Collider>().enabled);
        }
    }

    [Fact]
    public void MapLeavesOnlyTheLevelsJustUnlockedToTheirAnimation()
    {
        using (var run = new Run("LevelSelectScene"))
        {
            // Level 1 unlocks levels 2 and 3 ("2:3").
            run.Do("tap Planet#1", "tap playLevel", "wait 0.2", "tap 1", "wait 0.2");
            // The planet that was already open has its renderer switched off, while the two just
            // unlocked are left to their unlock animation, so they have no renderer to check.
            Assert.False(Engine.Existing("Planet#1").GetComponent<Renderer>().enabled);
            Assert.Null(Engine.Peek<Renderer>(Engine.Existing("Planet#2")));
            Assert.Null(Engine.Peek<Renderer>(Engine.Existing("Planet#3")));

            // Level 2 unlocks nothing ("0"): it still counts as passed, and every planet is set.
            run.Do("tap Planet#2", "tap playLevel", "wait 0.2", "tap 2", "wait 0.2");
            // Level 2 unlocks nothing, so no planet is left to an animation and all three
            // renderers are off.
            Assert.Equal(new[] { false, false, false }, new[] { "Planet#1", "Planet#2", "Planet#3" }.Select(p => Engine.Existing(p).GetComponent<Renderer>().enabled));
            // Level 3 was never played, so its Passed count stays 0.
            Assert.Equal(new[] { 1, 1, 0 }, Load(1).levels.Select(l => l.FirstMission.Passed));
        }
    }

    [Fact]
    public void SavedLevelsAreReloadedFromPersistentData()
    {
        using (new Run("LevelSelectScene"))
        {
            // Saves go to persistent data, so the shipped file in streaming assets must read the
            // same before and after.
            var shipped = Path.Combine(Application.streamingAssetsPath, "planets1Info.xml");
            var shippedText = File.ReadAllText(shipped);
            var universe = Load(1);
            universe.levels[0].HasActiveEvent = true;
            universe.levels[0].StarNumber = 3;
            universe.levels[0].Expires = 12;
            universe.levels[2].Unlocked = true;
            universe.levels[1].FirstMission.Passed = 2;
            universe.levels[1].FirstMission.Description = "Changed";
            universe.levels[1].FirstMission.EnemysOnMission = new[] { "Dopler", "Charger" };
            universe.levels[1].ActiveEvent.CoinReward = 75;
            Drain(universe.SaveLevels());
            // A save records the "fristReadLevels" preference.
            Assert.True(PlayerPrefs.HasKey("fristReadLevels"));
            Assert.Equal(shippedText, File.ReadAllText(shipped));

            // A fresh manager reads the saved copy, so every field changed above has to survive
            // the round trip.
            var again = Load(1);
            Assert.True(again.levels[0].HasActiveEvent);
            Assert.Equal(3, again.levels[0].StarNumber);
            Assert.Equal(12, again.levels[0].Expires);
            // UnlocksLevels was never changed, so this checks that untouched fields are written
            // back too.
            Assert.Equal("2:3", again.levels[0].UnlocksLevels);
            Assert.Equal(new[] { true, false, true }, again.levels.Select(l => l.Unlocked));
            Assert.Equal(2, again.levels[1].FirstMission.Passed);
            Assert.Equal("Changed", again.levels[1].FirstMission.Description);
            Assert.Equal(new[] { "Dopler", "Charger" }, again.levels[1].FirstMission.EnemysOnMission);
            // LevelID is not set in this test, so the value of 2 for the second level comes from
            // the file through the round trip.
            Assert.Equal(2, again.levels[1].FirstMission.LevelID);
            Assert.Equal(75, again.levels[1].ActiveEvent.CoinReward);

            // The next save starts from the saved copy, so earlier changes stay.
            again.levels[1].Unlocked = true;
            Drain(again.SaveLevels());
            // The first save unlocked level 3 and this one unlocks level 2, so all three read back
            // as true.
            Assert.Equal(new[] { true, true, true }, Load(1).levels.Select(l => l.Unlocked));
            Assert.Equal("Changed", Load(1).levels[1].FirstMission.Description);
        }
    }

    [Fact]
    public void EventsLoadOnTheMap()
    {
        using (var run = new Run("LevelSelectScene"))
        {
            // The events sit in a private field and are read by reflection from whichever
            // EventManager the current scene holds, because the reload at 172 creates a new one.
            Func<MissionInfo[]> loaded = () => (MissionInfo[])typeof(EventManager).GetField("events", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Engine.Existing("EventManager").GetComponent<EventManager>());
            var events = loaded();
            Assert.Equal(new[] { "Event 1", "Event 2" }, events.Select(e => e.Name));
            Assert.Equal(new[] { 200, 400 }, events.Select(e => e.CoinReward));
            // The events loaded onto the map are two events, each marked as an event, with coin
            // rewards of 200 and 400.
            Assert.All(events, e => Assert.True(e.IsEvent));

            // Every event's progress is saved, the last one's too, and the map reads it back.
            events[0].Passed = 1;
            events[1].Passed = 2;
            // Send calls SaveMissionEvents on the EventManager object, and the scene reload then
            // makes the map read the saved progress back.
            run.Do("send EventManager SaveMissionEvents", "load LevelSelectScene", "wait 0.1");
            Assert.Equal(new[] { 1, 2 }, loaded().Select(e => e.Passed));
        }
    }

    [Fact]
    public void DownloadFillsTheCacheAndPrepareAssetsPublishesTheBundle()
    {
        // These bytes are what the local server returns as the bundle, and they are compared
        // against both the cache file and the published bundle.
        var content = new byte[] { 7, 1, 2, 3, 9 };
        var port = FreePort();
        var requests = 0;
        using (var listener = new HttpListener())
        {
            // The server listens on the loopback interface at a port found free just before.
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            // The server loop runs in the background and serves one request at a time until
            // stopping the listener makes GetContext throw.
            Task.Run(() =>
            {
                while (true)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = listener.GetContext();
                    }
                    catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
                    {
                        return;
                    }
                    // Every request is counted, so the test can show later that a cached bundle is
                    // not fetched again.
                    Interlocked.Increment(ref requests);
                    // Only the bundle's path gets status 200. Any other path gets 404, but the
                    // same body is written either way.
                    context.Response.StatusCode = context.Request.Url.AbsolutePath == "/bundles/content.unity3d" ? 200 : 404;
                    context.Response.OutputStream.Write(content, 0, content.Length);
                    context.Response.Close();
                }
            });
            // HostMap sends the download host to the local server for as long as the test runs.
            using (HostMap("downloads.example=127.0.0.1:" + port))
            using (var run = new Run("LevelSelectScene"))
            {
                // DownloadAssets sets the loading flag at once, which is why Settle has something
                // to wait on.
                run.Do("send DownloadManager DownloadAssets mapa1");
                Assert.True(DownloadManager.loading);
                Settle(run);
                // Downloading fills the cache but publishes no bundle, and Single requires exactly
                // one cache file.
                Assert.Null(DownloadManager.bundle);
                Assert.Equal(content, File.ReadAllBytes(Directory.GetFiles(Path.Combine(Application.persistentDataPath, "Cache")).Single()));

                // Version 0 is cached now, so this one is not fetched again.
                run.Do("send DownloadManager PrepareAssets mapa1");
                Settle(run);
                // PrepareAssets publishes the bundle from the cache; the request count of one
                // shows it was not fetched again.
                Assert.Equal(content, DownloadManager.bundle.bytes);
                Assert.Equal(1, requests);

                // Preparing again unloads the bundle published before.
                var earlier = DownloadManager.bundle;
                run.Do("send DownloadManager PrepareAssets mapa1");
                Settle(run);
                // The bundle published before has its bytes cleared when it is unloaded.
                Assert.Null(earlier.bytes);
                Assert.Equal(content, DownloadManager.bundle.bytes);
                Assert.Empty(Engine.errors);
            }
            // Stopping the listener ends the server loop.
            listener.Stop();
        }
    }

    [Fact]
    public void FailedDownloadClearsTheLoadingFlag()
    {
        // Nothing listens on a port that was just found free, so the download fails to connect.
        using (HostMap("downloads.example=127.0.0.1:" + FreePort()))
        using (var run = new Run("LevelSelectScene"))
        {
            run.Do("send DownloadManager PrepareAssets mapa1");
            Settle(run);
            Assert.Null(DownloadManager.bundle);
            // The failure is logged, and the loading flag is still cleared, since Settle asserts
            // that.
            Assert.Contains(Engine.errors, e => e.Contains("WWW download had an error"));
            // The failed download leaves no cache folder behind.
            Assert.False(Directory.Exists(Path.Combine(Application.persistentDataPath, "Cache")));
        }
    }

    [Fact]
    public void NotificationsReachTheAndroidBridge()
    {
        using (var run = new Run("BeginScene"))
        {
            // The arguments are the message, a delay of 3600 and the id 7. The bridge call passes
            // the delay as a string and the id as a number, while the cancel call passes the id as
            // a string.
            var printed = run.Do("call NotificationManager.SendNotification Come_back 3600 7", "call NotificationManager.CancelNotification 7");
            Assert.Contains("com.unity3d.player.UnityPlayer.currentActivity.SendNotification(\"Come_back\", \"3600\", 7)", printed);
            Assert.Contains("com.unity3d.player.UnityPlayer.currentActivity.CancelNotification(\"7\")", printed);
        }
    }

    /// <summary>
    /// The text without its white space, which only shows how AdjustTextSize wrapped it.
    /// </summary>
    static string Text(string name)
    {
        return string.Concat(Engine.Existing(name).GetComponent<TextMesh>().text.Where(c => !char.IsWhiteSpace(c)));
    }

    static UniversumManager Load(int universe)
    {
        // The manager is built for one universe number, and its LoadLevels coroutine is run to its
        // end before the manager is returned.
        var manager = new UniversumManager(universe);
        Drain(manager.LoadLevels());
        return manager;
    }

    /// <summary>
    /// Runs a coroutine that reads local files, which never waits, to its end.
    /// </summary>
    static void Drain(IEnumerator routine)
    {
        // Each MoveNext runs the routine to its next yield, and the loop ends when the routine
        // finishes.
        while (routine.MoveNext())
        {
        }
    }

    /// <summary>
    /// Runs frames until the download ends, for up to ten seconds of real time.
    /// </summary>
    static void Settle(Run run)
    {
        // The deadline is measured in real time, because each pass of the loop advances game time
        // by only 0.1 s.
        var deadline = DateTime.UtcNow.AddSeconds(10);
        while (DownloadManager.loading && DateTime.UtcNow < deadline)
        {
            // The sleep gives the download real time to progress between the frames that are run.
            Thread.Sleep(20);
            run.Do("wait 0.1");
        }
        // A download still running after ten seconds fails the test at this point.
        Assert.False(DownloadManager.loading);
    }

    static int FreePort()
    {
        // Port 0 lets the system choose a free port, and the probe is stopped so that the port can
        // be bound again straight away.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    /// <summary>
    /// Sends the bundle's host to this machine while the test runs.
    /// </summary>
    static IDisposable HostMap(string map)
    {
        // The earlier value is kept so that disposing puts it back, and a null earlier value
        // removes the variable again.
        var before = Environment.GetEnvironmentVariable("WWW_HOST_MAP");
        Environment.SetEnvironmentVariable("WWW_HOST_MAP", map);
        return new Restore(() => Environment.SetEnvironmentVariable("WWW_HOST_MAP", before));
    }

    /// <summary>
    /// Restore runs its action once for each call to Dispose.
    /// </summary>
    class Restore : IDisposable
    {
        readonly Action undo;

        public Restore(Action undo)
        {
            this.undo = undo;
        }

        public void Dispose()
        {
            undo();
        }
    }
}
