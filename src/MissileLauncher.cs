/*
 * Turret with the same aiming and target scan as the machine gun, but each shot spawns a missile
 * and hands it the current target's transform, leaving damage to the missile on impact. A target
 * is kept until it moves beyond range.
 */
using UnityEngine;

public class MissileLauncher : MonoBehaviour
{
    public GameObject bullet;

    public float shootInterval = 1;

    public float range = 15;

    public Vector3 offset;

    private Enemy presentTarget;

    private bool canTrigger;

    private float nextShoot = 0;

    private Transform thisTransform;
    void OnDrawGizmos()
    {
        Gizmos.DrawSphere(transform.position + transform.rotation * offset, 0.1f);
    }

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
            float newAngle = Mathf.MoveTowardsAngle(transform.eulerAngles.y, neededAngle, 300 * Time.deltaTime);

            // Within 2 degrees of the needed heading counts as aimed.
            canTrigger = Mathf.Abs(newAngle - neededAngle) < 2;
            transform.eulerAngles = new Vector3(0, newAngle, 0);

            // Shoots only when aimed, the interval has passed and the turret turned less than 2
            // degrees this frame.
            if (canTrigger && nextShoot < Time.time && Mathf.Abs(prevAngle - newAngle) < 2)
            {
                nextShoot = Time.time + shootInterval;
                if (bullet)
                {
                    var obj = Instantiate(bullet, transform.position + transform.rotation * offset, transform.rotation) as GameObject;
                    // A spawned object without a Missile component gets no target.
                    if(obj.GetComponent<Missile>())
                        obj.GetComponent<Missile>().target = presentTarget.transform;
                }
            }

            if (Vector3.Distance(presentTarget.transform.position, transform.position) > range)
            {
                presentTarget = null;
            }
        }
        else
        {
            // As in the machine gun, the last in-range enemy in the list becomes the target.
            foreach (Enemy enemy in Enemy.Enemies)
            {
                if (Vector3.Distance(transform.position, enemy.transform.position) < range)
                {
                    presentTarget = enemy;
                }
            }

            transform.Rotate(Vector3.up, 30 * Time.deltaTime);

            canTrigger = false;
        }
    }
}
