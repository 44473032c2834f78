// The scene, as loading it in Unity would build it: the objects, their scripts and their fields.
using System.Globalization;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;

public static class Scene
{
    public static void Load()
    {
        // Clears the engine's lists first. Every new GameObject registers itself with the engine,
        // and every added script waits there for its Awake, so without this a second Load would
        // keep the old scene's objects.
        Engine.Reset();

        GameObject ground = new GameObject("Ground") { tag = "Ground" };
        ground.transform.position = new Vector3(0, -1, 0);
        // This is a 40 by 1 box centred at y = -1, so its top is at y = -0.5 and the 1 by 1 player
        // box comes to rest with its centre near y = 0.
        ground.AddComponent<Collider2D>().size = new Vector2(40, 1);

        GameObject wall = new GameObject("Wall") { tag = "Wall" };
        wall.transform.position = new Vector3(-6, 4, 0);
        wall.AddComponent<Collider2D>().size = new Vector2(1, 10);

        Slider slider = new GameObject("Dash Cooldown").AddComponent<Slider>();

        GameObject player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Collider2D>();
        player.AddComponent<SpriteRenderer>();
        // Fields set here are in place before the script's Awake and Start, which the engine only
        // sends at the start of the next frame.
        player.AddComponent<PlayerMovement>().dashCooldownSlider = slider;
        player.AddComponent<SpriteFlip>();

        GameObject katana = new GameObject("Katana");
        // As a child, the katana's world position is the player's plus the player's scale times
        // (0.8, 0, 0), so a player scale x of -1 puts it 0.8 to the left. Sharing the player's
        // hierarchy also keeps its box from touching the player's.
        katana.transform.parent = player.transform;
        katana.transform.localPosition = new Vector3(0.8f, 0, 0);
        Collider2D blade = katana.AddComponent<Collider2D>();
        blade.size = new Vector2(0.6f, 0.2f);
        // A trigger box is never pushed out, and its contacts send OnTrigger messages carrying the
        // other Collider2D.
        blade.isTrigger = true;
        katana.AddComponent<KatanaSwing>();
        katana.AddComponent<KatanaDamage>();

        GameObject enemy = new GameObject("Enemy") { tag = "Enemy" };
        // With no Rigidbody2D, the enemy neither falls nor gets pushed; it sits at the player's
        // height, 4 to the right.
        enemy.transform.position = new Vector3(4, 0, 0);
        enemy.AddComponent<Collider2D>();
        enemy.AddComponent<SpriteRenderer>();
        enemy.AddComponent<EnemyHealth>();

        GameObject volume = new GameObject("Post Process Volume");
        volume.AddComponent<PostProcessVolume>().isGlobal = true;

        // The MainCamera tag makes this Camera.main, so its scripts get OnRenderImage every frame.
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        CameraMovement follow = camera.AddComponent<CameraMovement>();
        follow.player = player.transform;
        follow.offset = new Vector2(0, 1);
        follow.minBounds = new Vector2(-4, 0);
        follow.maxBounds = new Vector2(2, 6);
        camera.AddComponent<GrayscaleEffect>().grayscaleMaterial = new Material { name = "Grayscale (placeholder)" };
        camera.AddComponent<PostProcessLayer>();
        camera.AddComponent<PostProcessingDebugger>().postProcessVolume = volume.GetComponent<PostProcessVolume>();

        GameObject shockWave = new GameObject("Shock Wave");
        shockWave.AddComponent<SpriteRenderer>().material = new Material { name = "ShockWave (placeholder)" };
        shockWave.AddComponent<ShockWaveManager>();

        // Each new script gets Awake first and then Start, in the order it was added here, so this
        // one comes last.
        new GameObject("Game Initializer").AddComponent<GameInitializer>();
    }

    // One line of what the scene shows now
    public static string State()
    {
        GameObject player = GameObject.Find("Player");
        Transform katana = GameObject.Find("Katana").transform;
        // Only the enemy is checked for null, because a destroyed object leaves the engine's list
        // at the end of its frame.
        GameObject enemy = GameObject.Find("Enemy");
        Material wave = GameObject.Find("Shock Wave").GetComponent<SpriteRenderer>().material;
        Slider slider = GameObject.Find("Dash Cooldown").GetComponent<Slider>();
        // Invariant culture keeps '.' as the decimal point. The katana angle is measured from no
        // rotation, so a local rotation of Euler(0, 0, 90) prints 90, and a material float that
        // was never set reads 0.
        return string.Format(CultureInfo.InvariantCulture,
            "t {0:F2} | player {1} v {2} facing {3} flipX {4} | katana {5:F0} deg | enemy {6} | camera {7} | timeScale {8} | dash {9:F2}/{10} | wave {11:F2} radius {12:F2} | screen {13}",
            Time.unscaledTime, player.transform.position, player.GetComponent<Rigidbody2D>().linearVelocity,
            player.transform.localScale.x > 0 ? "right" : "left", player.GetComponent<SpriteRenderer>().flipX,
            Quaternion.Angle(Quaternion.identity, katana.localRotation),
            enemy == null ? "gone" : enemy.GetComponent<EnemyHealth>().health + " " + enemy.GetComponent<SpriteRenderer>().color,
            GameObject.Find("Main Camera").transform.position, Time.timeScale, slider.value, slider.maxValue,
            wave.GetFloat(Shader.PropertyToID("_WaveDistanceFromCenter")), wave.GetFloat(Shader.PropertyToID("_RadiusHigher")),
            Engine.screen.material?.name ?? "plain");
    }
}
