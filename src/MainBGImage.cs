/*
 * Holds one background sprite and the time window in which it applies; CheckInEventSeason reports
 * whether it applies now and caches the answer in isEventSeason.
 */
using UnityEngine;

public class MainBGImage : MonoBehaviour {
	[SerializeField]
	[Header ("EventStart")]
	private int startYear;
	[SerializeField]
	private int startMonth;
	[SerializeField]
	private int startDay;
	[SerializeField]
	private int startHour;
	[SerializeField]
	[Header ("EventEnd")]
	private int endYear;
	[SerializeField]
	private int endMonth;
	[SerializeField]
	private int endDay;
	[SerializeField]
	private int endHour;
	[SerializeField]
	bool defaultBG;
	[SerializeField]
	private Sprite sprite;
	private bool isEventSeason;

    public bool CheckInEventSeason () {
		// A defaultBG entry always matches, so placed last in MainButtonManager's list it serves
		// as the fallback, since the first match wins there.
		if (defaultBG) {
			isEventSeason = true;
		} else {
	        isEventSeason = EventCheck.CheckInEventSeason(startYear,startMonth,startDay,startHour,endYear,endMonth,endDay,endHour);
		}

		return isEventSeason;
	}

	public Sprite GetImage() {
		return sprite;
	}
}
