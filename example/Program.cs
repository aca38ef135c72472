using System;

namespace Example
{
	/// <summary>
	/// Boots the game as the engine would, then reads one command a line from standard input.
	/// </summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			Runner runner = new Runner("playerprefs.txt", Console.Out);
			runner.Boot();
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (!runner.Execute(line)) break;
			}
		}
	}
}
