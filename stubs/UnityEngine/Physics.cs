// Stand-in for the Unity engine (not Unity): rigid bodies and sphere colliders.
using System.Linq;

namespace UnityEngine;

public enum ForceMode { Impulse = 1 }

public class Rigidbody : Component
{
    public float mass = 1;
    public Vector3 velocity;

    // Impulse: force / mass away from the point lowered by upwardsModifier, down to 0 at radius.
    public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
    {
        float distance = (transform.position - explosionPosition).magnitude;
        if (distance > explosionRadius) return;
        explosionPosition.y -= upwardsModifier;
        velocity += (transform.position - explosionPosition).normalized * (explosionForce * (1 - distance / explosionRadius) / mass);
    }
}

// A sphere around its object's position.
public class Collider : Component
{
    public float radius = 0.5f;
    public Rigidbody attachedRigidbody => GetComponent<Rigidbody>();
}

public class Collision
{
    public GameObject gameObject { get; }
    public Collision(GameObject other) => gameObject = other;
}

public static class Physics
{
    public static Collider[] OverlapSphere(Vector3 position, float radius) =>
        Engine.Live<Collider>().Where(c => (c.transform.position - position).magnitude <= radius + c.radius).ToArray();
}
