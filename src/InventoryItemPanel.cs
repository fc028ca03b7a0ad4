/*
 * Shows item counts from the inventory table and spends one item when the player uses it. Start
 * opens a connection that is kept open until OnDestroy. Every Update walks inventory rows 1 to 11
 * and writes each item_count into the child of Parent named "Text k". UseItem maps an item name to
 * a fixed inv_id and reads that count. Only when the count is above zero does it write back one
 * less and call the matching ItemScripts effect, so the stored count and the effect move together
 * and an empty slot does nothing.
 */
using UnityEngine;
using Mono.Data.Sqlite;
using System.Data;
using System;
using TMPro;

public class InventoryItemPanel : MonoBehaviour
{
    public GameObject Parent;

    public ItemScripts ItmScr;

    TextMeshProUGUI itemText;

    IDbConnection _connection;
    IDbCommand _command;
    IDataReader _reader;


    /// <summary>
    /// Must run before Update or UseItem, because both use the connection opened here.
    /// </summary>
    private void Start(){
        string connectionString = "URI=file:" + Application.dataPath + "/StreamingAssets/" + "db.db";
        _connection = new SqliteConnection(connectionString);
        _connection.Open();
    }
    public void Update()
    {
        // k runs from 1 to 11 inclusive, matching inv_id values 1 to 11 and the labels "Text 1" to
        // "Text 11". If a label is missing, Find returns null and reading gameObject throws, which
        // stops the rest of that frame's refresh.
        for (int k = 1; k < 12; k++)
        {
            GameObject itm = Parent.transform.Find(String.Format("Text {0}", k)).gameObject;

            itemText = itm.GetComponent<TextMeshProUGUI>();

            _command = _connection.CreateCommand();
            _command.CommandText = string.Format("SELECT item_count FROM inventory WHERE inv_id={0}", k);
            _reader = _command.ExecuteReader();
             // With no row for k, the label keeps its previous text; with several rows, the last
             // count read is shown.
             while (_reader.Read())
              {
                itemText.text = Convert.ToString(_reader.GetInt32(0));
               }
            _reader.Close();
        }
    }

