/*
 * When mostrar is called, builds the power chosen by the inspector-set tipo, wires it to the
 * scene's PlayerController or its Rigidbody2D, and passes it to AgregarPoder, which replaces any
 * earlier added power.
 */
using UnityEngine;

public class BotonAgregarPoderController : MonoBehaviour
{
    public enum Type
    {
        Saltar, InvertirGravedad, Magnetismo
    };
    
    public Type tipo;
    public PlayerController playerController;

    void Start()
    {
        playerController = FindObjectOfType<PlayerController>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Each call creates a fresh power, so calling it again swaps in a new instance. It needs Start
    /// to have run first, because Start overwrites playerController.
    /// </summary>
    public void mostrar()
    {
        switch(tipo)
        {
            case Type.Saltar:
                {
                    // The Poder_Saltar constructor takes only the controller, so rigidbody is
                    // assigned here, before the next FixedUpdate reads it.
                    Poder_Saltar poder = new Poder_Saltar(playerController);
                    poder.rigidbody = playerController.gameObject.GetComponent<Rigidbody2D>();
                    playerController.AgregarPoder(poder);
                    break;
                }
            case Type.InvertirGravedad:
                {
                    // The constructor records the body's current gravityScale at the moment of the
                    // call.
                    Poder_InvertirGravedad poder = new Poder_InvertirGravedad(playerController.gameObject.GetComponent<Rigidbody2D>());
                    playerController.AgregarPoder(poder);

                    break;
                }
            case Type.Magnetismo:
                {
                    Poder_Magnetismo poder = new Poder_Magnetismo(playerController);
                    playerController.AgregarPoder(poder);

                    break;
                }
            default:
                break;
        }
    }

}
