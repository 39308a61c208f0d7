// Stand-in for the UnityAndroidPermissions plug-in (AndroidPermissionCallback): holds the granted callback.
using System;

public class AndroidPermissionCallback
{
    public Action<string> OnGrantedCallback;

    public AndroidPermissionCallback(Action<string> onGrantedCallback, Action<string> onDeniedCallback)
    {
        OnGrantedCallback = onGrantedCallback;
    }
}
