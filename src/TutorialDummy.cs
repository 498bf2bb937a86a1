/*
 * Immortal training target that is shifted left at start. Each turn it fires one normal projectile
 * to the left with an info_3 object attached as its child, so the hint travels with the shot.
 */
using UnityEngine;

public class TutorialDummy : GegnerVerhalten
{
    public GameObject info_3;

    public override void Start()
    {
        base.Start();
        transform.position += new Vector3(-2.33f, 0, 0);
        Healthbar.transform.position = transform.position + new Vector3(0, -0.4f, 0);
        DamageText.SetStartPosition(transform.position);
        unsterblich = true;

        Lesen.VoidSetzung();
    }

    public override void GegnerZug()
    {
        Anheften(faehigkeiten.Spawn(Konstanten.NORMAL, transform.position, new Vector3(-3f, 0, 0)));
    }

    public void Anheften(Rigidbody2D rigid)
    {
        Instantiate(info_3, transform.position + new Vector3(0, .5f), Quaternion.identity, rigid.transform);
    }
}
