/*
 * Shield visual whose on state is simply its object's active flag. It starts off, and TurnOn plays
 * the shield sound before activating.
 */
using UnityEngine;

public class ShieldController : MonoBehaviour
{
    void Start ()
    {
        TurnOff();
    }

    void Update ()
    {
	}

    public void TurnOn()
    {
        SoundManager.Instance.PlaySfx(SoundManager.Instance.shieldOn);
        gameObject.SetActive(true);
    }

    public void TurnOff()
    {
        gameObject.SetActive(false);
    }

    public bool IsOn ()
    {
        return gameObject.activeSelf;
    }
}
