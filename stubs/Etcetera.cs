// Stand-in for Prime31's Etcetera plug-in (Android), which can't be had here: the native alert and
// the store's review page. The alert is printed and stays open until the host presses a button.
using System;
using UnityEngine;

public static class EtceteraAndroid
{
	static string[] buttons;

	public static string alertTitle { get; private set; }

	public static void showAlert(string title, string message, string positiveButton, string negativeButton)
	{
		alertTitle = title;
		buttons = new[] { positiveButton, negativeButton };
		Debug.Log("Alert: " + title + " / " + message + " [" + positiveButton + "] [" + negativeButton + "]");
	}

	public static void openReviewPageInPlayStore(bool isAmazon)
	{
		Application.OpenURL(isAmazon ? "amzn://apps/android" : "market://details");
	}

	// For the host: presses a button of the open alert, which closes it.
	public static void pressAlertButton(string text)
	{
		if (alertTitle == null || Array.IndexOf(buttons, text) < 0) return;
		alertTitle = null;
		EtceteraAndroidManager.Raise(text);
	}

	internal static void Clear()
	{
		alertTitle = null;
		EtceteraAndroidManager.Clear();
	}
}

public static class EtceteraAndroidManager
{
	public static event Action<string> alertButtonClickedEvent;

	internal static void Raise(string text)
	{
		if (alertButtonClickedEvent != null) alertButtonClickedEvent(text);
	}

	internal static void Clear() { alertButtonClickedEvent = null; }
}
