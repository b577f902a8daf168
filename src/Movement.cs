/*
 * Sums each vector passed to addVel, multiplied by speed, into a stored velocity that every
 * physics step writes straight onto the Rigidbody.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
    [SerializeField] private float speed = 4.0f;
    [SerializeField] private Vector3 movement = new Vector3(0,0,0);

    Rigidbody _rigidbody;

    public Vector3 Movemente
    {
        get { return movement; }
    }

    void Start()
    {
        _rigidbody = GetComponent<Rigidbody>();
    }

    void Update()
    {

    }

    void FixedUpdate()
    {
        _rigidbody.velocity = movement;
    }

    public void addVel(Vector3 vel)
    {
        // With speed 4, addVel((0.5,0,0)) adds (2,0,0); nothing here ever resets the total.
        movement += vel * speed;
    }
}
