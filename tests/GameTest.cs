using System;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays through the example's scenes and buttons on its own copy of db.db, with empty
/// PlayerPrefs and the axes at rest.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

    IDbConnection _connection;
    IDbCommand _command;

    protected GameTest()
    {
        Directory.CreateDirectory(Path.Combine(folder, "StreamingAssets"));
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StreamingAssets", "db.db"), Path.Combine(folder, "StreamingAssets", "db.db"));
        Application.dataPath = folder;
        PlayerPrefs.DeleteAll();
        Input.SetAxis("Horizontal", 0f);
        Input.SetAxis("Vertical", 0f);

        string connectionString = "URI=file:" + Application.dataPath + "/StreamingAssets/" + "db.db";
        _connection = new SqliteConnection(connectionString);
        _connection.Open();
    }

    public void Dispose()
    {
        _connection.Close();
        Directory.Delete(folder, true);
    }

    /// <summary>
    /// Runs the player's commands and returns what the screen shows after the last.
    /// </summary>
    protected static string Play(params string[] commands)
    {
        foreach (string command in commands)
        {
            Game.Run(command);
        }
        return Game.Screen();
    }

    /// <summary>
    /// Creates a pet named Rex through the new-game menu; the first one made is slot 1.
    /// </summary>
    protected static void NewPet(string type, string color, string personality = "None")
    {
        Play("load NewGame", "ChangeName Rex", "ChangeType " + type, "ChangeColor " + color, "ChangePersonality " + personality, "CreatePet");
    }

    /// <summary>
    /// Runs SQL with its values as @p0, @p1 and so on; returns the first column of the first row.
    /// </summary>
    protected string Sql(string sql, params object[] values)
    {
        _command = _connection.CreateCommand();
        _command.CommandText = sql;
        for (int i = 0; i < values.Length; i++)
        {
            _command.Parameters.Add(new SqliteParameter("@p" + i, values[i]));
        }
        return Convert.ToString(_command.ExecuteScalar());
    }
}
