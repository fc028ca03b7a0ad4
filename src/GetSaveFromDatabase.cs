/*
 * Shows one saved pet, picked by the id set on this component, as a tinted UI image, and lets the
 * player open that save. Start reads the pet's Color and Type from PlayerInfo over a connection
 * that is kept open until OnDestroy. Update then maps Type to a SpriteDB sprite and Color to a
 * tint on every frame.
 */
using UnityEngine;
using Mono.Data.Sqlite;
using System.Data;
using UnityEngine.UI;

public class GetSaveFromDatabase : MonoBehaviour
{
    /// <summary>
    /// The Player_id that Start looks up; it has to be set before this component starts.
    /// </summary>
    public int id;
    public string Color;
    public string Type;

    public Image spr;

    public SpriteDB sprdb;

    IDbConnection _connection;
    IDbCommand _command;
    IDataReader _reader;
    public GoTo goTo;

    private void Start()
    {
        string connectionString = "URI=file:" + Application.dataPath + "/StreamingAssets/" + "db.db";
        _connection = new SqliteConnection(connectionString);
        _connection.Open();

        _command = _connection.CreateCommand();
        _command.CommandText = string.Format("SELECT Color, Type FROM PlayerInfo WHERE Player_id = {0}", id);
        _reader = _command.ExecuteReader();
        // With no matching row, Color and Type keep their inspector values; with several rows, the
        // last one read wins.
        while (_reader.Read())
        {
            Color = _reader.GetString(0);
            Type = _reader.GetString(1);
        }
        _reader.Close();
    }

    private void Update()
    {
        switch (Type)
        {
            case "Cat":
                spr.sprite = sprdb.Cat;
                break;

            case "Dog":
                spr.sprite = sprdb.Dog;
                break;

            case "Fox":
                spr.sprite = sprdb.Fox;
                break;

            case "Capy":
                spr.sprite = sprdb.Capy;
                break;

            case "WTF":
                spr.sprite = sprdb.WTF;
                break;

            // Any type not listed, including null when nothing was read, shows the Invalid sprite.
            default:
                spr.sprite = sprdb.Invalid;
                break;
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
            // Unknown or missing colors fall back to opaque white, the same tint as White.
            default:
                spr.color = new Color32(255, 255, 255, 255);
                break;
        }
    }

    /// <summary>
    /// Stores the chosen save's id under playerid, which PlayerInfo and PlayerNeeds read in their
    /// Start, and then calls goTo.GoToMainScreen.
    /// </summary>
    public void PlayerInfGoTo(int i){
        PlayerPrefs.SetInt("playerid", i);
        goTo.GoToMainScreen();
    }

    private void OnDestroy()
    {
        _connection.Close();
    }
}
