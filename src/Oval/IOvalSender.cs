/*
 * Sends string messages, raises OvalSent, and can be enabled or disabled.
 */
using System;
namespace Oval
{
    public interface IOvalSender
    {
        event EventHandler<EventArgs> OvalSent;
        void SendOval(string message);
	bool Enabled {get; set;}
    }
}
