/*
 * Connects the game to the Kongregate web page. Awake keeps this object across scene loads and
 * asks the page's support script to start the API, which calls OnKongregateAPILoaded back to set
 * kongC to "yes". After that, Update turns static flag-and-value pairs into stats submissions and
 * clears each flag after one submit. A score submit also slides the Submitted texture down from
 * above the screen, holds it there, then slides it back up.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class KongAPI : MonoBehaviour
{
    /// <summary>
    /// While this is "no", Update submits nothing and leaves the flags set, so any queued
    /// submissions are sent once the API loads.
    /// </summary>
    [NonSerialized]
    public static string kongC = "no";

    public Texture Submitted;

    /// <summary>
    /// 0 means hidden, 1 means sliding down and holding, and 2 means sliding back up.
    /// </summary>
    private int animate;

    /// <summary>
    /// Top edge of the banner in GUI pixels: -120 is its resting place above the screen and -17 is
    /// its lowest point.
    /// </summary>
    private float PosY = -120f;

    [NonSerialized]
    public static int KongDK;

    private float timeB;

    [NonSerialized]
    public static int KongDK_do;

    [NonSerialized]
    public static int KongDK_finish;

    [NonSerialized]
    public static int KongDK_score;

    /// <summary>
    /// Full screen flags for the portal page.
    /// </summary>
    [NonSerialized]
    public static int KongFS;

    [NonSerialized]
    public static int KongFS_do;

    [NonSerialized]
    public static int Kongescape;

    [NonSerialized]
    public static int Kongescape_do;

    public virtual void Awake()
    {
        Object.DontDestroyOnLoad(this.transform.gameObject);
        // The typeof check avoids a script error on pages without the support object. The callback
        // reaches this object and method by their names, so renaming either one breaks the link.
        UnityEngine.Application.ExternalEval(
            "if(typeof(kongregateUnitySupport) != 'undefined'){"
            + " kongregateUnitySupport.initAPI('KongAPI', 'OnKongregateAPILoaded');"
            + "};");
    }

    public virtual void Update()
    {
        if (kongC == "yes" && KongAPI.KongDK_finish == 1)
        {
            UnityEngine.Application.ExternalCall("kongregate.stats.submit"
                , new object[]{"Score",KongAPI.KongDK_score});
            KongAPI.KongDK_finish = 0;
            this.animate = 1;
        }

        if (kongC == "yes" && KongAPI.KongDK_do == 1)
        {
            // KongDK picks one stat by streak size. Values below 2 submit nothing, but the flag is
            // still cleared.
            if (KongAPI.KongDK == 2)
            {
                UnityEngine.Application.ExternalCall("kongregate.stats.submit", new object[]{"Doublekills",1});
            }

            if (KongAPI.KongDK == 3)
            {
                UnityEngine.Application.ExternalCall("kongregate.stats.submit", new object[]{"Triplekills",1});
            }

            if (KongAPI.KongDK == 4)
            {
                UnityEngine.Application.ExternalCall("kongregate.stats.submit", new object[]{"Megakills",1});
            }

            if (KongAPI.KongDK == 5)
            {
                UnityEngine.Application.ExternalCall("kongregate.stats.submit", new object[]{"Ultrakills",1});
            }

            if (KongAPI.KongDK == 6)
            {
                UnityEngine.Application.ExternalCall("kongregate.stats.submit", new object[]{"Monsterkills",1});
            }

            if (KongAPI.KongDK >= 7)
            {
                UnityEngine.Application.ExternalCall("kongregate.stats.submit", new object[]{"Holyshits",1});
            }

            KongAPI.KongDK_do = 0;
        }

        if (this.animate == 1)
        {
            this.timeB += UnityEngine.Time.deltaTime;
            // At 80 px/s from -120, the banner reaches -17 after about 1.3 s. It stays there until
            // timeB reaches 10 s, counted from the start of the slide.
            this.PosY += UnityEngine.Time.deltaTime * 80;
            if (this.PosY >= -17f)
            {
                this.PosY = -17f;
            }

            if (this.timeB >= 10f)
            {
                this.animate = 2;
            }
        }

        if (this.animate == 2)
        {
            // The slide back up takes about 1.3 s. Resetting timeB afterwards gives the next score
            // submit a full 10 s cycle.
            this.PosY -= UnityEngine.Time.deltaTime * 80;
            if (this.PosY <= -120f)
            {
                this.PosY = -120f;
                this.timeB = 0;
                this.animate = 0;
            }
        }
    }

    public virtual void OnGUI()
    {
        if (this.animate != 0)
        {
            UnityEngine.GUI.depth = -100;
            UnityEngine.GUI.color = new UnityEngine.Color(1, 1, 1, 1);
            // The banner is centred horizontally because the 512-wide texture starts 256 px left
            // of screen centre.
            UnityEngine.GUI.DrawTexture(new Rect(UnityEngine.Screen.width / 2 - 256, this.PosY, 512, 256),
                this.Submitted, ScaleMode.StretchToFill, true, 0f);
        }
    }

    public virtual void OnKongregateAPILoaded(object userInfoString)
    {
        kongC = "yes";
    }
}
