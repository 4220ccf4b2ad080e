using BepInEx.Logging;

namespace LanreLio {

  /// <summary>
  /// Lets every part of the plugin log under its name.
  /// </summary>
  internal static class Log {

    private static ManualLogSource logSource;

    public static void Init(ManualLogSource source) {
      logSource = source;
    }

    public static void LogInfo(object data) {
      logSource.LogInfo(data);
    }

  }

}
