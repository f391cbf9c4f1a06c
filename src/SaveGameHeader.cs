/*
 * Describes one save slot: its name, paths, date-time, version, scene, level and data file, plus
 * an isEmpty flag. The constructor and Awake both reset it to the empty state. Copy transfers all
 * fields from another header, and OnDeserialized destroys the object the header was loaded onto.
 */
using UnityEngine;
[System.Serializable]
[SerializeAll]
public class SaveGameHeader : MonoBehaviour
{
    //=====================
    //TEXT INFORMATION
    //=====================
    public string   saveGameName;
    public string   partialHeaderPath;
    public string   fullHeaderPath;

    //=====================
    // DATA
    //=====================
    public GameDateTime dateTime;
    public string versionString;

    //=====================
    // Level information
    //=====================
    public string   sceneName;
    public string   levelName;
    public string   dataFileName;
    public bool     isEmpty;

    public SaveGameHeader()
    {
        ResetHeader();
    }
    void Awake()
    {
        ResetHeader();
    }

    /// <summary>
    /// Reset header
    /// </summary>
    public void ResetHeader()
    {
        // LoadGame calls this for a slot whose directory no longer exists, so the slot reads as
        // empty again.
        saveGameName = "Empty - press play to start a new game";
        partialHeaderPath = null;
        fullHeaderPath = null;
        dateTime = new GameDateTime();
        isEmpty = true;
        sceneName = null;
        levelName = null;
        dataFileName = null;
        versionString = "0";
    }

    /// <summary>
    /// Copy from a header
    /// </summary>
    public void Copy(SaveGameHeader source)
    {
        // Copies every field set by ResetHeader, isEmpty included.
        saveGameName = source.saveGameName;
        partialHeaderPath = source.partialHeaderPath;
        fullHeaderPath = source.fullHeaderPath;
        dateTime = source.dateTime;
        isEmpty = source.isEmpty;
        sceneName = source.sceneName;
        levelName = source.levelName;
        dataFileName = source.dataFileName;
        versionString = source.versionString;
    }
    /// <summary>
    /// Print the header details
    /// </summary>
    public void PrintDetail()
    {
        Debug.Log("--- Loaded save game --- " + saveGameName);
    }
    /// <summary>
    /// Invoked by deserialized method
    /// </summary>
    public void OnDeserialized()
    {
        // destroy copy used for loading
        Destroy(this.gameObject);
    }
}
