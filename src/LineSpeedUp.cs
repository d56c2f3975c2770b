/*
 * Spawns its particle effect lazily on the first Update, replacing the prefab reference with the
 * instance sized to the Line sprite's height. Kill relies on that first Update having run.
 */
using UnityEngine;

public class LineSpeedUp : MonoBehaviour
{
    public SpeedUpParticles particles;
    bool particlesSetUp;

    void Awake()
    {
        particlesSetUp = false;
    }

    void Update()
    {
        if (!particlesSetUp)
        {
            particlesSetUp = true;
            particles = Instantiate(particles, transform);
            particles.transform.position = transform.position;
            particles.SetSize(GetComponent<Line>().Sprite.bounds.size.y);
        }
    }

    public void Kill()
    {
        particles.TurnOff();
    }
}
