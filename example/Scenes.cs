// What each scene holds, built as Unity would load it: only what the scripts look up or
// reference. Art is blank: a material is a named Material, a mesh a small quad, a sound a named
// AudioClip. Prefabs lie under an inactive holder.
using System;
using UnityEngine;
using TargetType = TargetMove.TargetType;

public static class Scenes
{
    // The target that each stage spawns, by levelPlaying.
    static readonly TargetType[] stageTargets =
    {
        TargetType.still, TargetType.fish, TargetType.apple, TargetType.frog, TargetType.floating,
        TargetType.sack, TargetType.still, TargetType.inflate, TargetType.balloon, TargetType.still
    };

    static GameObject mainCamera;
    static GUIStyle style = new GUIStyle();

    public static void Register()
    {
        Add("Title", TitleScene);
        Add("LevelSelect", LevelSelectScene);
        Add("Stats", StatsScene);
        for (int i = 0; i < 10; i++)
        {
            int stage = i;
            Add("Stage" + (i + 1).ToString("00"), () => StageScene(stage));
        }
    }

    static void Add(string name, Action build)
    {
        Host.scenes[name] = () =>
        {
            Play.output.WriteLine("scene " + name);
            mainCamera = Make("Main Camera", new Vector3(0, 1, -11));
            mainCamera.tag = "MainCamera";
            mainCamera.AddComponent<Camera>();
            mainCamera.AddComponent<AudioSource>();
            GameObject fader = Make("Fader", new Vector3(0, 1, -10.5f), null, "Fade");
            fader.AddComponent<LoadNextScene>().darkQuad = Make("Dark", Vector3.zero, fader.transform, "Dark").renderer;
            build();
        };
    }

