/*
 * Bullet variant that weaves side to side while it advances, replacing the base class's per-frame
 * position update.
 */
using UnityEngine;

public class SwayBullet : Bullet
{
    public float sideSpeed = 10f;
    public float sideLength = 3f;

    private float offset = -1f;
    private int flag = 1;

    protected override void UpdateSetNewLocalPosition()
    {
        // offset moves by sideSpeed × 0.001 per frame and reverses at ±1; with 10 that is 0.01, so
        // 200 frames per sweep.
        offset = Mathf.Clamp(offset + flag * sideSpeed * 0.001f, -1f, 1f);
        if ((offset == 1) || (offset == -1))
            flag *= -1;
        tr.localPosition += (tr.forward + tr.right * offset * sideLength) * speed * Time.deltaTime;
    }
}
