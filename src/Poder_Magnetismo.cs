using UnityEngine;

/// <summary>
/// While held, turns on magnetismoActivado, which platforms read to enable their colliders.
/// Desactivar turns it off when AgregarPoder replaces this power.
/// </summary>
public class Poder_Magnetismo : Poder
{
    public PlayerController playerController;
    public Poder_Magnetismo(PlayerController playerController)
    {
        this.playerController = playerController;
    }

    public override void Ejecutar()
    {
       if (!playerController.magnetismoActivado)
        {
            playerController.magnetismoActivado = true;
        }

    }

    public override void Desactivar()
    {
        playerController.magnetismoActivado = false;
    }
}
