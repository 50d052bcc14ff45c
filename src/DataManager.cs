/*
 * Keeps one persistent manager that stores PlayerData as JSON in a text file under the app's
 * persistent data folder. Awake builds the path, keeps the first instance across scenes and seeds
 * the file when none exists. Save overwrites the file and Load reads it back.
 */
using UnityEngine;
using System.IO;
using System.Text;


public class DataManager : MonoBehaviour
{
    static DataManager instance;

    public static DataManager Instance { get => instance; set => instance = value; }


    public PlayerData playerData;


    string path;
    private void Awake()
    {
        path = Application.persistentDataPath + "/" + Application.identifier + ".txt";
        if (Instance == null)
        {
            DontDestroyOnLoad(this.gameObject);
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(this.gameObject);
        }
        CreateSave();
    }


    /// <summary>
    /// An existing file is left untouched, so the inspector's playerData becomes the save only when
    /// no file is there yet.
    /// </summary>
    public void CreateSave()
    {
        if (File.Exists(path))
        {
            return;
        }
        string json = JsonUtility.ToJson(playerData);
        File.WriteAllText(path, json);
        Debug.Log("File created");
    }
    public void Save(PlayerData data)
    {

        string json = JsonUtility.ToJson(data);
        File.WriteAllText(path, json);

    }


    /// <summary>
    /// Returns a fresh PlayerData filled from the file, or null when no file exists, so callers
    /// must handle null.
    /// </summary>
    public PlayerData Load()
    {
        if (File.Exists(path))
        {
            PlayerData data = new PlayerData();
            JsonUtility.FromJsonOverwrite(ReadSavedJson(), data);
            return data;
        }
        else
        {
            Debug.Log("No file is Saved");
            return null;
        }

    }

    string ReadSavedJson()
    {
        byte[] bytes = File.ReadAllBytes(path);
        // Older saves hold the json as a single serialized string record
        if (bytes.Length > 22 && bytes[0] == 0 && bytes[17] == 6)
        {
            using (BinaryReader reader = new BinaryReader(new MemoryStream(bytes)))
            {
                // Skips the first 22 bytes and reads a length-prefixed string, the form
                // BinaryReader.ReadString expects.
                reader.BaseStream.Position = 22;
                return reader.ReadString();
            }
        }
        // Any other file is read as plain UTF-8 JSON.
        return Encoding.UTF8.GetString(bytes);
    }


}
