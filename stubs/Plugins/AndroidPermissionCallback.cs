// Stand-in for the UnityAndroidPermissions plug-in (AndroidPermissionCallback): holds the granted and denied callbacks.
using System;

public class AndroidPermissionCallback
{
    public Action<string> OnGrantedCallback;
    public Action<string> OnDeniedCallback;

    public AndroidPermissionCallback(Action<string> onGrantedCallback, Action<string> onDeniedCallback)
    {
        OnGrantedCallback = onGrantedCallback;
        OnDeniedCallback = onDeniedCallback;
    }
}
