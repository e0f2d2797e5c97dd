/*
 * Exercises the game through the stub engine and the scenes built by Escenas, one frame at a time.
 * Each test loads a scene, steps frames with or without a key, and may click a power button. It
 * then checks the player's body, the panels, the time scale or the active scene. The constructor
 * clears what earlier tests left behind. The helper properties look objects up again on every
 * access, because each scene load replaces them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One class, so the tests run one at a time on the stand-in's static scene, each from a cleared one.
public class JuegoTests
{
    /// <summary>
    /// The change in vertical speed per frame for a body with gravity scale 3: 9.81 * 3 * 0.02 =
    /// 0.5886.
    /// </summary>
    const float PasoDeGravedad = 9.81f * 3 * 0.02f;

    /// <summary>
    /// Music survives scene loads (see the last test), so a MusicaManager from an earlier test
    /// would otherwise still be found.
    /// </summary>
    public JuegoTests()
    {
        foreach (MusicaManager musica in GameObject.FindObjectsOfType<MusicaManager>())
            GameObject.Destroy(musica.gameObject);
        SceneManager.sceneBuilder = Escenas.Construir;
    }

    static void Cargar(int escena)
    {
        SceneManager.LoadScene(escena);
        Engine.Step();
    }

    static void Pasos(int frames)
    {
        for (int i = 0; i < frames; i++) Engine.Step();
    }

    static void PasosHastaCongelar()
    {
        // Stops when something sets the time scale to 0, or after 400 frames (8 simulated seconds)
        // at most.
        for (int i = 0; i < 400 && Time.timeScale > 0; i++) Engine.Step();
    }

    /// <summary>
    /// Calls the button's handler directly, as a UI click would. First throws if the scene has no
    /// such button.
    /// </summary>
    static void Click(BotonAgregarPoderController.Type tipo) =>
        GameObject.FindObjectsOfType<BotonAgregarPoderController>().First(b => b.tipo == tipo).mostrar();

    static PlayerController Jugador => GameObject.FindObjectOfType<PlayerController>();
    static Rigidbody2D Cuerpo => Jugador.GetComponent<Rigidbody2D>();
    static GameManager Manager => GameObject.FindObjectOfType<GameManager>();

    [Fact]
    public void IniciarJuego_CargaElPrimerNivel()
    {
        Cargar(0);
        GameObject.FindObjectOfType<MenuInicialManager>().IniciarJuego();
        // The load requested by IniciarJuego only happens during this step.
        Engine.Step();
        Assert.Equal(1, SceneManager.activeSceneIndex);
        Assert.NotNull(Jugador);
    }

    [Fact]
    public void SalirJuego_CierraElJuego()
    {
        Cargar(0);
        bool cerrado = false;
        Application.quitting += () => cerrado = true;
        GameObject.FindObjectOfType<MenuInicialManager>().SalirJuego();
        Assert.True(cerrado);
    }

    [Fact]
    public void Escape_VuelveAlMenuDesdeUnNivel()
    {
        Cargar(1);
        // The Escape frame requests the load, and the next step performs it.
        Engine.Step(KeyCode.Escape);
        Engine.Step();
        Assert.Equal(0, SceneManager.activeSceneIndex);
        Assert.Null(Jugador);
    }

    [Fact]
    public void ElJugadorCorreSolo_YSabeSiPisaUnaPlataforma()
    {
        Cargar(1);
        Pasos(60);
        Assert.InRange(Cuerpo.velocity.x, 10f, 11f);
        Assert.True(Jugador.estaEnElPiso);
        // After 150 frames at about 10.5 per second, x is near 31, beyond the ground's end at 25.
        Pasos(90);  // past the ground's end, over the gap
        Assert.False(Jugador.estaEnElPiso);
    }

    [Fact]
    public void Saltar_SoloCuandoPisa()
    {
        Cargar(1);
        Click(BotonAgregarPoderController.Type.Saltar);
        Engine.Step();
        // This reads as a jump speed of 20 minus one frame of gravity applied in the same step.
        Assert.Equal(20 - PasoDeGravedad, Cuerpo.velocity.y, 3);
        Pasos(10);
        Assert.False(Jugador.estaEnElPiso);
        float vy = Cuerpo.velocity.y;
        Engine.Step();
        // Once in the air, the vertical speed only loses one gravity step, so the jump power adds
        // nothing more.
        Assert.Equal(vy - PasoDeGravedad, Cuerpo.velocity.y, 3);
    }

    [Fact]
    public void InvertirGravedad_CambiaUnaVez_YElJugadorCaeHaciaArriba()
    {
        Cargar(1);
        Click(BotonAgregarPoderController.Type.InvertirGravedad);
        Pasos(20);
        // Still -3 after 20 frames: the sign flipped once from the 3 that Escenas sets and did not
        // flip back.
        Assert.Equal(-3, Cuerpo.gravityScale);
        Assert.True(Jugador.transform.position.y > 2);
    }

    [Fact]
    public void Magnetismo_SostieneAlJugadorSobreLaPlataformaMagnetica_YAlReemplazarlaSeApaga()
    {
        Cargar(1);
        BoxCollider2D magnetica = GameObject.FindObjectOfType<PlataformaMagneticaController>().GetComponent<BoxCollider2D>();
        Assert.False(magnetica.enabled);
        Click(BotonAgregarPoderController.Type.Magnetismo);
        Pasos(150);  // over the gap, on the magnetic platform
        Assert.True(Jugador.magnetismoActivado);
        Assert.True(magnetica.enabled);
        Assert.True(Jugador.estaEnElPiso);
        // 0.5 is the platform's top at y 0 plus half the player's height.
        Assert.Equal(0.5f, Jugador.transform.position.y, 3);
        // Within the magnetic platform's span of 25..35.
        Assert.InRange(Jugador.transform.position.x, 26f, 34f);
        Click(BotonAgregarPoderController.Type.Saltar);
        Engine.Step();
        Assert.False(Jugador.magnetismoActivado);
        Assert.False(magnetica.enabled);
    }

    [Fact]
    public void UnPoderExtraALaVez_ElNuevoReemplazaAlAnteriorTrasSuDesactivar()
    {
        Cargar(1);
        Click(BotonAgregarPoderController.Type.InvertirGravedad);
        Engine.Step();
        Click(BotonAgregarPoderController.Type.Magnetismo);
        Engine.Step();
        // Gravity inversion was dropped in favour of magnetism, leaving walking plus the newest
        // power, and gravity is back to 3.
        Assert.Equal(new[] { typeof(Poder_Caminar), typeof(Poder_Magnetismo) }, Jugador.poderes.Select(p => p.GetType()));
        Assert.Equal(3, Cuerpo.gravityScale);
    }

    [Fact]
    public void LaCamaraSigueSoloLaXDelJugador()
    {
        Cargar(1);
        Pasos(40);
        Vector3 camara = GameObject.FindObjectOfType<Camara>().transform.position;
        Assert.Equal(Jugador.transform.position.x, camara.x);
        Assert.Equal(3, camara.y);
    }

    [Fact]
    public void Perder_CongelaElJuego_YQReiniciaElNivel()
    {
        Cargar(1);
        // With no power added, the player drops into the gap onto the losing area.
        PasosHastaCongelar();
        Assert.True(Manager.panelGameOver.activeSelf);
        Assert.Equal(0, Time.timeScale);
        float x = Jugador.transform.position.x;
        Pasos(5);
        // With a time scale of 0, FixedUpdate and physics are skipped, so the player does not
        // move.
        Assert.Equal(x, Jugador.transform.position.x);
        Engine.Step(KeyCode.Q);
        Engine.Step();
        Assert.Equal(1, SceneManager.activeSceneIndex);
        // A position below 1 means the level was rebuilt with the player back at its start near x
        // 0.
        Assert.True(Jugador.transform.position.x < 1);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Manager.panelGameOver.activeSelf || Manager.panelNivelCompletado.activeSelf);
    }

    [Fact]
    public void Ganar_CongelaElJuego_YWCargaElSiguienteNivel()
    {
        Cargar(1);
        // Magnetism carries the player across the gap to the winning area at x 54..56.
        Click(BotonAgregarPoderController.Type.Magnetismo);
        PasosHastaCongelar();
        Assert.True(Manager.panelNivelCompletado.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Engine.Step(KeyCode.W);
        Engine.Step();
        Assert.Equal(2, SceneManager.activeSceneIndex);
    }

    [Fact]
    public void LaMusicaSobreviveALasEscenas_YWHaciaElMenuLaDestruye()
    {
        Cargar(0);
        MusicaManager musica = GameObject.FindObjectOfType<MusicaManager>();
        GameObject.FindObjectOfType<MenuInicialManager>().IniciarJuego();
        Engine.Step();
        // W also loads the next level while playing, with no panel shown.
        Engine.Step(KeyCode.W);  // to level 2, while playing
        Engine.Step();
        Assert.Equal(2, SceneManager.activeSceneIndex);
        Assert.Contains(musica, GameObject.FindObjectsOfType<MusicaManager>());
        Engine.Step(KeyCode.W);  // to the menu
        Engine.Step();
        Assert.Equal(0, SceneManager.activeSceneIndex);
        // Going back to the menu destroys the surviving music object.
        Assert.DoesNotContain(musica, GameObject.FindObjectsOfType<MusicaManager>());
    }
}
