/*
 * Tells the buy buttons whether the more-games web page covers the screen.
 */
using UnityEngine;

public class WebViewTest : MonoBehaviour
{
	public static bool ismoreGamesShowing = false;
}
