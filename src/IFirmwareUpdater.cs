/// <summary>
/// Offers a single call that forces a firmware update.
/// </summary>
public interface IFirmwareUpdater
{
    void ForceFirmwareUpdate();
}
