using UnityEngine;

public class MoveUp : MonoBehaviour {

    void Start()
    {
        // Destroys itself after 10 seconds so floating effects do not build up.
        Destroy(gameObject, 10);
    }
    // Update is called once per frame
    void Update()
    {
        // Rises at one unit per second along its own up axis.
        transform.Translate(Vector3.up * Time.deltaTime * 1);
    }
}
