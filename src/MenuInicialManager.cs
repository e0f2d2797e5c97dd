/*
 * Loads scene 1 to start the game and quits the application on request. Every frame it returns to
 * scene 0 when Escape is pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuInicialManager : MonoBehaviour
{
    public void IniciarJuego()
    {
        SceneManager.LoadScene(1);
    }

    public void SalirJuego()
    {
        Application.Quit();
    }

    /// <summary>
    /// Polled from Update, because GetKeyDown is true only in the frame the key goes down.
    /// </summary>
    public void CheckearVolverAlMenuInicial()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            
            SceneManager.LoadScene(0);
        }
    }

    private void Update()
    {
        CheckearVolverAlMenuInicial();
    }


}
