/*
 * Reports the course of a firmware update as events: start, progress changes, errors, a result
 * saying the firmware is good, and the case where no update can be made.
 */
using System;
using SpheroUnityPlugin;
namespace FirmwareUpdating
{
    public interface IFirmwareUpdateMonitor
    {
        /// <summary>
        /// A firmware update error has occurred.
        /// </summary>
        event EventHandler<FirmwareUpdateErrorEventArgs> FirmwareUpdateError;
        event EventHandler<FirmwareUpdateProgressEventArgs> FirmwareUpdateProgressChanged;
        event EventHandler<FirmwareIsGoodEventArgs> FirmwareIsGood;
        event EventHandler<EventArgs> FirmwareUpdateStarted;
        event EventHandler<EventArgs> UnableToUpdateFirmware;
    }
}