    /// <summary>
    /// str is both the item key and, for the color items, the color written to the pet. Names are
    /// case sensitive, and a name that matches no case changes nothing.
    /// </summary>
    public void UseItem(string str){

        // Starts at 0, so a missing inventory row reads as an empty slot and the use is skipped.
        int number = 0;

        switch (str){
            // Water is slot 1, Meat is 2 and NutFood is 3; the shampoo colors take slots 4 to 11
            // in the order Red, Yellow, Green, Pink, Blue, White, Cyan, Orange.
            case "Water":
                _command = _connection.CreateCommand();
                _command.CommandText = "SELECT item_count FROM inventory WHERE inv_id=1";
                _reader = _command.ExecuteReader();
                while (_reader.Read())
                {
                    number = _reader.GetInt32(0);
                }
                _reader.Close();
                // This check guards both the write and the effect: with 3 in stock, 2 is written
                // and the thirst boost is applied; with 0 in stock, nothing changes.
                if(number > 0){
                    number--;
                    _command = _connection.CreateCommand();
                    _command.CommandText = string.Format("UPDATE inventory SET item_count = \'{0}\' WHERE inv_id = 1", (number));
                    _command.ExecuteNonQuery();

                    // Called after the database write, so the effect only happens once the count
                    // has been lowered.
                    ItmScr.Water();
                }
                break;

            case "NutFood":
                _command = _connection.CreateCommand();
                _command.CommandText = "SELECT item_count FROM inventory WHERE inv_id=3";
                _reader = _command.ExecuteReader();
                while (_reader.Read())
                {
                    number = _reader.GetInt32(0);
                }
                _reader.Close();
                if(number > 0){
                    number--;
                    _command = _connection.CreateCommand();
                    _command.CommandText = string.Format("UPDATE inventory SET item_count = \'{0}\' WHERE inv_id = 3", (number));
                    _command.ExecuteNonQuery();

                    // NutFood runs NutriciousFood, which adds 0.75 to hunger and takes 0.025 from
                    // thirst.
                    ItmScr.NutriciousFood();
                }
                break;

            case "Meat":
                _command = _connection.CreateCommand();
                _command.CommandText = "SELECT item_count FROM inventory WHERE inv_id=2";
                _reader = _command.ExecuteReader();
                while (_reader.Read())
                {
                    number = _reader.GetInt32(0);
                }
                _reader.Close();
                if(number > 0){
                    number--;
                    _command = _connection.CreateCommand();
                    _command.CommandText = string.Format("UPDATE inventory SET item_count = \'{0}\' WHERE inv_id = 2", (number));
                    _command.ExecuteNonQuery();

                    // Meat adds 0.4 to hunger through ItemScripts.
                    ItmScr.Meat();
                }
                break;

            // The shampoo slots pass str on unchanged, so the case label itself becomes the pet's
            // stored Color. The color switches in PlayerInfo and GetSaveFromDatabase recognise
            // that value.
            case "Red":
                _command = _connection.CreateCommand();
                _command.CommandText = "SELECT item_count FROM inventory WHERE inv_id=4";
                _reader = _command.ExecuteReader();
                while (_reader.Read())
                {
                    number = _reader.GetInt32(0);
                }
                _reader.Close();

                if(number > 0){
                    number--;
                    _command = _connection.CreateCommand();
                    _command.CommandText = string.Format("UPDATE inventory SET item_count = \'{0}\' WHERE inv_id = 4", number);
                    _command.ExecuteNonQuery();

                    // Recolors the pet in PlayerInfo and in the database; the new tint shows on
                    // PlayerInfo's next Update.
                    ItmScr.ColorShampoo(str);
                }
                break;    

            // Yellow shampoo uses slot 5, whose count appears in the label "Text 5".
            case "Yellow":
                _command = _connection.CreateCommand();
                _command.CommandText = "SELECT item_count FROM inventory WHERE inv_id=5";
                _reader = _command.ExecuteReader();
                while (_reader.Read())
                {
                    number = _reader.GetInt32(0);
                }
                _reader.Close();

                if(number > 0){
                    number--;
                    _command = _connection.CreateCommand();
                    _command.CommandText = string.Format("UPDATE inventory SET item_count = \'{0}\' WHERE inv_id = 5", number);
                    _command.ExecuteNonQuery();

                    ItmScr.ColorShampoo(str);
                }
                break;

            // Green shampoo uses slot 6 and leaves Green as the pet's stored color.
            case "Green":
                _command = _connection.CreateCommand();
                _command.CommandText = "SELECT item_count FROM inventory WHERE inv_id=6";
                _reader = _command.ExecuteReader();
                while (_reader.Read())
                {
                    number = _reader.GetInt32(0);
                }
                _reader.Close();

                if(number > 0){
                    number--;
                    _command = _connection.CreateCommand();
                    _command.CommandText = string.Format("UPDATE inventory SET item_count = \'{0}\' WHERE inv_id = 6", number);
                    _command.ExecuteNonQuery();

                    ItmScr.ColorShampoo(str);
                }
                break;

            // Pink shampoo uses slot 7 and is shown by the label "Text 7".
            case "Pink":
                _command = _connection.CreateCommand();
                _command.CommandText = "SELECT item_count FROM inventory WHERE inv_id=7";
                _reader = _command.ExecuteReader();
                while (_reader.Read())
                {
                    number = _reader.GetInt32(0);
                }
                _reader.Close();

                if(number > 0){
                    number--;
                    _command = _connection.CreateCommand();
                    _command.CommandText = string.Format("UPDATE inventory SET item_count = \'{0}\' WHERE inv_id = 7", number);
                    _command.ExecuteNonQuery();

                    ItmScr.ColorShampoo(str);
                }
                break;

            // Blue shampoo uses slot 8; its count drops only while it is above zero.
            case "Blue":
                _command = _connection.CreateCommand();
                _command.CommandText = "SELECT item_count FROM inventory WHERE inv_id=8";
                _reader = _command.ExecuteReader();
                while (_reader.Read())
                {
                    number = _reader.GetInt32(0);
                }
                _reader.Close();

                if(number > 0){
                    number--;
                    _command = _connection.CreateCommand();
                    _command.CommandText = string.Format("UPDATE inventory SET item_count = \'{0}\' WHERE inv_id = 8", number);
                    _command.ExecuteNonQuery();

                    ItmScr.ColorShampoo(str);
                }
                break;

            // White shampoo uses slot 9, which resets the pet to the default white tint.
            case "White":
                _command = _connection.CreateCommand();
                _command.CommandText = "SELECT item_count FROM inventory WHERE inv_id=9";
                _reader = _command.ExecuteReader();
                while (_reader.Read())
                {
                    number = _reader.GetInt32(0);
                }
                _reader.Close();

                if(number > 0){
                    number--;
                    _command = _connection.CreateCommand();
                    _command.CommandText = string.Format("UPDATE inventory SET item_count = \'{0}\' WHERE inv_id = 9", number);
                    _command.ExecuteNonQuery();

                    ItmScr.ColorShampoo(str);
                }
                break;  

            // Cyan shampoo uses slot 10, the label "Text 10".
            case "Cyan":
                _command = _connection.CreateCommand();
                _command.CommandText = "SELECT item_count FROM inventory WHERE inv_id=10";
                _reader = _command.ExecuteReader();
                while (_reader.Read())
                {
                    number = _reader.GetInt32(0);
                }
                _reader.Close();

                if(number > 0){
                    number--;
                    _command = _connection.CreateCommand();
                    _command.CommandText = string.Format("UPDATE inventory SET item_count = \'{0}\' WHERE inv_id = 10", number);
                    _command.ExecuteNonQuery();

                    ItmScr.ColorShampoo(str);
                }
                break;

            // Orange shampoo uses slot 11, the last row that Update refreshes.
            case "Orange": 
                _command = _connection.CreateCommand();
                _command.CommandText = "SELECT item_count FROM inventory WHERE inv_id=11";
                _reader = _command.ExecuteReader();
                while (_reader.Read())
                {
                    number = _reader.GetInt32(0);
                }
                _reader.Close();

                
                if(number > 0){
                    number--;
                    _command = _connection.CreateCommand();
                    _command.CommandText = string.Format("UPDATE inventory SET item_count = \'{0}\' WHERE inv_id = 11",number);
                    _command.ExecuteNonQuery();

                    ItmScr.ColorShampoo(str);
                }
                break;    
        }
    }            

    /// <summary>
    /// Closes the connection this panel opened in Start.
    /// </summary>
    private void OnDestroy(){
        _connection.Close();
    }
}
