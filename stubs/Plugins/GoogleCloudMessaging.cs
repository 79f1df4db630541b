// Stand-in for the Google Cloud Messaging plugin: logs the calls.
using UnityEngine;

public static class GoogleCloudMessaging
{
	public static void clearBadge() { Engine.Print("GCM: badge cleared"); }
	public static void cancelAll() { Engine.Print("GCM: notifications cancelled"); }
}
