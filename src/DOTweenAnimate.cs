/*
 * Plays DOTween sequences for changing location and for sliding an inventory screen. For a
 * location change, the curtains drop to y -15 over one second, the background sprite is swapped
 * while they cover it, and they rise back to y -8.6.
 */
using UnityEngine;
using DG.Tweening;

public class DOTweenAnimate : MonoBehaviour
{
    public SpriteRenderer bg;

    public GameObject curtains;
    public GameObject InventoryScreen;

    public void OnEnable()
    {
        // Initialises DOTween each time this component is enabled, before any sequence is built.
        DOTween.Init();
    }

    public void ChangeLocationAnim(Sprite spr)
    {
        DOTween.Sequence()
        .Append(curtains.transform.DOMoveY(-15, 1))
        .AppendCallback(() =>
        {
            bg.sprite = spr;
        })
        .Append(curtains.transform.DOMoveY(-8.6f, 1));
    }

    public void OpenInventory()
    {
        DOTween.Sequence()
        .AppendCallback(() =>
        {
            InventoryScreen.SetActive(true);
        })
        .Append(InventoryScreen.transform.DOMoveY(512f, 1));

    }
    public void CloseInventory()
    {
        DOTween.Sequence()
        .AppendCallback(() =>
        {
            InventoryScreen.SetActive(true);
        })
        .Append(InventoryScreen.transform.DOMoveY(-512f, 1));
    }
}
