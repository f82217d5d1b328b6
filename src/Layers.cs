/*
 * Holds fixed physics layer indices for bike, rider and road as constants.
 */
using UnityEngine;

public static class Layers {
	public const int bike = 8;  
	public const int rider = 9;
	public const int road = 10;
}
