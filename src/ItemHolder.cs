using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene object that shows an Item lying on the ground; item must be set before Start.
/// </summary>
public class ItemHolder : MonoBehaviour
{
    public Item item;

    // Start is called before the first frame update
    void Start()
    {
        RefreshSprite();
    }

    // Update is called once per frame
    void Update()
    {

    }
	
    /// <summary>
    /// Throws if item is null, since GetSprite is called on it.
    /// </summary>
    public void RefreshSprite()
    {
        GetComponent<SpriteRenderer>().sprite = item.GetSprite();
    }
    public void SetSprite(Image img)
    {
        img.sprite = item.GetSprite();
    }
}
