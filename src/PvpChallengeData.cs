/*
 * Builds one immutable challenge record from a comma-separated line of key=value fields. The
 * fields are read by position, and their keys are never checked. Fewer than eleven fields throw
 * IndexOutOfRangeException. A non-numeric value in a numeric field throws FormatException from
 * int.Parse.
 */
using System;
using UnityEngine;

public class PvpChallengeData
{
    public readonly string ChallengeID;
    public readonly string Challenger;
    public readonly string Opponent;
    public readonly DateTime ChallengeTime;
    public readonly int Mission;
    public readonly int Bet;
    public readonly int ChallengerScore;
    public readonly int OpponentScore;
    public readonly string Status;
    public readonly int ChallengerNotified;
    public readonly int OpponentNotified;

    public PvpChallengeData(string SerializedData)
    {
        // Values that contain a comma split into extra fields, which shifts every later position.
        string[] SplittedString = SerializedData.Split(new Char[] { ',' });

        Debug.LogWarning("Serialized Data: " +  SerializedData);

        // Only the text between the first and second '=' is kept, so "Mission=3" yields 3.
        ChallengeID = SplittedString[0].Split(new Char[] { '=' })[1];
        Challenger = SplittedString[1].Split(new Char[] { '=' })[1];
        Opponent = SplittedString[2].Split(new Char[] { '=' })[1];
        ChallengeTime = StringToDateTime(SplittedString[3].Split(new Char[] { '=' })[1]);
        Mission = int.Parse(SplittedString[4].Split(new Char[] { '=' })[1]);
        Bet = int.Parse(SplittedString[5].Split(new Char[] { '=' })[1]);
        ChallengerScore = int.Parse(SplittedString[6].Split(new Char[] { '=' })[1]);
        OpponentScore = int.Parse(SplittedString[7].Split(new Char[] { '=' })[1]);
        Status = SplittedString[8].Split(new Char[] { '=' })[1];
        ChallengerNotified = int.Parse(SplittedString[9].Split(new Char[] { '=' })[1]);
        OpponentNotified = int.Parse(SplittedString[10].Split(new Char[] { '=' })[1]);
    }

    private DateTime StringToDateTime(string DateTimeString)
    {
        // The expected form is year-month-day, then '+', then hours, minutes and seconds separated
        // by "%3A". For example, "10%3A05%3A30" gives 10, 5 and 30. The resulting DateTime has
        // Kind Unspecified.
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
