/// <summary>
/// Enumerates UNKNOW, MALE and FEMALE with the fixed integer values 0, 1 and 2.
/// </summary>
public enum Gender
{
    UNKNOW = 0,
    MALE = 1,
    FEMALE = 2,
}
