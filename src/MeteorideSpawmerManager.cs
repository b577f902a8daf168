using UnityEngine;

public class MeteorideSpawmerManager : MonoBehaviour
{
    [SerializeField]
    private GameObject meteoride;

    [SerializeField]
    private GameObject sight;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // MaxMeteorite limits shots fired, while CountMeteorite counts meteorites that have
        // collided; the two are tracked separately.
        if (Input.GetButtonDown("Fire1") && LevelManager.Instance.MaxMeteorite > 0)
        {
            SpawmMeteoride();
            LevelManager.Instance.MaxMeteorite -= 1;
        }
    }
    private void LateUpdate()
    {
        // The ray aims at the mouse world point.
        var ray = new Ray(transform.position, LevelManager.Instance.MousePositionInWorld - transform.position);
        var t = sight.GetComponent<Transform>();
        // The sight sits 3 units along that direction from the spawner.
        t.position = ray.GetPoint(3f);
        
    }

    public void SpawmMeteoride()
    {
        var ray = new Ray(transform.position,LevelManager.Instance.MousePositionInWorld - transform.position);

        // Spawns on the aim, 2 units from the spawner.
        var m = Instantiate(meteoride, ray.GetPoint(2f), transform.rotation);
        m.GetComponent<Movement>().addVel(ray.direction * 3f);
    }
    

}
