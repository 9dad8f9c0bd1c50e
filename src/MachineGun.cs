/*
 * Turret that spins slowly while idle, picks an enemy within range from Enemy.Enemies, turns
 * toward it and fires on a cooldown. Each shot sends 2 damage to the target directly through
 * SendMessage, spawns a bullet object for show and lights gunFire for 0.3 seconds. Once the target
 * is farther than range it is dropped, and Update goes back to scanning.
 */
using UnityEngine;

public class MachineGun : MonoBehaviour
{
    public GameObject bullet;
    public GameObject gunFire;

    public float shootInterval = 1;

    public float range = 15;

    public Vector3 offset;

    private Enemy presentTarget;

    private bool canTrigger;

    private float nextShoot = 0;

    private Transform thisTransform;

    void OnEnable()
    {
        if (gunFire)
            gunFire.active = false;
    }

    void DisableGunfire()
    {
        if (gunFire)
            gunFire.active = false;
    }

    void OnDrawGizmos()
    {
        Gizmos.DrawSphere(transform.position + transform.rotation * offset, 0.1f);
    }

    /// <summary>
    /// Caches base.transform on first access so later frames skip the engine lookup; this hides the
    /// inherited property.
    /// </summary>
    public Transform transform
    {
        get
        {
            if (!thisTransform)
                thisTransform = base.transform;

            return thisTransform;
        }
    }

    void Update()
    {
        if (presentTarget)
        {
            float neededAngle = Quaternion.LookRotation(presentTarget.transform.position - transform.position).eulerAngles.y;
            float prevAngle = transform.eulerAngles.y;
            // Turns at most 300 degrees per second; at 60 frames per second that is a 5 degree
            // step.
            float newAngle = Mathf.MoveTowardsAngle(transform.eulerAngles.y, neededAngle, 300 * Time.deltaTime);

            canTrigger = Mathf.Abs(newAngle - neededAngle) < 2;
            transform.eulerAngles = new Vector3(0, newAngle, 0);

            // Fires only within 2 degrees of the target, after the interval, and when the turret
            // barely turned this frame, so it never shoots mid-swing.
            if (canTrigger && nextShoot < Time.time && Mathf.Abs(prevAngle - newAngle) < 2)
            {
                nextShoot = Time.time + shootInterval;
                // Damage is applied here whether or not a bullet prefab is set.
                presentTarget.SendMessage("GetDamage",2);
                if (bullet)
                {
                    Instantiate(bullet, transform.position + transform.rotation * offset, transform.rotation);
                    if (gunFire)
                    {
                        gunFire.active = true;
                        // DisableGunfire is called by name after the delay to hide the muzzle
                        // flash again.
                        Invoke("DisableGunfire",0.3f);
                    }
                }
            }

            if (Vector3.Distance(presentTarget.transform.position, transform.position) > range)
            {
                presentTarget = null;
            }
        }
        else
        {
            foreach (Enemy enemy in Enemy.Enemies)
            {
                // Every in-range enemy overwrites presentTarget, so the last one in the list wins,
                // not the nearest.
                if (Vector3.Distance(transform.position, enemy.transform.position) < range)
                {
                    presentTarget = enemy;
                }

            }

            // With no target the turret sweeps at 30 degrees per second.
            transform.Rotate(Vector3.up, 30 * Time.deltaTime);

            canTrigger = false;
        }
    }
}
