using UnityEngine;

public class DestroyOneShotParticleSystem : MonoBehaviour
{
    ParticleSystem particles;

    void Awake()
    {
        particles = GetComponent<ParticleSystem>();
    }

    /// <summary>
    /// Removes the object once its particle system has finished playing.
    /// </summary>
    void Update()
    {
        if (!particles.isPlaying)
        {
            Destroy(gameObject);
        }
    }
}
