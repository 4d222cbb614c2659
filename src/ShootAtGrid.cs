/*
 * Fires an arrow when another script sends it the "Shoot" message. ShootPosition writes
 * newPosition just before sending that message, so that field is the aim point. Firing is refused
 * during game over or while shootDelay is positive; each shot sets the delay to 1. The arrow
 * prefab is chosen by the player's arrow level, and its launch force scales with bow power.
 */
using System;
using UnityEngine;

public class ShootAtGrid : MonoBehaviour
{
    [HideInInspector]
    public Vector3 newPosition;
    public GameObject[] arrows;
    public AudioClip[] shootSound;

    private GameObject newArrow;
    private Vector3 startPos;
    private int shootSounds;

    private ArrowSpin arrowScript;

    void Start()
    {
        startPos = new Vector3(0, 1, -10);
        shootSounds = shootSound.Length;
    }

    void Shoot()
    {
        if (SpawnTargets.gameOver || SpawnTargets.shootDelay > 0)
        {
            return;
        }

        SpawnTargets.shootDelay = 1f;

        SpawnTargets.shots++;
        audio.PlayOneShot(shootSound[UnityEngine.Random.Range(0, shootSounds)]);
        newArrow = Instantiate(arrows[_PlayerStats.arrowLevel], startPos, Quaternion.identity) as GameObject;
        arrowScript = newArrow.GetComponent<ArrowSpin>();
        if (_PlayerStats.upgraded == 1)
        {
            // The aim point is pushed along +x by 30% of its own x, so x 2 is aimed at 2.6. The
            // prefab's angle is then added as pitch.
            newArrow.transform.LookAt(newPosition + -Vector3.left * (newPosition.x * 0.3f));
            newArrow.transform.Rotate(new Vector3(arrowScript.angle, 0, 0));
        }
        else
        {
            // Without the upgrade, the shift factor varies between 0.25 and 0.35, and the pitch
            // gets an extra -1, 0 or 1 degree.
            newArrow.transform.LookAt(newPosition + -Vector3.left * (newPosition.x * UnityEngine.Random.Range(0.25f, 0.35f)));
            newArrow.transform.Rotate(new Vector3(arrowScript.angle + UnityEngine.Random.Range(-1, 2), 0, 0));
        }
        // The force is applied along the arrow's local up after the rotations, so the pitch
        // decides the flight path.
        newArrow.rigidbody.AddRelativeForce(Vector3.up * arrowScript.power * _PlayerStats.bowPower);
        newArrow.rigidbody.AddTorque(-Vector3.left);
    }
}
