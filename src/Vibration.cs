using UnityEngine;

/// <summary>
/// Buzzes the phone. The engine's Handheld.Vibrate() takes no length, so the milliseconds the
/// callers ask for are not passed on.
/// </summary>
public static class Vibration
{
    public static void Vibrate(long milliseconds)
    {
        Handheld.Vibrate();
    }
}
