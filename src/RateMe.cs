/*
 * Opens this app's store page, the developer's app list, or an Android share sheet, choosing links
 * by the Store field. Awake publishes the instance; Start caches the bundle identifier and company
 * name, which the buttons rely on. Only Google_Play and Amazon_Store have links; App_Store matches
 * no branch, so Rate and MoreApps open nothing and Share sends an empty link.
 */
using UnityEngine;

public class RateMe : MonoBehaviour 
{

    private string bundleIdentifier;
    private string emailSubject;
    private string channelName;
    public static RateMe instance;
    public SelectStore Store;
    public enum SelectStore
    {
        Google_Play,
        Amazon_Store,
        App_Store
    }
    // Use this for initialization
    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        bundleIdentifier = Application.identifier;
        channelName = Application.companyName;
    }

    //Rate button

    public void OnButton_Rate()
    {
        if (Store == SelectStore.Google_Play)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=" + bundleIdentifier);
        }
        else if (Store == SelectStore.Amazon_Store)
        {
            Application.OpenURL("http://www.amazon.com/gp/mas/dl/android?p=" + bundleIdentifier);
        }
    }

    //MoreApps button

    public void OnButton_MoreApps()
    {
        // Spaces become plus signs for the query, e.g. "My Studio" becomes "My+Studio". The result
        // is written back to the field, so later calls find no spaces left.
        channelName = channelName.Replace(" ", "+");

        if (Store == SelectStore.Google_Play)
        {
            Application.OpenURL("https://play.google.com/store/apps/developer?id=" + channelName);
        }
        else if (Store == SelectStore.Amazon_Store)
        {
            Application.OpenURL("http://www.amazon.com/gp/mas/dl/android?p=" + bundleIdentifier + "&showAll=1");
        }
    }

    //Share

    public void OnButton_Share()
    {
        string subj = Application.productName;
        string link = string.Empty;


        if (Store == SelectStore.Google_Play)
        {
            link = "https://play.google.com/store/apps/details?id=" + bundleIdentifier;
        }
        else if (Store == SelectStore.Amazon_Store)
        {
            link = "http://www.amazon.com/gp/mas/dl/android?p=" + bundleIdentifier;
        }

        // Builds an Android ACTION_SEND intent of type text/plain, with the product name as
        // subject and the store link as text, and starts it from Unity's current activity. These
        // JNI calls work only in the Android player.
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subj);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), link);

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
    }
}
