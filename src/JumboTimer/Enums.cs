namespace JumboTimer
{
    public enum TimerMode { CountDown, CountUp, Clock }

    // In the order of EditDialog's sound combo, which casts its index.
    public enum TimerAlarmMode { DisplayOnly, SoundFile, SpeakText }

    // In the order of EditDialog's popup combo, which casts its index.
    public enum TimerPopupMode { NoPopup, TimerMessage, PopupText }

    public enum TimerState
    {
        RESETED,
        PAUSED,
        COUNTING,
        FINISHED,
        Suspended,
        Resuming,
        Started = COUNTING,
        Finished = FINISHED
    }

    public enum RepeatMode { Daily, Workdays, Weekly, Monthly, Yearly }

    // One value per digit of the timer window, left to right.
    public enum DigitPlace
    {
        TenDays, SingleDays, TenHours, SingleHours, TenMinutes, SingleMinutes,
        TenSeconds, SingleSeconds, TenMilliseconds, SingleMilliseconds
    }
}
