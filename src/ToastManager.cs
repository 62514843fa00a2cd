/*
 * Shows short messages either as a prefab toast placed on a UI canvas or, on Android, as a native
 * toast created through Unity's Java bridge. The native path hands its text to the Android UI
 * thread through a stored field.
 */
using System;
using UnityEngine;

public class ToastManager : MonoBehaviour
{
    public GameObject customToastPrefab;
    public GameObject canvas;


    private string toastString;
    /// <summary>
    /// Set on each showToastOnUiThread call and read later by showToast, which runs on the Android
    /// UI thread.
    /// </summary>
    private AndroidJavaObject currentActivity;

    public void showMessage(string message)
    {
        GameObject toast = Instantiate(customToastPrefab);
        // Passing false keeps the prefab's local position, rotation and scale instead of keeping
        // its world placement.
        toast.transform.SetParent(canvas.transform, false);

        // The last sibling is drawn over the canvas's other children.
        toast.transform.SetAsLastSibling();
        toast.transform.localPosition = new Vector3(0f, -225, 0f);
        toast.GetComponent<ToastMessage>().setMessage(message);
    }

    public void MyShowToastMethod()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            showToastOnUiThread("It Worked!");
        }
    }

    void showToastOnUiThread(string toastString)
    {
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        // AndroidJavaRunnable wraps a delegate with no parameters, so the text reaches showToast
        // through this field, which showToast reads when it runs.
        this.toastString = toastString;
        currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(showToast));
    }

    void showToast()
    {
        Debug.Log("Running on UI thread");
        AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
        AndroidJavaClass Toast = new AndroidJavaClass("android.widget.Toast");
        AndroidJavaObject javaString = new AndroidJavaObject("java.lang.String", toastString);
        AndroidJavaObject toast = Toast.CallStatic<AndroidJavaObject>("makeText", context, javaString, Toast.GetStatic<int>("LENGTH_SHORT"));
        toast.Call("show");
    }

    private void showMessage(string msg1, string msg2)
    {
        showMessage(msg1 + " " + msg2);
    }
}
