/// <summary>State of the race.</summary>
public enum Status
{
    Race,
    Pause
}
