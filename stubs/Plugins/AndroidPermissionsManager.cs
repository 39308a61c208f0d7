// Stand-in for the UnityAndroidPermissions plug-in (AndroidPermissionsManager): grants every permission asked for, or denies it while ANDROID_PERMISSIONS=deny.
using System;

public class AndroidPermissionsManager
{
    public static void RequestPermission(string[] permissionNames, AndroidPermissionCallback callback)
    {
        bool deny = Environment.GetEnvironmentVariable("ANDROID_PERMISSIONS") == "deny";
        foreach (string permission in permissionNames)
        {
            Console.WriteLine("[Android] permission " + (deny ? "denied: " : "granted: ") + permission);
            (deny ? callback.OnDeniedCallback : callback.OnGrantedCallback)?.Invoke(permission);
        }
    }
}
