using UnityEngine;
using System.Collections;
using UnityEngine.InputSystem;

/// <summary>
/// Animates two shader properties on this sprite's material: out over _shockWaveTime, then back
/// over the same time, one wave at a time.
/// </summary>
public class ShockWaveManager : MonoBehaviour
{
    [SerializeField] private float _shockWaveTime = 0.75f;

    private Coroutine _shockWaveCoroutine;
    private Material _material;

    /// <summary>
    /// Property IDs are looked up once and shared by all instances, avoiding a string lookup on
    /// every SetFloat.
    /// </summary>
    private static int _waveDistanceFromCenter = Shader.PropertyToID("_WaveDistanceFromCenter");
    private static int _radiusHigher = Shader.PropertyToID("_RadiusHigher");

    private bool isShockWaveActive = false; // Flag to track if shockwave is active

    private void Awake()
    {
        // Renderer.material gives this renderer its own copy, so other sprites sharing the asset
        // are unaffected. Needs a SpriteRenderer on the object.
        _material = GetComponent<SpriteRenderer>().material;
    }

    /// <summary>
    /// Keyboard.current is null when no keyboard is connected. Presses during the short delay each
    /// start a coroutine, and CallShockWave drops all but the first.
    /// </summary>
    private void Update()
    {
        // Check if the "E" key is pressed and shockwave isn't active
        if (Keyboard.current.eKey.wasPressedThisFrame && !isShockWaveActive)
        {
            // Add a small delay before calling the shockwave
            StartCoroutine(DelayedCallShockWave(0.01f));
        }
    }

    private IEnumerator DelayedCallShockWave(float delay)
    {
        // Wait for the specified delay (to ensure safe effect activation)
        yield return new WaitForSeconds(delay);

        // Call the shockwave
        CallShockWave();
    }

    public void CallShockWave()
    {
        // This is public, so other scripts can trigger a wave. Calls during an active wave are
        // ignored.
        if (isShockWaveActive) return; // Don't allow multiple shockwaves at once

        // Start the shockwave at a distance of 0.3, end at 1, with the radius starting at 0.4 and going to 2
        _shockWaveCoroutine = StartCoroutine(ShockWaveAction(0.3f, 1f, 0.4f, 2f));
    }

    /// <summary>
    /// Each phase runs for at least one frame. At the default 0.75 the whole wave takes about 1.5 s
    /// of scaled time, so it is slower during a scan.
    /// </summary>
    private IEnumerator ShockWaveAction(float startWave, float endWave, float startRadius, float maxRadius)
    {
        // StartCoroutine runs up to the first yield right away, so the flag is already set when a
        // second call comes in the same frame.
        isShockWaveActive = true; // Mark shockwave as active

        _material.SetFloat(_waveDistanceFromCenter, startWave);
        _material.SetFloat(_radiusHigher, startRadius);

        float elapsedTime = 0f;

        // Outward expansion: shockwave moves from center to the end (outward)
        while (elapsedTime < _shockWaveTime)
        {
            elapsedTime += Time.deltaTime;

            // SmoothStep clamps t, so an overshooting last frame still lands on the end values. At
            // t = 0.5 the wave is 0.65 and the radius 1.2.
            float lerpedWaveAmount = Mathf.Lerp(startWave, endWave, Mathf.SmoothStep(0f, 1f, elapsedTime / _shockWaveTime));
            float lerpedRadius = Mathf.Lerp(startRadius, maxRadius, Mathf.SmoothStep(0f, 1f, elapsedTime / _shockWaveTime));

            _material.SetFloat(_waveDistanceFromCenter, lerpedWaveAmount);
            _material.SetFloat(_radiusHigher, lerpedRadius);

            yield return null;
        }

        // After the outward phase, snap to the final outward values
        _material.SetFloat(_waveDistanceFromCenter, endWave);  // Hold at the max outward distance
        _material.SetFloat(_radiusHigher, maxRadius);  // Hold at the max outward radius

        elapsedTime = 0f;  // Reset the timer for the reverse/collapse phase

        // Collapse back: shockwave moves back towards the center and shrinks
        while (elapsedTime < _shockWaveTime)
        {
            elapsedTime += Time.deltaTime;

            // The same easing runs in reverse, so the collapse mirrors the expansion.
            float lerpedWaveAmount = Mathf.Lerp(endWave, startWave, Mathf.SmoothStep(0f, 1f, elapsedTime / _shockWaveTime));
            float lerpedRadius = Mathf.Lerp(maxRadius, startRadius, Mathf.SmoothStep(0f, 1f, elapsedTime / _shockWaveTime));

            _material.SetFloat(_waveDistanceFromCenter, lerpedWaveAmount);
            _material.SetFloat(_radiusHigher, lerpedRadius);

            yield return null;
        }

        // At the end of the collapse, reset to default values
        _material.SetFloat(_waveDistanceFromCenter, -0.1f); // Reset so it doesn't show
        _material.SetFloat(_radiusHigher, startRadius);  // Reset to initial radius

        isShockWaveActive = false;  // Mark shockwave as inactive
    }
}
