/*
 * Tells whether the device's local time falls inside an event window given as start and end dates
 * plus an hour offset, logging all three times.
 */
using UnityEngine;
using System;

public class EventCheck {
    static public bool CheckInEventSeason(int startYear, int startMonth, int startDay, int startHour, int endYear, int endMonth, int endDay, int endHour) {
        DateTime dt = DateTime.Now;
        // Each bound is midnight of its date plus the hour count, e.g. day 10 with hour 15 gives
        // 15:00 that day; an hour of 24 rolls over to the next midnight.
        DateTime startDate = new DateTime(startYear, startMonth, startDay);
        startDate = startDate.AddHours(startHour);
        DateTime endDate = new DateTime(endYear, endMonth, endDay);
        endDate = endDate.AddHours(endHour);

        Debug.Log("Today" + dt.ToString());
        Debug.Log("Start" + startDate.ToString());
        Debug.Log("End" + endDate.ToString());
        // The window is half-open: exactly the start time counts as inside, exactly the end time
        // as outside.
        if (dt < startDate) {
            Debug.Log("イベント期間外");
            return false;
        }
        if (endDate <= dt) {
            Debug.Log("イベント期間外");
            return false;
        }
        return true;
    }
}
