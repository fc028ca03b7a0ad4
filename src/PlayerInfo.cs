/*
 * Loads the active pet's saved details and draws it as a tinted sprite. Start reads the playerid
 * stored in PlayerPrefs, opens a connection that is kept open until OnDestroy, and fills the
 * public fields from that PlayerInfo row. Update maps Type and Color to a sprite and tint on every
 * frame. Save writes Name, Color and the four need values back to the same row. It takes the needs
 * from the PlayerPrefs strings that PlayerNeeds.PlayerEndNeeds stores, so that method has to run
 * first.
 */
using UnityEngine;
using Mono.Data.Sqlite;
using System.Data;
using UnityEngine.UI;

public class PlayerInfo : MonoBehaviour
{
    public int PlayerId;
    public string Name;
    public string Color;
    public string Type;
    public string Personality;
    public string Accessory;

    public SpriteRenderer spr;
    public SpriteDB sprdb;

    private IDbConnection _connection;
    private IDbCommand _command;
    private IDataReader _reader;

    private void Start()
    {
        // GetInt returns 0 when no id has been stored.
        PlayerId = PlayerPrefs.GetInt("playerid");

        string connectionString = "URI=file:" + Application.dataPath + "/StreamingAssets/" + "db.db";
        _connection = new SqliteConnection(connectionString);
        _connection.Open();

        _command = _connection.CreateCommand();
        _command.CommandText = string.Format("SELECT Name, Color, Type, Personality, Accessory FROM PlayerInfo WHERE Player_id = {0}", PlayerId);
        _reader = _command.ExecuteReader();
        // If no row matches, the fields keep their inspector values.
        while (_reader.Read())
        {
            Name = _reader.GetString(0);
            Color = _reader.GetString(1);
            Type = _reader.GetString(2);
            Personality = _reader.GetString(3);
            Accessory = _reader.GetString(4);
        }
        _reader.Close();
    }

    public void Update()
    {
        Debug.Log(Type);
        if (Type == "Cat")
        {
            spr.sprite = sprdb.Cat;
        } else if (Type == "Dog")
        {
            spr.sprite = sprdb.Dog;
        } else if (Type == "Fox")
        {
            spr.sprite = sprdb.Fox;
        } else if (Type == "Capy")
        {
            spr.sprite = sprdb.Capy;
        } else
        {
            spr.sprite = sprdb.WTF;
        }
        switch (Color)
        {
            case "White":
                spr.color = new Color32(255, 255, 255, 255);
                break;

            case "Orange":
                spr.color = new Color32(250, 129, 0, 255);
                break;

            case "Green":
                spr.color = new Color32(21, 192, 23, 255);
                break;

            case "Blue":
                spr.color = new Color32(133, 128, 190, 255);
                break;

            case "Red":
                spr.color = new Color32(159, 46, 46, 255);
                break;

            case "Yellow":
                spr.color = new Color32(255, 251, 107, 255);
                break;

            case "Cyan":
                spr.color = new Color32(18, 200, 198, 255);
                break;

            case "Pink":
                spr.color = new Color32(255, 174, 187, 255);
                break;
            // Unknown or missing colors fall back to opaque white.
            default:
                spr.color = new Color32(255, 255, 255, 255);
                break;
        }
        
    }

    public void Save(){

        // Missing keys come back as empty strings, and those are written to the row unchanged.
        string hunger = PlayerPrefs.GetString("Hunger");
        string thirst = PlayerPrefs.GetString("Thirst");
        string sleep = PlayerPrefs.GetString("Sleep");
        string fun = PlayerPrefs.GetString("Fun");
    
        // Every value is passed as a parameter, so names containing quotes need no escaping.
        _command = _connection.CreateCommand();

        _command.CommandText = "UPDATE PlayerInfo SET Name = @name, Color = @color, Hunger = @hunger, Thirst = @thirst, Sleep = @sleep, Fun = @fun WHERE Player_id = @id";
        _command.Parameters.Add(new SqliteParameter("@name", Name));
        _command.Parameters.Add(new SqliteParameter("@color", Color));
        _command.Parameters.Add(new SqliteParameter("@hunger", hunger));
        _command.Parameters.Add(new SqliteParameter("@thirst", thirst));
        _command.Parameters.Add(new SqliteParameter("@sleep", sleep));
        _command.Parameters.Add(new SqliteParameter("@fun", fun));
        // Targets the row loaded in Start; Type, Personality and Accessory are not written back.
        _command.Parameters.Add(new SqliteParameter("@id", PlayerId));

        _command.ExecuteNonQuery();
    }

    private void OnDestroy()
    {
        _connection.Close();
    }

}
