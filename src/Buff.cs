/*
 * Base for effects that are applied to a PlayerCar through Active and removed through Deactive.
 */
using UnityEngine;

public abstract class Buff
{
	public abstract void Active(PlayerCar car);
	public abstract void Deactive(PlayerCar car);
}
