/*
 * Controls level flow. Trigger areas call GameOver or NivelCompleto, which show a panel and freeze
 * time. Scene loads, or the Q and W keys, restart or advance the level. Start hides both panels
 * and sets timeScale back to 1, which undoes a freeze carried over from the previous scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Build index loaded by CargarSiguienteNivel. The value 0 is also the scene Escape returns to,
    /// and it makes the load drop the music object.
    /// </summary>
    public int indiceSiguienteNivel = 1;
    public int indiceActual = 1;

    public MenuInicialManager menuInicialManager;
    public GameObject panelGameOver;
    public GameObject panelNivelCompletado;

    // Start is called before the first frame update
    void Start()
    {
        menuInicialManager = GetComponent<MenuInicialManager>();
        ResetearNivel();
    }


    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Q))
        {
            IntentardeNuevo();
        }
        if (Input.GetKeyDown(KeyCode.W))
        {
            CargarSiguienteNivel();
        }
        
    }

    private void ResetearNivel()
    {
        Time.timeScale = 1;
        panelGameOver.SetActive(false);
        panelNivelCompletado.SetActive(false);
    }

    public void GameOver()
    {
        panelGameOver.SetActive(true);
        // A timeScale of 0 stops FixedUpdate, so the powers and movement halt while the panel is
        // shown.
        Time.timeScale = 0;
    }
    public void NivelCompleto()
    {
        panelNivelCompletado.SetActive(true);
        Time.timeScale = 0;
    }

    public void CargarSiguienteNivel()
    {
        MusicaManager musicaManager = GameObject.FindObjectOfType<MusicaManager>();
        if (indiceSiguienteNivel == 0 && musicaManager != null)
        {
            // MusicaManager survives scene loads through DontDestroyOnLoad, so it has to be
            // destroyed explicitly here.
            Destroy(musicaManager.gameObject);
        }
        SceneManager.LoadScene(indiceSiguienteNivel);

    }
    public void IntentardeNuevo()
    {
        SceneManager.LoadScene(indiceActual);
    }
}
