/*
 * Shows a loading screen while the web player streams levels, then loads the last level in the
 * build once level 1 has fully streamed. Update advances timers, moves the scrolling tip text and
 * the sliding screenshot, and reads stream progress each frame. OnGUI draws either the full
 * loading screen (once a second has passed and the last level is not fully streamed) or a small
 * centred "please wait" window. aNumbers, filled in Start with distinct random values from 1 to
 * 10, sets both the order of the tip texts and which of ten screenshot textures fnScreenShots
 * shows next.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class Loader : MonoBehaviour
{
    public GUISkin SanctionedSkin;
    public GUISkin SanctionedSkinLoader;
    /// <summary>
    /// Holds a boxed Rect, or null until OnGUI first shows the please-wait window, which is how
    /// OnGUI knows to centre the window only once.
    /// </summary>
    private object windowPleaseWaitRect;
    /// <summary>
    /// Set once the window has been raised; cleared while the loading screen shows, so the window
    /// is raised again when it next appears.
    /// </summary>
    private bool PleaseWaitToFront = false;
    private Vector2 WindowTemp;
    private Vector2 WindowSize;
    public Texture2D IntroBlur;
    /// <summary>
    /// Layout scratch values that fnSettingsWindow overwrites before each use.
    /// </summary>
    private int TempButtonX = 55;
    private int TempButtonY = 45;
    private int TempButtonWidth = 130;
    private int TempButtonHeight = 40;
    private int TempButtonWidth2 = 130;
    private int TempButtonHeight2 = 40;
    private int TempButtonOffset = 0;
    private int TempButtonStart = 0;
    private int iNothing = 0;
    private int TempButtonCounter = 0;
    private string TempButtonLabel1 = String.Empty;
    private string TempButtonLabel2 = String.Empty;
    private string TempButtonTool = String.Empty;
    public Texture2D WindowTexture;
    public Texture2D ButtonTexture;
    public float percentageLoaded = 0.0001f;
    /// <summary>
    /// Scaled seconds since start; the loading screen and the screenshot motion begin only once
    /// this reaches 1.
    /// </summary>
    public float iSinceLoading = 0.0001f;
    public float iSinceScroll = 0.0001f;
    public int iLoadingBarInt = 0;
    private string sRandom = "0";
    private float iSinceTurney = 0.0001f;
    public Texture2D Bar_Blue;
    public Texture2D Bar_Green;
    public Texture2D Loading_Shot_01;
    public Texture2D Loading_Shot_02;
    public Texture2D Loading_Shot_03;
    public Texture2D Loading_Shot_04;
    public Texture2D Loading_Shot_05;
    public Texture2D Loading_Shot_06;
    public Texture2D Loading_Shot_07;
    public Texture2D Loading_Shot_08;
    public Texture2D Loading_Shot_09;
    public Texture2D Loading_Shot_10;
    private Texture2D Loading_Shot;
    public Texture2D Please_Wait;
    public int iScreenWidth = 0;
    public int iScreenHeight = 0;
    /// <summary>
    /// Screenshot state: 0 picks the next shot, 1 slides it in to the centre, 2 holds it and then
    /// slides it out to the left.
    /// </summary>
    public int iScreenShotsState = 0;
    public float iSinceScreenshotChange = 0.001f;
    /// <summary>
    /// Index into aNumbers of the current shot; starting at -1 makes the first increment select
    /// index 0.
    /// </summary>
    public int iLastShot = -1;
    /// <summary>
    /// Left edge of the 800-pixel-wide shot; starting 410 past the right edge keeps it off-screen,
    /// e.g. 1434 on a 1024-wide screen.
    /// </summary>
    public int iScreenShotOffset = UnityEngine.Screen.width + 410;
    /// <summary>
    /// Pixels moved per frame; inside the 50-pixel slow zone around the centre the step is a tenth
    /// of this, 5 pixels.
    /// </summary>
    public int iScreenshotSpeed = 50;
    public String sLoadingTextScroll = string.Empty;
    /// <summary>
    /// Every 0.04 s the tip text moves left by iScrollMultiplier pixels, starting from the right
    /// edge at iScrollOffset.
    /// </summary>
    public float iScrollSpeed = 0.04f;
    public int iScrollMultiplier = 1;
    public int iScrollOffset = UnityEngine.Screen.width;
    /// <summary>
    /// Distinct values 1 to 10 in random order, used both for tip order and for screenshot order.
    /// </summary>
    private UnityScript.Lang.Array aNumbers = new UnityScript.Lang.Array();
    private int iRandom = 0;
    private bool bFoundInArray = false;
    /// <summary>
    /// Vote totals read from PlayerPrefs; a sum below 4 leaves bNewuser true, so tips and shots 1
    /// and 2 come first.
    /// </summary>
    private float iServerGoodVote = 0f;
    private float iServerBadVote = 0f;
    private bool bNewuser = false;

    public void OnGUI()
    {
        GUI.skin = SanctionedSkin;
        GUI.DrawTexture(new Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height), IntroBlur);
        // After loading finishes, percentageLoaded is 1, so this falls through to the please-wait
        // window.
        if ((iSinceLoading >= 1 && percentageLoaded < 1))
        {
            PleaseWaitToFront = false;
            fnNewLoadingScreen();
        }
        else
        {
            // Centres a 328x310 window on first use, e.g. on 1024x768 at x = 512 - 164 = 348, y =
            // 384 - 155 = 229.
            if (RuntimeServices.EqualityOperator(windowPleaseWaitRect, null))
            {
                PleaseWaitToFront = false;
                WindowSize = new Vector2(328, 310);
                WindowTemp = new Vector2(WindowSize.x, WindowSize.y);
                windowPleaseWaitRect = new Rect((UnityEngine.Screen.width / 2 + 0 - WindowTemp.x / 2),
                    (UnityEngine.Screen.height / 2 + 0 - WindowTemp.y / 2), (0 + WindowSize.x), (0 + WindowSize.y));
            }

            // Storing the returned rect keeps any drag across frames; id 21 must match the check
            // in fnSettingsWindow and the BringWindowToFront call.
            windowPleaseWaitRect = GUI.Window(21, (Rect) windowPleaseWaitRect,
                new GUI.WindowFunction(fnSettingsWindow), string.Empty);
            if (!PleaseWaitToFront)
            {
                PleaseWaitToFront = true;
                GUI.BringWindowToFront(21);
            }
        }
    }

    /// <summary>
    /// Advances the screenshot state machine by one frame. The states are tested in sequence, so a
    /// change made in one block lets the next block run in the same call; a fresh shot in state 0
    /// moves 50 pixels at once.
    /// </summary>
    public void fnScreenShots()
    {
        if (iScreenShotsState == 0)
        {
            iScreenShotOffset = (checked(UnityEngine.Screen.width + 410));
            iScreenShotsState = (iScreenShotsState + 1);
            // Tops up the list when it has fewer than nine entries.
            if (aNumbers.length < 9)
                fnGenerateNumbers();
            iLastShot = (iLastShot + 1);
            // Wraps back to the first entry after the last one.
            if (iLastShot > (aNumbers.length - 1))
                iLastShot = 0;
            // Values 1 to 10 select the matching texture; any other value falls back to the first.
            if (RuntimeServices.EqualityOperator(aNumbers[iLastShot], 1))
                Loading_Shot = Loading_Shot_01;
            else if (RuntimeServices.EqualityOperator(aNumbers[iLastShot], 2))
                Loading_Shot = Loading_Shot_02;
            else if (RuntimeServices.EqualityOperator(aNumbers[iLastShot], 3))
                Loading_Shot = Loading_Shot_03;
            else if (RuntimeServices.EqualityOperator(aNumbers[iLastShot], 4))
                Loading_Shot = Loading_Shot_04;
            else if (RuntimeServices.EqualityOperator(aNumbers[iLastShot], 5))
                Loading_Shot = Loading_Shot_05;
            else if (RuntimeServices.EqualityOperator(aNumbers[iLastShot], 6))
                Loading_Shot = Loading_Shot_06;
            else if (RuntimeServices.EqualityOperator(aNumbers[iLastShot], 7))
                Loading_Shot = Loading_Shot_07;
            else if (RuntimeServices.EqualityOperator(aNumbers[iLastShot], 8))
                Loading_Shot = Loading_Shot_08;
            else if (RuntimeServices.EqualityOperator(aNumbers[iLastShot], 9))
                Loading_Shot = Loading_Shot_09;
            else if (RuntimeServices.EqualityOperator(aNumbers[iLastShot], 10))
                Loading_Shot = Loading_Shot_10;
            else
                Loading_Shot = Loading_Shot_01;
        }

        if (iScreenShotsState == 1)
        {
            // The target x is width / 2 - 400, which centres the 800-wide image. On a 1024-wide
            // screen the target is 112 and the slow zone is 62 to 162.
            if ((((iScreenShotOffset <= (UnityEngine.Screen.width / 2 - 400 + 50) &&
                   iScreenShotOffset >= (UnityEngine.Screen.width / 2 - 400 - 50)))))
                iScreenShotOffset = (checked(iScreenShotOffset - iScreenshotSpeed / 10));
            else
                iScreenShotOffset = (checked(iScreenShotOffset - iScreenshotSpeed));
            // Snaps to the exact target and starts the 15-second hold timer.
            if (iScreenShotOffset <= checked(UnityEngine.Screen.width / 2 - 400))
            {
                iScreenShotOffset = (checked(UnityEngine.Screen.width / 2 - 400));
                iScreenShotsState = (iScreenShotsState + 1);
                iSinceScreenshotChange = 0.001f;
            }
        }

        if (iScreenShotsState == 2)
        {
            if (iSinceScreenshotChange >= 15)
            {
                // Leaving the centre starts inside the slow zone, so the first steps are 5 pixels
                // until the shot passes 50 pixels left of the target.
                if ((((iScreenShotOffset <= (UnityEngine.Screen.width / 2 - 400 + 50) &&
                       iScreenShotOffset >= (UnityEngine.Screen.width / 2 - 400 - 50)))))
                    iScreenShotOffset = (checked(iScreenShotOffset - iScreenshotSpeed / 10));
                else
                    iScreenShotOffset = (checked(iScreenShotOffset - iScreenshotSpeed));
                // At -810 the 800-wide shot is fully past the left edge, and state 0 picks the
                // next one.
                if (iScreenShotOffset <= -810)
                    iScreenShotsState = 0;
            }
        }
    }

    /// <summary>
    /// Draws the contents of window 21 in coordinates relative to the window.
    /// </summary>
    public void fnSettingsWindow(int windowID)
    {
        if (windowID == 21)
        {
            if (!RuntimeServices.EqualityOperator(windowPleaseWaitRect, null))
            {
                GUI.skin = SanctionedSkin;
                TempButtonCounter = 1;
                // The start offset is 38, so with counter 1 the row sits at y = 38 + 43 = 81; the
                // texture goes at 79 and the 24-pixel-high button at 92.
                TempButtonStart = checked(23 + 35 + 3 - 23);
                TempButtonX = 65;
                TempButtonOffset = 43;
                TempButtonWidth = 200;
                TempButtonHeight = 54;
                // The header strip at y 70 is as wide as the window. Because the rect is stored as
                // an object, its width comes from xMax minus xMin through late-bound runtime
                // calls.
                GUI.DrawTexture(
                    new Rect(0, (70 + 0),
                        RuntimeServices.UnboxSingle(
                            RuntimeServices.InvokeBinaryOperator("op_Subtraction",
                                RuntimeServices.GetProperty(windowPleaseWaitRect, "xMax"),
                                RuntimeServices.GetProperty(windowPleaseWaitRect, "xMin"))), 70), WindowTexture,
                    ScaleMode.StretchToFill, true, 0);
                TempButtonLabel1 = "loading, please wait";
                TempButtonY = (TempButtonStart + TempButtonOffset * TempButtonCounter);
                GUI.DrawTexture(
                    checked(new Rect((TempButtonX + 0), (TempButtonY - 2), TempButtonWidth, TempButtonHeight)),
                    ButtonTexture);
                if (GUI.Button(
                    checked(new Rect((TempButtonX + 0), (TempButtonY + 11), TempButtonWidth,
                        (TempButtonHeight - 30))), TempButtonLabel1))
                {
                }

                // Web player platforms get a second, wider line in row 3: y = 38 + 129 = 167,
                // width 327.
                if (UnityEngine.Application.platform == RuntimePlatform.WindowsWebPlayer ||
                    UnityEngine.Application.platform == RuntimePlatform.OSXWebPlayer)
                {
                    TempButtonCounter = 3;
                    TempButtonStart = checked(23 + 35 + 3 - 23);
                    TempButtonX = 0;
                    TempButtonOffset = 43;
                    TempButtonWidth = checked(200 * 2 - 73);
                    TempButtonHeight = 54;
                    TempButtonLabel1 = "the game is not frozen, just hang on";
                    TempButtonY = (TempButtonStart + TempButtonOffset * TempButtonCounter);
                    GUI.DrawTexture(
                        checked(new Rect((TempButtonX + 0), (TempButtonY - 2), TempButtonWidth, TempButtonHeight)),
                        ButtonTexture);
                    if (GUI.Button(
                        checked(new Rect((TempButtonX + 0), (TempButtonY + 11), TempButtonWidth,
                            (TempButtonHeight - 30))), TempButtonLabel1))
                    {
                    }
                }
            }
        }
    }

    public void fnDebug()
    {
        iScreenWidth = UnityEngine.Screen.width;
        iScreenHeight = UnityEngine.Screen.height;
    }

    /// <summary>
    /// Draws back to front. First the 800x450 shot, centred vertically at the current offset. Then
    /// blue bars 76 pixels high at the top and bottom, and a green bar over the bottom one scaled
    /// by progress, e.g. 512 pixels at 0.5 on a 1024 screen. Last come the please-wait image and
    /// the tip text in a 16384-pixel-wide label.
    /// </summary>
    public void fnNewLoadingScreen()
    {
        GUI.skin = SanctionedSkinLoader;
        GUI.DrawTexture(new Rect(iScreenShotOffset, (UnityEngine.Screen.height / 2 - 225), 800, 450), Loading_Shot);
        GUI.DrawTexture(new Rect(0, 0, UnityEngine.Screen.width, 76), Bar_Blue);
        GUI.DrawTexture(new Rect(0, (UnityEngine.Screen.height - 76), UnityEngine.Screen.width, 76), Bar_Blue);
        // Draws the green bar only once progress is above zero.
        if (percentageLoaded > 0)
            GUI.DrawTexture(new Rect(0, (UnityEngine.Screen.height - 76), UnityEngine.Screen.width * percentageLoaded, 76), Bar_Green);
        GUI.DrawTexture(new Rect((UnityEngine.Screen.width / 2 - 165), (UnityEngine.Screen.height - 58), 331, 42), Please_Wait);
        GUI.Label(new Rect(iScrollOffset, 30, 16384, 64), sLoadingTextScroll);
    }

    public bool fnFindArray(int iRNum)
    {
        bFoundInArray = false;
        // A linear scan with no early exit; the result is true if any element matches.
        foreach (int i in aNumbers)
        {
            if (i == iRNum)
                bFoundInArray = true;
        }

        return bFoundInArray;
    }

    public void fnGenerateNumbers()
    {
        // New users get tips and shots 1 and 2 first, added without a duplicate check.
        if (bNewuser)
        {
            aNumbers.Add(1);
            aNumbers.Add(2);
        }

        for (int i = 1; i <= 500; i++)
        {
            // The int overload of Range excludes its maximum, so values are 0 to 10. Zero and
            // repeats are rejected.
            iRandom = UnityEngine.Random.Range(0, 11);
            if ((iRandom >= 1 && iRandom <= 10 && !fnFindArray(iRandom)))
                aNumbers.Add(iRandom);
            // Setting i to 500 ends the loop once ten values are collected. If 500 draws do not
            // find them all, the list stays shorter.
            if (aNumbers.length >= 10)
                i = 500;
        }
    }

    public void Start()
    {
        iServerGoodVote = (UnityEngine.PlayerPrefs.GetFloat("servergoodvote"));
        iServerBadVote = (UnityEngine.PlayerPrefs.GetFloat("serverbadvote"));
        bNewuser = true;
        // A vote sum of 4 or more marks the user as not new.
        if ((iServerGoodVote + iServerBadVote >= 4))
            bNewuser = false;
        iLastShot = -1;
        iScreenShotsState = 0;
        iScreenShotOffset = checked(UnityEngine.Screen.width + 410);
        Loading_Shot = Loading_Shot_01;
        sLoadingTextScroll =
            "You are about to experience a Multiplayer First Person Shooter inside your web-browser. Please wait patiently as the loading is complete. It should only take a minute, unless you are on a dial-up connection ... Below you will find actual in-game screenshots, assuming your computer is good enough to take advantage of the game`s graphical capabilities ... Please note that what you are seeing now is only a beta ... Issues ?? Problems ?? Send us Spam! We care :) ... ";
        iScrollOffset = UnityEngine.Screen.width;
        // Builds the order before the tip text, so the tips appear in the same order as the shots.
        fnGenerateNumbers();
        sLoadingTextScroll = string.Empty;
        // Appends one tip per number, each followed by a spaced separator. The text is fixed here,
        // even if fnScreenShots later tops up aNumbers.
        foreach (int i in aNumbers)
        {
            if (i == 1)
                sLoadingTextScroll = RuntimeServices.op_Addition(sLoadingTextScroll, "Please wait patiently while the game is loading");
            else if (i == 2)
                sLoadingTextScroll = RuntimeServices.op_Addition(sLoadingTextScroll, "Below you will find actual in-game screenshots of the Multiplayer FPS action that is featured in this BETA. If your computer is good enough, the game will look exactly as seen here");
            else if (i == 3)
                sLoadingTextScroll = RuntimeServices.op_Addition(sLoadingTextScroll, "You are about to experience Multiplayer FPS action, featuring: fully destructible 3D environments with an array of unlockable semi-realistic weapons (including: rifles, scopes, grenades, and RPGs)");
            else if (i == 4)
                sLoadingTextScroll = RuntimeServices.op_Addition(sLoadingTextScroll, "Dont forget that you can always change your keys and game preferences from the Settings menu. Simply press the Escape key at any time to get started");
            else if (i == 5)
                sLoadingTextScroll = RuntimeServices.op_Addition(sLoadingTextScroll, "Did you know that Reading is your friend? Make sure to read all of the tips provided to you while choosing your weapons and character. Hooked on Reading WILL work for you!");
            else if (i == 6)
                sLoadingTextScroll = RuntimeServices.op_Addition(sLoadingTextScroll, "Remember that what you are seeing now is only a Beta of the final game. If you see a feature or an option that is still missing, chances are someone is already working on it");
            else if (i == 7)
                sLoadingTextScroll = RuntimeServices.op_Addition(sLoadingTextScroll, "Remember to ask your fellow gamers for help. Simply press the Enter key to chat with others, or the U key to Team-Chat");
            else if (i == 8)
                sLoadingTextScroll = RuntimeServices.op_Addition( sLoadingTextScroll, "If you join someone else's game that is Unknown or is considered Laggy, it may be better to click the Host Server button in the main menu, and have others join your game");
            else if (i == 9)
                sLoadingTextScroll = RuntimeServices.op_Addition( sLoadingTextScroll, "Tired of getting owned by the pros? Then the ancient art of Camping may be for you! Simply hide inside any of the game`s buildings, and shoot at everything that moves :)");
            else if (i == 10)
                sLoadingTextScroll = RuntimeServices.op_Addition( sLoadingTextScroll, "Quick Tip: EVERYTHING can be destroyed inside the game. Use your guns or grenades to blow up buildings and enemy defenses. Also, stand beside checkpoints to capture them, or shoot enemy players to unlock new guns and increase your rank.");
            sLoadingTextScroll = RuntimeServices.op_Addition(sLoadingTextScroll, "  . . .  ");
        }
    }

    public void Update()
    {
        fnDebug();
        // Timers accumulate frame time, so they are in seconds regardless of frame rate.
        iSinceScreenshotChange += 1.0001f * UnityEngine.Time.deltaTime;
        iSinceScroll += 1.0001f * UnityEngine.Time.deltaTime;
        // Scrolling stops once the offset passes -17777, so the text eventually goes still.
        if (iSinceScroll >= iScrollSpeed)
        {
            iSinceScroll = 0.0001f;
            if (iScrollOffset >= -17777)
                iScrollOffset = checked(iScrollOffset - 1 * iScrollMultiplier);
        }

        // Screenshots start moving only after the first second; iSinceLoading grows after this
        // check.
        if (iSinceLoading >= 1)
            fnScreenShots();
        iSinceLoading += 1.0001f * UnityEngine.Time.deltaTime;
        iSinceTurney += 1.0001f * UnityEngine.Time.deltaTime;
        if (iSinceTurney >= 1)
        {
            iSinceTurney = 0.0001f;
            sRandom = UnityEngine.Random.Range(1, 10).ToString();
        }

        // Progress from 0 to 1 for the last level in the build; iLoadingBarInt truncates it to a
        // percentage, e.g. 0.375 gives 37.
        percentageLoaded = UnityEngine.Application.GetStreamProgressForLevel(checked(UnityEngine.Application.levelCount - 1));
        iLoadingBarInt = checked((int)(percentageLoaded * 100));
        // Once level 1 has fully streamed, the last level in the build is loaded.
        if ((UnityEngine.Application.GetStreamProgressForLevel(1) == 1))
        {
            if (UnityEngine.Application.isEditor)
                UnityEngine.Application.LoadLevel(checked(UnityEngine.Application.levelCount - 1));
            else
                UnityEngine.Application.LoadLevel(checked(UnityEngine.Application.levelCount - 1));
        }
    }

    public void Main()
    {
    }
}
