/// <summary>
/// Device models told apart, with Unknown first as the default value.
/// </summary>
public enum InternalIPhoneGeneration
{
    Unknown,
    iPhone4,
    iPhone4S,
    iPhone5,
    iPad2Gen,
    iPad3Gen,
    iPadMini1Gen
}
