/*
 * Holds the player's one active item and up to three passive gems, and acts on the pickup the
 * player is standing on. Trigger callbacks track that pickup. SwitchItem takes it in by kind: it
 * swaps active items, queues gems and pushes the oldest out once there are more than three, or
 * consumes consumables, while the gem images show the newest first. UseItem spends mana and runs
 * the active item for its duration in a coroutine that blocks reuse until it ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class PlayerItemHolder : MonoBehaviour
{
    /// <summary>
    /// Enum value whose item is handed out at Start as the first active item.
    /// </summary>
    public ActiveItemCollection.activeitems testStartActiveItem;

    public ActiveItem activeitem = null;
    /// <summary>
    /// The last Item-tagged trigger entered; leaving any Item clears it, so with overlapping
    /// pickups only the latest entry counts.
    /// </summary>
    private GameObject nextitemobject = null;
    /// <summary>
    /// Non-null while an active item's effect coroutine runs; UseItem starts no other until it is
    /// reset.
    /// </summary>
    private Coroutine inuse = null;
    public Image activeSlot;
    public Text textInfo;
    public Image[] gems;
    public GameObject genericItem;
    public GameObject helpInfo;


    /// <summary>
    /// The oldest gem sits at the head, and both dropping and overflow remove from there.
    /// </summary>
    public Queue<PassiveItem> passiveitems = new Queue<PassiveItem>();
    private void Start()
    {
        activeitem = ActiveItemCollection.GetItem(testStartActiveItem);
    }
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag=="Item")
        {
            nextitemobject = col.gameObject;
        }
    }
    public void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "Item")
        {
            nextitemobject = null;
        }
    }

    public void DropPassiveItem()
    {
        if (passiveitems.Count > 0)
        {
            PassiveItem item = passiveitems.Dequeue();
            // Removing the stats before respawning the gem keeps PlayerStats matched to what the
            // queue holds.
            item.RemoveStats(gameObject);

            GameObject go = Instantiate(genericItem, gameObject.transform.position, Quaternion.identity);
            go.GetComponent<ItemHolder>().item = item;
            go.transform.SetParent(GameObject.Find("Items").transform);

            nextitemobject = null;
            // Count is already reduced here, which dropPassiveSlot's empty-slot logic relies on.
            dropPassiveSlot();

        }
    }

    public void SwitchItem()
    {
        if (nextitemobject != null)
        {
            ItemHolder nextitemholder = nextitemobject.GetComponent<ItemHolder>();

            if (nextitemholder.item is ActiveItem)
            {
                StartCoroutine(DisplayTextActive( ""+ nextitemholder.item.GetType()));
                if (activeitem == null)
                {
                    activeitem = (ActiveItem)nextitemholder.item;
                    
                    Destroy(nextitemobject);
                    nextitemobject = null;
                    return;
                }
                // The slot takes the new item's sprite before the swap; the pickup then holds the
                // old active item, which skips the passive and consumable checks and is redrawn at
                // the player's position.
                nextitemholder.SetSprite(activeSlot);
                ActiveItem temp = (ActiveItem)nextitemholder.item;
                nextitemholder.item = activeitem;
                activeitem = temp;
            }

            if (nextitemholder.item is PassiveItem)
            {
                StartCoroutine(DisplayTextPassive("" + nextitemholder.item.GetType()));
                PassiveItem p = (PassiveItem)nextitemholder.item;
                p.AddStats(gameObject);
                passiveitems.Enqueue(p);

                // Shifts the existing slot sprites one place right; the new gem's sprite then
                // fills the first slot.
                setPassiveSlot();
                nextitemholder.SetSprite(gems[0]);

                // With four gems the oldest is dequeued, its stats are removed, and it replaces
                // the pickup, which is redrawn at the player's feet; taking a fourth gem therefore
                // swaps out the first gem taken.
                if (passiveitems.Count <= 3)
                {
                    Destroy(nextitemobject);
                    nextitemobject = null;
                    return;
                }
                p = passiveitems.Dequeue();
                p.RemoveStats(gameObject);
            
                nextitemholder.item = p;
            }

            if (nextitemholder.item is ConsumableItem)
            {
                StartCoroutine(DisplayTextConsume("" + nextitemholder.item.GetType(), ((ConsumableItem)nextitemholder.item).getInfo()));

                 ((ConsumableItem)nextitemholder.item).ConsumeEffect(gameObject);

                Destroy(nextitemobject);
                nextitemobject = null;
                return;
            }

            nextitemholder.RefreshSprite();
            nextitemobject.transform.position = gameObject.transform.position;
            nextitemobject = null;
        }
    }

    public void UseItem()
    {
        if (activeitem != null && inuse==null)
        {
            Stats statsholder = GetComponent<Stats>();

            // Mana must exceed the cost strictly, so mp 20 against a cost of 20 does not fire.
            if (statsholder.mp > activeitem.mpcost)
            {
                 statsholder.InfuseMagic(-activeitem.mpcost);
                 inuse = StartCoroutine(UsingItem());
            }
        }
    }

    protected IEnumerator UsingItem()                                                                                   //time control
    {
        activeitem.StartUsingItem(gameObject);

        // WaitForSeconds counts scaled time, so a pause stretches the effect in real time.
        yield return new WaitForSeconds(activeitem.duration);

        activeitem.StopUsingItem(gameObject);

        inuse = null;
    }
    protected IEnumerator DisplayTextActive(string str)                                                                 //time control
    {
        textInfo.text = str;
        textInfo.gameObject.SetActive(true);

        yield return new WaitForSeconds(2);

        textInfo.gameObject.SetActive(false);
    }
    protected IEnumerator DisplayTextPassive(string str)                                                                 //time control
    {
        textInfo.text = str;
        textInfo.gameObject.SetActive(true);

        yield return new WaitForSeconds(2);

        textInfo.gameObject.SetActive(false);
    }
    protected IEnumerator DisplayTextConsume(string str, int info)                                                                 //time control
    {

        // Codes match each consumable's getInfo return value.
        switch (info)
        {
            case 1: textInfo.text = "+1 HP"; break;
            case 2: textInfo.text = "+ mana"; break;
            case 3: textInfo.text = "+2 HP"; break;
            case 4: textInfo.text = "+ max mana"; break;
            default: textInfo.text = "abrakadabra"; break;
        }
        
        textInfo.gameObject.SetActive(true);

        yield return new WaitForSeconds(2);

        textInfo.gameObject.SetActive(false);
    }

    public void setPassiveSlot()
    {
        // Capped at 3 because only three slots exist: with 2 gems slot 1 copies slot 0, and with 4
        // or more slots 2 and 1 each copy their left neighbour.
        int count = (passiveitems.Count > 3) ? 3 : passiveitems.Count;
        for(int i = count - 1; i > 0; i--)
        {
            gems[i].sprite = gems[i - 1].sprite;
        }
    }
    public void dropPassiveSlot()
    {

        // The dropped gem was the oldest, shown in the last filled slot, so only that slot is blanked.
        if (passiveitems.Count == 0)
        {
            gems[0].sprite = Resources.Load<Sprite>("Sprites/emptyslot");
        }else if (passiveitems.Count == 1)
        {
            gems[1].sprite = Resources.Load<Sprite>("Sprites/emptyslot");
        }else if (passiveitems.Count == 2)
        {
            gems[2].sprite = Resources.Load<Sprite>("Sprites/emptyslot");
        }
    }

    public void showHelp()
    {
        helpInfo.SetActive(true);
        // With time frozen, PlayerController ignores item keys, physics steps stop, and
        // WaitForSeconds coroutines hold until time resumes.
        Time.timeScale = 0;
        Cursor.visible = true;
        // Find locates only active objects, so the crosshair must be active when this runs.
        GameObject.Find("Crosshair").SetActive(false);
    }
}
