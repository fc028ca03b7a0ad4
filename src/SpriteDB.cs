using UnityEngine;

/// <summary>
/// The pet sprites by species, set in the Inspector; Invalid and WTF are the fallbacks.
/// </summary>
public class SpriteDB : MonoBehaviour
{
    public Sprite Cat;
    public Sprite Dog;
    public Sprite Fox;
    public Sprite Capy;
    public Sprite WTF;
    public Sprite Invalid;
}
