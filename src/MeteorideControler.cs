/*
 * On its first collision with anything, the meteorite destroys itself and lowers the level's
 * counter, which feeds LevelManager's loss check.
 */
using UnityEngine;

public class MeteorideControler : MonoBehaviour
{
    Rigidbody _Rigidbody;
    void Start()
    {
        _Rigidbody = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
     
    }


    private void OnCollisionEnter(Collision col)
    {
        Destroy(gameObject);
        LevelManager.Instance.CountMeteorite -= 1;
    }
}
