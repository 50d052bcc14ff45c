/*
 * Checks DataManager's file storage. Awake writes the defaults to SavePath only when no file
 * exists, and Save then Load round-trips PlayerData including ScriptableObject references. Load
 * also accepts a file holding one JSON string inside a binary serialization record, and fields
 * absent from that JSON keep their defaults.
 */
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

public class SaveDataTests : EngineTest
{
    /// <summary>
    /// The defaults are assigned inside the Build callback, and the save file already holds them
    /// when this returns.
    /// </summary>
    static DataManager MakeDataManager(PlayerData defaults)
    {
        DataManager manager = null;
        Engine.Build(() =>
        {
            manager = new GameObject("DataManager").AddComponent<DataManager>();
            manager.playerData = defaults;
        });
        return manager;
    }

    [Fact]
    public void AwakeWritesTheDefaultsOnceAndSaveLoadRoundTripsAssetReferences()
    {
        var fish = ScriptableObject.CreateInstance<FishScriptable>();
        var defaults = new PlayerData { gold = 100, gems = 5 };
        defaults.fishTankData.Add(new FishTankData { tankName = "Reef" });
        defaults.fishTankData[0].fishInTank.Add(new FishInTankData { fishLength = 1.5f, fishTankScriptables = fish });
        DataManager manager = MakeDataManager(defaults);
        Assert.Contains("\"gold\":100", File.ReadAllText(SavePath));

        PlayerData loaded = manager.Load();
        loaded.gold = 42;
        manager.Save(loaded);
        MakeDataManager(new PlayerData { gold = 1 });   // a second Awake finds the file and keeps it

        PlayerData again = manager.Load();
        Assert.Equal(42u, again.gold);
        // Loading resolves the tank fish to the same asset instance, not an equal copy.
        Assert.Same(fish, again.fishTankData[0].fishInTank[0].fishTankScriptables);
        Assert.Equal(1.5f, again.fishTankData[0].fishInTank[0].fishLength);
        Assert.True(again.settingValues.isMusicSoundOn);
    }

    [Fact]
    public void LoadReadsTheOlderSerializedStringRecordAndGivesNullWithoutAFile()
    {
        DataManager manager = MakeDataManager(new PlayerData());
        // With the file deleted, Load returns null instead of the defaults.
        File.Delete(SavePath);
        Assert.Null(manager.Load());

        // The older save: a serialization header, then one length-prefixed string record (type 6).
        var stream = new MemoryStream();
        var writer = new BinaryWriter(stream);
        writer.Write(new byte[] { 0, 1, 0, 0, 0, 255, 255, 255, 255, 1, 0, 0, 0, 0, 0, 0, 0, 6, 1, 0, 0, 0 });
        // BinaryWriter.Write(string) adds its own length prefix before the UTF-8 bytes, as the
        // record expects.
        writer.Write("{\"gold\":77,\"gems\":3}");
        writer.Write((byte)11);
        File.WriteAllBytes(SavePath, stream.ToArray());

        PlayerData loaded = manager.Load();
        Assert.Equal(77u, loaded.gold);
        Assert.Equal(3u, loaded.gems);
        Assert.True(loaded.settingValues.isEffectSoundOn);   // missing from the file, keeps its default
    }
}
