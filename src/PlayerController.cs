/*
 * Drives the player by running a list of powers each physics step, after refreshing the grounded
 * flag those powers read. Start seeds the list with the walking power. AgregarPoder keeps that
 * walking entry plus at most one added power after it.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    [SerializeField] public LayerMask plataformaLayerMask;
    public bool estaEnElPiso;
    public bool magnetismoActivado = false;
    public List<Poder> poderes = new List<Poder>();
    private BoxCollider2D boxCol2D;

    #region Funciones Propias de Unity
    // Start is called before the first frame update
    void Start()
    {
        boxCol2D = GetComponent<BoxCollider2D>();
        Poder_Caminar poder = new Poder_Caminar();
        poder.rigidbody = GetComponent<Rigidbody2D>();
        poderes.Add(poder);
    }

    private void FixedUpdate()
    {
        // Runs before the powers, so Poder_Saltar sees this step's ground state.
        CheckearPiso();
        foreach (Poder poder in poderes)
        {
            poder.Ejecutar();
        }
    }

    #endregion

    #region Funciones Propias
    /// <summary>
    /// Walking sits at index 0, so a count above 1 means an added power exists; it is deactivated
    /// and removed first. Example: [Caminar, Saltar] plus Magnetismo becomes [Caminar, Magnetismo].
    /// </summary>
    public void AgregarPoder(Poder poder)
    {
        if (poderes.Count > 1)
        {
            poderes[poderes.Count - 1].Desactivar();
            poderes.RemoveAt(poderes.Count - 1);
        }
        poderes.Add(poder);
    }


    private void CheckearPiso()
    {
        //Agarra el centro del objeto y le hace un overlap para saber si toca algo 
        float extraHeight = 0.5f;
        // Casts the collider's box 0.5 units downward against plataformaLayerMask, and any hit
        // counts as grounded.
        RaycastHit2D raycastHit = Physics2D.BoxCast(boxCol2D.bounds.center, boxCol2D.bounds.size, 0f, Vector2.down, extraHeight, plataformaLayerMask);
        estaEnElPiso = (raycastHit.collider != null);
    }
    #endregion
}
