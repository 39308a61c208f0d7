// Stand-in for the UnityAndroidPermissions plug-in (AndroidPermissionsManager): grants every permission asked for.
using System;

public class AndroidPermissionsManager
{
    public static void RequestPermission(string[] permissionNames, AndroidPermissionCallback callback)
    {
        foreach (string permission in permissionNames)
        {
            Console.WriteLine("[Android] permission granted: " + permission);
            callback.OnGrantedCallback?.Invoke(permission);
        }
    }
}
