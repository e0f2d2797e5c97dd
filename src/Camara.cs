using UnityEngine;

public class Camara : MonoBehaviour
{
    public Transform playerTransform;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        Vector3 cameraPosition = transform.position;
        // Only x follows the player; y and z keep their scene values, so gravity flips don't move
        // the view vertically.
        cameraPosition.x = playerTransform.position.x;
        transform.position = cameraPosition;
    }
}
