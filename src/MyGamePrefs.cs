/*
 * Names the PlayerPrefs keys the game shares between scenes.
 */
public static class MyGamePrefs
{
	public static string Is_NewGame = "Is_NewGame";
}
