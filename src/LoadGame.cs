using UnityEngine;
using System.Collections;
using System.IO;

public class LoadGame : MonoBehaviour {

    GameManager GM;

    public void LoadSaveGameHeader()
    {
        Debug.Log("Attemp to load save game header");

        // Load header and wait for it to complete
        LevelSerializer.LoadObjectTreeFromFile("/Data/Header.dat", null);
        // Polls once a second until the serializer finishes, then checks slots.
        StartCoroutine(waitTillLoad());
    }
    IEnumerator waitTillLoad()
    {
        while (LevelSerializer.IsDeserializing)
        {
            yield return new WaitForSeconds(1);
        }

        // Save header is loaded.  Check saved games and delete them if they no longer exist
        Debug.Log("Load complete delegate activated");

        GM = GameObject.Find("GameManager").GetComponent<GameManager>();

        string[] headerNames = { "/Data/Slot0", "/Data/Slot1", "/Data/Slot2", "/Data/Slot3", "/Data/Slot4" };
        // Five fixed slots; GM.headers needs at least five entries.
        for (int i = 0; i < 5; i++)
        {
            if (GM.headers[i].isEmpty == false)
            {
                // A header whose slot folder is gone is reset so the menu shows it as empty.
                if (Directory.Exists(Application.persistentDataPath + headerNames[i]) == false)
                {
                    Debug.Log("Could not find save game : " + headerNames[i]);
                    GM.headers[i].ResetHeader();
                }
                else
                    Debug.Log("Found save file : " + GM.headers[i].saveGameName);
            }

            else
                Debug.Log("Save game is empty : " + GM.headers[i].name);
        }

        // The next scene loads only after every header has been checked.
        Application.LoadLevel(1);
    }
    // Use this for initialization
	void Start ()
    {
        LoadSaveGameHeader();
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
