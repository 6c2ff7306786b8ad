/*
 * Holds the shared tracking key STARTUP as a static field.
 */
using UnityEngine;

public static class SharedTrackingKeys {
    public static string kStartupTrackingKey = "STARTUP";
}
