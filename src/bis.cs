using System;

[Serializable]
public class bis
{
	// Each level adds 1 to speed and takes 0.5 from handling and 1 from fuel.
	public float speedNow()
	{
		return this.speed + this.LvlSpeed;
	}

	public float handlingNow()
	{
		return this.handling - this.LvlHandling * 0.5f;
	}

	public float fuelNow()
	{
		return this.fuel - this.LvlFuel;
	}

	public string Name;

	public float speed;

	public float handling;

	public float fuel;

	public float LvlSpeed;

	public float LvlHandling;

	public float LvlFuel;
}
