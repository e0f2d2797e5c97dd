using UnityEngine;

/// <summary>
/// Pushes the player right on each physics step while horizontal velocity is below topSpeed.
/// </summary>
public class Poder_Caminar : Poder
{
    public Rigidbody2D rigidbody;
    public float topSpeed = 10f;

    override public void Ejecutar()
    {
        // Force is checked only against the current speed, so velocity can pass topSpeed by up to
        // one step's push.
        if (rigidbody.velocity.x < topSpeed)
        {
            rigidbody.AddForce(rigidbody.transform.right * 50);
        }
        
    }

    override public void Desactivar()
    {

    }
}
