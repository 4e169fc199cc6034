// The start: registers the scenes, boots the game and plays it by typed commands (help lists them).
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Engine.LoadScene("Boot");
		Engine.Frame(); // LoadGame opens the first scene at the end of this frame
		Engine.Frame(); // and its scripts start
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				if (!Commands.Run(line)) return;
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				Console.WriteLine("bad arguments (help lists the commands)");
			}
		}
	}
}
