using UnityEngine;

public class RotateSelf : MonoBehaviour
{
    public GameObject Model;
    // Update is called once per frame
    [System.Obsolete]
    void Update()
    {
        // It turns at 30 degrees per second around world up, whatever the game state.
        transform.Rotate(Vector3.up*Time.deltaTime*30f,Space.World);
    }

    void Start()
    {
        
    }
}
