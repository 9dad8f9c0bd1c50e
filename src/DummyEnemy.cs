/*
 * An Enemy whose Initialize does nothing, so it only joins the shared Enemies list.
 */
using UnityEngine;

public class DummyEnemy : Enemy {
	public override void Initialize ()
	{
	}
}
