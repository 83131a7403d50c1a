/// <summary>
/// Exposes a device generation value.
/// </summary>
public interface IDeviceInformation
{
    InternalIPhoneGeneration iPhoneGeneration { get; }
}
