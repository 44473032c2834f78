/*
 * Plays the example's scene for the katana, enemy, camera, screen effect, gizmos, shock wave,
 * post-processing check and frame rate, and asserts on what each leaves in the scene's objects.
 * Most tests start with Play.Load and then step frames with Engine.Run or Engine.Frame. The gizmo
 * and post-processing tests use Scene.Load alone instead. Both need the scene before any script
 * has started: the gizmos test never runs a frame, and the post-processing test edits the scene
 * first and then captures the logs of that first frame.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using Xunit;

public class SceneTests
{
    /// <summary>
    /// Quaternion.Angle from identity gives the swing in degrees, whatever axis the katana turns
    /// about.
    /// </summary>
    private static float KatanaAngle => Quaternion.Angle(Quaternion.identity, GameObject.Find("Katana").transform.localRotation);

    [Fact]
    public void KatanaSwingsAndReturnsAndSwingsAgainOnlyPast70PercentOfTheReturn()
    {
        Play.Load();
        Engine.Run(0.1f, KeyCode.Mouse0);
        // A precision of 0 compares whole degrees, so about 30 passes.
        Assert.Equal(30, KatanaAngle, 0);
        Engine.Run(0.1f);
        Assert.Equal(30, KatanaAngle, 0);  // 45 reached, a third of the way back
        Engine.Run(0.01f, KeyCode.Mouse0);
        // A press this early in the return does not start a new swing: the angle keeps falling, 30
        // to 27 in 0.01 s.
        Assert.Equal(27, KatanaAngle, 0);
        Engine.Run(0.07f);
        Engine.Run(0.01f, KeyCode.Mouse1);
        Assert.Equal(9, KatanaAngle, 0);
        Engine.Run(0.5f);
        Assert.Equal(0, KatanaAngle, 1);

        GameObject.Find("Katana").GetComponent<KatanaSwing>().RotateKatana(20);
        // RotateKatana sets the angle at once, with no frame needed.
        Assert.Equal(20, KatanaAngle, 1);
    }

    [Fact]
    public void KatanaSwungIntoTheEnemyHurtsItFlashesItAndKillsIt()
    {
        Play.Load();
        EnemyHealth enemy = Play.Get<EnemyHealth>("Enemy");
        SpriteRenderer sprite = enemy.GetComponent<SpriteRenderer>();
        Engine.Run(0.1f, KeyCode.Mouse1);  // the dash swings the katana into the enemy
        // Worked numbers: one hit takes 50 to 40, so this hit and the four in the loop make 5 × 10
        // = 50.
        Assert.Equal(40, enemy.health);
        Assert.Equal(Color.red, sprite.color);
        Engine.Run(0.2f);
        // The red flash has turned back to white within 0.2 s.
        Assert.Equal(new Color(1, 1, 1, 1), sprite.color);
        for (int hit = 0; hit < 4; hit++)
        {
            Engine.Run(0.01f, KeyCode.A);  // turns: the katana leaves the enemy, to swing back into it
            Engine.Run(0.01f, KeyCode.D, KeyCode.Mouse0);
            Engine.Run(0.3f);
        }
        // Engine.Frame drops destroyed objects from the scene at the end of the frame, and the
        // test expects Find to return null after that.
        Assert.Null(GameObject.Find("Enemy"));
    }

    [Fact]
    public void KatanaHurtsNothingWhenNotSwingingOrNotAnEnemy()
    {
        Play.Load();
        EnemyHealth enemy = Play.Get<EnemyHealth>("Enemy");
        Engine.Run(0.5f, KeyCode.D);
        Assert.Equal(50, enemy.health);
        // With the tag changed, the same swing that hurt the enemy before now leaves its health at
        // 50.
        enemy.gameObject.tag = "Untagged";
        Engine.Run(0.01f, KeyCode.A);
        Engine.Run(0.01f, KeyCode.D, KeyCode.Mouse0);
        Engine.Run(0.3f);
        Assert.Equal(50, enemy.health);
    }

    [Fact]
    public void CameraFollowsThePlayerWithinItsBounds()
    {
        Play.Load();
        Transform camera = GameObject.Find("Main Camera").transform;
        Engine.Run(0.1f, KeyCode.D);
        // The third argument is a tolerance of 0.1 units, not a count of digits.
        Assert.Equal(Play.Get<Transform>("Player").position.x, camera.position.x, 0.1);  // smoothed: a little behind
        Assert.Equal(1, camera.position.y, 2);
        Assert.Equal(-10, camera.position.z);
        Engine.Run(0.5f, KeyCode.D);
        // 2 matches the right-hand x of the gizmo lines checked below.
        Assert.Equal(2, camera.position.x, 2);

        // With no player to follow, the camera stays where it is while the player runs left.
        camera.GetComponent<CameraMovement>().player = null;
        Engine.Run(0.5f, KeyCode.A);
        Assert.Equal(2, camera.position.x, 2);
    }

    [Fact]
    public void ScreenGoesThroughTheGrayscaleMaterialOrPlainly()
    {
        Play.Load();
        GrayscaleEffect effect = Play.Get<GrayscaleEffect>("Main Camera");
        Engine.Frame();
        // Each frame makes a new screen and sends OnRenderImage to the main camera's object.
        // Graphics.Blit records its material on that screen.
        Assert.Same(effect.grayscaleMaterial, Engine.screen.material);
        effect.grayscaleMaterial = null;
        Engine.Frame();
        Assert.True(Engine.screen.written);
        Assert.Null(Engine.screen.material);
    }

    [Fact]
    public void GizmosAreTheFourGreenLinesOfTheCamerasBounds()
    {
        // Without a frame no script has started, and DrawGizmos still reaches them because it
        // sends to every script, started or not.
        Scene.Load();
        var lines = Engine.DrawGizmos();
        Assert.Equal(4, lines.Count);
        Assert.All(lines, line => Assert.Equal(Color.green, line.color));
        Assert.Contains((new Vector3(-4, 0, 0), new Vector3(2, 0, 0), Color.green), lines);
        Assert.Contains((new Vector3(2, 0, 0), new Vector3(2, 6, 0), Color.green), lines);
    }

    [Fact]
    public void ShockWaveRunsOutAndBackOneAtATime()
    {
        Play.Load();
        Material wave = Play.Get<SpriteRenderer>("Shock Wave").material;
        // PropertyToID gives the index in a shared list of names, so these are the same IDs the
        // wave's script sets.
        int distance = Shader.PropertyToID("_WaveDistanceFromCenter");
        int radius = Shader.PropertyToID("_RadiusHigher");
        Engine.Run(0.02f, KeyCode.E);
        Assert.Equal(0.3f, wave.GetFloat(distance), 3);
        Engine.Run(0.4f);
        Engine.Run(0.35f, KeyCode.E);  // ignored: one is running
        GameObject.Find("Shock Wave").GetComponent<ShockWaveManager>().CallShockWave();  // ignored too
        Assert.Equal(1, wave.GetFloat(distance), 2);
        Assert.Equal(2, wave.GetFloat(radius), 2);
        Engine.Run(0.8f, KeyCode.E);  // held, not pressed again: no new one
        Assert.Equal(-0.1f, wave.GetFloat(distance));
        Assert.Equal(0.4f, wave.GetFloat(radius));

        GameObject.Find("Shock Wave").GetComponent<ShockWaveManager>().CallShockWave();
        // A direct call once the wave is done starts a new one, reaching 0.3 as after the first
        // press.
        Assert.Equal(0.3f, wave.GetFloat(distance), 3);
    }

    [Fact]
    public void PostProcessingCheckLogsTheLayerAndTheVolume()
    {
        Scene.Load();
        // These logs come from the scene's first frame, when the scripts start.
        Assert.Equal("PostProcessLayer is present on the Main Camera.\nPostProcessVolume is correctly assigned and global.\n", Play.Logs(() => Engine.Frame()));

        Scene.Load();
        // These changes come before the first frame, so the check sees the bare camera and the
        // non-global volume.
        GameObject.Find("Main Camera").GetComponent<PostProcessingDebugger>().mainCamera = new GameObject("Bare Camera").AddComponent<Camera>();
        Play.Get<PostProcessVolume>("Post Process Volume").isGlobal = false;
        Assert.Equal("Error: PostProcessLayer is missing on the Main Camera!\nWarning: PostProcessVolume is not set to Global. Make sure it covers the area you want.\n", Play.Logs(() => Engine.Frame()));
    }

    [Fact]
    public void GameInitializerSetsTheFrameRate()
    {
        Play.Load();
        Engine.Frame();
        Assert.Equal(1000, Application.targetFrameRate);
        // With a target of 1000, each frame's unscaled delta is 1/1000 s.
        Assert.Equal(0.001f, Time.unscaledDeltaTime);
    }
}
