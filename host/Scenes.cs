/*
 * Builds every scene in code rather than loading it. Names gives the order in which SceneRunner
 * indexes scenes, and Builders maps each of those names to the method that makes that scene's
 * objects. Title, Level and Ads use small shared helpers that place an object at a local position
 * under a parent and add box colliders, sprite renderers and HUD billboards. After adding each
 * script, they set the public fields through which the scripts reach each other. Every LevelN name
 * maps to the same Level method, so all levels get one layout.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds each scene's objects from the game's classes, as the editor's scene files would hold
/// them: the plainest set of objects that the scripts look up, with their public fields set.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Layer 5 goes on the objects a player taps: the title models, the two switches and the pause
    /// sprites.
    /// </summary>
    public const int UI_LAYER = 5;

    public static List<string> Names()
    {
        // The list order is the scene index. With three levels, Title is 0, Level1 to Level3 are 1
        // to 3, and UnityAds is 4.
        List<string> names = new List<string> { "Title" };
        for (int level = 1; level <= Global.MAX_GAME_LEVEL; level++)
        {
            names.Add("Level" + level);
        }
        names.Add("UnityAds");
        return names;
    }

    public static Dictionary<string, Action> Builders()
    {
        // Each key must match a name from Names exactly.
        Dictionary<string, Action> builders = new Dictionary<string, Action>();
        builders["Title"] = Title;
        for (int level = 1; level <= Global.MAX_GAME_LEVEL; level++)
        {
            builders["Level" + level] = Level;
        }
        builders["UnityAds"] = Ads;
        return builders;
    }

    // Title
    private static void Title()
    {
        // Made first so that its input reaches the other scripts in the same frame.
        GameObject camera = MainCamera(new Vector3(0, 1.4f, -5.0f), new Vector3(0, 1.0f, 0));
        // Both are made before the switches so that the switches can be handed them below.
        SoundEffects soundEffects = new GameObject("SoundEffects").AddComponent<SoundEffects>();
        Music music = new GameObject("Music").AddComponent<Music>();

        // One model is made per entry in Global.m_ModelNames, in the same order, all at the
        // origin. The 0.5 × 1.6 × 0.5 box centred at y 0.8 spans y 0 to 1.6, from the feet up.
        GameObject[] models = new GameObject[Global.m_ModelNames.Length];
        for (int i = 0; i < models.Length; i++)
        {
            models[i] = Make(Global.m_ModelNames[i], Vector3.zero, null);
            models[i].tag = "Player";
            models[i].layer = UI_LAYER;
            Box(models[i], new Vector3(0, 0.8f, 0), new Vector3(0.5f, 1.6f, 0.5f), false);
            models[i].AddComponent<Animator>();
        }

        // The switches sit in the top corners, clear of the models.
        MusicSwitch musicSwitch = Switch("MusicSwitch", new Vector3(-1.6f, 2.3f, -3.0f)).AddComponent<MusicSwitch>();
        // Switch has just made a child named X, which this Find relies on.
        musicSwitch.m_rendererX = musicSwitch.transform.Find("X").GetComponent<SpriteRenderer>();
        musicSwitch.m_music = music;
        musicSwitch.m_soundEffects = soundEffects;

        SoundEffectsSwitch soundSwitch = Switch("SoundEffectsSwitch", new Vector3(1.6f, 2.3f, -3.0f)).AddComponent<SoundEffectsSwitch>();
        soundSwitch.m_rendererX = soundSwitch.transform.Find("X").GetComponent<SpriteRenderer>();
        soundSwitch.m_soundEffects = soundEffects;

        camera.AddComponent<CheckInput>();
        // The array lines up index for index with Global.m_ModelNames.
        camera.AddComponent<MainTitle>().m_models = models;
        camera.AddComponent<Screenshot>();
    }

    private static GameObject Switch(string name, Vector3 position)
    {
        GameObject go = Make(name, position, null);
        go.layer = UI_LAYER;
        // A thin solid box, 0.3 × 0.3 and 0.05 deep, gives a tap something to hit. The X sprite
        // sits on a child at the same spot.
        Box(go, Vector3.zero, new Vector3(0.3f, 0.3f, 0.05f), false);
        Sprite(go, name);
        Sprite(Make("X", Vector3.zero, go.transform), "X");
        go.AddComponent<FaceCamera>();
        return go;
    }

    // Level: the same plain layout for every level. The path runs along +z from the start over
    // three stars to the goal pad; the platforms lie off it on either side.
    private static void Level()
    {
        // Sits at (0, 2, 3) and looks at (0, 1, 0). CameraFollow is added later, with the player
        // as its target.
        GameObject camera = MainCamera(new Vector3(0, 2.0f, 3.0f), new Vector3(0, 1.0f, 0));
        // Both overlays hang 0.5 in front of the camera as its children, with their sprites
        // disabled.
        Overlay(camera, "DarkScreen").AddComponent<DarkScreen>();
        Overlay(camera, "WhiteScreen").AddComponent<WhiteScreen>();

        // The player's pivot starts at y 1.0 and its box spans y 1.0 to 2.6, half a unit above the
        // floor's top at 0.5.
        GameObject player = Make("Player", new Vector3(0, 1.0f, 0), null);
        player.tag = "Player";
        player.AddComponent<Rigidbody>();
        Box(player, new Vector3(0, 0.8f, 0), new Vector3(0.4f, 1.6f, 0.4f), false);
        foreach (string model in Global.m_ModelNames)
        {
            // Every model is made as a child of the player, each with its own Animator, whichever
            // model is chosen.
            Make(model, Vector3.zero, player.transform).AddComponent<Animator>();
        }

        // The floor's top is at y 0.5; who walks off it falls below 0.
        GameObject floor = Make("Floor", new Vector3(0, 0, 6.0f), null);
        floor.tag = "Grounded";
        // Centred at z 6 and 14 long, the solid box runs from z -1 to 13 and from y -0.5 to 0.5.
        // The thin trigger above it covers y 0.5 to 0.7.
        Box(floor, Vector3.zero, new Vector3(2.0f, 1.0f, 14.0f), false);
        Box(floor, new Vector3(0, 0.6f, 0), new Vector3(2.0f, 0.2f, 14.0f), true);

        for (int i = 1; i <= 3; i++)
        {
            // Stars sit on the path at z 2, 4 and 6 and y 0.9. Each is a 0.5 trigger cube with a
            // sparkle child.
            GameObject star = Make("Star" + i, new Vector3(0, 0.9f, 2.0f * i), null);
            star.AddComponent<StarKey>();
            star.AddComponent<Star>();
            Box(star, Vector3.zero, new Vector3(0.5f, 0.5f, 0.5f), true);
            Make("PS_Sparkle", Vector3.zero, star.transform).AddComponent<ParticleSystem>();
        }

        GameObject arc = Make("Arc001", new Vector3(0, 0.5f, 10.0f), null);
        arc.AddComponent<Arc001>();
        // The arc's thin box spans y 0.4 to 0.5, so its top is level with the floor's. The goal
        // trigger child above it spans y 0.5 to 1.5.
        Box(arc, new Vector3(0, -0.05f, 0), new Vector3(1.6f, 0.1f, 1.6f), false);
        arc.AddComponent<BoxGizmos>().m_gizmosColor = new Color(0, 1, 0, 0.5f);
        GameObject goal = Make("GoalPoint", Vector3.zero, arc.transform);
        goal.tag = "GoalPoint";
        Box(goal, new Vector3(0, 0.5f, 0), new Vector3(1.6f, 1.0f, 1.6f), true);
        GameObject jet = Make("JetEngine", new Vector3(0, -0.1f, 0), arc.transform);
        // The jet starts inactive. Its line renderer gets two materials, and its start and end
        // points lie 1 apart, straight down.
        jet.SetActive(false);
        LineRenderer line = jet.AddComponent<LineRenderer>();
        line.sharedMaterials = new[] { new Material(), new Material() };
        JetEngine jetEngine = jet.AddComponent<JetEngine>();
        jetEngine.m_startPos = Make("StartPos", Vector3.zero, jet.transform).transform;
        jetEngine.m_endPos = Make("EndPos", new Vector3(0, -1.0f, 0), jet.transform).transform;

        // The HUD keeps in view ahead of the camera.
        GameObject starKeys = Hud("StarKeys", 0.45f, 0.6f);
        StarKeys keys = starKeys.AddComponent<StarKeys>();
        keys.m_spriteObjects = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Three key sprites sit 0.08 apart under StarKeys, at x -0.08, 0 and 0.08.
            keys.m_spriteObjects[i] = Make("StarKey" + (i + 1), new Vector3(0.08f * (i - 1), 0, 0), starKeys.transform);
            Sprite(keys.m_spriteObjects[i], "StarKey");
        }
        // Ten sprites are named 0 to 9, so each index is also its name. Both timers share this one
        // array.
        Sprite[] numbers = new Sprite[10];
        for (int i = 0; i < numbers.Length; i++)
        {
            numbers[i] = new Sprite();
            numbers[i].name = i.ToString();
        }
        Digits(Hud("Timer", 0.45f, 0.0f), numbers);
        Digits(Hud("BestTimer", 0.38f, 0.0f), numbers);
        GameObject messages = Hud("Messages", 0.0f, 0.0f);
        string[] messageNames = { "ThreeStarsWanted", "AllLevelsCleared", "ModelUnlocked", "NewBestTime" };
        SpriteRenderer[] renderers = new SpriteRenderer[messageNames.Length];
        for (int i = 0; i < renderers.Length; i++)
        {
            // The renderers keep the order of messageNames, which is the order Messages receives
            // them in.
            renderers[i] = Sprite(Make(messageNames[i], Vector3.zero, messages.transform), messageNames[i]);
        }
        messages.AddComponent<Messages>().m_renderers = renderers;
        // Each level makes its own SoundEffects and Music, as Title does.
        new GameObject("SoundEffects").AddComponent<SoundEffects>();
        new GameObject("Music").AddComponent<Music>();

        // The pause sign in the top left, the menu down the middle.
        PauseSprite("SpriteSign", 0.45f, -0.85f, 0.15f).AddComponent<SpriteSign>();
        PauseSprite("SpritePause", 0.3f, 0.0f, 0.4f).AddComponent<SpritePause>();
        PauseSprite("SpriteResume", 0.1f, 0.0f, 0.4f).AddComponent<SpriteResume>();
        PauseSprite("SpriteReplay", -0.1f, 0.0f, 0.4f).AddComponent<SpriteReplay>();
        PauseSprite("SpriteMain", -0.3f, 0.0f, 0.4f).AddComponent<SpriteMain>();

        GameObject rotating = Platform("RotatingPlatform", new Vector3(2.0f, 0, 3.0f), Quaternion.identity, Vector3.up);
        RotatingPlatform rotatingPlatform = rotating.AddComponent<RotatingPlatform>();
        // The destination lies 2 units along +x from the rotating platform, with moving there and
        // back both switched on.
        rotatingPlatform.m_destination = Make("RotatingPlatformDestination", new Vector3(4.0f, 0, 3.0f), null).transform;
        rotatingPlatform.m_bMoveEnable = true;
        rotatingPlatform.m_bMoveBackEnable = true;
        // Stood on its side: its own +x points up.
        Platform("SwayingPlatform", new Vector3(-2.0f, 0, 3.0f), Quaternion.Euler(0, 0, 90), Vector3.right).AddComponent<SwayingPlatform>();
        Platform("FallingPlatform", new Vector3(-2.0f, 0, 7.0f), Quaternion.identity, Vector3.up).AddComponent<FallingPlatform>();

        camera.AddComponent<CameraFollow>().m_target = player.transform;
        camera.AddComponent<CheckInput>();
        // MainGame is handed the Player script, which is added to the player object right here.
        camera.AddComponent<MainGame>().m_player = player.AddComponent<Player>();
        camera.AddComponent<Screenshot>();
    }

    private static GameObject Overlay(GameObject camera, string name)
    {
        GameObject go = Make(name, new Vector3(0, 0, 0.5f), camera.transform);
        Sprite(go, name).enabled = false;
        return go;
    }

    private static GameObject Hud(string name, float upRatio, float rightRatio)
    {
        GameObject go = Make(name, Vector3.zero, null);
        Billboard billboard = go.AddComponent<Billboard>();
        billboard.m_upRatio = upRatio;
        billboard.m_rightRatio = rightRatio;
        return go;
    }

    private static void Digits(GameObject go, Sprite[] numbers)
    {
        Timer timer = go.AddComponent<Timer>();
        timer.m_spriteNumbers = numbers;
        timer.m_spriteObjects = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            // Six digit objects per timer sit 0.05 apart, from x -0.15 to 0.10. Each starts on a
            // sprite named 0.
            timer.m_spriteObjects[i] = Make(go.name + "Digit" + i, new Vector3(0.05f * i - 0.15f, 0, 0), go.transform);
            Sprite(timer.m_spriteObjects[i], "0");
        }
    }

    private static GameObject PauseSprite(string name, float upRatio, float rightRatio, float width)
    {
        GameObject go = Hud(name, upRatio, rightRatio);
        go.layer = UI_LAYER;
        Sprite(go, name);
        // Each pause sprite is a HUD billboard on the UI layer with a solid box of the given
        // width, 0.15 high and 0.01 deep, for taps to hit.
        Box(go, Vector3.zero, new Vector3(width, 0.15f, 0.01f), false);
        return go;
    }

    /// <summary>
    /// A platform with its top at y 0.5 and a trigger on it; up is the local axis that points up.
    /// </summary>
    private static GameObject Platform(string name, Vector3 position, Quaternion rotation, Vector3 up)
    {
        GameObject go = Make(name, position, null);
        go.transform.rotation = rotation;
        // With up (0, 1, 0), the solid box is 2 × 1 × 2 with its top at y 0.5, and the trigger
        // centred at y 0.6 is 2 × 0.2 × 2, covering 0.5 to 0.7. With up (1, 0, 0), as for the
        // swaying platform, the box is 1 × 2 × 2 and the trigger lies along local x, which the 90°
        // turn about z points up.
        Box(go, Vector3.zero, Vector3.one * 2.0f - up, false);
        Box(go, up * 0.6f, Vector3.one * 2.0f - up * 1.8f, true);
        return go;
    }

    // Ads
    private static void Ads()
    {
        // The ads scene holds only a main camera at the origin and the UnityAds object.
        MainCamera(Vector3.zero, Vector3.forward);
        new GameObject("UnityAds").AddComponent<UnityAds>();
    }

    // Parts
    private static GameObject MainCamera(Vector3 position, Vector3 lookAt)
    {
        GameObject go = Make("Main Camera", position, null);
        // Unity's Camera.main finds the camera by this tag, and Point projects through
        // Camera.main.
        go.tag = "MainCamera";
        go.transform.LookAt(lookAt);
        go.AddComponent<Camera>();
        return go;
    }

    private static GameObject Make(string name, Vector3 localPosition, Transform parent)
    {
        GameObject go = new GameObject(name);
        // Parenting comes before the local position so the position is measured from the parent.
        // With a null parent, it is a world position.
        go.transform.SetParent(parent);
        go.transform.localPosition = localPosition;
        return go;
    }

    private static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool isTrigger)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.center = center;
        box.size = size;
        box.isTrigger = isTrigger;
        return box;
    }

    private static SpriteRenderer Sprite(GameObject go, string spriteName)
    {
        SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
        // Each renderer gets a fresh Sprite, whose name is what Look prints for it.
        renderer.sprite = new Sprite();
        renderer.sprite.name = spriteName;
        return renderer;
    }
}
