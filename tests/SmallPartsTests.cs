/*
 * Checks small game parts one at a time. Each test either builds the objects it needs inside
 * Host.LoadScene or calls the type directly after TestScene.Reset. Time is advanced with
 * Host.RunFrame and RunFrames, and SpinWait waits where work runs on another thread. Make is the
 * shared helper: it creates a named GameObject, optionally parents it, and adds one component.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

public class SmallPartsTests
{
    /// <summary>
    /// Exposes BaseGuiControl's protected bind helpers so the binding rules can be called from the
    /// test.
    /// </summary>
    class Gui : BaseGuiControl
    {
        public T Bind<T>(string n) where T : Component => bindControl<T>(n);
        public GameObject BindGo(string n) => bindGameObject(n);
    }

    static T Make<T>(string name, GameObject parent = null) where T : Component
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        return g.AddComponent<T>();
    }

    static void Game() => Host.LoadScene(() => Make<TheGame>("TheGame"));

    [Fact] // tasks in order on a background worker, results later on the main thread; a failed task gets no result; stop ends the worker
    public void AsyncTaskQueueRunsTasksThenResultsOnMainThread()
    {
        TestScene.Reset();
        Game();
        var log = new List<string>();
        var threads = new List<Thread>();
        var q = new AsyncTaskQueue();
        // The task locks log because it runs off the test thread while the test reads the list. It
        // also records which thread it ran on.
        Action<object> task = p => { lock (log) { log.Add("t" + p); threads.Add(Thread.CurrentThread); } };
        Action<object> done = p => { log.Add("r" + p); threads.Add(Thread.CurrentThread); };
        // This task throws, so its done callback with 0 must never run, and no r0 appears.
        q.executeAsyncTask(p => throw new InvalidOperationException(), null, done, 0);
        q.executeAsyncTask(task, 1, done, 1);
        q.executeAsyncTask(task, 2, null, null);
        q.executeAsyncTask(() => task(3), () => done(3));
        // Waits up to 5 s for the three successful tasks on the worker; no result has run yet
        // because no frame has been run.
        Assert.True(SpinWait.SpinUntil(() => { lock (log) return log.Count == 3; }, 5000));
        Assert.Equal("t1 t2 t3", string.Join(" ", log));
        // Results are delivered only while frames run, so frames are stepped until r1 and r3
        // arrive. Task 2 had no callback.
        Assert.True(SpinWait.SpinUntil(() => { Host.RunFrame(); return log.Count == 5; }, 5000));
        Assert.Equal("t1 t2 t3 r1 r3", string.Join(" ", log));
        // All tasks share one background worker that is not the test thread, and both results ran
        // on the test thread.
        Assert.True(threads[0] != Thread.CurrentThread && threads[0] == threads[1] && threads[1] == threads[2] && threads[0].IsBackground);
        Assert.True(threads[3] == Thread.CurrentThread && threads[4] == Thread.CurrentThread);
        q.stop();
        Thread.Sleep(20);
        q.executeAsyncTask(task, 4, null, null);
        // After stop, a newly queued task must not run within 50 ms, so the count stays at five.
        Thread.Sleep(50);
        lock (log) Assert.Equal(5, log.Count);
    }

    [Fact] // the flags resource sets flags; checkFlag needs every bit; none without it
    public void FlagsReadFromResource()
    {
        TestScene.Reset();
        string dir = Path.Combine(AppContext.BaseDirectory, "Resources"), f = Path.Combine(dir, "flags.txt");
        Directory.CreateDirectory(dir);
        // The resource is written before Flags.instance is first read, so that instance parses
        // these two lines.
        File.WriteAllText(f, "free\nstatistics\n");
        try
        {
            Flags fl = Flags.instance;
            Assert.True(fl.checkFlag(Flags.GameFlags.free) && fl.checkFlag(Flags.GameFlags.free | Flags.GameFlags.statistics));
            // checkFlag needs every requested bit: free combined with an unset flag fails.
            Assert.False(fl.checkFlag(Flags.GameFlags.free | Flags.GameFlags.debugmenu));
            Assert.Equal("statistics, free", fl.getFlags());
        }
        finally { File.Delete(f); }
        // The second reset lets a new instance be made after the file is gone, and it has no
        // flags.
        TestScene.Reset();
        Assert.False(Flags.instance.checkFlag(Flags.GameFlags.free));
        Assert.Equal("0", Flags.instance.getFlags());
    }

    [Fact] // arrays by type, enemy health range without bosses, levels and regions
    public void GameObjectsLibraryLooksUp()
    {
        TestScene.Reset();
        GameObjectsLibrary lib = null;
        Host.LoadScene(() =>
        {
            lib = Make<TheGame>("TheGame").gameObject.AddComponent<GameObjectsLibrary>();
            lib.towers = new[] { new GameObject("T") };
            lib.units = new[] { new GameObject("U") };
            // Enemy healths are 300, 5000, 100 and 800. The expected range is 100 to 800, so 5000
            // is left out.
            lib.enemies = Array.ConvertAll(new[] { 300, 5000, 100, 800 }, h => { var e = Make<HumanBase>("E"); e.originalHealth = h; return e.gameObject; });
            lib.levels = new[] { new GameObjectsLibrary.LevelMeta { levelName = "L1" }, new GameObjectsLibrary.LevelMeta { levelName = "L2" } };
            lib.regions = new[] { new GameObjectsLibrary.RegionMeta { regionName = "R1" }, new GameObjectsLibrary.RegionMeta { regionName = "R2" } };
        });
        lib = TheGame.instance.objectsLibrary;
        Assert.True(lib.getArray("tower") == lib.towers && lib.getArray("enemy") == lib.enemies && lib.getArray("unit") == lib.units);
        Assert.Null(lib.getArray("boss"));
        lib.getMinMaxEnemyHealth(out int min, out int max);
        Assert.Equal((100, 800), (min, max));
        // Level indexes are 1-based: L2 is 2, an unknown name gives -1, and index 1 returns the
        // first level.
        Assert.Equal((2, -1), (lib.GetLevelIndexByName("L2"), lib.GetLevelIndexByName("L3")));
        Assert.Same(lib.levels[1], lib.getLevelByName("L2"));
        Assert.Null(lib.getLevelByName("L3"));
        Assert.Same(lib.levels[0], lib.GetLevelMetaByIndex(1));
        Assert.Same(lib.levels[1], lib.GetLevelMetaByName("L2"));
        Assert.Same(lib.regions[1], lib.getRegionByName("R2"));
        Assert.Null(lib.getRegionByName("R3"));
    }

    [Fact] // screen size at construction; cloud container from buildConfiguration.txt
    public void DeviceInformationAndCloudUtils()
    {
        TestScene.Reset();
        Host.SetScreenSize(800, 480);
        var d = new DeviceInformation();
        // Changing the screen after construction must not change the stored size, which was read
        // when the object was made.
        Host.SetScreenSize(1024, 768);
        Assert.Equal((800, 480), (d.screenWidth, d.screenHeight));
        Assert.True(CloudUtils.isCloudAvailable);
        Assert.Equal("X7K2M9P4QA.com.valrorio.towerdefence", CloudUtils.CloudIdentifier);
    }

    [Fact] // destroyed on the first frame after lifetime; its sound goes back to the pool
    public void DestroyThisTimedDestroysAndRecyclesSound()
    {
        TestScene.Reset();
        DestroyThisTimed fx = null;
        PlayingSound snd = null;
        Host.LoadScene(() =>
        {
            fx = Make<DestroyThisTimed>("Fx");
            fx.lifetime = 0.5f;
            snd = Make<PlayingSound>("Snd", fx.gameObject);
        });
        // After three 0.2 s frames (0.6 s) the object still exists; it goes on the fourth frame.
        // The sound child is then deactivated and moved into the sounds pool rather than
        // destroyed.
        for (int i = 0; i < 3; i++) Host.RunFrame(0.2f);
        Assert.True(fx && snd.transform.parent == fx.transform);
        Host.RunFrame(0.2f);
        Assert.False(fx.gameObject);
        Assert.True(snd.gameObject && !snd.gameObject.activeSelf);
        Assert.True(snd.transform.parent == PoolsAggregator.instance.soundsPool.transform);
    }

    [Fact] // TheGame's helper ticks the scheduler each frame
    public void GameSchedulerHelperTicksScheduler()
    {
        TestScene.Reset();
        Game();
        var log = new List<string>();
        // Scheduled out of order: a, due at 0.15 s, fires by 0.2 s; b, due at 0.25 s, has fired by
        // 0.5 s.
        TheGame.scheduler.schedule(0.25f, () => log.Add("b"));
        TheGame.scheduler.schedule(0.15f, () => log.Add("a"));
        Host.RunFrame(0.1f);
        Assert.Empty(log);
        Host.RunFrame(0.1f);
        Assert.Equal("a", string.Join(" ", log));
        Host.RunFrames(0.3f);
        Assert.Equal("a b", string.Join(" ", log));
    }

    [Fact] // first animation plays at Start; no sprite, no fault
    public void SoulsTwisterPlaysFirstAnimation()
    {
        TestScene.Reset();
        PackedSprite ps = null;
        Host.LoadScene(() =>
        {
            ps = Make<PackedSprite>("Souls");
            ps.animations = new[] { new UVAnimation { name = "a" }, new UVAnimation { name = "b" } };
            ps.gameObject.AddComponent<SoulsTwister>();
            // This object has a SoulsTwister but no PackedSprite, and the frame must still run
            // without error.
            Make<SoulsTwister>("Bare");
        });
        Assert.Null(ps.GetCurAnim());
        Host.RunFrame();
        Assert.Same(ps.animations[0], ps.GetCurAnim());
    }

    [Fact] // binds direct children by name; close destroys the whole object
    public void BaseGuiControlBindsChildrenAndCloses()
    {
        TestScene.Reset();
        Gui w = null;
        SpriteText title = null;
        GameObject panel = null;
        Host.LoadScene(() =>
        {
            w = Make<Gui>("Win");
            title = Make<SpriteText>("Title", w.gameObject);
            panel = new GameObject("Panel");
            panel.transform.parent = w.transform;
            Make<SpriteText>("Deep", panel);
        });
        Assert.Same(title, w.Bind<SpriteText>("Title"));
        Assert.Same(panel, w.BindGo("Panel"));
        // Only direct children bind: Panel has no SpriteText, and Deep is a grandchild.
        Assert.True(w.Bind<SpriteText>("Panel") == null && w.Bind<SpriteText>("Deep") == null && w.BindGo("Deep") == null);
        w.close();
        // Unity destroys objects at the end of the frame, so one frame runs before the objects
        // compare false.
        Host.RunFrame();
        Assert.False(w.gameObject || title || panel);
    }
}
