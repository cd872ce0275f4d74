/*
 * The value is not the number in the name: eDailyCalendarEventType30 is 1.
 */
namespace StarChef
{
    public enum SCDailyCalendarEventType
    {
        eDailyCalendarEventType15 = 0,
        eDailyCalendarEventType30 = 1,
        eDailyCalendarEventType45 = 2
    }
}
