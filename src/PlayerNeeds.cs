/*
 * Tracks the pet's four needs as values that drain over time. Start loads the Hunger, Thirst,
 * Sleep and Fun strings for the stored playerid and parses them with the invariant culture. Each
 * Update subtracts a per-second rate, which is raised for some personalities read from PlayerInfo.
 * PlayerEndNeeds formats the values back into PlayerPrefs with the invariant culture, where
 * PlayerInfo.Save picks them up.
 */
using UnityEngine;
using System.Globalization;
using Mono.Data.Sqlite;
using System.Data;

public class PlayerNeeds : MonoBehaviour
{
    public int PlayerId;
    public float playerHunger;
    public float playerThirst;
    public float playerSleep;
    public float playerFun;
    public PlayerInfo player;

    private IDbConnection _connection;
    private IDbCommand _command;
    private IDataReader _reader;

    public MyDataBase mdb;

    /// <summary>
    /// Clamps to the range 0 to 1 only when values are edited in the inspector; changes made at
    /// runtime are not clamped here.
    /// </summary>
    private void OnValidate() {
        playerSleep = Mathf.Clamp(playerSleep, 0, 1);
        playerThirst = Mathf.Clamp(playerThirst, 0, 1);
        playerHunger = Mathf.Clamp(playerHunger, 0, 1);
        playerFun = Mathf.Clamp(playerFun, 0, 1);
    }

    private void Start() {

    
        string connectionString = "URI=file:" + Application.dataPath + "/StreamingAssets/" + "db.db";
        _connection = new SqliteConnection(connectionString);
        _connection.Open();

        PlayerId = PlayerPrefs.GetInt("playerid");
        _command = _connection.CreateCommand();
        _command.CommandText = string.Format("SELECT Hunger, Thirst, Sleep, Fun FROM PlayerInfo WHERE Player_id = {0}", PlayerId);
        _reader = _command.ExecuteReader();
        while (_reader.Read())
        {
            // Invariant parsing means the stored text must use a dot decimal, such as 0.75,
            // whatever the device locale; a value that fails to parse throws.
            playerHunger = float.Parse(_reader.GetString(0), CultureInfo.InvariantCulture.NumberFormat);
            playerThirst = float.Parse(_reader.GetString(1), CultureInfo.InvariantCulture.NumberFormat);
            playerSleep = float.Parse(_reader.GetString(2), CultureInfo.InvariantCulture.NumberFormat);
            playerFun = float.Parse(_reader.GetString(3), CultureInfo.InvariantCulture.NumberFormat);
        }   
        _reader.Close();
    }

    void Update() {
        DecreaseNeeds();
    }

    public void DecreaseNeeds() {
        float hungerDec = 0.0001f;
        float thirstDec = 0.0001f;
        float sleepDec = 0.0001f;
        float funDec = 0.0001f;

        // Personality is read on every frame, so a change on PlayerInfo takes effect at once; Lazy
        // and Athletic both speed up hunger loss.
        switch(player.Personality) {
            case "None":
                break;

            case "Fun":
                funDec = 0.00025f;                
                break;

            case "Lazy":
                hungerDec = 0.00025f;
                break;

            case "Energetic":
                sleepDec = 0.00025f;
                break;

            case "Athletic":
                hungerDec = 0.00025f;
                break;

            default:
                break;
        }
        // Rates are per second: at 0.0001, a need of 1 takes 10000 seconds to reach 0, or 4000
        // seconds at 0.00025, and nothing here stops the values going below 0.
        playerHunger -= hungerDec * Time.deltaTime;
        playerThirst -= thirstDec * Time.deltaTime;
        playerSleep -= sleepDec * Time.deltaTime;
        playerFun -= funDec * Time.deltaTime;
    }

    public void PlayerEndNeeds() {
        // Invariant formatting keeps the dot decimal that the parsing in Start expects.
        string hunger = playerHunger.ToString(CultureInfo.InvariantCulture);
        string thirst = playerThirst.ToString(CultureInfo.InvariantCulture);
        string sleep = playerSleep.ToString(CultureInfo.InvariantCulture);
        string fun = playerFun.ToString(CultureInfo.InvariantCulture);

        PlayerPrefs.SetString("Hunger", hunger);
        PlayerPrefs.SetString("Thirst", thirst);
        PlayerPrefs.SetString("Sleep", sleep);
        PlayerPrefs.SetString("Fun", fun);
    }

    private void OnDestroy() {
        _connection.Close();
    }
}
