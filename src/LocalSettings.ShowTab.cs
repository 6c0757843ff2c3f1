public partial class LocalSettings : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Draws one tab of the settings panel with Unity's immediate-mode GUI. Nothing is kept between
	/// calls except the shared fields, so the whole layout is rebuilt on every call, and each
	/// GUI.Button returns true only on the event that completes its click. Tab 1 draws key and
	/// mouse rows, tab 2 draws display and detail rows, and tab 3 draws sound, network and
	/// achievement rows. Any other iTempTab draws nothing but still resets the layout fields below.
	/// </summary>
	public void fnShowTab(int iTempTab)
	{
		// The layout lives in shared fields rather than locals, so every call must reset it before
		// drawing. Each row sits TempButtonOffset pixels below the previous one, so a row's top is
		// TempButtonY = 38 * TempButtonCounter.
		TempButtonOffset = 38;
		// The counter starts at -1 so that the first increment puts row 0 at Y = 0. Wherever the
		// counter is incremented twice, one 38-pixel row is left empty as a gap between groups.
		TempButtonCounter = -1;
		// The left column puts a 170-wide texture label at X 20. The clickable name button over it
		// starts one pixel further left, at X 19, with the same width.
		TempButtonX = 20;
		TempButtonWidth = 170;
		// The left label is 50 high. Its button is drawn 13 pixels lower and 15 shorter, so the
		// button is 35 high and sits inside the label's background.
		TempButtonHeight = 50;
		// The right column starts 185 pixels right of TempButtonX, at X 205. With width 135 its
		// controls end at X 340, the same width the achievements header gets by doubling 170.
		TempButtonWidth2 = 135;
		// The right background is 54 high and drawn 2 pixels above the row. Its button is drawn 11
		// pixels below the row and 20 shorter, so it is 34 high.
		TempButtonHeight2 = 54;
		// The left background is the same texture on every row. TempButtonTextureB is restored to
		// ButtonTexture2 on every call because the achievement rows in tab 3 overwrite it with
		// their own icons.
		TempButtonTexture = LabelTexture;
		TempButtonTextureB = ButtonTexture2;
		if (iTempTab == 1)
		{
			// While iGetKeyState is 1 the controls tab is in capture mode. None of its rows are
			// drawn, and each call polls fnGetKeyDown once, until a key name comes back.
			if (iGetKeyState == 1)
			{
				sTempKey = string.Empty;
				// The result is compared against "escape" and searched for "mouse", so it is a key
				// name string. An empty or null result means no key was reported, so capture stays
				// on and the poll repeats on the next call.
				sTempKey = fnGetKeyDown();
				if (sTempKey != string.Empty && sTempKey != null)
				{
					// Capture ends on any reported key, including escape and a mouse key that the
					// chain below rejects. One press therefore always brings the normal rows back,
					// whether or not a binding changed.
					iGetKeyState = 0;
					// fnDelaySinceKeyChange is called with 0.25 boxed as an object, once, at the
					// moment capture ends, before the key is examined.
					fnDelaySinceKeyChange((object)0.25f);
					// Escape cancels the capture. No branch runs, so the chosen binding keeps its
					// old key, and no action can be bound to "escape" through this path.
					if (sTempKey != "escape")
					{
						// sGetWhichKey is compared with exact, case-sensitive string equality, and
						// these names match the plain names the rows below pass to fnButtonAction.
						// The movement keys reject any name containing "mouse". For example, with
						// sGetWhichKey "forward" and a key name containing "mouse", capture ends
						// but KeyForward is unchanged.
						if (sGetWhichKey == "forward" && !sTempKey.Contains("mouse"))
						{
							KeyForward = sTempKey;
						}
						// Back, left and right use the same test as forward, so none of the four
						// movement bindings can take a mouse key.
						if (sGetWhichKey == "back" && !sTempKey.Contains("mouse"))
						{
							KeyBack = sTempKey;
						}
						if (sGetWhichKey == "left" && !sTempKey.Contains("mouse"))
						{
							KeyLeft = sTempKey;
						}
						if (sGetWhichKey == "right" && !sTempKey.Contains("mouse"))
						{
							KeyRight = sTempKey;
						}
						// Fire has no "mouse" test, so a mouse key can be bound here. The same
						// holds for zoom, rpg, reload, action and keyscores below.
						if (sGetWhichKey == "fire1")
						{
							KeyFire1 = sTempKey;
						}
						if (sGetWhichKey == "zoom")
						{
							// The "zoom" branch is matched by the "zoom / scope" row, which passes
							// "zoom" when clicked.
							KeyZoom = sTempKey;
						}
						if (sGetWhichKey == "rpg")
						{
							// The "rpg" branch is matched by the "nades / rpg" row.
							KeyRPG = sTempKey;
						}
						if (sGetWhichKey == "reload")
						{
							KeyReload = sTempKey;
						}
						// The "action" branch is matched by the "action / taunt" row. Like fire,
						// it accepts a mouse key.
						if (sGetWhichKey == "action")
						{
							KeyAction = sTempKey;
						}
						// From here on the names carry a "key" prefix ("keyscores", "keychat" and
						// so on), unlike the movement and weapon names. A row passing a different
						// spelling would reach none of these branches.
						if (sGetWhichKey == "keyscores")
						{
							KeyScores = sTempKey;
						}
						// Chat, team chat, escape, fullscreen and hud go back to rejecting names
						// that contain "mouse".
						if (sGetWhichKey == "keychat" && !sTempKey.Contains("mouse"))
						{
							KeyChat = sTempKey;
						}
						if (sGetWhichKey == "keyteamchat" && !sTempKey.Contains("mouse"))
						{
							KeyTeamChat = sTempKey;
						}
						// "keyescape" belongs to the exit-menu row. Because the escape key itself
						// cancels capture, this binding can be set to any keyboard key except
						// escape.
						if (sGetWhichKey == "keyescape" && !sTempKey.Contains("mouse"))
						{
							KeyEscape = sTempKey;
						}
						// "keyfullscreen" is still matched even when bKong hides its row below. It
						// simply cannot be reached from that row then.
						if (sGetWhichKey == "keyfullscreen" && !sTempKey.Contains("mouse"))
						{
							KeyFullscreen = sTempKey;
						}
						if (sGetWhichKey == "keyhud" && !sTempKey.Contains("mouse"))
						{
							KeyHud = sTempKey;
						}
					}
				}
			}
			else
			{
				// In normal mode every row follows the same pattern. The counter advances and Y is
				// derived from it. Then the left texture label and name button are drawn, then the
				// right texture label and a button whose content comes from fnButtonAction called
				// with an underscore-prefixed name. Mouse sensitivity is row 0 at Y = 0.
				TempButtonCounter++;
				TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
				TempButtonLabel1 = "mouse sensitivity";
				// This label draws only the background texture. The text comes from the button
				// drawn over it.
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
				// The second GUIContent argument is TempButtonTool on every row. A click passes
				// the row's plain name, here "mousesensitivity", to fnButtonAction.
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
				{
					fnButtonAction("mousesensitivity");
				}
				// The right background uses TempButtonTextureB, which is ButtonTexture2 on this
				// tab because nothing here overwrites it.
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
				// fnButtonAction("_mousesensitivity") runs every time this row is drawn, not just
				// on click, and its return value becomes the right button's content. Any side
				// effect it has repeats on each GUI event.
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_mousesensitivity")))
				{
					// Clicking the right button passes the same plain name as the left one, so
					// both columns do the same thing.
					fnButtonAction("mousesensitivity");
				}
				// Invert mouse is row 1, at Y = 38.
				TempButtonCounter++;
				TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
				TempButtonLabel1 = "invert mouse";
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
				{
					fnButtonAction("invertmouse");
				}
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_invertmouse")))
				{
					fnButtonAction("invertmouse");
				}
				TempButtonCounter++;
				// Two increments move the counter from 1 to 3, so forward lands at Y = 114 and row
				// 2 stays empty between the mouse options and the movement keys.
				TempButtonCounter++;
				TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
				TempButtonLabel1 = "forward";
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
				{
					fnButtonAction("forward");
				}
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_forward")))
				{
					fnButtonAction("forward");
				}
				// Back is row 4, at Y = 152.
				TempButtonCounter++;
				TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
				TempButtonLabel1 = "back";
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
				{
					fnButtonAction("back");
				}
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_back")))
				{
					fnButtonAction("back");
				}
				// Left is row 5, at Y = 190.
				TempButtonCounter++;
				TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
				TempButtonLabel1 = "left";
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
				{
					fnButtonAction("left");
				}
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_left")))
				{
					fnButtonAction("left");
				}
				// Right is row 6, at Y = 228.
				TempButtonCounter++;
				TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
				TempButtonLabel1 = "right";
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
				{
					fnButtonAction("right");
				}
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_right")))
				{
					fnButtonAction("right");
				}
				// "use arrow keys" is row 7, at Y = 266. Its name "usearrows" matches none of the
				// capture branches above.
				TempButtonCounter++;
				TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
				TempButtonLabel1 = "use arrow keys";
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
				{
					fnButtonAction("usearrows");
				}
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_usearrows")))
				{
					fnButtonAction("usearrows");
				}
				TempButtonCounter++;
				// After a gap at row 8, primary fire is row 9, at Y = 342. The text "primary fire"
				// maps to the name "fire1", which the capture chain matches.
				TempButtonCounter++;
				TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
				TempButtonLabel1 = "primary fire";
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
				{
					fnButtonAction("fire1");
				}
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_fire1")))
				{
					fnButtonAction("fire1");
				}
				// Reload is row 10, at Y = 380.
				TempButtonCounter++;
				TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
				TempButtonLabel1 = "reload";
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
				{
					fnButtonAction("reload");
				}
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_reload")))
				{
					fnButtonAction("reload");
				}
				// Zoom is row 11, at Y = 418. The text and the name differ here: "zoom / scope"
				// versus "zoom".
				TempButtonCounter++;
				TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
				TempButtonLabel1 = "zoom / scope";
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
				{
					fnButtonAction("zoom");
				}
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_zoom")))
				{
					fnButtonAction("zoom");
				}
				// Rpg is row 12, at Y = 456, passing "rpg".
				TempButtonCounter++;
				TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
				TempButtonLabel1 = "nades / rpg";
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
				{
					fnButtonAction("rpg");
				}
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_rpg")))
				{
					fnButtonAction("rpg");
				}
				// Action is row 13, at Y = 494, passing "action".
				TempButtonCounter++;
				TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
				TempButtonLabel1 = "action / taunt";
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
				{
					fnButtonAction("action");
				}
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_action")))
				{
					fnButtonAction("action");
				}
				TempButtonCounter++;
				// After a gap at row 14, game scores is row 15, at Y = 570. It passes "keyscores",
				// the prefixed spelling that the capture chain expects.
				TempButtonCounter++;
				TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
				TempButtonLabel1 = "game scores";
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
				{
					fnButtonAction("keyscores");
				}
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_keyscores")))
				{
					fnButtonAction("keyscores");
				}
				// Global chat is row 16, at Y = 608, passing "keychat".
				TempButtonCounter++;
				TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
				TempButtonLabel1 = "global chat";
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
				{
					fnButtonAction("keychat");
				}
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_keychat")))
				{
					fnButtonAction("keychat");
				}
				// Team chat is row 17, at Y = 646, passing "keyteamchat".
				TempButtonCounter++;
				TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
				TempButtonLabel1 = "team chat";
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
				{
					fnButtonAction("keyteamchat");
				}
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_keyteamchat")))
				{
					fnButtonAction("keyteamchat");
				}
				// Exit menu is row 18, at Y = 684, passing "keyescape".
				TempButtonCounter++;
				TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
				TempButtonLabel1 = "exit menu";
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
				{
					fnButtonAction("keyescape");
				}
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_keyescape")))
				{
					fnButtonAction("keyescape");
				}
				// The fullscreen toggle row is drawn only while bKong is false. It is then row 19,
				// at Y = 722.
				if (!bKong)
				{
					TempButtonCounter++;
					TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
					TempButtonLabel1 = "fullscreen toggle";
					UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
					if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
					{
						fnButtonAction("keyfullscreen");
					}
					UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
					if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_keyfullscreen")))
					{
						fnButtonAction("keyfullscreen");
					}
				}
				// The hud row follows the counter rather than a fixed position. It is row 20 (Y =
				// 760) when fullscreen is drawn and row 19 (Y = 722) when bKong hides it, so no
				// empty slot is left.
				TempButtonCounter++;
				TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
				TempButtonLabel1 = "hud toggle";
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
				{
					// This passes "keyhud". It is a different name from the plain "hud" that the
					// tab 2 row passes.
					fnButtonAction("keyhud");
				}
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_keyhud")))
				{
					fnButtonAction("keyhud");
				}
			}
		}
		else if (iTempTab == 2)
		{
			// The second tab has no capture mode. Overall quality is row 0 at Y = 0 and passes
			// "quality".
			TempButtonCounter++;
			TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
			TempButtonLabel1 = "overall quality";
			UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
			{
				fnButtonAction("quality");
			}
			UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_quality")))
			{
				fnButtonAction("quality");
			}
			// Resolution (row 1, Y = 38) and full screen (row 2, Y = 76) are both hidden while
			// bKong is true.
			if (!bKong)
			{
				TempButtonCounter++;
				TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
				TempButtonLabel1 = "resolution";
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
				{
					fnButtonAction("resolution");
				}
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_resolution")))
				{
					fnButtonAction("resolution");
				}
				TempButtonCounter++;
				TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
				// This row passes "fullscreen". It is a different name from the tab 1
				// "keyfullscreen", which is a key binding.
				TempButtonLabel1 = "full screen";
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
				{
					fnButtonAction("fullscreen");
				}
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_fullscreen")))
				{
					fnButtonAction("fullscreen");
				}
			}
			TempButtonCounter++;
			// The double increment leaves one empty row in both cases. Extra effects lands at row
			// 4 (Y = 152) when bKong is false, or at row 2 (Y = 76) when it is true. Every later
			// row on this tab is likewise 76 pixels higher when bKong is true.
			TempButtonCounter++;
			TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
			TempButtonLabel1 = "extra effects";
			UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
			{
				fnButtonAction("extraeffects");
			}
			UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_extraeffects")))
			{
				fnButtonAction("extraeffects");
			}
			// Lighting is row 5, at Y = 190, with bKong false.
			TempButtonCounter++;
			TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
			TempButtonLabel1 = "lighting";
			UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
			{
				fnButtonAction("lighting");
			}
			UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_lighting")))
			{
				fnButtonAction("lighting");
			}
			// Water quality is row 6, at Y = 228. Its text and name differ: "water quality" versus
			// "water".
			TempButtonCounter++;
			TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
			TempButtonLabel1 = "water quality";
			UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
			{
				fnButtonAction("water");
			}
			UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_water")))
			{
				fnButtonAction("water");
			}
			// Buildings is row 7, at Y = 266.
			TempButtonCounter++;
			TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
			TempButtonLabel1 = "buildings";
			UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
			{
				fnButtonAction("buildings");
			}
			UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_buildings")))
			{
				fnButtonAction("buildings");
			}
			// Trees / grass is row 8, at Y = 304, passing "grass".
			TempButtonCounter++;
			TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
			TempButtonLabel1 = "trees / grass";
			UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
			{
				fnButtonAction("grass");
			}
			UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_grass")))
			{
				fnButtonAction("grass");
			}
			// Sky quality is row 9, at Y = 342, passing "sky".
			TempButtonCounter++;
			TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
			TempButtonLabel1 = "sky quality";
			UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
			{
				fnButtonAction("sky");
			}
			UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_sky")))
			{
				fnButtonAction("sky");
			}
			// Terrain quality is row 10, at Y = 380, passing "terrain".
			TempButtonCounter++;
			TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
			TempButtonLabel1 = "terrain quality";
			UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
			{
				fnButtonAction("terrain");
			}
			UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_terrain")))
			{
				fnButtonAction("terrain");
			}
			// Particles is row 11, at Y = 418.
			TempButtonCounter++;
			TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
			TempButtonLabel1 = "particles";
			UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
			{
				fnButtonAction("particles");
			}
			UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_particles")))
			{
				fnButtonAction("particles");
			}
			// View distance is row 12, at Y = 456, passing "viewdistance".
			TempButtonCounter++;
			TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
			TempButtonLabel1 = "view distance";
			UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
			{
				fnButtonAction("viewdistance");
			}
			UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_viewdistance")))
			{
				fnButtonAction("viewdistance");
			}
			// Weapon quality is row 13, at Y = 494.
			TempButtonCounter++;
			TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
			TempButtonLabel1 = "weapon quality";
			UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
			{
				fnButtonAction("weaponquality");
			}
			UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_weaponquality")))
			{
				fnButtonAction("weaponquality");
			}
			TempButtonCounter++;
			// After a gap at row 14, texture quality is row 15, at Y = 570 with bKong false, or
			// row 13, at Y = 494, with bKong true.
			TempButtonCounter++;
			TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
			TempButtonLabel1 = "texture quality";
			UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
			{
				fnButtonAction("texturequality");
			}
			UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_texturequality")))
			{
				fnButtonAction("texturequality");
			}
			// Map / radar is row 16, at Y = 608, passing "radar".
			TempButtonCounter++;
			TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
			TempButtonLabel1 = "map / radar";
			UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
			{
				fnButtonAction("radar");
			}
			UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_radar")))
			{
				fnButtonAction("radar");
			}
			// Crosshair is row 17, at Y = 646.
			TempButtonCounter++;
			TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
			TempButtonLabel1 = "crosshair";
			UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
			{
				fnButtonAction("crosshair");
			}
			UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_crosshair")))
			{
				fnButtonAction("crosshair");
			}
			// Hud is row 18, at Y = 684, passing plain "hud".
			TempButtonCounter++;
			TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
			TempButtonLabel1 = "hud";
			UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
			{
				fnButtonAction("hud");
			}
			UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_hud")))
			{
				fnButtonAction("hud");
			}
			// Camera motion is the last row on this tab. It is row 19 (Y = 722) with bKong false,
			// or row 17 (Y = 646) with bKong true.
			TempButtonCounter++;
			TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
			TempButtonLabel1 = "camera motion";
			UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
			{
				fnButtonAction("cameramotion");
			}
			UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_cameramotion")))
			{
				fnButtonAction("cameramotion");
			}
		}
		else if (iTempTab == 3)
		{
			// The sound row is drawn only while Network.peerType is Disconnected. While connected,
			// the counter skips it and music becomes row 0 at Y = 0.
			if (UnityEngine.Network.peerType == UnityEngine.NetworkPeerType.Disconnected)
			{
				TempButtonCounter++;
				TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
				TempButtonLabel1 = "sound";
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
				{
					fnButtonAction("mutesound");
				}
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_mutesound")))
				{
					fnButtonAction("mutesound");
				}
			}
			// Music is row 1 when sound is shown. Its text "music" maps to the name
			// "lastcallmusic".
			TempButtonCounter++;
			TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
			TempButtonLabel1 = "music";
			UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
			{
				fnButtonAction("lastcallmusic");
			}
			UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_lastcallmusic")))
			{
				fnButtonAction("lastcallmusic");
			}
			// Quick tips follows music directly and passes "tips".
			TempButtonCounter++;
			TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
			TempButtonLabel1 = "quick tips";
			UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
			{
				fnButtonAction("tips");
			}
			UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_tips")))
			{
				fnButtonAction("tips");
			}
			// The custom skins row exists only while bCustomSkinsAllowed is true. When it is
			// false, the rows after it move up by 38 pixels.
			if (bCustomSkinsAllowed)
			{
				TempButtonCounter++;
				TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
				TempButtonLabel1 = "custom skins";
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
				{
					fnButtonAction("customskins");
				}
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_customskins")))
				{
					fnButtonAction("customskins");
				}
			}
			// Show country is row 4 when every optional row above is drawn, or row 2 when the
			// player is connected and skins are off.
			TempButtonCounter++;
			TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
			TempButtonLabel1 = "show country";
			UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
			{
				fnButtonAction("showcountry");
			}
			UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_showcountry")))
			{
				fnButtonAction("showcountry");
			}
			// The insanity row needs iUnratedPathType above zero, so zero or any negative value
			// hides it. Its text "insanity" maps to the name "unrated".
			if (iUnratedPathType > 0)
			{
				TempButtonCounter++;
				TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
				TempButtonLabel1 = "insanity";
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
				{
					fnButtonAction("unrated");
				}
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_unrated")))
				{
					fnButtonAction("unrated");
				}
			}
			// This increment always runs, so an empty row always follows the last option above,
			// whether or not max players is drawn. With every optional row shown, it is row 6.
			TempButtonCounter++;
			// The int difference is cast to float before the comparison, which gives the same
			// result as the integer test "greater than 4". For example, a difference of 5 shows
			// the row, while 4 hides it unless bForceMaxPlayers is true.
			if ((float)(iMaxPlayersAllowed - TheOffset) > 4f || bForceMaxPlayers)
			{
				// With every earlier row shown, this second increment makes max players row 7, at
				// Y = 266.
				TempButtonCounter++;
				TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
				TempButtonLabel1 = "max players";
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
				{
					fnButtonAction("maxplayers");
				}
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_maxplayers")))
				{
					fnButtonAction("maxplayers");
				}
			}
			// Application.isEditor is true only when the game runs inside the Unity editor. In a
			// built player the sendrate row never appears, and the rows after it move up one slot.
			bool isEditor = UnityEngine.Application.isEditor;
			if (isEditor)
			{
				TempButtonCounter++;
				TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
				TempButtonLabel1 = "sendrate";
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
				{
					fnButtonAction("sendrate");
				}
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_sendrate")))
				{
					fnButtonAction("sendrate");
				}
			}
			// The server port row is always drawn. It is row 9 (Y = 342) when every optional row
			// is present. With the player connected and no other optional rows shown, the counter
			// runs music 0, tips 1, country 2, blank 3, so server port is row 4 (Y = 152).
			TempButtonCounter++;
			TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
			TempButtonLabel1 = "server port";
			UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
			{
				fnButtonAction("serverport");
			}
			UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_serverport")))
			{
				fnButtonAction("serverport");
			}
			// Router bypass is always drawn, directly after server port, and passes "bypassnat".
			TempButtonCounter++;
			TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
			TempButtonLabel1 = "router bypass";
			UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
			{
				fnButtonAction("bypassnat");
			}
			UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, TempButtonWidth2, TempButtonHeight2), (UnityEngine.Texture)TempButtonTextureB);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX + 185, TempButtonY + 11, TempButtonWidth2, TempButtonHeight2 - 20), fnButtonAction("_bypassnat")))
			{
				fnButtonAction("bypassnat");
			}
			TempButtonCounter++;
			// After a gap row, the achievements header lands at row 12 (Y = 456) in the full case,
			// or row 7 (Y = 266) in the minimal case traced above.
			TempButtonCounter++;
			TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
			TempButtonLabel1 = "earned achivements";
			// The checked multiply throws OverflowException instead of wrapping if TempButtonWidth
			// * 2 overflows. With width 170 it gives 340, so the header spans both columns and has
			// no right-hand value button. The misspelled label text is what the player sees.
			UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, (float)checked(TempButtonWidth * 2), TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, (float)checked(TempButtonWidth * 2), TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
			{
				// Clicking the header passes "achievements". The rows below pass only "nothing".
				fnButtonAction("achievements");
			}
			// Each achievement row is drawn only when its count is strictly greater than
			// TheOffset, and each is preceded by an empty row, so shown achievements are 76 pixels
			// apart. In the full case the header is row 12, so the first shown achievement is row
			// 14 at Y = 532.
			if (iACPrimal > TheOffset)
			{
				TempButtonCounter++;
				TempButtonCounter++;
				TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
				TempButtonLabel1 = "primal";
				// Setting TempButtonTextureB here changes it for the rest of this call. Every
				// later achievement row sets its own icon, and the reset at the top restores
				// ButtonTexture2 for the next call.
				TempButtonTextureB = AchievePrimal;
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
				{
					// The name button is drawn for layout and look, but its click passes
					// "nothing", the same name every achievement row uses.
					fnButtonAction("nothing");
				}
				// A 64-by-64 icon at X 205 replaces the right-hand value button. Achievement rows
				// have no value column and no second fnButtonAction call.
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, 64, 64), (UnityEngine.Texture)TempButtonTextureB);
			}
			// If primal was drawn, master assistant lands two rows after it, at row 16 (Y = 608)
			// in the full case. Otherwise it takes primal's slot at row 14 (Y = 532).
			if (iACMasterAssistant > TheOffset)
			{
				TempButtonCounter++;
				TempButtonCounter++;
				TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
				TempButtonLabel1 = "master assistant";
				// As with primal, this icon stays in TempButtonTextureB until the next achievement
				// row or the next call.
				TempButtonTextureB = AchieveMasterAssistant;
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
				{
					fnButtonAction("nothing");
				}
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, 64, 64), (UnityEngine.Texture)TempButtonTextureB);
			}
			// Seconds count uses iACSecondsCount and AchieveSecondsCount. Its row depends only on
			// how many earlier achievement counts passed their test, with two rows added for each.
			if (iACSecondsCount > TheOffset)
			{
				TempButtonCounter++;
				TempButtonCounter++;
				TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
				TempButtonLabel1 = "seconds count";
				TempButtonTextureB = AchieveSecondsCount;
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
				{
					fnButtonAction("nothing");
				}
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, 64, 64), (UnityEngine.Texture)TempButtonTextureB);
			}
			// Spare bullet follows the same rule. With all earlier achievements shown in the full
			// case, it is row 20, at Y = 760.
			if (iACSpareBullet > TheOffset)
			{
				TempButtonCounter++;
				TempButtonCounter++;
				TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
				TempButtonLabel1 = "spare bullet";
				TempButtonTextureB = AchieveSpareBullet;
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
				{
					fnButtonAction("nothing");
				}
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, 64, 64), (UnityEngine.Texture)TempButtonTextureB);
			}
			// Chrome love is drawn only when iACChromeLove is greater than TheOffset. A count
			// equal to TheOffset hides it.
			if (iACChromeLove > TheOffset)
			{
				TempButtonCounter++;
				TempButtonCounter++;
				TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
				TempButtonLabel1 = "chrome love";
				TempButtonTextureB = AchieveChromeLove;
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
				{
					fnButtonAction("nothing");
				}
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, 64, 64), (UnityEngine.Texture)TempButtonTextureB);
			}
			// Underdog uses iACUnderdog and AchieveUnderdog. With every achievement before it
			// shown in the full case, it sits at row 24, Y = 912.
			if (iACUnderdog > TheOffset)
			{
				TempButtonCounter++;
				TempButtonCounter++;
				TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
				TempButtonLabel1 = "underdog";
				TempButtonTextureB = AchieveUnderdog;
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
				{
					fnButtonAction("nothing");
				}
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, 64, 64), (UnityEngine.Texture)TempButtonTextureB);
			}
			// Hot enough follows the same rule. Its icon replaces whatever icon an earlier row
			// left in TempButtonTextureB.
			if (iACHotEnough > TheOffset)
			{
				TempButtonCounter++;
				TempButtonCounter++;
				TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
				TempButtonLabel1 = "hot enough";
				TempButtonTextureB = AchieveHotEnough;
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
				{
					fnButtonAction("nothing");
				}
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, 64, 64), (UnityEngine.Texture)TempButtonTextureB);
			}
			// Professional uses iACProfessional and AchieveProfessional, two rows below the last
			// achievement drawn before it.
			if (iACProfessional > TheOffset)
			{
				TempButtonCounter++;
				TempButtonCounter++;
				TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
				TempButtonLabel1 = "professional";
				TempButtonTextureB = AchieveProfessional;
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
				{
					fnButtonAction("nothing");
				}
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, 64, 64), (UnityEngine.Texture)TempButtonTextureB);
			}
			// Berserker uses iACBerserker and AchieveBerserker, with the same strict greater-than
			// test against TheOffset.
			if (iACBerserker > TheOffset)
			{
				TempButtonCounter++;
				TempButtonCounter++;
				TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
				TempButtonLabel1 = "berserker";
				TempButtonTextureB = AchieveBerserker;
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
				{
					fnButtonAction("nothing");
				}
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, 64, 64), (UnityEngine.Texture)TempButtonTextureB);
			}
			// No life is the last achievement. With all ten shown in the full case, it is row 32,
			// at Y = 1216. Nothing here limits the height, so the list extends past whatever area
			// the caller provides.
			if (iACNoLife > TheOffset)
			{
				TempButtonCounter++;
				TempButtonCounter++;
				TempButtonY = 0 + TempButtonOffset * TempButtonCounter;
				TempButtonLabel1 = "no life";
				TempButtonTextureB = AchieveNoLife;
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX, TempButtonY, TempButtonWidth, TempButtonHeight), (UnityEngine.Texture)TempButtonTexture);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(TempButtonX - 1, TempButtonY + 13, TempButtonWidth, TempButtonHeight - 15), new UnityEngine.GUIContent(TempButtonLabel1, TempButtonTool)))
				{
					fnButtonAction("nothing");
				}
				UnityEngine.GUI.Label(new UnityEngine.Rect(TempButtonX + 185, TempButtonY - 2, 64, 64), (UnityEngine.Texture)TempButtonTextureB);
			}
		}
	}
}
