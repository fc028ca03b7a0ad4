/*
 * Previews the pet being built in the creation menu. Each LateUpdate reads the type and color
 * chosen on PetCreation. It sets PetImage's sprite from the SpriteDB and its tint from a fixed
 * color table, which keeps the preview in step with the current choices.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class NewGameMenu : MonoBehaviour
{
    public Image PetImage;
    public  SpriteDB player;
    public PetCreation pt;

    public void LateUpdate() {

        switch (pt.petType){
            case "Cat":
                PetImage.sprite = player.Cat;
                break;

            case "Dog":
                PetImage.sprite = player.Dog;
                break;

            case "Fox":
                PetImage.sprite = player.Fox;
                break;

            case "Capy":
                PetImage.sprite = player.Capy;
                break;

            case "WTF":
                PetImage.sprite = player.WTF;
                break;

            // Before a type is picked, petType is empty, which falls through to here and shows the
            // Invalid sprite.
            default:
                PetImage.sprite = player.Invalid;
                break;
        }
        // The color names and tints match those used by GetSaveFromDatabase and PlayerInfo, so the
        // preview looks like the saved pet.
        switch (pt.petColor)
        {
            case "White":
                PetImage.color = new Color32(255, 255, 255, 255);
                break;

            case "Orange":
                PetImage.color = new Color32(250, 129, 0, 255);
                break;

            case "Green":
                PetImage.color = new Color32(21, 192, 23, 255);
                break;

            case "Blue":
                PetImage.color = new Color32(133, 128, 190, 255);
                break;

            case "Red":
                PetImage.color = new Color32(159, 46, 46, 255);
                break;

            case "Yellow":
                PetImage.color = new Color32(255, 251, 107, 255);
                break;

            case "Cyan":
                PetImage.color = new Color32(18, 200, 198, 255);
                break;

            case "Pink":
                PetImage.color = new Color32(255, 174, 187, 255);
                break;
            // An empty petColor, which is the starting value, shows the pet untinted in white.
            default:
                PetImage.color = new Color32(255,255,255,255);
                break;
         }
    }

}
