/*
 * Adds a pending snake score to the money stored in the local SQLite file and shows the current
 * money in a child TextMeshPro label. Start opens a connection that is kept open until OnDestroy
 * and credits the score at most once. It then finds the label, which each LateUpdate refills from
 * the database.
 */
using UnityEngine;
using TMPro;
using Mono.Data.Sqlite;
using System.Data;
using System;

public class CheckMoney : MonoBehaviour
{
    TextMeshProUGUI moneyText;

    IDbConnection _connection;
    IDbCommand _command;
    IDataReader _reader;

    void Start()
    {
        string connectionString = "URI=file:" + Application.dataPath + "/StreamingAssets/" + "db.db";
        _connection = new SqliteConnection(connectionString);
        _connection.Open();

        if(PlayerPrefs.HasKey("snakeScore")){

            int number = 0;

            _command = _connection.CreateCommand();
            _command.CommandText = string.Format("SELECT Money FROM PlayerMoney");
            _reader = _command.ExecuteReader();
            while (_reader.Read())
            {
                number = _reader.GetInt32(0);
            }
            _reader.Close();

            // Each score point is worth 100 money, so 1200 stored plus a score of 7 gives 1900;
            // with no PlayerMoney row, number stays 0 and the total is just the score times 100.
            number = number + PlayerPrefs.GetInt("snakeScore")*100;

            _command = _connection.CreateCommand();
            _command.CommandText = string.Format("UPDATE PlayerMoney SET Money = \'{0}\'", number);
            _command.ExecuteNonQuery();

            // Deleting the key stops the same score from being credited again the next time this
            // component starts.
            PlayerPrefs.DeleteKey("snakeScore");

        }

        moneyText = GetComponentInChildren<TextMeshProUGUI>();
    }

    void LateUpdate()
    {

        _command = _connection.CreateCommand();
        _command.CommandText = string.Format("SELECT Money FROM PlayerMoney");
        _reader = _command.ExecuteReader();
        while (_reader.Read())
            {
                // If PlayerMoney has several rows, the label ends up showing the last row
                // returned.
                moneyText.text = Convert.ToString(_reader.GetInt32(0));
            }
        _reader.Close();
        
    }

    void OnDestroy()
    {
        _connection.Close();
    }
}
