/*
 * An enemy that chooses its attack purely from its remaining HP as a fraction of maxHP. It becomes
 * visible five seconds after Start through a delayed, name-based call to Summon. Its CheckDead
 * override opens the shop portal and removes both the health bar and itself once HP reaches zero.
 */
using UnityEngine;

public class Ghost : GegnerVerhalten
{
    Vector2 schussposition;

    public override void Start()
    {
        base.Start();
        schussposition = transform.position + new Vector3(-0.4f, 1f, 0);

        Invoke("Summon", 5);
    }
    public override void GegnerZug()
    {
        // The thresholds are checked from the top. With maxHP 100 and HP 70, the first test fails
        // and the DOT branch runs; at HP 0 or below no branch matches and nothing is fired.
        if (GetHP() > maxHP * 0.8)
        {
            StartCoroutine(faehigkeiten.SpawnCoroutine(Konstanten.NORMAL, 10, 0.5f, schussposition, 6f));
            StartCoroutine(faehigkeiten.SpawnAusschlussCoroutine(Konstanten.NORMAL, 3, 1, schussposition));
            StartCoroutine(faehigkeiten.SpawnCoroutine(Konstanten.NORMAL, 5, 1, schussposition, 6f));
        }
        else if (GetHP() > maxHP * 0.6)
        {
            StartCoroutine(faehigkeiten.SpawnCoroutine(Konstanten.DOT, 20, 0.3f, schussposition, 6f));
        }
        else if (GetHP() > maxHP * 0.4)
        {
            StartCoroutine(faehigkeiten.SpawnCoroutine(Konstanten.KOLLISION, 10, 0.5f, schussposition, 5f));
        }
        else if (GetHP() > maxHP * 0)
        {
            StartCoroutine(faehigkeiten.SpawnCoroutine(Konstanten.VERFOLGUNG, 6, 1, schussposition, new Vector2(20, 40)));
        }
        
    }
    public override void CheckDead()
    {
        if (GetHP() <= 0)
        {
            battleComponents.GetEnemies();
            Talente.SpawnShopPortal();
            // The health bar is a separate object, so it is destroyed explicitly before the enemy
            // itself.
            Destroy(Healthbar.gameObject);
            Destroy(gameObject);
        }
    }

    public override void SpawnLifeBar(Vector2 position)
    {
        base.SpawnLifeBar(transform.position + new Vector3(-0.3f, -1.2f, 0));
        // The bar is enlarged by 10% and tinted pure red after the base placement.
        Healthbar.transform.localScale *= 1.1f;
        Healthbar.GetComponent<UnityEngine.UI.Image>().color = new Color(1f, 0f, 0f);
    }

    public void Summon()
    {
        GetComponent<SpriteRenderer>().enabled = true;
    }
}
