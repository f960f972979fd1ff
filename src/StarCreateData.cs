/*
 * Parameters for a star drop: its type, star count and total value.
 */
using UnityEngine;

public class StarCreateData
{
	public StarDropType type;
	public int count;
	public int value;
	
	public StarCreateData(StarDropType _type, int _count, int _value)
	{
		type = _type;
		count = _count;
		value = _value;
	}
}
