// The start: plays Unity's part as a host. Boots the game at IntroScene, then runs one command a
// line from standard input, or from the file named as the first argument.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
		Host.Boot();
		string line;
		while (!Application.isQuitting && (line = input.ReadLine()) != null)
		{
			if (line.Trim().Length > 0) Console.WriteLine("> " + line.Trim());
			Console.Write(Host.Execute(line));
		}
	}
}
