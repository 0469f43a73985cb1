using UnityEngine;

/// <summary>
/// Shows every error or exception the game logs to the player as a tip.
/// </summary>
public class ErrorDisplay : MonoSingleton<ErrorDisplay>
{
    void Awake()
    {
        Application.logMessageReceived += HandleLog;
    }

    void HandleLog(string condition, string stackTrace, LogType type)
    {
        if (type == LogType.Error || type == LogType.Exception)
        {
            Tips.Show(condition);
        }
    }
}
