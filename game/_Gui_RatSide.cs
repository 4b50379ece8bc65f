/*
 * Draws a title screen each frame with immediate-mode GUI: a faint horizontal band, two images
 * centred on the screen, a corner label, and a credit line with a drop shadow, all under a black
 * full-screen overlay whose alpha is fader. Update quits on Escape. Once PlayerName.Name is no
 * longer "none", Update raises fader, so the overlay fades in before the START scene is loaded.
 */
using System;
using UnityEngine;

[Serializable]
public class _Gui_RatSide : MonoBehaviour
{
    private int NameWidth;
    public Texture rat;
    public Texture grau;
    public Texture logo;
    public Font font;
    private float fader;
    private int creditsOffsetY = 310;


    public virtual void Start()
    {
    }

    public virtual void OnGUI()
    {
        GUI.skin.font = font;
        GUI.depth = -50;
        GUI.color = new Color(1, 1, 1, 0.034f);
        // Width 9999 spans any screen narrower than that, and alpha 0.034 keeps the band faint.
        GUI.DrawTexture(new Rect(0, Screen.height / 2 - 125, 9999, 250), grau, ScaleMode.StretchToFill, true, 0);
        GUI.color = new Color(1, 1, 1, 1);
        GUI.DrawTexture(new Rect(Screen.width / 2 - 818, Screen.height / 2 - 512, 1024, 1024), rat, ScaleMode.ScaleToFit, true, 0);
        GUI.DrawTexture(new Rect(Screen.width / 2 - 256, Screen.height / 2 - 450, 512, 512), logo, ScaleMode.ScaleToFit, true, 0);
        GUI.color = new Color(1, 1, 1, 1);
        GUI.Label(new Rect(Screen.width - 100, Screen.height - 40, 800, 50), "Version 1.2");
        NameWidth = (int) GUI.skin.GetStyle("Label").CalcSize(new GUIContent("Alex Morgan ( )")).x;
        GUI.color = new Color(0, 0, 0, 1);
        // This is the shadow pass: the same text in black, shifted 2 pixels right and down, drawn
        // before the white copy so the white copy sits on top.
        GUI.Label(new Rect(Screen.width / 2 - NameWidth / 2 + 2 + 7, Screen.height / 2 - 240 + 2 + 70 + creditsOffsetY, 600, 40), "Alex Morgan ( )");
        NameWidth = (int) GUI.skin.GetStyle("Label").CalcSize(new GUIContent("Alex Morgan ( )")).x;
        GUI.color = new Color(0, 0, 0, 1);
        GUI.Label(new Rect(Screen.width / 2 - NameWidth / 2 + 2 + 7, Screen.height / 2 - 240 + 2 + 70 + creditsOffsetY, 600, 40), "Alex Morgan ( )");
        // The x offset of the small label differs between web player and other builds (63 versus
        // 55 past the centre).
        if (Application.isWebPlayer)
            GUI.Label(new Rect(Screen.width / 2 + 63 + 2 + 7, Screen.height / 2 - 240 + 70 + creditsOffsetY - 1 + 2, 600, 40), "c");
        else
            GUI.Label(new Rect(Screen.width / 2 + 55 + 2 + 7, Screen.height / 2 - 240 + 70 + creditsOffsetY - 1 + 2, 600, 40), "c");
        GUI.color = new Color(1, 1, 1, 1);
        GUI.Label(new Rect(Screen.width / 2 - NameWidth / 2 + 7, Screen.height / 2 - 240 + 70 + creditsOffsetY, 600, 40), "Alex Morgan ( )");
        if (Application.isWebPlayer)
            GUI.Label(new Rect(Screen.width / 2 + 63 + 7, Screen.height / 2 - 240 + 70 + creditsOffsetY - 1, 600, 40), "c");
        else
            GUI.Label(new Rect(Screen.width / 2 + 55 + 7, Screen.height / 2 - 240 + 70 + creditsOffsetY - 1, 600, 40), "c");
        // At fader 0 the scene stays visible; at 1 or more it is fully covered in black.
        GUI.color = new Color(0, 0, 0, fader);
        GUI.DrawTexture(new Rect(-111, -111, 9999, 9999), grau, ScaleMode.StretchToFill, true, 0);
    }

    public virtual void Update()
    {
        if (Input.GetKey("escape")) Application.Quit();
        // fader grows by elapsed seconds, so it reaches 1.1 about 1.1 seconds after a name is set.
        if (PlayerName.Name != "none") fader += Time.deltaTime * 1;
        // Because the threshold is above 1, the fully black overlay holds for about 0.1 seconds
        // before the scene switches.
        if (fader >= 1.1f) Application.LoadLevel("START");
    }
}
