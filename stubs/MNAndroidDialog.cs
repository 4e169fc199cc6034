// Stand-in for the native Android dialog plug-in (MNAndroidDialog, MNDialogResult): a plain
// stand-in for running outside the phone. Create prints the dialog and it waits in Open until
// the host (the player) or a test calls Answer. Like a native dialog it outlives scene loads.
using UnityEngine;

public enum MNDialogResult { YES, NO }

public class MNAndroidDialog : MNPopup
{
	public static MNAndroidDialog Open;
	public string yes;
	public string no;

	public static MNAndroidDialog Create(string title, string message, string yes, string no)
	{
		GameObject go = new GameObject("MNAndroidDialog");
		DontDestroyOnLoad(go);
		MNAndroidDialog dialog = go.AddComponent<MNAndroidDialog>();
		dialog.title = title;
		dialog.message = message;
		dialog.yes = yes;
		dialog.no = no;
		Debug.Log("Dialog: " + title + " - " + message + " [" + yes + "] [" + no + "]");
		Open = dialog;
		return dialog;
	}

	public void Answer(MNDialogResult result)
	{
		Open = null;
		OnComplete(result);
		Destroy(gameObject);
	}
}
