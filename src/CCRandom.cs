using UnityEngine;

/// <summary>
/// Random picks on the engine's random numbers.
/// </summary>
public static class CCRandom
{
	/// <summary>
	/// True or false, half the time each.
	/// </summary>
	public static bool Bool
	{
		get { return Random.Range(0, 2) == 0; }
	}

	/// <summary>
	/// From min up to but not including max.
	/// </summary>
	public static int Range(int min, int max)
	{
		return Random.Range(min, max);
	}

	public static float Range(float min, float max)
	{
		return Random.Range(min, max);
	}

	/// <summary>
	/// An index of the weights, each picked in proportion to its weight.
	/// </summary>
	public static int RandomByWeight(int[] weights)
	{
		int total = 0;
		foreach (int weight in weights)
			total += weight;
		int pick = Random.Range(0, total);
		for (int i = 0; i < weights.Length; i++)
		{
			if (pick < weights[i])
				return i;
			pick -= weights[i];
		}
		return weights.Length - 1;
	}
}
