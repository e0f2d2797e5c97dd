// The host's part that the Unity editor and its UI do for the scripts: it builds the scenes, turns
// each line of standard input into a click, a key or frames, and prints what the screen would show.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// Set by Application.quitting. It ends the loop and makes the last printed line say the game is
// over instead of showing the screen.
bool salir = false;
Application.quitting += () => salir = true;
// The builder must be in place first, because LoadScene only records the index. The scene is built
// and its Start methods run during the following Engine.Step, so without that step the first
// screen would be empty.
SceneManager.sceneBuilder = Escenas.Construir;
SceneManager.LoadScene(0);
Engine.Step();
Console.WriteLine(Escenas.Pantalla());
string linea;
while (!salir && (linea = Console.ReadLine()) != null)
{
    linea = linea.Trim();
    BotonAgregarPoderController boton = null;
    // Numbers are tried first, so "30" runs thirty frames and never reaches Enum.TryParse, which
    // would also accept a numeric string. A zero or negative number runs no frames.
    if (int.TryParse(linea, out int frames))
        for (int i = 0; i < frames; i++) Engine.Step();
    else if (Enum.TryParse(linea, out KeyCode tecla))
        Engine.Step(tecla);
    else if (Enum.TryParse(linea, out BotonAgregarPoderController.Type tipo) && (boton = GameObject.FindObjectsOfType<BotonAgregarPoderController>().FirstOrDefault(b => b.tipo == tipo)) != null)
        boton.mostrar();
    else if (SceneManager.activeSceneIndex == 0 && linea == "IniciarJuego")
        GameObject.FindObjectOfType<MenuInicialManager>().IniciarJuego();
    else if (SceneManager.activeSceneIndex == 0 && linea == "SalirJuego")
        GameObject.FindObjectOfType<MenuInicialManager>().SalirJuego();
    else
        Console.WriteLine($"'{linea}' no está en esta escena");
    // The screen is printed after every line, even after a line that was not understood.
    Console.WriteLine(salir ? "fin del juego" : Escenas.Pantalla());
}

public static class Escenas
{
    /// <summary>
    /// Platforms go on layer 8, so the player's mask is 1 &lt;&lt; 8 = 256.
    /// </summary>
    public const int CapaPlataformas = 8;

    /// <summary>Builds scene 0 (the start menu) or one of the two levels, 1 and 2.</summary>
    public static void Construir(int indice)
    {
        // Scene 0 holds only the menu and the music. Every other index builds the same level, and
        // 1 and 2 differ only in the next level they point to.
        if (indice == 0)
        {
            GameObject menu = new GameObject();
            menu.AddComponent<MenuInicialManager>();
            menu.AddComponent<MusicaManager>();
            return;
        }
        // Each box is centred on its position. The ground spans x -5..25 and 35..60 with its top
        // at y 0, and the ceiling spans -5..60 from y 7.5 to 8.5. This leaves a gap at 25..35 that
        // the magnetic platform below fills.
        Caja(10, -0.5f, 30, 1).gameObject.layer = CapaPlataformas;
        Caja(47.5f, -0.5f, 25, 1).gameObject.layer = CapaPlataformas;
        Caja(27.5f, 8, 65, 1).gameObject.layer = CapaPlataformas;
        BoxCollider2D magnetica = Caja(30, -0.5f, 10, 1);
        magnetica.gameObject.layer = CapaPlataformas;
        magnetica.gameObject.AddComponent<PlataformaMagneticaController>();
        // This trigger, at y -12..-8 under the gap, catches a player who falls through. The
        // winning trigger covers x 54..56.
        BoxCollider2D perdedora = Caja(30, -10, 10, 4);
        perdedora.isTrigger = true;
        perdedora.gameObject.AddComponent<AreaPerdedora>();
        BoxCollider2D ganadora = Caja(55, 3.5f, 2, 9);
        ganadora.isTrigger = true;
        ganadora.gameObject.AddComponent<AreaGanadora>();

        // A 1x1 box at y 0.5 rests exactly on the ground's top at y 0.
        BoxCollider2D jugador = Caja(0, 0.5f, 1, 1);
        jugador.gameObject.AddComponent<Rigidbody2D>().gravityScale = 3;
        jugador.gameObject.AddComponent<PlayerController>().plataformaLayerMask = 1 << CapaPlataformas;
        GameObject camara = new GameObject();
        // The camera starts at y 3. The tests expect that height to stay fixed while x follows the
        // player.
        camara.transform.position = new Vector3(0, 3, -10);
        camara.AddComponent<Camara>().playerTransform = jugador.transform;
        foreach (BotonAgregarPoderController.Type tipo in Enum.GetValues<BotonAgregarPoderController.Type>())
            new GameObject().AddComponent<BotonAgregarPoderController>().tipo = tipo;

        GameObject manager = new GameObject();
        GameManager gameManager = manager.AddComponent<GameManager>();
        manager.AddComponent<MenuInicialManager>();
        gameManager.panelGameOver = new GameObject();
        gameManager.panelNivelCompletado = new GameObject();
        gameManager.indiceActual = indice;
        // Level 1 leads to 2, and level 2 leads back to the menu at 0.
        gameManager.indiceSiguienteNivel = indice == 1 ? 2 : 0;
    }

    static BoxCollider2D Caja(float x, float y, float ancho, float alto)
    {
        GameObject caja = new GameObject();
        caja.transform.position = new Vector3(x, y, 0);
        BoxCollider2D col = caja.AddComponent<BoxCollider2D>();
        col.size = new Vector2(ancho, alto);
        return col;
    }

    /// <summary>One line of what the screen shows.</summary>
    public static string Pantalla()
    {
        // Only active objects are counted, so this shows whether the music survived a load or was
        // duplicated.
        string musica = $"música: {GameObject.FindObjectsOfType<MusicaManager>().Length}";
        PlayerController p = GameObject.FindObjectOfType<PlayerController>();
        // No player means a scene without a level, which is the menu.
        if (p == null) return $"escena {SceneManager.activeSceneIndex}: menú | {musica}";
        Rigidbody2D rb = p.GetComponent<Rigidbody2D>();
        GameManager gm = GameObject.FindObjectOfType<GameManager>();
        // If both panels are active, Game Over is shown.
        string panel = gm.panelGameOver.activeSelf ? "Game Over" : gm.panelNivelCompletado.activeSelf ? "Nivel completado" : "ninguno";
        return $"escena {SceneManager.activeSceneIndex} | x {p.transform.position.x:0.00} y {p.transform.position.y:0.00} " +
            $"vx {rb.velocity.x:0.00} vy {rb.velocity.y:0.00} gravedad {rb.gravityScale} piso {p.estaEnElPiso} " +
            $"magnetismo {p.magnetismoActivado} poderes {string.Join(",", p.poderes.Select(x => x.GetType().Name))} | " +
            $"cámara x {GameObject.FindObjectOfType<Camara>().transform.position.x:0.00} | panel {panel} | " +
            $"timeScale {Time.timeScale} | {musica}";
    }
}
