using UnityEngine;

public class AreaGanadora : MonoBehaviour
{

    public GameManager gameManager;

    // Start is called before the first frame update
    void Start()
    {
        gameManager = FindObjectOfType<GameManager>();
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // Any collider entering counts, not only the player's.
        gameManager.NivelCompleto();
    }
}
