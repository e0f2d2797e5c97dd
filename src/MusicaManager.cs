using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// Keeps this object alive across scene loads once Start has run.
/// </summary>
public class MusicaManager : MonoBehaviour
{
    void Start()
    {
        DontDestroyOnLoad(this);
    }

    void Update()
    {
        
        
    }
}
