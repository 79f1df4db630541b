// Stand-in for the Etcetera Android plugin's device dialogs: prints what they would show.
using UnityEngine;

public static class EtceteraAndroid
{
	public static void showAlert(string title, string message, string positiveButton) { Engine.Print("Alert: " + title + " " + message + " [" + positiveButton + "]"); }
	public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML) { Engine.Print("Email composer: " + subject + "\n" + text); }
	public static void showProgressDialog(string title, string message) { Engine.Print("Progress dialog: " + title + " " + message); }
	public static void hideProgressDialog() { Engine.Print("Progress dialog hidden"); }
}
