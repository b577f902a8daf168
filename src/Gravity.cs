using UnityEngine;

public class Gravity : MonoBehaviour
{
    [SerializeField] GameObject[] planets;

    Rigidbody _rigidbody;
    float gravitationalConstant = 6.67384e-5f;

    private void Start() 
    {
        _rigidbody = GetComponent<Rigidbody>();
    }

    private void Update()
    {
        // Re-found every frame, so meteoroids spawned or destroyed later are picked up by the next
        // physics step.
        planets = GameObject.FindGameObjectsWithTag("Meteoride");
    }
    private void FixedUpdate()
    {
        if (planets != null)
        {
            // Each tagged object needs a Rigidbody and a Movement. The pull falls with the squared
            // distance; negating dir points it back toward this body.
            foreach (GameObject planet in planets)
            {
                if (planet == null) continue;
                // calcule the direction between this and the planet
                Vector3 dir = (planet.transform.position - transform.position).normalized;
                // calcule the strenght of the pull
                float gravityStrength = _rigidbody.mass * planet.GetComponent<Rigidbody>().mass * gravitationalConstant / (planet.transform.position - transform.position).sqrMagnitude;
                // multiply by the direction to get the gravitaional vector this + planet;
                Vector3 forceOfPull = -gravityStrength * dir;
                // set the force of the pull on the planet rigidbody
                planet.GetComponent<Movement>().addVel(forceOfPull);
            }
        }

        // Rotate this around :v
        transform.GetComponent<Transform>().Rotate(new Vector3(1, 0, 1));
    }
}