    static GameObject Make(string name, Vector3 position, Transform parent = null, string material = null)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = position;
        if (material != null) go.AddComponent<MeshRenderer>().sharedMaterials[0] = new Material(material);
        return go;
    }

    static GameObject Box(GameObject go, Vector3 scale, bool trigger = false)
    {
        go.transform.localScale = scale;
        go.AddComponent<Collider>().isTrigger = trigger;
        return go;
    }

    static AudioClip[] Clips(string name) { return new[] { new AudioClip(name) }; }

    static GameObject Music()
    {
        GameObject music = Make("Music", Vector3.zero);
        music.tag = "Music";
        music.AddComponent<AudioSource>();
        music.AddComponent<MyUnitySingleton>();
        return music;
    }

    static T MenuButton<T>(string name, Vector3 position) where T : MonoBehaviour
    {
        GameObject go = Box(Make(name, position, null, name), new Vector3(3, 1, 0.1f));
        go.AddComponent<AudioSource>();
        return go.AddComponent<T>();
    }

    static void TitleScene()
    {
        Make("Title", Vector3.zero).AddComponent<Title>();
        MenuArrow("PlayArrow", 1, 2.5f);
        MenuArrow("StatsArrow", 2, 0);
        Music();
    }

    static void MenuArrow(string name, int index, float y)
    {
        GameObject arrow = Box(Make(name, new Vector3(0, y, 0), null, "Arrow"), new Vector3(4, 1, 0.5f));
        arrow.AddComponent<AudioSource>();
        TitleArrow script = arrow.AddComponent<TitleArrow>();
        script.index = index;
        script.shootSound = Clips("Shoot");
        script.impactSound = Clips("Impact");
        script.menuSound = new AudioClip("Menu");
        script.replacement = Make("Gold" + name, new Vector3(0, y, 0), null, "GoldArrow");
    }

    static void LevelSelectScene()
    {
        LevelSelect select = Make("LevelSelect", Vector3.zero).AddComponent<LevelSelect>();
        select.customGUI = style;
        select.music = Music();
        Material[] medals = { new Material("Gold"), new Material("Silver"), new Material("Bronze") };
        for (int i = 0; i < 10; i++)
        {
            GameObject quad = Box(Make("Stage" + (i + 1).ToString("00"), new Vector3(-4 + 2 * (i % 5), i < 5 ? 3 : 0, 0), null, "Stage"), new Vector3(1.5f, 1.5f, 0.1f));
            quad.AddComponent<AudioSource>();
            LevelSelectQuad script = quad.AddComponent<LevelSelectQuad>();
            script.smallGUI = style;
            script.sound = new AudioClip("Select");
            script.medals = medals;
            script.locked = new Material("Locked");
            script.medal = Make("Medal", new Vector3(0.4f, 0.4f, -0.1f), quad.transform, "Medal");
        }
        MenuButton<BackToTitle>("BackToTitle", new Vector3(0, -3, 0)).menuSound = new AudioClip("Menu");
    }

    static void StatsScene()
    {
        StatsScreen stats = Make("StatsScreen", Vector3.zero).AddComponent<StatsScreen>();
        stats.midGUI = stats.leftGUI = stats.rightGUI = style;
        MenuButton<BackToTitle>("BackToTitle", new Vector3(-3, -3, 0)).menuSound = new AudioClip("Menu");
        MenuButton<OK>("OK", new Vector3(3, -3, 0)).menuSound = new AudioClip("Menu");
    }

    static void StageScene(int stage)
    {
        GameObject holder = Make("Prefabs", Vector3.zero);
        holder.SetActive(false);
        Transform prefabs = holder.transform;
        GameObject ripple = Make("Ripple", Vector3.zero, prefabs, "Ripple");
        ripple.AddComponent<Ripple>();

        SpawnTargets spawn = mainCamera.AddComponent<SpawnTargets>();
        spawn.midGUI = spawn.leftGUI = spawn.rightGUI = style;
        spawn.ambientLoops = new[] { Loop("Ambience1"), Loop("Ambience2") };
        spawn.musicLoops = new[] { Loop("StageMusic1"), Loop("StageMusic2") };
        spawn.targets = Array.ConvertAll(stageTargets, type => Target(type, prefabs, ripple));
        spawn.targetButt = Make("Button", Vector3.zero, prefabs, "Button");
        spawn.targetBase = Make("Base", Vector3.zero, prefabs, "Base");
        GameObject opener = Box(Make("Opener", Vector3.zero, prefabs, "TrapDoor"), new Vector3(1, 0.1f, 1));
        opener.AddComponent<Rigidbody>();
        opener.AddComponent<AudioSource>();
        opener.AddComponent<TrapDoorRotate>();
        opener.AddComponent<TrapDoorSound>().sound = new AudioClip("Knock");
        spawn.opener = opener;
        spawn.hearts = Hearts();
        spawn.impactSound = Clips("Impact");
        spawn.popSound = Clips("Pop");
        spawn.stickSound = Clips("Stick");
        spawn.foliageSound = Clips("Rustle");
        spawn.bounceSound = Clips("Bounce");
        spawn.splashSound = Clips("Splash");
        spawn.inflateSound = Clips("Inflate");
        spawn.gameOverSound = new AudioClip("GameOver");
        spawn.cheerSound = new AudioClip("Cheer");
        spawn.GUISound = new AudioClip("Tick");
        spawn.menuSound = new AudioClip("Menu");

        float height = stageTargets[stage] == TargetType.apple ? 4 : stageTargets[stage] == TargetType.sack ? 8 : 0;
        for (int x = -3; x <= 3; x += 3)
        {
            GameObject point = Make("SpawnPoint", new Vector3(x, height, x == 0 ? 2 : 0), null, "Marker");
            point.tag = "SpawnPoint";
            point.AddComponent<HideOnStart>();
        }

        GameObject shadow = Make("Shadow", Vector3.zero, prefabs, "Shadow");
        GameObject message = Make("Message", Vector3.zero, prefabs);
        message.AddComponent<ArrowMessage>().customGUI = style;
        GameObject grid = Box(Make("Grid", new Vector3(0, 1, -8)), new Vector3(12, 8, 0.1f));
        grid.layer = 10;
        grid.AddComponent<AudioSource>();
        ShootAtGrid shooter = grid.AddComponent<ShootAtGrid>();
        shooter.shootSound = Clips("Shoot");
        shooter.arrows = new[] { Arrow("Arrow", 1, prefabs, shadow, message, ripple), Arrow("GoldArrow", 2, prefabs, shadow, message, ripple) };
        Make("ShootPosition", Vector3.zero).AddComponent<ShootPosition>().gridScript = shooter;

        GameObject water = Box(Make("Water", new Vector3(0, 0, 5), null, "Water"), new Vector3(40, 0.1f, 30), true);
        water.tag = "Water";
        water.AddComponent<ScrollWater>();
        Box(Make("Ground", new Vector3(0, -0.5f, 25), null, "Ground"), new Vector3(40, 1, 10));
        Box(Make("Rock", new Vector3(-6, 0.5f, 3), null, "Rock"), Vector3.one).tag = "NoStick";
        Box(Make("Bush", new Vector3(6, 0.5f, 3), null, "Bush"), Vector3.one, true).tag = "Foliage";
        GameObject bounds = Box(Make("Bounds", Vector3.zero), new Vector3(80, 80, 80), true);
        bounds.tag = "DeleteAll";
        bounds.AddComponent<DeleteAll>();

        GameObject leaf = Box(Make("Leaf", Vector3.zero, prefabs, "Leaf"), new Vector3(0.2f, 0.01f, 0.2f));
        leaf.AddComponent<Rigidbody>();
        leaf.AddComponent<Leaf>();
        Make("Leaves", Vector3.zero).AddComponent<SpawnLeaves>().leaf = leaf;
        GameObject log = Make("Log", Vector3.zero, prefabs, "Log"), crate = Make("Crate", Vector3.zero, prefabs, "Crate");
        log.AddComponent<MoveDebris>();
        crate.AddComponent<MoveDebris>();
        Make("Debris", new Vector3(-12, 0, 8)).AddComponent<SpawnDebris>().debris = new[] { log, crate };
        Make("Windmill", new Vector3(8, 4, 15), null, "Windmill").AddComponent<Windmill>();
        Make("Beam", new Vector3(0, 10, 20), null, "Beam").AddComponent<TurnBeam>();

        GameObject scenery = Make("Scenery", new Vector3(0, 0, 18));
        Mesh quad = new Mesh { vertices = new[] { new Vector3(-0.5f, -0.5f, 0), new Vector3(0.5f, -0.5f, 0), new Vector3(-0.5f, 0.5f, 0), new Vector3(0.5f, 0.5f, 0) } };
        quad.SetTriangles(new[] { 0, 2, 1, 2, 3, 1 }, 0);
        Material bark = new Material("Bark"), grass = new Material("Grass");
        foreach (var (name, x, material) in new[] { ("Tree1", -4, bark), ("Tree2", 4, bark), ("Hill", 0, grass) })
        {
            GameObject part = Make(name, new Vector3(x, 2, 0), scenery.transform);
            part.AddComponent<MeshRenderer>().sharedMaterials[0] = material;
            part.AddComponent<MeshFilter>().sharedMesh = quad;
        }
        scenery.AddComponent<CombineChildren>();
    }

    static GameObject Loop(string name)
    {
        GameObject loop = Make(name, Vector3.zero, mainCamera.transform);
        loop.AddComponent<AudioSource>();
        loop.SetActive(false);
        return loop;
    }

    static GameObject Hearts()
    {
        GameObject hearts = Make("Hearts", new Vector3(0, 4, -5));
        Material full = new Material("FullHeart"), empty = new Material("EmptyHeart");
        for (int i = 1; i <= 3; i++)
        {
            Heart heart = Make("Heart" + i, new Vector3(i - 2, 0, 0), hearts.transform, "FullHeart").AddComponent<Heart>();
            heart.index = i;
            heart.fullHeart = full;
            heart.emptyHeart = empty;
            heart.effect = Make("Effect", Vector3.zero, heart.transform, "Glow");
            heart.effect.AddComponent<TurnEffect>();
        }
        return hearts;
    }

    static GameObject Arrow(string name, int damage, Transform prefabs, GameObject shadow, GameObject message, GameObject ripple)
    {
        GameObject arrow = Box(Make(name, Vector3.zero, prefabs, name), new Vector3(0.1f, 0.1f, 1));
        arrow.AddComponent<Rigidbody>();
        arrow.AddComponent<AudioSource>();
        Make("Fletching", Vector3.zero, arrow.transform, "Fletching");
        ArrowSpin spin = arrow.AddComponent<ArrowSpin>();
        spin.shadowPrefab = shadow;
        spin.messagePrefab = message;
        spin.ripplePrefab = ripple;
        spin.power = 500;
        spin.angle = 80;
        spin.damage = damage;
        return arrow;
    }

    // A board target is a root that moves, a "Board" that turns and on it a bull's eye and a
    // ring; apples and balloons are one object.
    static GameObject Target(TargetType type, Transform prefabs, GameObject ripple)
    {
        GameObject target;
        if (type == TargetType.apple || type == TargetType.balloon || type == TargetType.inflate)
        {
            target = Box(Make(type == TargetType.apple ? "Apple" : type == TargetType.balloon ? "Balloon" : "Inflatable", Vector3.zero, prefabs, type.ToString()), new Vector3(0.6f, 0.6f, 0.6f), true);
            target.tag = type == TargetType.apple ? "Apple" : "Balloon";
        }
        else
        {
            target = Make("Target (" + type + ")", Vector3.zero, prefabs);
            GameObject board = Make("Board", Vector3.up, target.transform, "Board");
            board.AddComponent<TargetRotate>();
            Box(Make("Bull", new Vector3(0, 0, -0.06f), board.transform, "Bull"), new Vector3(0.3f, 0.3f, 0.1f), true).tag = "Bull";
            Box(Make("Ring", new Vector3(0, 0, -0.05f), board.transform, "Ring"), new Vector3(1.2f, 1.2f, 0.1f), true).tag = "Target";
            if (type == TargetType.frog)
            {
                GameObject frog = Make("Frog", Vector3.zero, target.transform, "Frog");
                frog.AddComponent<Animation>();
                Make("FrogBody", Vector3.zero, frog.transform, "Frog");
            }
        }
        target.AddComponent<AudioSource>();
        TargetMove move = target.AddComponent<TargetMove>();
        move.type = type;
        move.life = 1;
        move.ripplePrefab = ripple;
        move.croakSound = new AudioClip("Croak");
        return target;
    }
}
