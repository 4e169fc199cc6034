/*
 * A page of animated UI: shows or hides each of its items.
 */
using UnityEngine;

public class ButtonAnims : MonoBehaviour
{
	public MoveUIBase[] _items;

	public void CallAllAnims()
	{
		for (int i = 0; i < _items.Length; i++)
		{
			_items[i].CallStart();
		}
	}

	public void ReverseAll()
	{
		for (int i = 0; i < _items.Length; i++)
		{
			_items[i].Reverse();
		}
	}
}
