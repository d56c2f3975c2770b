using UnityEngine;

public class SpeedUpParticles : MonoBehaviour
{
    /// <summary>
    /// Stretches the emitter over the line's height.
    /// </summary>
    public void SetSize(float height)
    {
        var s = transform.localScale;
        transform.localScale = new Vector3(s.x, height, s.z);
    }

    public void TurnOff()
    {
        GetComponent<ParticleSystem>().Stop();
    }
}
