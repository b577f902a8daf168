using UnityEngine;

public class RotateObject : MonoBehaviour
{
    [SerializeField]
    private Vector3 rotate = new Vector3(1f, 1f, 1f);
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        var t = GetComponent<Transform>();
        // Rotation is per frame, so the spin speed depends on frame rate.
        t.Rotate(rotate);
    }
}
