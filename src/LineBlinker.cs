/*
 * Drives a blinking line whose animation phase is locked to a Chronos timeline clock, so OuterIsOn
 * can report which outer light is lit at any moment. Awake aligns the animator once at start, Kill
 * stops the animator and hides the lights, and GetDebris picks out child sprites by name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Experimental.Director;
using Chronos;

public class LineBlinker : MonoBehaviour
{
    Animator      animator;
    Timeline      time;

    void Awake()
    {
        time = GetComponent<Timeline>();
        animator = GetComponent<Animator>();
        
        // The start phase is the fractional part of clock time over clip length. For example, 7.5
        // s on a 2 s clip gives 3.75 cycles, so the state starts at 0.75 and every blinker shares
        // one phase whatever its spawn time.
        var state = animator.GetCurrentAnimatorStateInfo(0);
        var cycles = time.clock.time / state.length;
        var phase = cycles - Mathf.Floor(cycles);
        animator.Play(state.shortNameHash, 0, phase);
    }
    
    public bool OuterIsOn (Game.ShipSide side)
    {
        // The 0.08 lead is wrapped back into [0,1). Left reports on below 0.5 and right above it,
        // and exactly 0.5 counts for neither. For example, 0.45 becomes 0.53, which is Right.
        var phase = animator.GetCurrentAnimatorStateInfo(0).normalizedTime + 0.08f;
        phase = phase - Mathf.Floor(phase);

        return (side == Game.ShipSide.Left && phase < 0.5f) ||
                (side == Game.ShipSide.Right && phase > 0.5f);
    }

    public void Kill ()
    {
        animator.Stop();

        var list = new List<SpriteRenderer>();
        GetComponentsInChildren<SpriteRenderer>(list);

        foreach (var i in list)
        {
            if (i.name == "LeftLight" || i.name == "RightLight")
            {
                i.enabled = false;
            }

            if (i.name == "LineA")
            {
                // LineA is hidden only when some child sprite named Off exists.
                if (list.Exists(x => x.name == "Off"))
                {
                    i.enabled = false;
                }
            }
        }
    }

	public List<SpriteRenderer> GetDebris ()
    {
        var debris = new List<SpriteRenderer>();
        var list = new List<SpriteRenderer>();
        GetComponentsInChildren<SpriteRenderer>(list);

        foreach (var i in list)
        {
            if (i.name == "Debris" || i.name == "LineA" || i.name == "New Sprite")
            {
                debris.Add(i);
            }
        }

        return debris;
    }
}
