// Stand-in for the sign-in plug-in: no one is signed in; each call is printed.
using System;

public static class PlayGameServices
{
	public static void init (string clientId, bool option1, bool option2, bool option3)
	{
		Console.WriteLine("play games init " + clientId);
	}

	public static void authenticate ()
	{
		Console.WriteLine("play games sign-in");
	}
}
