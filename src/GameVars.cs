/*
 * Static fields read and written by any script, kept across level loads.
 */
using System;

[Serializable]
public class GameVars
{
	public static bool isLoggedIn;

	public static bool trailerAttached;

	public static int timesFailed;
}
