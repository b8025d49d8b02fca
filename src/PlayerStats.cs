/*
 * Keeps the player's health and mana and shows them with the derived stats. The hp and mp setters
 * clamp to their maximums and redraw the hearts and mana bar at once, and setStats writes the
 * derived stats to UI texts. Enemy contact costs one hp and starts a blinking invulnerability
 * window that also cancels burning, freezing and knockback. Reaching zero hp calls GameOver
 * instead of destroying the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerStats : Stats {

    /// <summary>
    /// One heart image per hp point; setHearts needs at least maxhp entries here.
    /// </summary>
    public Image[] img;

    public Image manaBar;

    public Text manaText;
    public Text dmgText;
    public Text accuracyText;
    public Text attackSpeedText;
    public Text movementSpeedText;
    public Text RangeText;


    public float maxhp = 10;
    public float maxmp = 100;

    public override float hp
    {
        get { return _hp; }
        set
        {
            _hp = Mathf.Clamp(value, 0, maxhp);

            setHearts();
        }
    }
    public override float mp
    {
        get { return _mp; }
        set {
            _mp = Mathf.Clamp(value, 0, maxmp);

            setMagicBar();
        }
    }


    void Start()
    {
        setHearts();
        setMagicBar();

        setStats();
    }

    public override void OnCollisionEnter2D(Collision2D coll)
    {
        base.OnCollisionEnter2D(coll);

        if (coll.gameObject.tag == "Enemy")
        {
            takeDamage(1);
        }

    }

    public override void takeDamage(float damage)
    {
        if (!invulnerable)
        {
            hp--;
            CameraController.instance.Shake(0.3f);
            if (hp <= 0)
            {
                SelfDestroy();
            }
            // Started by name; it sets invulnerable at once, so later hits inside the window are
            // ignored.
            StartCoroutine("FlashInvulnerable");

            if (burning != null)
            {
                StopCoroutine(burning);
                burning = null;
            }

            if (frozen != null)
            {
                StopCoroutine(frozen);
                frozen = null;
            }

            if (knockback != null)
            {
                StopCoroutine(knockback);
                knockback = null;
            }

        }
    }

    public override void SelfDestroy()
    {
        GameObject.Find("GameManager").GetComponent<GameManager>().GameOver();
    }

    private void setMagicBar()
    {
        // 45 of 100 mp fills the bar to 0.45 and reads "45/100"; Floor turns 44.7 into 44.
        manaBar.fillAmount = mp / maxmp;
        manaText.text = Mathf.Floor(mp) + "/" + Mathf.Floor(maxmp);
    }

    private void setHearts()
    {
        for (int i = 0; i < maxhp; i++)
        {
            // hp 3.5 lights hearts 0 to 3, because i < hp counts a partial heart as a whole one.
            img[i].enabled = (i < hp) ? true : false;
            
        }
    }

    public void setStats()
    {
        dmgText.text = (power.ToString());
        accuracyText.text = accuracy.ToString();
        attackSpeedText.text = attackSpeed.ToString();
        movementSpeedText.text = movementSpeed.ToString();
        RangeText.text = range.ToString();
    }

    protected override IEnumerator FlashInvulnerable()
    {
        invulnerable = true;
        Color spriteColor = GetComponent<SpriteRenderer>().color;
        // Each pass waits 0.1 s hidden and 0.1 s at half alpha, so the blinking lasts about
        // invulnerabilityTime seconds; at 0 the loop is skipped and protection ends at once.
        for (float i = 0; i < invulnerabilityTime; i += 0.2f)
        {
            spriteColor.a = 0;
            GetComponent<SpriteRenderer>().color = spriteColor;
            yield return new WaitForSeconds(0.1f);
            spriteColor.a = 0.5f;
            GetComponent<SpriteRenderer>().color = spriteColor;
            yield return new WaitForSeconds(0.1f);
        }
        invulnerable = false;
        spriteColor.a = 1;
        GetComponent<SpriteRenderer>().color = spriteColor;
    }
}
