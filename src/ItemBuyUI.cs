/*
 * Fills the store panel for item id from the sprite and language key "item" plus id; Awake makes
 * the last one created the shared instance.
 */
using UnityEngine;

/// <summary>The store panel for one item.</summary>
public class ItemBuyUI : MonoBehaviour
{
    public static ItemBuyUI instance;
    public UISprite icon;
    public UILabel nameLbl;

    void Awake()
    {
        instance = this;
    }
    public void Init(int id)
    {
        icon.spriteName = "item" + id;
        nameLbl.text = Language.Get("item" + id);
    }
}
