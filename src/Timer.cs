using UnityEngine;

public class Timer : MonoBehaviour
{
    public static Timer Instance;

    // The level's time left, set in the scene.
    public float totalTimeSec;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        totalTimeSec -= Time.deltaTime;
        if (totalTimeSec < 0)
        {
            totalTimeSec = 0;
        }
    }
}
