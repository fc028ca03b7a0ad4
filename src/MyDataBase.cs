using UnityEngine;
using Mono.Data.Sqlite;
using System.Data;

/// <summary>
/// Opens the game database and runs inserts for other scripts.
/// </summary>
public class MyDataBase : MonoBehaviour
{
    IDbConnection _connection;
    IDbCommand _command;

    private void Start()
    {
        string connectionString = "URI=file:" + Application.dataPath + "/StreamingAssets/" + "db.db";
        _connection = new SqliteConnection(connectionString);
        _connection.Open();
    }

    /// <summary>
    /// values is SQL text that the caller has already quoted, e.g. "'Rex', 'Red'", and goes in as
    /// given.
    /// </summary>
    public void InsertData(string table, string columns, string values)
    {
        _command = _connection.CreateCommand();
        _command.CommandText = string.Format("INSERT INTO {0} ({1}) VALUES ({2})", table, columns, values);
        _command.ExecuteNonQuery();
    }

    private void OnDestroy()
    {
        _connection.Close();
    }
}
