using UnityEngine;

/// <summary>
/// Jumps automatically whenever the player is grounded by setting vertical velocity to 20, leaving
/// horizontal speed unchanged.
/// </summary>
public class Poder_Saltar : Poder
{
    /// <summary>
    /// Not set by the constructor, so the caller must assign it before Ejecutar runs.
    /// </summary>
    public Rigidbody2D rigidbody;
    public PlayerController playerController;

    public Poder_Saltar(PlayerController playerController)
    {
        this.playerController = playerController;
    }

    public override void Ejecutar()
    {
        if (playerController.estaEnElPiso)
        {
            Vector2 newVelocity = rigidbody.velocity;
            newVelocity.y = 20;
            rigidbody.velocity = newVelocity;
        }
    }

    /// <summary>
    /// Nothing to undo, because the jump only writes velocity.
    /// </summary>
    public override void Desactivar()
    {
       
    }
}
