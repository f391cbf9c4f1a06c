using UnityEngine;

/// <summary>
/// One kind of damage a weapon deals, between a minimum and a maximum value.
/// </summary>
[System.Serializable]
public class Damage {

	public enum DamageType { Normal, Stun }

	public DamageType damageType;
	public float damageMinValue;
	public float damageMaxValue;

	public float GetRandomDamage()
	{
		return Random.Range(damageMinValue, damageMaxValue);
	}

	public float GetMaxDamage()
	{
		return damageMaxValue;
	}

	public void Copy(Damage source)
	{
		damageType = source.damageType;
		damageMinValue = source.damageMinValue;
		damageMaxValue = source.damageMaxValue;
	}
}
