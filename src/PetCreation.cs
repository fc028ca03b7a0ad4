/*
 * Collects the choices made in the pet creation menu and saves them as a new PlayerInfo row. The
 * Change methods store each pick, and LateUpdate copies the type into petSprite. CreatePet builds
 * a quoted value list in the given column order and passes it to MyDataBase.InsertData.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PetCreation : MonoBehaviour
{
    public string petName = "";
    public string petColor = "";
    public string petType = "";
    public string petSprite = "";
    public string petPerson = "None";
    public string petAccessory = "None";

    
    void LateUpdate(){
            petSprite = petType;
    }

    public void CreatePet(MyDataBase mdb){
        mdb.InsertData("PlayerInfo","Name, Color, Type, SpriteName, Personality, Accessory",
        "'" + Quote(petName) + "', '" + Quote(petColor) + "', '" + Quote(petType) + "', '" + Quote(petSprite) + "', '" + Quote(petPerson) + "', '" + Quote(petAccessory) + "'");
    }

    /// <summary>
    /// Doubles single quotes, so it's becomes it''s inside the SQL literal; null is returned as
    /// null.
    /// </summary>
    private static string Quote(string value){
        return value == null ? value : value.Replace("'", "''");
    }

    public void ChangeName(string str){
        petName = str;
    }

    public void ChangeColor(string str){
        petColor = str;
    }

    public void ChangeType(string str){
        petType = str;
    }

    public void ChangePersonality(string str){
        petPerson = str;
    }

    public void ChangeAccessory(string str){
        petAccessory = str;
    }
}
