/*
 * Ship avatar that gives its body sprites the current ship colour, switches its child shield on
 * and off, and handles three kinds of death. Each death spawns a particle effect at the ship and
 * then moves the ship to x = -90. Start marks the ship Ready and attaches a non-rewindable Chronos
 * Timeline bound to the global clock "Ship", so Time is null until Start has run.
 */
using System.Collections.Generic;
using UnityEngine;
using Chronos;

public class ShipController : MonoBehaviour
{
    public enum ShipState
    {
        Off, Ready, InGame,
    }

    public DestroyOneShotParticleSystem deathParticle;
    public DestroyOneShotParticleSystem bottomDeathParticle;
    public DestroyOneShotParticleSystem armDeathParticle;
    public Timeline Time { get; private set; }

    ShieldController shield;
    Animator animator;
    ShipState state;
    List<SpriteRenderer> spriteParts;

    void Awake()
    {
        animator = GetComponent<Animator>();
        state = ShipState.Off;
        spriteParts = new List<SpriteRenderer>();

        // Parts are collected once here, so sprites added later are not recoloured by UpdateColor.
        SpriteRenderer[] parts = GetComponentsInChildren<SpriteRenderer>();
        foreach (var sr in parts)
        {
            // Add all parts that aren't a window or the shield
            if (!sr.name.Contains("Window") && !sr.name.Contains("Shield"))
            {
                spriteParts.Add(sr);
            }
        }

        UpdateColor();

        // Needs a direct child named Shield carrying a ShieldController, since FindChild searches
        // direct children only.
        shield = transform.FindChild("Shield").GetComponent<ShieldController>();
    }

    void Start ()
    {
        state = ShipState.Ready;
        Time = gameObject.AddComponent<Timeline>();
        Time.mode = TimelineMode.Global;
        Time.rewindable = false;
        Time.globalClockKey = "Ship";
    }

    public void Revive ()
    {
        shield.TurnOff();
    }

    public void KillOnArm()
    {
        // The effect is unrotated when the ship is on the left half (x < 0) and turned 180 degrees
        // about Y otherwise. It is parented to the ship's parent, so moving the ship away leaves
        // the effect in place.
        var rot = transform.position.x < 0 ? Quaternion.identity : Quaternion.Euler(0, 180, 0);
        Instantiate(armDeathParticle, transform.position, rot, transform.parent);
        transform.position = new Vector3(-90, transform.position.y, transform.position.z);

        SoundManager.Instance.PlaySfx(SoundManager.Instance.dieArm);
    }

    public void KillOnBottom()
    {
        var rot = transform.position.x < 0 ? Quaternion.identity : Quaternion.Euler(0, 180, 0);
        Instantiate(bottomDeathParticle, transform.position, rot, transform.parent);
        transform.position = new Vector3(-90, transform.position.y, transform.position.z);

        SoundManager.Instance.PlaySfx(SoundManager.Instance.die);
    }

    public void KillOnLine (Game.ShipSide dir)
    {
        // Unlike the other deaths, the facing here comes from the side passed in rather than from
        // the ship's position.
        var rot = dir == Game.ShipSide.Left ? Quaternion.identity : Quaternion.Euler(0, 180, 0);
        Instantiate(deathParticle, transform.position, rot, transform.parent);
        transform.position = new Vector3(-90, transform.position.y, transform.position.z);

        SoundManager.Instance.PlaySfx(SoundManager.Instance.die);
    }

    public void TurnOnShield ()
    {
        shield.TurnOn();
    }

    public void TurnOffShield ()
    {
        shield.TurnOff();
    }

    public bool IsShieldOn ()
    {
        return shield.IsOn();
    }

	public void OnLevelUp ()
    {
        UpdateColor();
    }

    public void UpdateColor()
    {
        Color c = ColorManager.Instance.GetShipColor();

        foreach (var sr in spriteParts)
        {
            sr.color = c;
        }
    }
}
