/*
 * Holds the game's shared services as static properties, each created on first access and then
 * kept for the rest of the run. Awake records the scene object as instance and adds the scheduler
 * and main-thread helper components to it. objectsLibrary looks the library component up on each
 * access rather than caching it.
 */
using UnityEngine;

public class TheGame : MonoBehaviour
{
    private static TheGame instance_;
    private static Localization localization_;
    private static GameScheduler scheduler_;
    private static BuildConfiguration buildConfiguration_;
    private static Store store_;
    private static GameService gameService_;

    public static TheGame instance
    {
        get { return instance_; }
    }

    public GameObjectsLibrary objectsLibrary
    {
        get { return GetComponent<GameObjectsLibrary>(); }
    }

    public static Localization localization
    {
        get
        {
            // Static fields outlive scene loads, so a TheGame in the next scene reuses these same
            // services.
            if (localization_ == null) localization_ = new Localization();
            return localization_;
        }
    }

    public static GameScheduler scheduler
    {
        get
        {
            if (scheduler_ == null) scheduler_ = new GameScheduler();
            return scheduler_;
        }
    }

    public static BuildConfiguration buildConfiguration
    {
        get
        {
            if (buildConfiguration_ == null) buildConfiguration_ = new BuildConfiguration();
            return buildConfiguration_;
        }
    }

    public static Store store
    {
        get
        {
            if (store_ == null) store_ = new Store();
            return store_;
        }
    }

    public static GameService gameService
    {
        get
        {
            if (gameService_ == null) gameService_ = new GameService();
            return gameService_;
        }
    }

    void Awake()
    {
        instance_ = this;
        gameObject.AddComponent<GameSchedulerHelper>();
        gameObject.AddComponent<HomeThreadHelper>();
    }

    public static void LoadLevel(string name)
    {
        // Application.LoadLevel loads the named scene, replacing the current one.
        Application.LoadLevel(name);
    }
}
