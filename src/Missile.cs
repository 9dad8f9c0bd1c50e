/*
 * Homing projectile that turns toward target at up to rotateSpeed degrees per second and moves
 * forward at speed. It explodes when the target is gone or flightTime has passed since Start.
 * Within 1 unit of the target it first sends damage to it.
 */
using UnityEngine;

public class Missile : MonoBehaviour
{
    public Transform target;

    public GameObject explosion;

    public float rotateSpeed = 360;
    public float speed = 5;
    public int damage = 0;
    public float flightTime = 0;
    private float dieTime;


    private Transform thisTransform;

    void Start()
    {
        // dieTime is fixed once; with flightTime left at 0 the missile explodes on its first
        // Update.
        dieTime = flightTime + Time.time;
    }

    void Update()
    {
        if (!target || dieTime < Time.time)
        {
            Explose();
            return;
        }

        transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(target.position - transform.position), rotateSpeed * Time.deltaTime);
        transform.position += transform.forward * speed * Time.deltaTime;

        if (Vector3.Distance(transform.position, target.position) < 1)
        {
            // DontRequireReceiver lets the hit pass silently when the target has no GetDamage
            // handler.
            target.SendMessage("GetDamage", damage, SendMessageOptions.DontRequireReceiver);
            Explose();
        }
    }

    void Explose()
    {
        if (explosion)
            Instantiate(explosion, transform.position, transform.rotation);
        Destroy(gameObject);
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
}
