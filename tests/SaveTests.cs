/*
 * Checks that the save manager writes a default file on first start, reads saved progress back
 * into a new manager, and resets. It also covers a collectable array whose length no longer
 * matches the saved one and a file cut short.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
    [Fact]
    public void FirstStartWritesDefaultsAndTheNextManagerReadsTheSaveBackUntilReset()
    {
        SaveLoadManager save = Save();
        Assert.True(File.Exists(Application.persistentDataPath + "/SaveData.dat"));
        Assert.Equal(1, save.openLevel);
        Assert.True(save.gamepadVibration && save.playWithTime && save.friendsTime);

        save.openLevel = 7;
        save.deaths = 4;
        save.gamepadVibration = false;
        save.pickUpDonuts[24] = true;
        save.pickUpCollectable[17] = true;
        save.SaveFile();
        // Destroy finishes at the end of a frame, so the frame runs before the next manager
        // starts.
        Object.Destroy(save.gameObject);
        Host.Frame();

        SaveLoadManager next = Save();
        Assert.Equal(7, next.openLevel);
        Assert.Equal(4, next.deaths);
        Assert.True(next.pickUpDonuts[24] && next.pickUpCollectable[17]);

        next.ResetSaveData();
        next.LoadFile();
        Assert.Equal(1, next.openLevel);
        Assert.Equal(0, next.deaths);
        Assert.False(next.pickUpDonuts[24] || next.pickUpCollectable[17]);
        // The reset leaves vibration as it was set.
        Assert.False(next.gamepadVibration);
    }

    [Fact]
    public void LoadDropsAShorterSavedCollectableArrayAndStartsOverFromADamagedSave()
    {
        SaveLoadManager save = Save();
        save.pickUpCollectable[3] = true;
        save.pickUpDonuts[3] = true;
        save.SaveFile();

        // A 20-slot array in memory no longer matches the saved one, so loading keeps it all false
        // while donuts still load.
        save.pickUpCollectable = new bool[20];
        save.LoadFile();
        Assert.DoesNotContain(true, save.pickUpCollectable);
        Assert.True(save.pickUpDonuts[3]);

        string path = Application.persistentDataPath + "/SaveData.dat";
        // Only the first 100 bytes are kept; loading the damaged file falls back to defaults,
        // openLevel 1 and no donuts.
        File.WriteAllBytes(path, File.ReadAllBytes(path)[..100]);
        save.openLevel = 5;
        save.LoadFile();
        Assert.Equal(1, save.openLevel);
        Assert.False(save.pickUpDonuts[3]);
    }
}
