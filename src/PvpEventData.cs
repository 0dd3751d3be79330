/*
 * Builds one event record from a comma-separated line of key=value fields read by position. The
 * line needs at least six fields, and field 1 is never read.
 */
using System;

public class PvpEventData
{
    public readonly string EventID;
    public readonly DateTime StartDate;
    public readonly DateTime EndDate;
    public readonly int MissionType;
    public readonly int EntryFee;

    public PvpEventData(string SerializedData)
    {
        string[] SplittedString = SerializedData.Split(new Char[] { ',' });
        UnityEngine.Debug.LogWarning("Serialized Data: " + SerializedData);

        EventID = SplittedString[0].Split(new Char[] { '=' })[1];
        StartDate = StringToDateTime(SplittedString[2].Split(new Char[] { '=' })[1]);
        EndDate = StringToDateTime(SplittedString[3].Split(new Char[] { '=' })[1]);
        // MissionType is taken from field 5 and EntryFee from field 4, so their order in the line
        // is the reverse of their order here.
        MissionType = int.Parse(SplittedString[5].Split(new Char[] { '=' })[1]);
        EntryFee = int.Parse(SplittedString[4].Split(new Char[] { '=' })[1]);
    }
	
    /// <summary>
    /// Parses the same date-plus-time form as PvpChallengeData does, with the same exceptions on
    /// bad input.
    /// </summary>
    private DateTime StringToDateTime(string DateTimeString)
    {
        string DatePart = DateTimeString.Split(new Char[] { '+'})[0];
        int Year = int.Parse(DatePart.Split(new Char[] { '-' })[0]);
        int Month = int.Parse(DatePart.Split(new Char[] { '-' })[1]);
        int Day = int.Parse(DatePart.Split(new Char[] { '-' })[2]);

        string TimePart = DateTimeString.Split(new Char[] { '+' })[1];
        TimePart = TimePart.Replace("%3A", "|");
        int Hour = int.Parse(TimePart.Split(new Char[] { '|' })[0]);
        int Minute = int.Parse(TimePart.Split(new Char[] { '|' })[1]);
        int Second = int.Parse(TimePart.Split(new Char[] { '|' })[2]);

        return new DateTime(Year, Month, Day, Hour, Minute, Second);
    }
}
