/*
 * Creates a native Android dialog with the given texts, with buttons defaulting to Rate and
 * Cancel, and forwards its result to OnComplete.
 */
using System;
using UnityEngine;

public class NativeRate1 : MonoBehaviour
{
	public NativeRate1(string title, string message)
	{
		init(title, message, "Rate", "Cancel");
	}
	
	public NativeRate1(string title, string message, string yes, string no)
	{
		init(title, message, yes, no);
	}
	
	private void init(string title, string message, string yes, string no)
	{
		MNAndroidDialog.Create(title, message, yes, no).OnComplete += OnCompleteListener;
	}
	
	private void OnCompleteListener(MNDialogResult res)
	{
		OnComplete(res);
	}

	/// <summary>
	/// Starts as an empty delegate, so forwarding a result works even when no listener has
	/// subscribed.
	/// </summary>
	public Action<MNDialogResult> OnComplete=delegate {};
}
