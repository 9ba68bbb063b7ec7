/*
 * Reports data sharing being turned on, with event details, or off.
 */
using System;
namespace DataShare
{
    public interface IDataShareConnectionReporter {
        event EventHandler<DataSharingEventArgs> DataSharingEnabled;
        event EventHandler<EventArgs> DataSharingDisabled;
    }
}
