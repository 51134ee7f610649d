namespace EvneTro
{
    /// <summary>
    /// Kind of firmware or device, numbered as the service's DeviceType.
    /// </summary>
    public enum FirmwareType
    {
        DDWRT = 0,
        CoovaAP = 1,
        Mikrotik = 2,
        OpenWRT = 4
    }
}
