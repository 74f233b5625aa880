using System;

/// <summary>
/// Decides whether the activation entry is offered on the main menu: from activeStartDate on.
/// This only shows or hides the entry; it never activates anything.
/// </summary>
public static class TimeCheck {

	public static DateTime activeStartDate = new DateTime(2016, 1, 1);

	public static bool InActiveTime() {
		return DateTime.Now >= activeStartDate;
	}
}
