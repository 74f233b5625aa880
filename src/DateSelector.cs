using System;
using UnityEngine;

/// <summary>
/// The birthday picker of the parents' area: three wheels the user drags to a year (the last
/// kYearCount years), a month and a day. It starts at today's date, and the day wheel always
/// ends at the length of the chosen month.
/// </summary>
public class DateSelector : MonoBehaviour {
	const int kYearCount = 20;

	public DateScroll yearScroll;
	public DateScroll monthScroll;
	public DateScroll dayScroll;

	void Awake() {
		DateTime today = DateTime.Now;
		yearScroll.SetRange(today.Year - kYearCount, today.Year, today.Year);
		monthScroll.SetRange(1, 12, today.Month);
		dayScroll.SetRange(1, DateTime.DaysInMonth(today.Year, today.Month), today.Day);
	}

	/// <summary>
	/// Runs after the wheels' Update, so the three values read together always form a real date.
	/// </summary>
	void LateUpdate() {
		int days = DateTime.DaysInMonth(yearScroll.GetCurr(), monthScroll.GetCurr());
		dayScroll.SetRange(1, days, dayScroll.GetCurr());
	}
}
