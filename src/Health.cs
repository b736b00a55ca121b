/*
 * Health value whose setter passes old minus new to OnHealthChange, so damage gives a positive
 * delta, and calls OnNoHealth on every set below zero, not just the first.
 */
using UnityEngine;


public class Health : MonoBehaviour
{
	public delegate void HealthHandle(float healthDelta);

	public HealthHandle OnHealthChange;

	public Handle OnNoHealth;

	private float _Health;
	public float Cnt
	{
		get { return this._Health; }
		set
		{
			float healthDelta = this._Health - value;
			this._Health = value;
			if (this.OnHealthChange != null)
				OnHealthChange(healthDelta);
				
			if (this._Health < 0f && this.OnNoHealth != null)
				OnNoHealth();
		}
	}
}
