/*
 * Shared static time of day and count of days passed.
 */
using UnityEngine;

public static class Epoch
{

	public static float Day;
	public static int DayCount;

}
