using UnityEngine;

public class GameInitializer : MonoBehaviour
{
    /// <summary>
    /// This is only a cap; with vSync on, Unity ignores it.
    /// </summary>
    void Start()
    {
        // Set target frame rate
        Application.targetFrameRate = 1000;
    }
}
