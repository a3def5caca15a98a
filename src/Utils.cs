/*
 * Static helpers that rescale values authored for a 960 by 640 reference screen to the current
 * Screen size, plus a back-key check and a network reachability check.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;
using Object = UnityEngine.Object;

public class Utils
{
    // Functions
    public static Texture2D GetTexture2DFromByteArray(byte[] bytes)
    {
        return Texture2D.blackTexture;
    }

    public static float getX(float valX)
    {
        // Takes a percentage of the 960 reference width and applies it to the real width, so 480
        // on a 1920-wide screen gives 960.
        float manipulateVal = valX / 960f * 100f;
        return manipulateVal / 100f * Screen.width;
    }

    public static float getMultiResX(float valX)
    {
        // Scales by the current aspect over the 960:640 reference aspect; at 1920x1080, 10 becomes
        // 10 * 0.6667 * 1.7778 ≈ 11.85.
        return valX * 640f / 960f * Screen.width / Screen.height;
    }

    public static float getMultiResY(float valY)
    {
        // Inverse of the X correction, so on the same 1920x1080 screen 10 becomes about 8.44.
        return valY * 960f / 640f * Screen.height / Screen.width;
    }

    public static float getY(float valY)
    {
        float manipulateVal = valY / 640f * 100f;
        return manipulateVal / 100f * Screen.height;
    }

    public bool isBackKeyPressed()
    {
        return Input.GetKeyDown(KeyCode.Escape);
    }


    public static float percX(float valX)
    {
        float manipulateVal = valX / 960f * 100f;
        return manipulateVal / 100f * Screen.width;
    }

    public static float percY(float valY)
    {
        float manipulateVal = valY / 640f * 100f;
        return manipulateVal / 100f * Screen.height;
    }

    public static Vector3 getVector3(Vector3 vect)
    {
        vect.x = vect.x * 640f / 960f * Screen.width / Screen.height;

        return vect;
    }

    public static void makeMultiresObject(Transform obj)
    {
        // Changes local x scale and x position in place, so calling it twice applies the factor
        // twice.
        float xscale = obj.localScale.x;


        float x = xscale * 640f / 960f * Screen.width / Screen.height;

        obj.localScale = new Vector3(x, obj.localScale.y, obj.localScale.z);

        float xpos = obj.localPosition.x * 640f / 960f * Screen.width / Screen.height;

        obj.localPosition = new Vector3(xpos, obj.localPosition.y, obj.localPosition.z);

    }

    public static float getMultiObjectX(Transform obj)
    {
        float xscale = obj.localScale.x;

        return xscale * 640f / 960f * Screen.width / Screen.height;
    }

    public static float getMultiObjectY(Transform obj)
    {
        float yscale = obj.localScale.y;

        return yscale * 960f / 640f * Screen.height / Screen.width;
    }

    public static float getMultiObjPosX(float x)
    {
        return x * 640f / 960f * Screen.width / Screen.height;
    }

    public static bool isInternetConnected()
    {
        // NotReachable gives false; either carrier data or local network counts as connected.
        return (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork ||
                Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork);
    }

}
