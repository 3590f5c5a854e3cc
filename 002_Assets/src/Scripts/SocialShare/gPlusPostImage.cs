/*
 * On click, gets the activity object from the Java plugin, calls its sharePictureOnGooglePlus with
 * bytes and msg, then frees both Java references.
 */
using UnityEngine;

    public class gPlusPostImage : MonoBehaviour {

        public byte[] bytes;
        public string msg;

        void OnClick()
        {
            Debug.Log("g+ share started...");
            AndroidJavaClass activityClass = new AndroidJavaClass("com.bririnia.pl.GooglePlusActivity");
            AndroidJavaObject activity = activityClass.CallStatic<AndroidJavaObject>("getGooglePlusActivity");
            activity.CallStatic("sharePictureOnGooglePlus", bytes,msg);
            // Dispose releases the JNI references now instead of waiting for garbage collection.
            activity.Dispose();
            activityClass.Dispose();
        }

    }
