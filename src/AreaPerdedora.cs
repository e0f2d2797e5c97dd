/*
 * Any 2D collider that enters this trigger ends the run through the scene's GameManager.
 */
using UnityEngine;

public class AreaPerdedora : MonoBehaviour
{
    public GameManager gameManager;
    private void Start()
    {
        gameManager = FindObjectOfType<GameManager>();
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        gameManager.GameOver();
    }
}
