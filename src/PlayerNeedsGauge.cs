/*
 * Copies the four need values of a PlayerNeeds component into image fill amounts after each
 * frame's updates, so each bar shows its need's current level.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerNeedsGauge : MonoBehaviour
{
    public PlayerNeeds player;
    public Image hungerBar;
    public Image thirstBar;
    public Image sleepBar;
    public Image funBar;

    public void LateUpdate() {
        hungerBar.fillAmount = player.playerHunger;
        thirstBar.fillAmount = player.playerThirst;
        sleepBar.fillAmount = player.playerSleep;
        funBar.fillAmount = player.playerFun;
    }
}
