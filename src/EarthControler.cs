/*
 * Spins this object every physics step. When a body tagged "Meteoride" hits it, it sets the
 * level's win flag, spawns both assigned prefabs at its own position and rotation, and destroys
 * itself.
 */
using UnityEngine;

public class EarthControler : MonoBehaviour
{
    Rigidbody _rigibody;
    [SerializeField]
    private GameObject deat;
    [SerializeField]
    private GameObject explosion;
    void Start()
    {
        _rigibody = GetComponent<Rigidbody>();
    }

    private void FixedUpdate()
    {
        var t = GetComponent<Transform>();
        // Rotates one degree around each axis per fixed step, so the spin rate follows the physics
        // timestep.
        t.Rotate(new Vector3(1f, 1f, 1f));

    }
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Meteoride")
        {
            LevelManager.Instance.win = true;
            Instantiate(deat, transform.position, transform.rotation);
            Instantiate(explosion, transform.position, transform.rotation);
            Destroy(gameObject);
        }
    }

}
