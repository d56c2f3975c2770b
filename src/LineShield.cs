/*
 * Tracks whether a shield line has been used. Use plays its destroy clip and marks it, OnUseEnd
 * stops the animator, and Kill jumps an unused line to a fixed clip time and stops it there.
 */
using UnityEngine;
using UnityEngine.Experimental.Director;

public class LineShield : MonoBehaviour
{
    Animator animator;

    public bool Used { get; private set; }

    void Awake()
    {
        animator = GetComponent<Animator>();
        Used = false;
    }

    public void Kill()
    {
        if (!Used)
        {
            animator.Play("LineAnimation", 0, 5);
            animator.Stop();
        }
    }

    public void Use()
    {
        animator.Play("LineShieldDestroy");
        Used = true;
    }

    public void OnUseEnd()
    {
        animator.Stop();
    }
}
