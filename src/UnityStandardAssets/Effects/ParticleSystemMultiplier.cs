using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class ParticleSystemMultiplier : MonoBehaviour
    {
        // a simple script to scale the size, speed and lifetime of a particle system

        public float multiplier = 1;

        // Start is called before the first frame update
        void Start()
        {
            var systems = GetComponentsInChildren<ParticleSystem>();
            foreach (var ps in systems)
            {
                var main = ps.main;
                // Size and speed scale fully; lifetime scales half-way, so multiplier 3 gives
                // lifetime times 2.
                main.startSizeMultiplier *= multiplier;
                main.startSpeedMultiplier *= multiplier;
                main.startLifetimeMultiplier *= Mathf.Lerp(multiplier, 1, 0.5f);
                // Clear and replay so already emitted particles use the scaled settings.
                ps.Clear();
                ps.Play();
            }
        }
    }
}
