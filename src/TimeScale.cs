/*
 * Lazy singleton that combines three factors into Unity's `Time.timeScale`: pause and hang-up are
 * each 1 or 0, and `TimeZoom` is free. Every setter recomputes the product, so either flag at 0
 * freezes time regardless of zoom. Clearing that flag brings `timeScale` back to the zoom value.
 * Example: `Pasue` false, `HangUp` false and `TimeZoom` 2 give 1 * 1 * 2 = 2; setting `HangUp`
 * true then gives 0.
 */
using UnityEngine;

public class TimeScale
{
    private static TimeScale instance;

    public static TimeScale Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new TimeScale();
            }
            return instance;
        }
    }
    private float hangUp = 1;
    private float pause = 1;
    private float timeZoom = 1;
    TimeScale()
    {
        hangUp = 1;
        pause = 1;
        timeZoom = 1;
    }
    public static bool Pasue {
        get {
            return Instance.pause > 0 ? false : true;
        }
        set {
            if (value)
                Instance.pause = 0;
            else
                Instance.pause = 1;
            Time.timeScale = Instance.pause*Instance.hangUp*Instance.timeZoom;
        }
    }
    public static bool HangUp
    {
        get
        {
            return Instance.hangUp > 0 ? false : true;
        }
        set
        {
            if (value)
                Instance.hangUp = 0;
            else
                Instance.hangUp = 1;

            Time.timeScale = Instance.pause * Instance.hangUp * Instance.timeZoom;
        }
    }
    /// <summary>
    /// The zoom is stored even while paused or hung up, and takes effect once both flags clear.
    /// </summary>
    public static float TimeZoom {
        get {
            return Instance.timeZoom;
        }
        set {
            
                Instance.timeZoom = value;
            Time.timeScale = Instance.pause * Instance.hangUp * Instance.timeZoom;
        }
    }
}
