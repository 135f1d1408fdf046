/*
 * Keeps a single persistent SaveLoadManager across scenes that holds progress, statistics,
 * settings and pick-up flags. It saves them as a BinaryFormatter-serialized PlayerData in
 * SaveData.dat under Application.persistentDataPath. Awake keeps the first instance, destroys
 * later duplicates and loads the file. LoadFile applies defaults and writes a fresh file when no
 * readable save exists. Reading goes through PlayerDataBinder, which accepts only PlayerData and
 * bool[] and throws for any other type name.
 */
using System;
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

/// <summary>
/// Holds a field-for-field copy of the manager's saved state. Its arrays start at 18 and 25
/// entries, the same sizes as pickUpCollectable and pickUpDonuts.
/// </summary>
[System.Serializable]
class PlayerData
{
    public bool myVibration;

    public bool myPlayWithTime;
    public bool myFriendsTime;

    public int myLevel;
    public int myPosition;
    public int myDeaths;
    public int myKills;

    public bool[] myPickUpCollectable = new bool[18];
    public int myCollectables;
    public int myDonuts;
    public bool[] myPickUpDonuts = new bool[25];
}

//Only the save data types may be read back from the save file
sealed class PlayerDataBinder : SerializationBinder
{
    /// <summary>
    /// Matches on the full type name only and ignores assemblyName. Any other name throws
    /// SerializationException, which LoadFile catches.
    /// </summary>
    public override Type BindToType(string assemblyName, string typeName)
    {
        if (typeName == typeof(PlayerData).FullName)
        {
            return typeof(PlayerData);
        }

        if (typeName == typeof(bool[]).FullName)
        {
            return typeof(bool[]);
        }

        throw new SerializationException("Unexpected type in save data: " + typeName);
    }
}

public class SaveLoadManager : MonoBehaviour
{
    private static SaveLoadManager instance = null;
    public static SaveLoadManager Instance
    {
        get { return instance; }
    }

    [Header("STATISTICS")]
    public int openLevel;
    public int levelSelectPosition;

    public int deaths;
    public int kills;

    [Header("SETTINGS")]
    public bool gamepadVibration;
    public bool playWithTime;
    public bool friendsTime;

    [Header("COLLECTABLES")]
    public int colllectables;
    public int donuts;
    public bool[] pickUpCollectable = new bool[18]; //17 collectables in game
    public bool[] pickUpDonuts = new bool[25];


    void Awake()
    {
        // A second manager, for example one in a scene loaded later, destroys itself before
        // loading anything, so Instance always stays the first object.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            instance = this;

            DontDestroyOnLoad(gameObject);

            LoadFile();
        }
    }

    public void SaveFile()
    {
        BinaryFormatter bf = new BinaryFormatter();

        PlayerData data = new PlayerData();

        data.myLevel = openLevel;
        data.myPosition = levelSelectPosition;
        data.myDeaths = deaths;
        data.myKills = kills;
        data.myVibration = gamepadVibration;
        data.myPlayWithTime = playWithTime;
        data.myFriendsTime = friendsTime;
        data.myCollectables = colllectables;

        // Copying goes by the save array's length of 18, so pickUpCollectable needs at least 18
        // entries. The donut copy below likewise goes by 25.
        for (int i = 0; i < data.myPickUpCollectable.Length; i++)
        {
            data.myPickUpCollectable[i] = pickUpCollectable[i];
        }

        data.myDonuts = donuts;

        for (int i = 0; i < data.myPickUpDonuts.Length; i++)
        {
            data.myPickUpDonuts[i] = pickUpDonuts[i];
        }

        // FileMode.Create replaces any earlier save, and the using block closes the file even if
        // Serialize throws.
        using (FileStream file = new FileStream(Application.persistentDataPath + "/SaveData.dat", FileMode.Create))
        {
            bf.Serialize(file, data);
        }
    }

    public void LoadFile()
    {
        PlayerData data = null;
        if (File.Exists(Application.persistentDataPath + "/SaveData.dat"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new PlayerDataBinder();
            FileStream file = new FileStream(Application.persistentDataPath + "/SaveData.dat", FileMode.Open);
            try
            {
                // If the file's root object is not a PlayerData, for example a bare bool[], the as
                // cast gives null and the defaults branch runs as if there were no file.
                data = bf.Deserialize(file) as PlayerData;
            }
            catch (SerializationException)
            {
                // A truncated, damaged or foreign save starts over from the defaults below.
                Debug.LogWarning("SAVE DATA UNREADABLE");
            }
            file.Close();
        }

        if (data != null)
        {
            openLevel = data.myLevel;
            levelSelectPosition = data.myPosition;
            deaths = data.myDeaths;
            kills = data.myKills;
            gamepadVibration = data.myVibration;
            playWithTime = data.myPlayWithTime;
            friendsTime = data.myFriendsTime;
            colllectables = data.myCollectables;
            donuts = data.myDonuts;

            //If our files collectable length & what we have in game don`t match 
            if (pickUpCollectable.Length > data.myPickUpCollectable.Length)
            {
                data.myPickUpCollectable = new bool[pickUpCollectable.Length];
                Debug.LogWarning("COLLECTABLE LENGTH !=");
            }

            //Save data to our history
            if (data.myPickUpCollectable != null)
            {
                for (int i = 0; i < pickUpCollectable.Length; i++)
                {
                    pickUpCollectable[i] = data.myPickUpCollectable[i];
                }
            }

            if (data.myPickUpDonuts != null)
            {
                for (int i = 0; i < pickUpDonuts.Length; i++)
                {
                    pickUpDonuts[i] = data.myPickUpDonuts[i];
                }
            }
        }
        else
        {
            Debug.LogWarning("FILE NOT EXIST");
            openLevel = 1;  //1 in c# Menu
            levelSelectPosition = 0;
            deaths = 0;
            kills = 0;
            gamepadVibration = true;
            playWithTime = true;
            friendsTime = true;
            colllectables = 0;
            for (int i = 0; i < pickUpCollectable.Length; i++)
            {
                pickUpCollectable[i] = false;
            }
            donuts = 0;
            for (int i = 0; i < pickUpDonuts.Length; i++)
            {
                pickUpDonuts[i] = false;
            }

            // Writes the defaults straight away so that the next start finds a save file.
            SaveFile();
        }
    }

    /// <summary>
    /// Resets progress, statistics and pick-ups and saves them, but leaves the three settings flags
    /// unchanged.
    /// </summary>
    public void ResetSaveData()
    {
        openLevel = 1;
        levelSelectPosition = 0;
        deaths = 0;
        kills = 0;
        colllectables = 0;

        for (int i = 0; i < pickUpCollectable.Length; i++)
        {
            pickUpCollectable[i] = false;
        }

        donuts = 0;
        for (int i = 0; i < pickUpDonuts.Length; i++)
        {
            pickUpDonuts[i] = false;
        }

        SaveFile();
    }
}
