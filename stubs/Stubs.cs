// Plain stand-ins for the game, Unity, BepInEx and R2API, which no registry here serves: what
// LanreLio calls, and what a host needs to load it and populate a stage.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using BepInEx.Configuration;
using BepInEx.Logging;
using UnityEngine.Networking;

namespace BepInEx {

  public class BepInPlugin(string guid, string name, string version) : Attribute {
    public string GUID = guid, Name = name;
  }

  public class BepInDependency : Attribute {
    public BepInDependency(string guid) { }
  }

  public class BaseUnityPlugin : UnityEngine.MonoBehaviour {
    protected ManualLogSource Logger;
    protected ConfigFile Config;

    protected BaseUnityPlugin() {
      BepInPlugin plugin = GetType().GetCustomAttribute<BepInPlugin>();
      Logger = new ManualLogSource {SourceName = plugin.Name};
      Config = new ConfigFile(plugin.GUID + ".cfg");
    }
  }

}

namespace BepInEx.Logging {

  public class ManualLogSource {
    public string SourceName;

    public void LogInfo(object data) => Console.WriteLine($"[Info   :{SourceName}] {data}");
  }

}

namespace BepInEx.Configuration {

  public class ConfigFile(string path) {
    // Gives the value of the file's "key = value" line, or appends that line with the default.
    public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description) {
      File.AppendAllText(path, "");
      string text = File.ReadAllText(path);
      // A key matches in any section here, unlike BepInEx, where section and key together identify
      // an entry.
      foreach (string line in text.Split('\n')) {
        string[] parts = line.Split('=');
        if (parts[0].Trim() == key) return new ConfigEntry<T> {Value = (T)Convert.ChangeType(parts[1].Trim(), typeof(T))};
      }
      string header = text.Contains($"[{section}]") ? "" : $"[{section}]\n";
      File.AppendAllText(path, $"{header}## {description}\n{key} = {defaultValue}\n");
      return new ConfigEntry<T> {Value = defaultValue};
    }
  }

  public class ConfigEntry<T> {
    public T Value;
  }

}

namespace R2API.Utils {

  public enum CompatibilityLevel { EveryoneMustHaveMod }

  public enum VersionStrictness { EveryoneNeedSameModVersion }

  public class R2APISubmoduleDependency : Attribute {
    public R2APISubmoduleDependency(string submodule) { }
  }

  public class NetworkCompatibility : Attribute {
    public NetworkCompatibility(CompatibilityLevel level, VersionStrictness strictness) { }
  }

}

namespace UnityEngine {

  public class MonoBehaviour { }

  public static class Mathf {
    public static int Max(int a, int b) => Math.Max(a, b);
  }

}

namespace UnityEngine.Networking {

  public class NetworkBehaviour : MonoBehaviour {
    public bool isServer;
  }

}

namespace RoR2 {

  public class SceneDirector {
    public static Action<SceneDirector> onPostPopulateSceneServer;

    /// <summary>
    /// Only raises the event and spawns nothing itself, unlike the game's scene director.
    /// </summary>
    public void PopulateScene() => onPostPopulateSceneServer?.Invoke(this);
  }

  public class PlayerCharacterMasterController : NetworkBehaviour {
    public static List<PlayerCharacterMasterController> instances = new();
  }

  public class CharacterMaster {
    public static List<CharacterMaster> readOnlyInstancesList = new();
    public Inventory inventory = new();
  }

  public class Inventory {
    public Dictionary<ItemDef, int> itemStacks = new();

    public int GetItemCount(ItemDef item) {
      itemStacks.TryGetValue(item, out int count);
      return count;
    }
  }

  public class ItemDef { }

  public static class RoR2Content {
    public static class Items {
      public static ItemDef TreasureCache = new();
    }
  }

  public static class DLC1Content {
    public static class Items {
      public static ItemDef TreasureCacheVoid = new();
    }
  }

  public class SpawnCard {
    public string name;
  }

  public static class LegacyResourcesAPI {
    /// <summary>
    /// Makes a card named after the path's last part instead of loading an asset, so no path is
    /// missing here.
    /// </summary>
    public static T Load<T>(string path) where T : SpawnCard, new() => new T {name = Path.GetFileName(path)};
  }

  public class Xoroshiro128Plus {
    public Xoroshiro128Plus(ulong seed) { }
  }

  public class DirectorPlacementRule {
    public enum PlacementMode { Random }
    public PlacementMode placementMode;
  }

  public class DirectorSpawnRequest(SpawnCard spawnCard, DirectorPlacementRule rule, Xoroshiro128Plus rng) {
    public SpawnCard spawnCard = spawnCard;
  }

  public class DirectorCore {
    public static DirectorCore instance = new();
    public List<SpawnCard> spawnedCards = new();

    /// <summary>
    /// Only records the card, so every request succeeds here, unlike the game, where placement can
    /// fail.
    /// </summary>
    public void TrySpawnObject(DirectorSpawnRequest request) => spawnedCards.Add(request.spawnCard);
  }

}
