/*
 * Applies the effects of used items to the current pet. ColorShampoo writes the new color to the
 * PlayerInfo row for the loaded player's id through a parameterised update. It then sets the color
 * on the PlayerInfo component so the sprite tint changes. The food and water methods adjust the
 * PlayerNeeds values directly.
 */
using UnityEngine;
using Mono.Data.Sqlite;
using System.Data;
using UnityEngine.UI;

public class ItemScripts : MonoBehaviour
{
    public PlayerInfo player;
    public PlayerNeeds needs;

    private IDbConnection _connection;
    private IDbCommand _command;
    private IDataReader _reader;

    // Start is called before the first frame update
    void Start()
    {
       string connectionString = "URI=file:" + Application.dataPath + "/StreamingAssets/" + "db.db";
       _connection = new SqliteConnection(connectionString);
       _connection.Open(); 
    }

    public void ColorShampoo(string color){
        _command = _connection.CreateCommand();
        _command.CommandText = "UPDATE PlayerInfo SET Color = @color WHERE Player_id = @id";
        _command.Parameters.Add(new SqliteParameter("@color", color));
        _command.Parameters.Add(new SqliteParameter("@id", player.PlayerId));
        _command.ExecuteNonQuery();

        player.Color = color;
    }

    public void NutriciousFood(){
        // Nothing here caps the result, so a hunger of 0.5 plus 0.75 gives 1.25.
        needs.playerHunger += 0.75f;
        needs.playerThirst -= 0.025f;
    }

    public void Meat(){
        needs.playerHunger += 0.4f;
    }

    public void Water(){
        needs.playerThirst += 0.5f;
    }

    void OnDestroy()
    {
        _connection.Close();
    }
}
