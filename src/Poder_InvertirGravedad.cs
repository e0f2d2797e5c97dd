using UnityEngine;

public class Poder_InvertirGravedad : Poder
{
    public Rigidbody2D rigidbody;
    private float gravedadOriginal;


    public Poder_InvertirGravedad(Rigidbody2D rigidbody)
    {
        this.rigidbody = rigidbody;
        this.gravedadOriginal = rigidbody.gravityScale;
    }

    public override void Ejecutar()
    {
        // Flips only while positive, so repeated steps keep it negative: 3 becomes -3 once, then
        // stays.
        if (rigidbody.gravityScale > 0)
        {
            rigidbody.gravityScale *= -1;
        }
    }

    public override void Desactivar()
    {
       // Flips back only while negative, so -3 returns to 3 and a scale never flipped stays.
       if (rigidbody.gravityScale < 0)
       {
           rigidbody.gravityScale *= -1;
       }
    }
}
