/*
 * Each Fire1 press instantiates the rocket prefab as a child of the object tagged "Earth". It then
 * hands that rocket's Movement.addVel the point three units along a ray from this object toward
 * the mouse's world point.
 */
using UnityEngine;

public class Sniper : MonoBehaviour
{

    [SerializeField]
    private GameObject rocket;
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            Fire();
        }
    }

    public void Fire()
    {
        var r = Instantiate(rocket, GameObject.FindGameObjectWithTag("Earth").GetComponent<Transform>());
        r.GetComponent<Movement>().addVel(new Ray(transform.position, MousePositionInWorld).GetPoint(3f));
    }




    public Vector3 MousePositionInWorld
    {
        get {
            Vector3 mousePos = Input.mousePosition;
            // Uses this object's negated z as the depth from the camera. Unlike LevelManager's
            // version, the resulting z is kept.
            mousePos.z = - transform.position.z;
            mousePos = Camera.main.ScreenToWorldPoint(mousePos);

            return mousePos;
        
        }

    }
}
