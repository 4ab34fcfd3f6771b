using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System;

/// <summary>
/// Keeps the one live GameState in a static field, and saves and loads it as a single line of
/// base64 in a file. saveState binary-serializes state and writes the text, and loadState reverses
/// this. If no file exists, loadState creates a bare GameState instead. NewGame builds a starting
/// state and deletes any existing save. The inGame and inMenu flags are kept as opposites.
/// </summary>
public static class StateManager {

    public static GameState state;

    static bool _inMenu;
    static bool _inGame = true;

    /// <summary>
    /// Setting either flag always sets the other to the opposite value.
    /// </summary>
    public static bool inGame { 
        set {
            if(value) {
                _inMenu = false;
                _inGame = true;
            } else {
                _inMenu = true;
                _inGame = false;
            }
        }
        get {
            return _inGame;
        }
    }
    public static bool inMenu { 
        set {
            if(value) {
                _inMenu = true;
                _inGame = false;
            } else {
                _inMenu = false;
                _inGame = true;
            }
        }
        get {
            return _inMenu;
        }
    }

    public static void NewGame() {
        // The galaxy and incident are left null here.
        state = new GameState () {
            playerShip = new PlayerShipState() {
                inventory = new Inventory(),
                fuel = 1000
            },
            spaceDebt = new SpaceDebtState()
        };
        // Deleting the file means a later loadState starts fresh instead of restoring the old
        // game.
        if(File.Exists(SaveLocation()))
            File.Delete(SaveLocation());
    }

    public static GameState loadState() {
        Debug.Log(SaveLocation() + " " + File.Exists(SaveLocation()));
        if (File.Exists (SaveLocation())) {
            string base64 = readStringFromFile();
            Debug.Log (base64);
            byte[] data = Convert.FromBase64String (base64);
            MemoryStream stream = new MemoryStream (data);
            BinaryFormatter bin = new BinaryFormatter();
            state = (GameState)bin.Deserialize(stream);
            Debug.Log("Loaded save file.");
            // Loaded objects come back with isNew true from the field initializer, so it is
            // cleared here.
            state.isNew = false;
            return state;
        } else { 
            Debug.Log("No previous save found, starting new one.");
            // Every sub-state of this GameState is null. SpaceDebt.Awake fills spaceDebt, and
            // other states must be created by their users.
            GameState newState = new GameState();
            newState.isNew = true;
            state = newState;
            return newState;
        }
    }

    public static void saveState() {
        Debug.Log("Saving Game");
        BinaryFormatter bin = new BinaryFormatter();
        using(MemoryStream stream = new MemoryStream()) {
            bin.Serialize(stream, state);
            // Base64 has no line breaks, so the whole save fits in the single line that
            // readStringFromFile reads.
            string base64 = Convert.ToBase64String(stream.ToArray());
            stream.Close();
            writeStringToFile(base64);
        }
    }

    public static void writeStringToFile(string str) {
        // FileMode.Create replaces any earlier save rather than appending to it.
        FileStream filestream = new FileStream(SaveLocation(), FileMode.Create, FileAccess.Write);
        StreamWriter streamWriter = new StreamWriter(filestream);
        streamWriter.WriteLine(str);
        streamWriter.Close();
        filestream.Close();
    }

    public static string readStringFromFile() {
        string str = null;
        if (File.Exists(SaveLocation())) {
            FileStream filestream = new FileStream(SaveLocation(), FileMode.Open, FileAccess.Read);
            StreamReader streamReader = new StreamReader(filestream);
            // Reads only the first line, which is all that writeStringToFile writes.
            str = streamReader.ReadLine();
            streamReader.Close();
            filestream.Close();
        }
        return str;
    }

    public static string SaveLocation() {
        string dataName = "SaveGame.oeg";
        //iOS
        if(Application.platform == RuntimePlatform.IPhonePlayer){ 
            string dataPath = Application.dataPath;
            // Unity's iOS dataPath ends in "/Data" inside the app bundle. For example,
            // ".../App.app/Data" becomes ".../App.app" here, then the parent folder, and then that
            // folder's Documents/SaveGame.oeg.
            dataPath = dataPath.Substring(0, dataPath.Length - 5);
            dataPath = dataPath.Substring(0, dataPath.LastIndexOf('/'));
            var saveFile = Path.Combine(Path.Combine(dataPath, "Documents"), dataName);
            return saveFile;
        } else if (Application.platform == RuntimePlatform.Android) {
            string dataPath = Application.persistentDataPath;
            // Saves in the parent of persistentDataPath rather than in the folder itself.
            dataPath = dataPath.Substring(0, dataPath.LastIndexOf('/'));
            var saveFile = Path.Combine(dataPath, dataName);
            return saveFile;
        }
        //Other platforms
        string path = Application.dataPath;
        // Drops the last path segment, so the file sits next to the data folder.
        path = path.Substring(0, path.LastIndexOf('/'));
        var saveLocation = Path.Combine(path, dataName);
        return saveLocation;
    }
}
