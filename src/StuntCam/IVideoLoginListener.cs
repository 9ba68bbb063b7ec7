/*
 * Reports video login status changes and the results of login authorization checks, both with
 * VideoLoginStatusEventArgs.
 */
using System;
using StuntCam.Behaviours;
using System.Security;
namespace StuntCam
{
    public interface IVideoLoginListener
    {
        event EventHandler<VideoLoginStatusEventArgs> VideoLoginStatusChanged;
        event EventHandler<VideoLoginStatusEventArgs> VideoLoginAuthorizationChecked;
    }
}
