using UnityEngine;

public class PlataformaMagneticaController : MonoBehaviour
{


    public PlayerController playerController;
    private BoxCollider2D boxCol2D;

    // Start is called before the first frame update
    void Start()
    {
        boxCol2D = GetComponent<BoxCollider2D>();
        playerController = FindObjectOfType<PlayerController>();
    }

    // Update is called once per frame
    void Update()
    {
        // Re-evaluated every frame, so these platforms are solid only while magnetism is the
        // active power. Disabled colliders are also invisible to the player's ground BoxCast.
        if (playerController.magnetismoActivado)
        {
            boxCol2D.enabled = true;
        } else
        {
            boxCol2D.enabled = false;
        }
    }
}
