using UnityEngine;
using System;
using UnityEngine.CrashLog;

// exception thrower sample
// when a button is pressed, an exception is raised

public class ThrowMeAnException : MonoBehaviour
{
    private void Awake() {
      // Initialized in Awake so reporting is active before any Start.
      CrashReporting.Init("1");
    }

    public void CrashForMe()
    {
        // Left unhandled on purpose so crash reporting captures it.
        throw new Exception("Button press exception");
    }
}
