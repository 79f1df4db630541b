// Stand-in for the Amazon in-app billing plugin: answers unpaid, nothing owned.
using UnityEngine;

public static class AmazonIABPurchase
{
	public static void queryInventory() { Engine.Print("Amazon IAB: inventory queried, nothing owned"); }
}
